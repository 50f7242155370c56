/*
 * Drives a face that reacts to a chest event. It opens its eyes when the event starts, roars and
 * emits repeating expanding waves on generateWaves, and stops the waves when the chest is hit. In
 * the Collector, Assassin Goat, Explosive Goat and Team Explosive Goat modes it registers no
 * listeners, so none of this runs. Waves come from a pool; each tweens its scale up and fades out,
 * then returns to the pool. Spin direction alternates from wave to wave.
 */
using UnityEngine;
using Holoville.HOTween;

public class TotoGodFace : MonoBehaviour 
{
    Puppet pup;


    GameObject projectile;
    tk2dSprite projectileSpr;

    Transform eyeLeftTop;
    Transform eyeLeftBot;

    Transform eyeRightTop;
    Transform eyeRightBot;

    Transform jaws;

    /// <summary>
    /// Sign of each wave's spin, flipped after every wave and starting at random.
    /// </summary>
    int waveRot;

    void Awake()
    {
        pup = GetComponent<Puppet>();

        eyeLeftTop = transform.FindChild("eye_left_top").transform;
        eyeLeftBot = transform.FindChild("eye_left_bot").transform;

        eyeRightTop = transform.FindChild("eye_right_top").transform;
        eyeRightBot = transform.FindChild("eye_right_bot").transform;

        jaws = transform.FindChild("jaws").transform;


        waveRot = 1;
        if(Random.value < .5f)
        {
            waveRot = waveRot * (-1);
        }
    }

    void Start()
    {
        if (FPI.sessionStats.currentMode == "Collector" || FPI.sessionStats.currentMode == "Assassin Goat"
            ||FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat")
        {
            deactivateTheGod();
            return;
        }

        pup.Listen("chestEventHasStarted", openYourEyes);
        pup.Listen("chestEventShakeOver", chestHit);
        pup.Listen("generateWaves", godScream);
    }

    void godScream()
    {
        MainChar.rumbleAll(80,0,100);
        AudioController.Play("monster_horn_01");

        // Listener removed so the roar happens once.
        pup.CancelListen("generateWaves", godScream);

        Vector3 jawLowPos = jaws.position;

        // Jaw drops 40 units below its current position.
        jawLowPos.y = jawLowPos.y - 40;

        pup.Tween(jaws, 0.5f, new TweenParms().Prop("position", jawLowPos).Ease(EaseType.EaseOutBounce), "jaws"); 

        // First wave after a 15 delay. generateGodWave then reschedules itself every 9 under the
        // godWaves key until chestHit cancels it.
        pup.WaitToDo(generateGodWave, 15);
    }

    void generateGodWave()
    {
        GameObject aWave = Pooled.instantiate("Toto_god_scream_wave");

        tk2dSprite waveSpr = aWave.GetComponent<tk2dSprite>();
        Puppet wavePup = aWave.GetComponent<Puppet>();

        // Color and scale are reset because pooled waves come back faded and full-sized.
        waveSpr.color = new Color(1,1,1,1);
        waveSpr.scale = new Vector3(.01f,.01f,1);
        aWave.transform.position = transform.position 
            + new Vector3(0,-134,0);

        aWave.GetComponent<Puppet>().Tween(waveSpr, .8f, 
            new TweenParms().Prop("scale", Vector3.one).Prop("color", new Color(1,1,1,0))
            .Ease(EaseType.EaseOutCubic)
            .OnComplete( delegate(){ aWave.GetComponent<Pooled>().pool();} ),
            "thatWaveNo"+aWave.GetInstanceID());

        // Copied so the closure keeps this wave's sign after waveRot flips below.
        int waveRotten = waveRot;

        wavePup.SetUpdate(delegate(){aWaveUpdate(aWave, waveRotten);}, "waveUpd", 0, true);

        waveRot = waveRot * (-1);

        pup.WaitToDo(generateGodWave, 9, "godWaves");
    }

    /// <summary>
    /// randRot is the sign: -1 selects -0.5, 1 selects 0.5. The step also adds the rotation
    /// quaternion's z component, so the per-frame turn changes as the wave rotates.
    /// </summary>
    void aWaveUpdate(GameObject theWave, float randRot)
    {

        float rotter = theWave.transform.localRotation.z;

        float toBeAdded = .5f;
        if(randRot < .5f)
        {
            toBeAdded = toBeAdded * (-1);
        }


        rotter += toBeAdded;

        theWave.transform.Rotate(0,0,rotter);

    }

    
    void openYourEyes()
    {
        pup.CancelListen("chestEventHasStarted", openYourEyes);

        // Top lids move up 17 and bottom lids down 17, each with a bouncing half-second tween.
        Vector3 toto = eyeLeftTop.position;
        toto.y = toto.y + 17;
        pup.Tween(eyeLeftTop, 0.5f, new TweenParms().Prop("position", toto).Ease(EaseType.EaseOutBounce), "eyeLeftTop");
        toto = eyeLeftBot.position;
        toto.y = toto.y - 17;
        pup.Tween(eyeLeftBot, 0.5f, new TweenParms().Prop("position", toto).Ease(EaseType.EaseOutBounce), "eyeLeftBot");

        toto = eyeRightTop.position;
        toto.y = toto.y + 17;
        pup.Tween(eyeRightTop, 0.5f, new TweenParms().Prop("position", toto).Ease(EaseType.EaseOutBounce), "eyeRightTop");
        toto = eyeRightBot.position;
        toto.y = toto.y - 17;
        pup.Tween(eyeRightBot, 0.5f, new TweenParms().Prop("position", toto).Ease(EaseType.EaseOutBounce), "eyeRightBot");
    }

    void chestHit()
    {
        // Stops the wave loop; waves already spawned finish their tweens.
        pup.CancelWaitToDo("godWaves");

        GameMaster.caller.Call("chestHitChestHit");
    }

    void deactivateTheGod()
    {
    }

}
