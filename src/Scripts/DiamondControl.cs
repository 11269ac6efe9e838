using UnityEngine;

public class DiamondControl : MonoBehaviour
{
    public Animator diamondAnima;
    // Use this for initialization
    void Start()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // Reacts only to objects on the player layer (12). Other colliders entering the trigger
        // are ignored.
        if(other.gameObject.layer == Layer.player)
        {
            AudioManager.Instance.PlayAudioEffect("zuanshi");
            diamondAnima.SetTrigger("move");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
