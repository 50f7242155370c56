/*
 * Pins the pane horizontally to the left screen edge, or to the right one when anchorsLeft is
 * false, shifted by offset pixels, using the gameplay camera. The camera shaker's x and y are
 * zeroed before the screen point is converted.
 */
using UnityEngine;

public class BGPaneAdjust : MonoBehaviour
{
    public bool anchorsLeft;
    public float offset;

    void Start()
    {
        var cam = GameObject.Find("gameplayCam").GetComponent<Camera>();
        var oo = GameMaster.camShaker.transform.position;
        oo.x = 0;
        oo.y = 0;
        GameMaster.camShaker.transform.position = oo;
        float xPos;
        var pos = transform.position;
        if (anchorsLeft)
        {
            xPos = cam.ScreenToWorldPoint(new Vector3(offset, 0, pos.z)).x;
        }
        else
        {
            xPos = cam.ScreenToWorldPoint(new Vector3(Screen.width + offset, 0, pos.z)).x;
        }

        pos.x = xPos;
        transform.position = pos;
    }
}
