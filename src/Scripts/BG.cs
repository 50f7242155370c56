/*
 * Keeps a single background prefab under this object and tints every tk2dSprite beneath it. The
 * prefab is loaded from Resources at basePath plus the given name, so "bgs/bgSet" and "2" give
 * "bgs/bgSet2", and it replaces the current one.
 */
using UnityEngine;

public class BG : MonoBehaviour
{
    #region Fields

    public static string basePath = "bgs/bgSet";
    private Transform currentBG;

    #endregion

    public void setBG(string name)
    {
        var bgg = Instantiate(Resources.Load(basePath + name)) as GameObject;
        var trans = bgg.transform;

        if (currentBG != null)
        {
            Destroy(currentBG.gameObject);
        }
        trans.parent = transform;
        trans.localPosition = new Vector3();

        currentBG = trans;
    }

    public void setColor(Color col)
    {
        var sprites = GetComponentsInChildren<tk2dSprite>();

        foreach (tk2dSprite spr in sprites)
        {
            spr.color = col;
        }
    }
}
