/*
 * Drives a pooled homing mask that belongs to a MainChar and chases whichever character holds the
 * goat, as long as that character is on another team. update runs on the Puppet "mainUpdate" slot
 * and steers with a force and friction picked by state. Delayed callbacks cycle that state through
 * prepare, dash and slow-down. When no rival holds the goat, the mask retires: it gives its master
 * a Powerup, parks off-screen, and polls until a rival takes the goat, then comes back at the
 * powerup's position. A shared numTime countdown ends in explode.
 */
using System;

using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Seeker : BasicSimpleEntity, ICollidable, IPoolable
{
    public static Seeker instance;

    /// <summary>
    /// This is the velocity multiplier for state 0, and init2 rerolls it between .982 and .988.
    /// </summary>
    float friction = .985f;
    float frictionPrepare = .6f;
    /// <summary>
    /// This field is mutable. beginCyclePrepare resets it to forceDash (.109), and each state-1
    /// update lowers it by .02 (.089, .069, ...), so from the sixth prepare update the force is
    /// negative and pushes the mask away from its target.
    /// </summary>
    float cForcePrepare = .5f;
    float frictionSlowDown = .91f;
    float frictionDash = .96f;

    float forceNormal = .05f;
    float forceDash = .109f;
    float forceZero = .02f;
    /// <summary>
    /// sustainImpulse multiplies the velocity by this factor each tick in the first ticks of a
    /// dash.
    /// </summary>
    float forceDashImpulse = 1.98f;

    public MainChar myMaster;
    tk2dSprite spr;
    Pooled pool;

    /// <summary>
    /// Movement phase read by update: 0 idle drift, 1 prepare, 2 dash, 3 slow down, 4 knocked back
    /// by a slash.
    /// </summary>
    int state;

    float force0;

    float force = .25f;
    float force2 = .25f;

    Vector3 target;
    int numStolen;

    float activeZ, inactiveZ;

    Powerup myPowerupVersion;

    bool exploded;

    Transform followingEyes;
    tk2dSprite colorEye;
    Vector3 origPosEye;

    ColorUnifier colUni;

    Transform centerer;

    /// <summary>
    /// If this is still false, comeBack calls initForGood, which resumes the Puppet updates
    /// suspended by stopMeInitFlashAndStuff.
    /// </summary>
    bool initedForGood;

    bool retired;

    /// <summary>
    /// Lifetime in update ticks, 14*4*15 = 840. Blinking starts when 60 are left, and it is shared
    /// with the retired powerup phase.
    /// </summary>
    public int numTime = 14 * 4 * 15;
    /// <summary>
    /// Ticks since spawn or comeback; weakCollision ignores slashes until this reaches 10.
    /// </summary>
    int timeSpawned;

    AIidentifier aiIder;
    
    public Seeker()
    {
        
    }

    public void init()
    {
        aiIder = GetComponent<AIidentifier>();

        initedForGood = false;

        colUni = GetComponent<ColorUnifier>();

        spr = GetComponent<tk2dSprite>();
        pool = GetComponent<Pooled>();

        colIdentity = "mask";

        followingEyes = transform.FindChild("followingEyes");
        origPosEye = followingEyes.localPosition;

        colorEye = followingEyes.GetComponent<tk2dSprite>();

        base.init();
    }

    public override void update()
    {
        timeSpawned++;

        if (retired)
        {
            // Hands the per-tick slot to polling, so the mask stops moving while retired.
            pup.SetUpdate(checkIfIHaveTheGoat, "mainUpdate");
            return;
        }

        float adv = myMaster.bonusAdvantage;
        
        // The post-decrement tests the value before lowering it, so the 841st tick explodes.
        if (numTime-- <= 0)
        {
            explode();
            return;
        }

        if (numTime == 15 * 4)
        {
            GetComponent<BlinkingFlashInvisible>().Blink(15 * 4, 5, 2);
        }
        

        // With no goat holder, or a teammate holding it, there is nothing to chase.
        if (MainChar.theOneWithTheGoat == null || MainChar.theOneWithTheGoat.myTeam == myMaster.myTeam)
        {
            retire();
            return;
        }

        Transform toFol = MainChar.theOneWithTheGoat.transform;

        Vector2 targ = (toFol.position - transform.position).normalized;

        // The eyes shift 3.3 units from their rest position toward the target.
        followingEyes.localPosition = origPosEye + (Vector3) targ * 3.3f;

        float cuFriction = friction;

        float cForce = forceNormal;

        switch (state)
        {
            case 0:
                cForce = forceZero;
                cuFriction = friction;
                break;
            case 1:
                cuFriction = frictionPrepare;
                cForcePrepare -= .02f;
                cForce = cForcePrepare;
                break;
            case 2:

                cForce = forceDash;
                cuFriction = frictionDash;

                break;
            case 3:
                cForce = forceZero;
                cuFriction = frictionSlowDown;

                break;
            case 4:
                cForce = forceZero;
                cuFriction = frictionSlowDown;

                break;

        }

        // The master's advantage adds pull; for example, an advantage of 2 adds .01.
        cForce += myMaster.bonusAdvantage * .005f;

        targ *= cForce;

        float speedMultX = 1.2f + adv * .3f;
        // speedMultY scales friction on both axes. With friction .985 in state 0, the damping is
        // .985*1.02 ≈ 1.005 at advantage 0 and .985*1.012 ≈ .997 at advantage 1.
        float speedMultY = 1.02f - adv * 8f*.001f;

        vX += targ.x * speedMultX;
        vY += targ.y * speedMultX;

        vX *= cuFriction * speedMultY;
        vY *= cuFriction * speedMultY;



        Vector3 toPos = transform.position;
        toPos.x += vX;
        toPos.y += vY;
        // Except while preparing, the position is held to x 15..1265 and y -705..-15, and only
        // when the velocity points outward.
        if (state != 1)
        {
            if (toPos.x > 1280 - 15 && vX > 0)
            {
                toPos.x = 1280 - 15;
            }

            else if (toPos.x < 0 + 15 && vX < 0)
            {
                toPos.x = 0 + 15;
            }

            if (toPos.y > -0 - 15 && vY > 0)
            {
                toPos.y = -0 - 15;
            }

            else if (toPos.y < -720 + 15 && vY < 0)
            {
                toPos.y = -720 + 15;
            }
        }
        transform.position = toPos;
    }

    /// <summary>
    /// Only the first call acts until comeBack clears retired.
    /// </summary>
    void retire()
    {
        if (retired)
        {
            return;
        }

        // The powerup spawns 10 units farther in z than the mask. It follows the master's bubble
        // if there is one, otherwise the master's head, and the goat follows the powerup's head.
        GameObject get = Pooled.instantiate("powerup");

        Vector3 inPos = transform.position;
        inPos.z += 10;
        get.transform.position = inPos;

        Powerup pow = myPowerupVersion = get.GetComponent<Powerup>();

        pow.myMaster = myMaster;

        if (myMaster.myGoat != null)
        {
            myMaster.myGoat.beginFollow(pow.topOfHead, true);
        }
        if (myMaster.myBubble != null)
        {
            pow.beginFollow(myMaster.myBubble.transform, true);
        }

        else
        {
            pow.beginFollow(myMaster.topOfHead, true);
        }

        retired = true;
        
        pow.diff = 30;

        // fromMask receives the remaining numTime, and the mask keeps counting down the same value
        // while retired.
        pow.fromMask(numTime);

        myMaster.acquireAPowerup(pow);

        // The mask is moved far away instead of being pooled, so this same instance can come back.
        transform.Translate(new Vector3(10000, 10000f));

        // Pending phase and spawn-sound callbacks are cancelled, so no dash or sound fires while
        // retired.
        pup.CancelWaitToDo("seekerState");
        pup.CancelWaitToDo("seekerState2");
        
        pup.SetUpdate(checkIfIHaveTheGoat, "mainUpdate");

        aiIder.disappear();
    }

    /// <summary>
    /// Runs each tick while retired. It counts down the shared numTime, blinks both the mask and
    /// the powerup at 60 left, and once a rival holds the goat it brings the mask back and takes
    /// the powerup away from the master.
    /// </summary>
    private void checkIfIHaveTheGoat()
    {

        if (numTime-- <= 0)
        {
            explode();
            return;
        }

        if (numTime == 15 * 4)
        {
            GetComponent<BlinkingFlashInvisible>().Blink(15 * 4, 5, 2);
            myPowerupVersion.GetComponent<BlinkingFlashInvisible>().Blink(15 * 4, 5, 2);
        }

        if (MainChar.theOneWithTheGoat != null && MainChar.theOneWithTheGoat.myTeam != myMaster.myTeam)
        {
            comeBack();

            myPowerupVersion.getRemoved();

            myMaster.myPowerup = null;

            myPowerupVersion = null;

        }
    }

    /// <summary>
    /// The mask restarts from rest in state 0 at the powerup's x and y, keeping its own z. It stays
    /// calm and untouchable for 60 ticks, and then enableCollider restarts the chase.
    /// </summary>
    void comeBack()
    {

        retired = false;
        if (!initedForGood)
        {
            initForGood();
        }

        state = 0;

        Vector3 backPos = myPowerupVersion.transform.position;
        backPos.z = transform.position.z;
        transform.position = backPos;


        vX = vY = 0;

        force0 = 0;

        timeSpawned = 0;

        pup.SetUpdate(update, "mainUpdate");

        collider.enabled = false;
        showCalm();

        // Clears any leftover dash impulse, so it cannot keep multiplying the new velocity.
        pup.SetUpdate( null, "sustainImpulse");

        aiIder.appear();

        pup.WaitToDo(enableCollider, 30 * 2, "seekerState");

    }

    /// <summary>
    /// Starts the chase cycle: the mask becomes hittable, shows its chasing sprite and begins
    /// preparing.
    /// </summary>
    void enableCollider()
    {
        collider.enabled = true;
        showChasing();
        beginCyclePrepare();
    }

    /// <summary>
    /// The cycle runs prepare for 20+2*adv ticks, dash for 14+2*adv, and slow-down for 17+2*adv,
    /// then repeats. The casts truncate, so adv 1.7 gives 23 prepare ticks. Every step uses the
    /// "seekerState" key, so cancelling that key stops the cycle.
    /// </summary>
    private void beginCyclePrepare()
    {
        state = 1;

        cForcePrepare = forceDash;

        pup.WaitToDo(beginDash, (int)(20 + myMaster.bonusAdvantage*2), "seekerState");
    }

    private void beginDash()
    {
        // Zeroing the velocity and running two immediate updates starts the dash fresh toward the
        // current target. These extra updates also use up two ticks of numTime.
        vX = 0; vY = 0;

        state = 2;

        update(); update();

        // For 5 ticks, sustainImpulse runs alongside update and multiplies speed by 1.98 each
        // tick, about 30 times over in total.
        pup.SetUpdate(sustainImpulse, "sustainImpulse");

        // This wait has no key, so cancelling "seekerState" does not stop it.
        pup.WaitToDo(() => 
        {
            pup.SetUpdate(null, "sustainImpulse");
        }, 5);

        pup.WaitToDo(slowDash, (int)(14 + myMaster.bonusAdvantage*2), "seekerState");
    }

    void sustainImpulse()
    {
        vX *= forceDashImpulse;
        vY *= forceDashImpulse;
    }

    void slowDash()
    {
        state = 3;
        pup.WaitToDo(beginCyclePrepare, (int)(17 + myMaster.bonusAdvantage*2), "seekerState");
    }

    void updateRetired()
    {
        update();
    }

    /// <summary>
    /// Only the first call acts: it cancels the cycle, stops the master's effect and pools the
    /// mask.
    /// </summary>
    public void explode()
    {
        if (!exploded)
        {
            exploded = true;
            pup.CancelWaitToDo("seekerState");
            myMaster.stopEffect("");

            destroy();
        }
    }       

    public void similiInit()
    {

        initedForGood = false;
        
    }

    /// <summary>
    /// Per-spawn setup, run once myMaster is set. The collider stays off for 60 ticks before the
    /// chase starts. The spawn sound plays 20 ticks later on "seekerState2", through the controller
    /// for a human master.
    /// </summary>
    public void init2()
    {
        myPowerupVersion = null;

        timeSpawned = 0;

        retired = false;

        exploded = false;

        force = UnityEngine.Random.Range(.28f, .26f);

        friction = UnityEngine.Random.Range(.982f, .988f);

        force2 = force;

        collider.enabled = false;

        aiIder.appear();

        pup.WaitToDo(enableCollider, 30 * 2, "seekerState");

		if (!myMaster.isAI)
		{
            pup.WaitToDo(() => 
            {
			    AudioController.PlayWithController("Seeker Mask Spawn", myMaster.getMyUserId());
            }, 10 * 2, "seekerState2");
		}
		
		else
        {
            pup.WaitToDo(() =>
            {
			    AudioController.Play("Seeker Mask Spawn", myMaster.getMyUserId());
            }, 10 * 2, "seekerState2");
		}

        pup.SetUpdate(update, "mainUpdate");

        vX = vY = 0;

        force0 = 0;

        state = 0;

        transform.Translate(0, 0, -20);

        numStolen = 0;

        numTime = 14 * 4 * 15;

        SpriteColor.instance.turnWhite();

        // Body and eye start opaque black, and the sprite names come from the master's color
        // number.
        colorEye.color = spr.color = new Color(0, 0, 0, 1);




        showCalm();

        colorEye.SetSprite("mask_eye_p" + myMaster.myInfo.color);
    }

    void showCalm()
    {
        spr.SetSprite("mask_idle_p" + myMaster.myInfo.color);
        followingEyes.renderer.enabled = false;
    }
    void showChasing()
    {
        spr.SetSprite("mask_action_p" + myMaster.myInfo.color);
        followingEyes.renderer.enabled = true;
    }

    public void destroy()
    {
        pool.pool();
    }

    /// <summary>
    /// The touching MainChar handles the hit, and the result of touchSeeker is not used here.
    /// </summary>
    protected void attackCollision(CollisionInfo inf)
    {
        var mm = inf.toucher.GetComponent<MainChar>();

        if (mm && mm.touchSeeker(this))
        {
            
        }
    }

    /// <summary>
    /// Only a slash ("bubble") from another toucher, arriving 10 or more ticks after spawn, counts.
    /// It knocks the mask 15 units per tick away from the slash center, puts it in state 4, and
    /// keeps it calm and untouchable for 35 ticks. A non-initial slash adds a repel to its team's
    /// stats.
    /// </summary>
    protected void weakCollision(CollisionInfo inf)
    {
        if (inf.tag == "bubble" && inf.toucher != myMaster && timeSpawned >= 10)
        {
            var sd = inf.toucher.GetComponent<SlashDash>();

            if (sd != null)
            {
                Vector3 dif = (transform.position - sd.collider.bounds.center).normalized;

                dif *= 15;

                vX = dif.x;
                vY = dif.y;

                if (!sd.initial)
                {
                    sd.myMaster.myTeam.playerStats.SeekerRepelled++;
                }

                state = 4;
                collider.enabled = false;
                showCalm();
                
                // update also takes the "sustainImpulse" slot, so it runs twice per tick until
                // beginDash or comeBack replaces that slot.
                pup.SetUpdate(update, "sustainImpulse");

                pup.WaitToDo(enableCollider, 35, "seekerState");
            }
        }
    }

    public Collider getCollider(string type)
    {
        return null;
    }

    internal void returnToMaster()
    {
        AudioController.Play("Seeker Mask Attack");
       
        retire();
    }

    /// <summary>
    /// Spawn flash. The mask is placed under a helper transform with its visual center on the
    /// helper's origin, so scaling pivots on the sprite's center. The scale goes .5 to 3 in 0.1 s,
    /// then callBack_start shrinks it to 1 and spawns a sparkle, and finishInit unparents it.
    /// Updates stay suspended until initForGood.
    /// </summary>
    internal void stopMeInitFlashAndStuff()
    {
        if (centerer == null)
        {
            centerer = new GameObject().transform;
        }

        centerer.localPosition = transform.localPosition;

        var off = renderer.bounds.center - transform.position;
        transform.parent = centerer;


        transform.localPosition = -off;

        spr.color = Color.white;

        centerer.localScale = new Vector3(.5f, .5f, 1);

        pup.Tween(spr, .15f, new TweenParms().
                                Prop("color", Color.black).Delay(0.1f), "col");
        pup.Tween(centerer, .1f, new TweenParms().
                                Prop("localScale", new Vector3(3, 3, 1)).Ease(EaseType.EaseOutQuad).
                                OnComplete(callBack_start), "col2");

        pup.SuspendUpdate(null);
    }

    void callBack_start(TweenEvent p_callbackData)
    {

        pup.Tween(centerer, .2f, new TweenParms().
                                Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInQuad).
                                OnComplete(finishInit), "col2");

        Pooled.instantiate("sparkle").transform.position = centerer.position + new Vector3(10, 10, -1);
    }
    void finishInit(TweenEvent p_callbackData)
    {
        transform.parent = null;

        centerer.transform.position = new Vector3(-1000, -1000);
    }

    internal void initForGood()
    {
        initedForGood = true;

        pup.ResumeUpdate();
    }
}
