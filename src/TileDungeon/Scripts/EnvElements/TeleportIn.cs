/*
 * Trigger entrance that hands an entering character to the shared TeleportOut exit. For the goat
 * holder, or in Collector mode, it also forces its gate on.
 */
using UnityEngine;

public class TeleportIn : MonoBehaviour {

    public static TeleportOut teleTo;
    public GoatGate myGate;

    void OnTriggerEnter(Collider other)
    {
        ColliderContainer col = other.gameObject.GetComponent<ColliderContainer>();

        if(col != null)
        {

            // A null mediator leaves mChar null, and the teleport call is skipped.
            MainChar mChar = (MainChar)col.mediator;

            if(mChar != null)
            {
                teleTo.teleportTo(mChar);
            }

            if (mChar == MainChar.theOneWithTheGoat || FPI.sessionStats.currentMode == "Collector")
            {
                myGate.forceSwitchOn();
            }

        }
    }
	
}
