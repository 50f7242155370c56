/*
 * A single bubble entity that can trap a character, carry them while they steer it from inside,
 * and be kicked by others. The puppet swaps its physics routine under the mainUpdate key: update
 * for idle bobbing, updateKick after a kick, updateGrab while holding someone. A separate
 * frictionControl slot handles short braking bursts. trap moves the bubble onto a character and
 * calls getTrapped; grab records the holder, and release returns the bubble to idle and re-enables
 * it after a delay. Kicking a bubble whose occupant has the goat passes the goat to the kicker.
 */
using UnityEngine;

public class TrappingBubble : BasicEntity {

    bool electrified;
    public MainChar myMaster;

    
    Collider attackCol;

    Collider weakCol;

    bool onCooldown;

    int currSparks;

    tk2dSprite spr;
    Transform bubbleMaker;

    float sinePhase;

    bool justCollided;
    bool isEnabled;
    bool disabledKick;

    bool grabbing;
    public MainChar myGrabbed;
    bool beginningToRelease;

    public MainChar myHitter;

    /// <summary>
    /// Static handle to the last bubble to run Awake, cleared in OnDestroy.
    /// </summary>
    public static TrappingBubble instance;

    ColliderContainer collectorCol;

    /// <summary>
    /// Counts down in directionUpdate. getKickedFromInside bursts bubbles only once it reaches 0,
    /// then resets it to 45..89.
    /// </summary>
    int burstBubbleTimer;

	void Awake()
    {
        instance = this;
        colIdentity = "trappingBubble";

        collectorCol = getCollider("collectorCollision").GetComponent<ColliderContainer>();

        weakCol = transform.FindChild("colliderContainer").collider;
    
        spr = GetComponent<tk2dSprite>();

        bubbleMaker = transform.FindChild("bubbleMaker");

        weakCol.enabled = true;

        // Stops the bubble's own collider from colliding with its child box collider when that
        // child is enabled.
        if(GetComponentInChildren<BoxCollider>() && GetComponentInChildren<BoxCollider>().enabled)
        Physics.IgnoreCollision(collider,GetComponentInChildren<BoxCollider>());

        Master.caller.Listen("endGameplay", onEndGameplay);
        GameMaster.caller.Listen("ready",onReady);

	}

    void onEndGameplay()
    {
        Destroy(gameObject);
    }

    protected virtual void onReady()
    {

        // Collector mode removes the bubble; the Explosive Goat modes park it far outside play.
        if(FPI.sessionStats.currentMode == "Collector")
            Destroy(gameObject);
        else if(FPI.sessionStats.currentMode == "Explosive Goat"
                || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            transform.position = new Vector3(-10000, -10000, transform.position.z);
        }
    }

    void OnDestroy()
    {
        Master.caller.CancelListen("endGameplay", onEndGameplay);
        Destroy();
    }

    /// <summary>
    /// Parameterless method that only clears the static instance; it is separate from
    /// Object.Destroy.
    /// </summary>
    void Destroy()
    {
        instance = null;
    }
    void Start () 
    {

        init();

        isEnabled = true;
        rig.angularVelocity = new Vector3(0,0,3);
        
	}

    public void getKicked(MainChar mChar, Vector3 direction)
    {
        // The occupant cannot kick its own bubble.
        if(mChar == myGrabbed)
            return;

        // myHitter is cleared after a 30 delay.
        pup.WaitToDo(unHit, 30);

        disabledKick = true;


        // direction is scaled by 1000, so a unit vector gives speed 1000.
        rig.velocity = direction * 1000;

        // While holding someone, updateGrab keeps control; otherwise kick damping takes over
        // mainUpdate.
        if(!grabbing)
            pup.SetUpdate(updateKick, "mainUpdate");

        rig.angularVelocity = new Vector3(0,0,10);

        if (myGrabbed != null)
        {

            // Goat transfer: the occupant loses it, and the kicker takes the shared FollowingGoat
            // and is recorded as hitter.
            if (myGrabbed.hasTheGoat && mChar != myGrabbed)
            {
                myGrabbed.loseTheGoat();

                myHitter = mChar;

                mChar.AcquireGoat(FollowingGoat.instance);
            }
            // Applied once right away to damp the new velocity.
            updateGrab();

        }

    }

    void unHit()
    {
        myHitter = null;
    }

    void restart()
    {
        isEnabled = true;

    }

    /// <summary>
    /// Clears sparks and electrification and disables the bubble until restart sets isEnabled
    /// again.
    /// </summary>
    void unKick()
    {
        weakCol.enabled = true;
        currSparks = 0;
        electrified = false;
        isEnabled = false;

    }

    void OnCollisionEnter(Collision col)
    {
        if(electrified)
        {
            // While electrified, each collision cuts speed to 83%.
            rig.velocity = rig.velocity * .83f;
        }
    }

    public void grab(MainChar mChar)
    {
        collectorCol.mediator = mChar;

        weakCol.enabled = true;

        // Pending waits keyed unkick and restart are cancelled so they cannot fire during this
        // grab.
        pup.CancelWaitToDo("unkick");
        pup.SetUpdate(updateGrab, "mainUpdate");
        pup.CancelWaitToDo("restart");
         
        grabbing = true;
        myGrabbed = mChar;

        getCollider("collectorCollision").GetComponent<ColliderContainer>().mediator = mChar;

        // Extra 0.92 braking per frame runs until unFurtherFriction removes it after 4 and
        // multiplies speed by 0.8 once.
        pup.SetUpdate(furtherFriction, "frictionControl");
        pup.WaitToDo(unFurtherFriction, 4, "unfurtherFriction");

        pup.SetUpdate(directionUpdate, "directionUpdate");

        NormalParticleExplosion npe = Pooled.instantiate("particles/bubbles/bubbleParticle_EnterFish").GetComponent<NormalParticleExplosion>();

        npe.explode(transform.position + new Vector3(0,0,167));

    }

    /// <summary>
    /// Matches the sprite and bubble emitter to the occupant's facing: it forces a positive x, then
    /// negates it when looksStraight is false. Each call also ticks burstBubbleTimer down by one.
    /// </summary>
    void directionUpdate()
    {
        Vector3 newScale = spr.scale;

        newScale.x = Mathf.Abs(spr.scale.x);

        Vector3 bubbMakPosNewScale = bubbleMaker.localPosition;

        bubbMakPosNewScale.x = Mathf.Abs(bubbleMaker.localPosition.x);

        if(!myGrabbed.looksStraight)
        { 
            newScale.x = newScale.x  * (-1);
            bubbMakPosNewScale.x = bubbMakPosNewScale.x * (-1);
        }

        spr.scale = newScale;
        bubbleMaker.localPosition = bubbMakPosNewScale;

        burstBubbleTimer -= 1;
    }
    void updateGrab()
    {
        vX = vY = 0;

        // Above speed 600 damping is 0.93, otherwise 0.96. Example: 1000 becomes 930, and 500
        // becomes 480.
        if(rig.velocity.magnitude > 600)
        {
            rig.velocity = rig.velocity * (.93f);
        }
        else
        {
            rig.velocity = rig.velocity * (.96f);
        }
    }

    void removeJustCollided()
    {
        justCollided = false;
    }

    void unCooldown()
    {
        onCooldown = false;
    }

    /// <summary>
    /// Damping is 0.98 when electrified, 0.94 after an outside kick, otherwise 0.88. Below speed 1
    /// the bubble stops and mainUpdate goes back to idle update.
    /// </summary>
    public void updateKick()
    {
        if(rig.angularVelocity.magnitude > 1)
        {
            rig.angularVelocity = rig.angularVelocity * .9f;
        }

        if(electrified)
        {

            rig.velocity = rig.velocity * .98f;
        }
        else if(disabledKick)
        {
            rig.velocity = rig.velocity * .94f;
        }
        else
        {
            rig.velocity = rig.velocity * .88f;
        }

        if(rig.velocity.magnitude < 1)
        {
            rig.velocity = Vector3.zero;
            pup.SetUpdate(update, "mainUpdate");
        }
    }

    /// <summary>
    /// Steering from inside: speed first drops to 96%, then gains input times 450, so vX 1 adds 450
    /// to x. A short braking burst follows, and the sprite squashes along the push axis before
    /// springing back to 0.7.
    /// </summary>
    public void getKickedFromInside(float vX, float vY)
    {
        rig.velocity = rig.velocity * .96f;


        rig.velocity = rig.velocity + new Vector3(vX * 450, vY * 450,0);

        pup.SetUpdate(furtherFriction, "frictionControl");
        pup.WaitToDo(unFurtherFriction, 5, "unfurtherFriction");


        float absVX = Mathf.Abs(vX);
        float absVY = Mathf.Abs(vY);

        Vector3 newScale = new Vector3(.7f, .7f, 1);
        Vector3 originalScale = new Vector3(.7f, .7f, 1);

        // Horizontal input narrows x and stretches y by 0.15 per unit, so vX 1 gives 0.55 by 0.85.
        // Vertical input does the opposite.
        if( absVX > absVY)
        {
            newScale.x = newScale.x - absVX * .15f;
            newScale.y = newScale.y + absVX * .15f;
        }
        else
        {
            newScale.x = newScale.x + absVY * .15f;
            newScale.y = newScale.y - absVY * .15f;
        }

        // Reads the occupant's facing, so myGrabbed must be set. Both scales flip so the tween
        // ends mirrored too.
        if(!myGrabbed.looksStraight)
        {
            newScale.x *= -1;
            originalScale.x *= -1;
        }

        spr.scale = newScale;

        pup.Tween(spr, 1, new Holoville.HOTween.TweenParms().Prop("scale", originalScale).Ease(Holoville.HOTween.EaseType.EaseOutElastic),"boing");

        AudioController.Play("player_dashwater_003");

        if(burstBubbleTimer <= 0)
        {
            // Integer Random.Range excludes the upper bound, giving types 4 to 9.
            int bubbleType = Random.Range(4,10);

            NormalParticleExplosion npe = Pooled.instantiate("particles/bubbles/bubbleParticle_"+bubbleType).GetComponent<NormalParticleExplosion>();

            npe.explode(transform, new Vector3(10,0,117), false);

            burstBubbleTimer = Random.Range(45,90);
        }


    }

    public void getPushed(float vX, float vY)
    {
        // Adds input times 15 and cancels any braking burst.
        rig.velocity = rig.velocity + new Vector3(vX * 15, vY * 15,0);

        pup.SetUpdate(null, "frictionControl");
    }

    void unFurtherFriction()
    {
        pup.SetUpdate(null, "frictionControl");
        rig.velocity = rig.velocity * .8f;
    }

    void furtherFriction()
    {
        rig.velocity = rig.velocity * .92f;
    }

    /// <summary>
    /// Idle: spin decays by 0.85 and speed by 0.98. A sine of amplitude 4 added to vertical
    /// velocity makes the bubble bob; at 0.075 per call, one cycle takes about 84 calls.
    /// </summary>
    public override void update()
    {
        if(rig.angularVelocity.magnitude > 1)
        {
            rig.angularVelocity = rig.angularVelocity * .85f;
        }

        sinePhase += .075f;


        rig.velocity = rig.velocity * .98f;

        rig.velocity += new Vector3(0, Mathf.Sin(sinePhase) * 4,0);

    }

    internal void release()
    {
        electrified = false;

        unKick();
        pup.SetUpdate(update, "mainUpdate");

        grabbing = false;

        // Re-enabled after a 60 delay unless a new grab cancels it.
        pup.WaitToDo(restart, 60, "restart");

        myMaster = null;
        myGrabbed = null;
        pup.SetUpdate(null, "directionUpdate");

        beginningToRelease = false;

        // Restores a slow idle spin if it had nearly stopped.
        if(rig.angularVelocity.magnitude < 1)
            rig.angularVelocity = new Vector3(0,0,3);

    }

    internal void beginRelease()
    {
        beginningToRelease = true;
    }

    internal void trap(MainChar mainChar)
    {
        // Any current occupant is released first, so only one character is held.
        if(myGrabbed)
            myGrabbed.releaseFromBubble();

        collectorCol.setMediator(mainChar);

        Vector3 pos = transform.position;
        Vector3 mcPos = mainChar.transform.position;

        // Only x and y follow the character; the bubble keeps its own depth.
        pos.x = mcPos.x;
        pos.y = mcPos.y;

        transform.position = pos;

        mainChar.getTrapped(this);
    }

    internal void almostStop()
    {
        // Reverses and shrinks velocity, so 100 becomes -15.
        rig.velocity = rig.velocity * -.15f;
    }
}
