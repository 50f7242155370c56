/*
 * Rotates the background gear toward an angle picked from the teleport's current destination, and
 * raises a kick-back once it gets there. When the teleport announces a new destination,
 * updateTarget sets the target and then either starts rotation or asks for a rotation back.
 * onStartBGRotation arms the target check after a delay. Update then turns the transform by rotSpd
 * each frame until checkIfTargetIsReached succeeds. The inBusiness flag lets the check succeed
 * only after the angle has been seen short of the target, so a gear that starts past its target
 * keeps turning.
 */
using UnityEngine;

public class TeleportBGAnimationHandlerMainGear : TeleportBGAnimationHandler 
{

    /// <summary>
    /// Target z angle in degrees: 180 from Awake, then 0, 90, 180 or 270 from
    /// setTargetRotationToReach.
    /// </summary>
    int targetRotationToReach;

    bool enableTargetReachedCheckup;
    bool inBusiness;

    /// <summary>
    /// Offset of 0 or 180 added to both the angle and the target, so a target of 0 is compared away
    /// from the 360 wrap.
    /// </summary>
    int zeroExceptionMod;

	// Use this for initialization
	protected override void Awake() 
    {
        base.Awake();
        targetRotationToReach = 180;
        zeroExceptionMod = 0;

	}

    protected override void firstTimeActivation()
    {
        pup.Listen("fadeOutNowCauseSomeoneJustPopedOut", updateTarget);

        base.firstTimeActivation();
    }
	
    void updateTarget()
    {
        pup.WaitToDo(delegate()
        {

            // Cleared so the new target counts as reached only after the gear is first seen short
            // of it.
            inBusiness = false;

            setTargetRotationToReach();

            // An idle gear starts rotating at once. During a kick-back, a rotation back is
            // requested once instead.
            if(!rotActive && !currentlyKickBacking)
            {
                GameMaster.caller.Call("startBGRotation");
            }
            else if(currentlyKickBacking && !needToStartBGRotationBack)
            {
                GameMaster.caller.Call("needToStartBGRotationBack");
            }
          
        
        },0);
    }

    void targetReached()
    {
        enableTargetReachedCheckup = false;
        inBusiness = false;
        GameMaster.caller.Call("bgKickBack");
    }

    void setTargetRotationToReach()
    {

        zeroExceptionMod = 0;

        // Destination 1 maps to 270, 2 to 180, 3 to 90, and 0 or any other value to 0.
        switch(TeleportOut.currentDest)
        {
            case 1:
                targetRotationToReach = 270;
                break;
            case 2:
                targetRotationToReach = 180;
                break;
            case 3:
                targetRotationToReach = 90;
                break;
            default:
                targetRotationToReach = 0;
                // Shifting by 180 turns target 0 into 180 and an angle of 350 into (350+180)%360 =
                // 170, so the comparison works near the wrap.
                zeroExceptionMod = 180;
                break;

        }
    }

    bool checkIfTargetIsReached()
    {
        // With negative speed the angle falls, so reaching means dropping to or below the target.
        // Example: target 90, angle 89.5 counts only if the gear was earlier seen above 90.
        if(rotSpd < 0)
        {
            float eulerCorrectedForEnd = (transform.rotation.eulerAngles.z + zeroExceptionMod)% 360;

            float targetCorrected = targetRotationToReach + zeroExceptionMod;

            if(eulerCorrectedForEnd <= targetCorrected) 
            {
                if(!inBusiness)
                    return false;

                return true;
            }
            else
            {
                inBusiness = true;


                return false;
            }
        }
        else if(rotSpd > 0)
        {
            float eulerCorrectedForEnd = (transform.rotation.eulerAngles.z + zeroExceptionMod)% 360;

            float targetCorrected = targetRotationToReach + zeroExceptionMod;

            if(eulerCorrectedForEnd >= targetCorrected)
            {
                if(!inBusiness)
                    return false;

                return true;
            }
            else
            {
                inBusiness = true;
                return false;
            }
        }

        // With rotSpd at zero nothing counts as reached. inBusiness is still set, so a later
        // nonzero speed can report a target already passed.
        inBusiness = true;
        return false;
    }

    protected override void onStartBGRotation()
    {
        pup.WaitToDo(delegate()
        {
            // The check is armed only after a 180 delay, so the gear can leave its current angle
            // before it may stop.
            enableTargetReachedCheckup = true;
        }
            ,180);


        base.onStartBGRotation();
    }

    protected override void Update()
    {
        if(!rotActive)
            return;

        // On the frame the target is reached, the rotation step is skipped.
        if(enableTargetReachedCheckup && checkIfTargetIsReached())
        {
            targetReached();
            return;
        }

        transform.Rotate(0,0,rotSpd);
    }



}
