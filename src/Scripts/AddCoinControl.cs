using UnityEngine;

public class AddCoinControl : MonoBehaviour
{
    public Animation addCoin;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
        // Restarts on each enable; the callback hides this object until it is enabled again.
        StartCoroutine(UserData._instance.AnimListener(addCoin, "AddCoinAnima",()=> { gameObject.SetActive(false); }));
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
