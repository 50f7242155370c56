/*
 * Runs a floating ball that players can kick. It bobs on a sine wave while idle. A kick while
 * enabled charges the ball for 75 units: it flies fast, turns its attack collider on, remembers
 * the kicker and shows that player's sprite. unKick then leaves it disabled until restart, 25
 * units later. A kick while disabled only knocks it away more slowly. Both kinds of kick swap the
 * "mainUpdate" slot to updateKick, which damps velocity and hands the slot back when the ball
 * nearly stops.
 */
using UnityEngine;
using Holoville.HOTween;



public class ElectricBall : BasicEntity
{
    private bool electrified = false;
    public MainChar myMaster;
    
    private Collider attackCol = null;
    private Collider weakCol = null;
    
    private bool onCooldown = false;
    
    private int currSparks = 0;
    
    private tk2dSprite spr;

    private float sinePhase = 0;
    private bool justCollided = false;
    
    private bool isEnabled = false;
    
    private bool disabledKick = false;

    void Awake()
    {
        colIdentity = "electricBall";

        attackCol = getCollider("attackCollision");
        weakCol = getCollider("weakCollision");
        
        spr = GetComponent<tk2dSprite>();
        

        // The attack collider stays off until a charged kick, and the weak collider is on until
        // then.
        attackCol.enabled = false;
    }

    void Start()
    {
        init();
        isEnabled = true;
        rig.angularVelocity = new Vector3(0,0,3);
    }

    public void getKicked(MainChar mChar, Vector3 direction)
    {
    	if(isEnabled){
    		disabledKick = false;
	        // Charged speed 1500 damped by 0.993 per update falls to about 743 after 100 updates.
	        // Each collision also cuts 17% off the speed.
	        rig.velocity = direction * 1500;
			electrified = true;

	        weakCol.enabled = false;
	        pup.WaitToDo(unKick, 75, "unkick");



	        myMaster = mChar;
	        attackCol.enabled = true;

	        pup.SetUpdate(updateKick, "mainUpdate");


	        // restart fires 25 units after unKick, so for that gap the ball is deactivated and a
	        // kick only pushes it.
	        pup.WaitToDo(restart, 100, "restart");

	        spr.SetSprite("electricBall_charged" + myMaster.mp.myPlayer);
	        rig.angularVelocity = new Vector3(0,0,20);
	        
      	} else{
      		disabledKick = true;
      		// A kick while disabled uses 1000 damped by 0.94, which falls below 1 after about 112
      		// updates.
      		rig.velocity = direction * 1000;
      		pup.SetUpdate(updateKick, "mainUpdate");
      		rig.angularVelocity = new Vector3(0,0,10);
      	}
    }

    void unKick2()
    {
        weakCol.enabled = true;
    }
    
    void restart()
    {
    	isEnabled = true;
    	spr.SetSprite("electricBall_idle");
    }
    
    void unKick()
    {
    	
        weakCol.enabled = true;

        currSparks = 0;


        electrified = false;
        isEnabled = false;
        attackCol.enabled = false;

        spr.SetSprite("electricBall_deactivated");
    }

    void OnCollisionEnter(Collision col)
    {
        
        if (electrified == true)
        {
            rig.velocity = rig.velocity * 0.83f;

            
        }
    }
    
    private void removeJustCollided()
    {
        justCollided = false;
    }

    private void unCooldown()
    {
        onCooldown = false;
    }

    public void updateKick()
    {
        if (rig.angularVelocity.magnitude > 1)
            rig.angularVelocity *= 0.9f;
        if (electrified == true)
        {
            rig.velocity = rig.velocity * 0.993f;
           
        }
        else if(disabledKick == true){
        	
        	
        	rig.velocity = rig.velocity * 0.94f;
        } else{
            // Used after unKick while the ball is still moving.
            rig.velocity = rig.velocity * 0.88f;
            
        }
        if (rig.velocity.magnitude < 1)
        {
            rig.velocity = Vector3.zero;
            // Below speed 1 the ball stops and the slot goes back to BasicEntity's update.
            pup.SetUpdate(base.update, "mainUpdate");
        }
    }
    
    public override void update()
    {
        if (rig.angularVelocity.magnitude > 1)
            rig.angularVelocity *= 0.9f;
        rig.velocity *= 0.8f;
        
        
        sinePhase += 0.07f;
        // Adds sin(phase)·11 to vertical velocity each update, while the ×0.8 damping keeps the
        // bob bounded.
        rig.velocity += new Vector3(0, Mathf.Sin(sinePhase) * 11, 0);
        
    }
}
