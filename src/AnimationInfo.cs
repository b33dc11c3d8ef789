/*
 * Serializable animation settings: cAnimationName gives each state a default clip name, with
 * attack as atk01, and C_AnimationPlayInfo starts with an empty name at speed 1.
 */
using UnityEngine;

[System.Serializable]
public class cAnimationName
{
    public string wait;
    public string move;
    public string run;
    public string atk;
    public string die;

    public cAnimationName()
    {
        wait = "wait";
        move = "move";
        run = "run";
        atk = "atk01";
        die = "die";
    }
}


[System.Serializable]
public class C_AnimationPlayInfo
{
    public string name;
    public float speed;
    public bool depend;
    public C_AnimationPlayInfo()
    {
        name = string.Empty;
        speed = 1.0f;
   }
}
