/*
 * Static layer numbers that the scripts compare with GameObject.layer, as DiamondControl and
 * EffectManager do. They must match the project's layer settings. Unity's layers run from 0 to 31,
 * and 5 is its built-in UI layer.
 */
using UnityEngine;

public class Layer
{
    public static int UI = 5;
    public static int end = 9;
    public static int obstacle = 10;
    public static int alivedown = 11;
    public static int player = 12;
    public static int diamond = 13;
    public static int basketball = 14;
    public static int football = 15;
    public static int jiguangdeng = 16;
    public static int dajumpUp = 17;
    public static int coin = 18;
    public static int autojump = 19;
    public static int endJump = 20;
    public static int deathdown = 21;
    public static int dajumpDown = 22;
    public static int noPass = 24;
    public static int speedUp = 25;
    public static int prop = 26;
    public static int greenBall = 27;
    public static int redBall = 28;
    public static int yellowBall = 29;
    public static int jiasudai = 30;
    public static int niba = 31;

}
