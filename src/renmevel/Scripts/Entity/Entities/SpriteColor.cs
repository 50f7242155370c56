using UnityEngine;

// A sprite of the level that turns white when a mask comes out.
public class SpriteColor : MonoBehaviour
{
    public static SpriteColor instance;
    tk2dBaseSprite spr;

    void Awake()
    {
        instance = this;
        spr = GetComponent<tk2dBaseSprite>();
    }

    public void turnWhite()
    {
        Color c = Color.white;
        c.a = spr.color.a;
        spr.color = c;
    }
}
