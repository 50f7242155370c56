/*
 * Exit side of the teleporter. It receives characters from TeleportIn, plays a sound and a flash,
 * then after a delay places the character at one of four child destinations and launches it
 * outward. Destinations are indexed 0 up, 1 right, 2 down, 3 left. The static currentDest is
 * shared with the background gear, which reads it to pick its angle. After each exit, once
 * rotation is allowed, the destination advances clockwise and the pointer tweens to match;
 * rotation is allowed at once in Collector mode, otherwise only after startPower.
 */
using UnityEngine;

public class TeleportOut : MonoBehaviour {


    Puppet pup;

    Transform[] teleportDestinations;
    [SerializeField] GoatGate[] destinationGates;

    /// <summary>
    /// Index into teleportDestinations and destinationGates, kept in 0..3. Awake sets it to 2
    /// (down).
    /// </summary>
    public static int currentDest;

    Transform pointer;
    tk2dSpriteAnimator teleFlash;

    bool canRotate;
    // Use this for initialization
	void Awake ()
    {
        pointer = transform.FindChild("pointer");
        teleFlash = transform.FindChild("pointer/teleFlash").GetComponent<tk2dSpriteAnimator>();
        teleFlash.Play("done");

        pup = GetComponent<Puppet>();
        teleportDestinations = new Transform[4];
        teleportDestinations[0] = transform.FindChild("up");
        teleportDestinations[1] = transform.FindChild("right");
        teleportDestinations[2] = transform.FindChild("down");
        teleportDestinations[3] = transform.FindChild("left");

        // Registers this instance as the static target used by every TeleportIn; a later
        // TeleportOut would replace it.
        TeleportIn.teleTo = this;
        currentDest = 2;

        if(FPI.sessionStats.currentMode == "Collector")
            canRotate = true;
        else
            GameMaster.caller.Listen("startPower", setCanRotate);

	}

    internal void teleportTo(MainChar mChar)
    {
        AudioController.Play("env_teleport_000");

        // The move waits 7 while the flash waits 3, so the flash comes before the character
        // reappears.
        pup.WaitToDo(delegate()
        {
            beginTelePush(mChar);
        },
        7);

        pup.WaitToDo(flashAndStuff, 3, "teleFlashNow");

        mChar.getTeleported();
    }

    void flashAndStuff()
    {
        GameMaster.camShaker.shock(5,0, 3, 8, .5f, 0);
        teleFlash.Play("done");
        teleFlash.Play("flash");
    }

    void beginTelePush(MainChar mChar)
    {

        if(mChar != null)
        {
            mChar.unTeleport();

            mChar.transform.position = teleportDestinations[currentDest].position;

            //set visuals
            mChar.visible = true;

            mChar.curJumpTime = 1000;
            mChar.gotTeleported();

            if (mChar == MainChar.theOneWithTheGoat)
            {
                // Copied because chooseNewDest below changes currentDest before the delayed gate
                // switch runs.
                int cDest = currentDest;

                pup.WaitToDo(delegate
                {
                    destinationGates[cDest].switchState(1);
                },
                    15);
            }

            // Non-ghost characters get a vX/vY launch: 24 up, 55 sideways, -17 down. Ghosts get a
            // rigidbody velocity of 600 toward the exit's side.
            if(currentDest == 0)
            {
                if(!mChar.isGhost)
                {
                    mChar.vY = 24;
                    mChar.vX = 0;    
                }
                else
                {
                    mChar.rigidbody.velocity = new Vector3(0,600,0);
                }
            }
            else if (currentDest == 1)
            {
                if(!mChar.isGhost)
                {
                    mChar.vX = 55;
                    mChar.vY = 0;    
                }
                else
                {
                    mChar.rigidbody.velocity = new Vector3(600,0,0);
                }
            }
            else if (currentDest == 2)
            {
                if(!mChar.isGhost)
                {
                    mChar.vX = 0;
                    mChar.vY = -17;
                }
                else
                {
                    mChar.rigidbody.velocity = new Vector3(0,-600,0);
                }
            }
            else if (currentDest == 3)
            {
                if(!mChar.isGhost)
                {
                    mChar.vX = -55;
                    mChar.vY = 0;    
                }
                else
                {
                    mChar.rigidbody.velocity = new Vector3(-600,0,0);
                }
            }

            chooseNewDest();
            
        }
    }

    void chooseNewDest()
    {
        // Until rotation is allowed, the destination stays where it is.
        if(!canRotate)
            return;



        // Tells listeners such as the background gear that a new destination is coming.
        GameMaster.caller.Call("fadeOutNowCauseSomeoneJustPopedOut");

        // Advances clockwise with wrap, so 3 becomes 0.
        currentDest = currentDest + 1;
        if(currentDest > 3)
        {
            currentDest = 0;
        }

        // Any running pointer tween is killed first so rapid exits don't stack rotations.
        if(pup.GetTween("turnAround") != null)
           pup.GetTween("turnAround").Kill();

        // Pointer angle is -90 times the index: 0 up, -90 right, -180 down, -270 left.
        pup.Tween(pointer, .3f, 
            new Holoville.HOTween.TweenParms().Prop("rotation", new Vector3(0,0,-(90*currentDest)))
            .Ease(Holoville.HOTween.EaseType.EaseOutBounce, .66f), 
            "turnAround");


    }

    void setCanRotate()
    {
        // Stops listening, so this runs once.
        GameMaster.caller.CancelListen("startPower", setCanRotate);
        canRotate = true;
    }
}
