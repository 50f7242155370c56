/*
 * Caches the sibling BG and subscribes changeZone to the "exitFloorSimple" event on
 * GameMaster.caller.
 */
using UnityEngine;

public class BGController : MonoBehaviour
{
    #region Fields

    private BG bg;
    #endregion
    // Use this for initialization
    void Start()
    {
        bg = GetComponent<BG>();

		GameMaster.caller.Listen("exitFloorSimple", changeZone);
    }

    public void changeZone()
    {
    }
}
