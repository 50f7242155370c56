/*
 * Rocks and slowly spins a background in answer to Puppet events. The first "startPower" gives an
 * elastic nudge and then starts rotation. onStartBGRotation reverses direction each time and ramps
 * the spin speed up over six seconds, and Update applies it every frame. A kick-back stops the
 * spin, pushes the background forward and bounces it back. After that it restarts the spin only if
 * a restart was requested meanwhile.
 */
using UnityEngine;
using Holoville.HOTween;

public class TeleportBGAnimationHandler : MonoBehaviour {
    [SerializeField]
    int rotationOrientation;
    [SerializeField]
    float bgSizeModificator;
    protected Puppet pup;
    int inst;
    public float rotSpd;
    protected bool rotActive;
    protected bool needToStartBGRotationBack;
    protected bool currentlyKickBacking;


    protected virtual void Awake() {
        pup = GetComponent<Puppet>();
        inst = GetInstanceID();
        pup.Listen("startPower", firstTimeActivation);
        pup.Listen("bgKickBack", onBgKickBack);
        pup.Listen("startBGRotation", onStartBGRotation);
        pup.Listen("needToStartBGRotationBack", onNeedToStartBGRotationBack);
        
    }

    protected virtual void firstTimeActivation() {
        GameMaster.caller.CancelListen("startPower", firstTimeActivation);
        Vector3 bgIrot = transform.rotation.eulerAngles;
        // Angles scale with bgSizeModificator and rotationOrientation. With modifier 2 and
        // orientation 1, the nudge is −2 degrees on z.
        bgIrot.z -= 1f * bgSizeModificator * rotationOrientation;
        pup.Tween(transform, 2.8f, new TweenParms().Prop("rotation", bgIrot).Ease(EaseType.EaseOutElastic, 4.4f).OnComplete(onStartBGRotation), "ShakeBG" + inst);
    }



    private void onBgKickBack() {
        rotSpd = 0;
        currentlyKickBacking = true;
        // Any running shake is killed before the kick, so its OnComplete can't restart the
        // rotation mid kick-back.
        rotActive = false;
        if(pup.GetTween("ShakeBG"+inst) != null)
            pup.GetTween("ShakeBG" + inst).Kill();
        Vector3 bgIrot = transform.rotation.eulerAngles;
        bgIrot.z += 1.25f * bgSizeModificator * rotationOrientation;
        pup.Tween(transform, 0.36f, new TweenParms().Prop("rotation", bgIrot).Ease(EaseType.EaseOutCubic).OnComplete(onBgKickBackPart2), "ShakeBG" + inst);

    }
    private void onBgKickBackPart2() {
        Vector3 bgIrot = transform.rotation.eulerAngles;
        // Undoes the +1.25 push with a bounce, then waits 15 before the background can react to a
        // restart request.
        bgIrot.z -= 1.25f * bgSizeModificator * rotationOrientation;
        pup.Tween(transform, 1.02f, new TweenParms().Prop("rotation", bgIrot).Ease(EaseType.EaseOutBounce, 4.5f).OnComplete(setFinalPos), "ShakeBG" + inst);

    }

    private void setFinalPos()
    {
        pup.WaitToDo(readyToBeActivatedAgain, 15, "onReadyTo" + inst);
    }


    private void onNeedToStartBGRotationBack() {
        needToStartBGRotationBack = true;
    }

    private void readyToBeActivatedAgain() {
        currentlyKickBacking = false;
        // A restart asked for during the kick-back is only acted on here, after the bounce
        // settles.
        if(needToStartBGRotationBack)
        {
            onStartBGRotation();
        }
    }

    protected virtual void onStartBGRotation() {
        rotActive = true;
        needToStartBGRotationBack = false;
        if(pup.GetTween("bgRotSpeed"+inst) != null)
            pup.GetTween("bgRotSpeed" + inst).Kill();
        
        // Flips direction each start, so with modifier 1 and orientation 1 the speed tweens from
        // −0.01 to −0.4 degrees per frame.
        rotationOrientation *= -1;//reverse course :)
        rotSpd = 0.01f * rotationOrientation;
        pup.Tween(this, 6.0f, new TweenParms().Prop("rotSpd", 0.4f * bgSizeModificator * rotationOrientation).Ease(EaseType.Linear), "bgRotSpeed"+inst);
    }
    protected virtual void Update() {
        if (rotActive) {
            transform.Rotate(0, 0, rotSpd);
        }
    }
}
