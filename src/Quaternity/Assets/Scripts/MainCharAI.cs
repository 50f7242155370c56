/*
 * Drives a computer-controlled character each tick. findNewTarget scores every registered
 * AIidentifier to pick a goal and the path node it belongs to. findPathToTarget builds several
 * candidate node paths toward that node and keeps the best-scoring one, and findShortcut cuts it
 * short to the furthest visible point, which becomes immediateDestination. AIupdate steers toward
 * that point, blended with a pull from the best nearby point of interest
 * (findImmediateObjectives), and applies flight physics; once cooldowns allow, aiDashControl asks
 * getLToTarget for an L-shaped, axis-aligned dash and starts it. The static targets and ais lists
 * are shared by every instance: addIdentifier and removeIdentifier maintain them and reset clears
 * them. Awake registers the instance, Start derives speed and cooldowns from difficulty, and onGo
 * schedules removeSquareCol, which installs AIupdate; stuns, dash-throughs and geyser dashes
 * remove and reinstall it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses MainChar's movement, dash and collision state (vX, vY, dashing, dashDirTo,
/// destructibleBlockTarget) and overrides its hooks to remove or reinstall the AI update around
/// dashes, stuns and collisions.
/// </summary>
public class MainCharAI : MainChar
{

    /// <summary>
    /// currentTarget is the next thing the plan steers through: the first real step of a fresh
    /// path, or the chosen goal itself. findImmediateObjectives takes it out of nearbyPOIs, and a
    /// vanished goal clears it.
    /// </summary>
    AIidentifier currentTarget, nextNode;
    /// <summary>
    /// Targets close enough and in line of sight to affect steering. Every findNewTarget call
    /// rebuilds the list from scratch, and findImmediateObjectives sorts it by findInterest.
    /// </summary>
    List<AIidentifier> nearbyPOIs = new List<AIidentifier>();
    /// <summary>
    /// Path node the current goal belongs to; findPathFromPath stops extending a path once it
    /// reaches this node or ultimateTarget.
    /// </summary>
    AIPathNode ultimateTargetNode;
    /// <summary>
    /// The goal itself. When no better object exists it is set to ultimateTargetNode, so it can be
    /// a node as well as a character, coin, gem, powerup or altar.
    /// </summary>
    AIidentifier ultimateTarget;
    Vector3 myPos;
    /// <summary>
    /// Ticks left before getPath runs again. Setting it to 0 forces a re-plan on the next AIupdate
    /// tick, which many recovery paths below do.
    /// </summary>
    int curEvaluateTargetInterval, evaluateTargetInterval = 10;
    /// <summary>
    /// World point AIupdate steers toward. findShortcut normally writes it; while this character is
    /// theKnockingOne, a stop-short point near the goal replaces it.
    /// </summary>
    Vector3 immediateDestination;
    AIPathInCalc myPath;
    /// <summary>
    /// Per-tick acceleration factor, recomputed from difficulty in Start before any movement reads
    /// it.
    /// </summary>
    float totalSpd = 0.42f;
    /// <summary>
    /// Scaled in Start by 1 + (3 - difficulty).
    /// </summary>
    public int totDashCooldown = 10;

    /// <summary>
    /// sameUltimateGoal and sameUltimateNode record whether the latest findNewTarget kept the
    /// previous goal or node, so findPathToTarget can weigh the path already held. readyForAI is
    /// set once removeSquareCol has switched colliders.
    /// </summary>
    bool sameUltimateGoal, sameUltimateNode, readyForAI;
    /// <summary>
    /// secondaryStrength, clamped to 0..1, is how much secondaryDirection replaces the path
    /// direction. secondaryDirection is the unit vector toward or away from the top nearby target;
    /// both are reset by each findImmediateObjectives call.
    /// </summary>
    float secondaryStrength;
    Vector2 secondaryDirection;
    int distToDash;
    int evalImmediateInterval;
    /// <summary>
    /// Goals excluded from findNewTarget after doNotGoToUltimate; clearTheDontGos empties the set
    /// 30 ticks later.
    /// </summary>
    HashSet<AIidentifier> doNotGo = new HashSet<AIidentifier>();
    /// <summary>
    /// Consecutive ticks spent within 80 units of a node goal; above 6 the node is given up.
    /// </summary>
    int curTimeNearUltimateTarget;
    /// <summary>
    /// Ticks until the next kick while trapped in a bubble.
    /// </summary>
    int bubbleDashCooldown;
    [SerializeField]
    Material[] dashMaterials;
    /// <summary>
    /// Turn-around hysteresis: facing can flip at most once per 10 ticks of disagreement with the
    /// steering direction.
    /// </summary>
    int changeFaceCooldown;
    /// <summary>
    /// Whether to move away from theKnockingOne. checkDanger, findNewTarget, stunFor and the
    /// look-ahead check in AIupdate all change it.
    /// </summary>
    bool fleeing;
    /// <summary>
    /// Menu-only wandering state: sine phases for the bobbing motion and the x position being
    /// drifted toward.
    /// </summary>
    float sinPhaseX, sinPhaseY;
    float xAim;
    /// <summary>
    /// Corner point of the planned L-shaped dash, written by getLToTarget; aiDashControl turns it
    /// into a rounded direction.
    /// </summary>
    Vector2 targetDash;
    /// <summary>
    /// True when immediateDestination sits exactly on a character goal, before the velocity lead is
    /// added.
    /// </summary>
    bool immediateDestinationIsChar;
    /// <summary>
    /// Keeps a dash aimed at a hittable goal for 10 ticks after the goal was last seen; cleared
    /// whenever not dashing.
    /// </summary>
    bool followingUltimate;
    /// <summary>
    /// dashCooldownEval counts down a window after each dash start in which diagonal re-aims are
    /// refused. dashOverheat grows with each dash and decays by 1 per tick.
    /// </summary>
    int dashCooldownEval, dashOverheat;
    /// <summary>
    /// overheatOnDash blocks new dashes until dashOverheat reaches 0. feintDash blocks them for a
    /// short random time after a deliberate fake.
    /// </summary>
    bool overheatOnDash, feintDash;
    int feintDashCooldown;
    /// <summary>
    /// Random aim errors rolled at each dash start: randModif rotates the predicted aim at a moving
    /// goal, and randModif2 lengthens it.
    /// </summary>
    float randModif;
    /// <summary>
    /// Flee pressure counters for Explosive modes. betterGetOut above 30 starts fleeing.
    /// betterGetOut2 grows on every danger tick and raises the distance beyond which the threat
    /// adds pressure.
    /// </summary>
    int betterGetOut, betterGetOut2;
    float randModif2;
    /// <summary>
    /// Ticks during which a dash toward a moving goal may continue even after the goal has left
    /// that axis.
    /// </summary>
    int overshootTime;
    /// <summary>
    /// wasAimingUltimate marks that the last planned dash targeted a moving goal, which enables the
    /// overshoot rule. aiDashingThrough turns dashBeginEffective into a no-op until unDashThrough
    /// clears it.
    /// </summary>
    bool wasAimingUltimate, aiDashingThrough;
    /// <summary>
    /// Score of the object chosen by the last findNewTarget. At 100 or more, with a coin as
    /// currentTarget, findInterest gives other characters a base score of 0.
    /// </summary>
    float currentTargetInterest;
    /// <summary>
    /// When set, the knocking approach measures its direction from a point between this character
    /// and a fixed map coordinate.
    /// </summary>
    bool choosesCenter;

    /// <summary>
    /// Shared by all AI instances: targets holds every AIidentifier that can be scored, and ais
    /// holds every non-menu AI so removeIdentifier can notify them.
    /// </summary>
    static List<AIidentifier> targets = new List<AIidentifier>();
    static List<MainCharAI> ais = new List<MainCharAI>();

    /// <summary>
    /// Path node this character is in, taken from its own identifier; while it is null, AIupdate
    /// skips re-planning.
    /// </summary>
    AIPathNode nearestNode
    {
        get
        {
            return ider.myNode;
        }
    }

    /// <summary>
    /// Empties both shared lists, so anything registered afterwards starts from a clean set.
    /// </summary>
    public static void reset() {
        ais.Clear();
        targets.Clear();
    }

    protected override void Awake()
    {
        // Set before base.Awake runs, so the flag is already true during the base setup.
        isAI = true;
        base.Awake();
        // Menu copies stay out of ais and so never get goal-vanished notices.
        if (!isUI)
        {
            ais.Add(this);
        }
    }

    protected override void Start()
    {
        // Gameplay instances take the session difficulty. Attract mode forces 2, and a
        // non-showdown demo forces -1, which is turned into the easiest mode below.
        if (!isUI)
        {
            difficulty = FPI.sessionStats.aiDifficulty;
            if (FPI.sessionStats.attractMode)
                difficulty = 2;
            else if (FPI.sessionStats.demoMode && !FPI.sessionStats.showdown)
                difficulty = -1;
        }

        if (Master.eventMode && !isUI) {
            UI.getPage("aiDiffCorner").show(true, false);
            UI.setText("aiDiffCorner", difficulty.ToString());
        }

        // Speed from difficulty, with anything above 0.24 halved. At d=1: 0.17 + 0.06 = 0.23. At
        // d=2: 0.29, softened to 0.265. At d=3: capped at 2.8, giving 0.338 and then 0.289. At
        // d=-1: 0.11.
        totalSpd = 0.17f + Mathf.Min(2.8f, difficulty) / 3f * 0.18f;
        if (totalSpd > 0.24f)
        {
            totalSpd = 0.24f + (totalSpd - 0.24f) * 0.5f;
        }

        if (difficulty == -1)
        {
            difficulty = 0;
            realEasy = true;
        }
        // (int)(10 * (1 + 3 - difficulty)): 40 at d=0, 30 at d=1 and 10 at d=3, so easier AIs wait
        // longer between dashes.
        totDashCooldown = (int)(totDashCooldown * (1f + (3 - difficulty)));

        if (!isUI && !FPI.sessionStats.attractMode)
        {
            // Each pair of teams beyond two lowers difficulty by 0.33 (4 teams: -0.33). This
            // happens after speed and cooldown are derived, so only later readers see the lower
            // value.
            difficulty -= Mathf.Max(0.33f * (PlayerManager.teams.Count - 2) / 2f, 0);
        }

        // Each "reconfigurePath" notice discards the cached path and both goals.
        pup.Listen("reconfigurePath", onReconfigurePath);

        base.Start();
    }

    /// <summary>
    /// Drops the path and both goals and zeroes the re-plan countdown, so the next AIupdate tick
    /// with a valid nearestNode runs getPath from scratch. Most error handlers here use it to
    /// recover.
    /// </summary>
    void onReconfigurePath()
    {
        myPath = null;
        currentTarget = null;
        ultimateTarget = null;
        ultimateTargetNode = null;
        curEvaluateTargetInterval = 0;
    }

    protected override void onGo()
    {
        base.onGo();
        // Easier AIs dash slower: speed 16 at difficulty 0 or below and 13 in the easiest mode;
        // otherwise the base value stays.
        if (difficulty <= 0)
        {
            dashSpeed = 16;
        }
        if (realEasy)
        {
            dashSpeed = 13;
        }
        // Random start delay of 0 to 60 - 20*difficulty ticks (0 to 40 at d=1); above difficulty 2
        // it is only 0 to 4.
        int time = (int)Random.Range(0, 60 - difficulty * 20);
        if (difficulty > 2)
        {
            time = Random.Range(0, 5);
        }
        // After the delay the opening dash is cut off and the collider is switched, which installs
        // AIupdate.
        pup.WaitToDo(() => {
            interruptDashOnHit(false, false);
            removeSquareCol();
        }, time);
        // Threat evaluation runs every tick from here on, whether or not AIupdate is installed.
        pup.SetUpdate(checkDanger, "checkDanger");
    }

    /// <summary>
    /// Updates the flee state from theKnockingOne. In Explosive modes, pressure in betterGetOut
    /// builds when the threat is far, hidden or outside its blast. It drains when this character is
    /// inside the blast with a clear line to it. Outside those modes any knocker sets fleeing at
    /// once. With no knocker nothing happens here; findNewTarget clears the counters.
    /// </summary>
    void checkDanger()
    {
        if (MainChar.theKnockingOne != null)
        {
            AIidentifier it = MainChar.theKnockingOne.ider;
            if (FPI.sessionStats.currentMode.Contains("Explosive"))
            {
                betterGetOut2++;
                betterGetOut++;
                // The floor of -10 limits how far the decay below can push the counter under zero.
                if (betterGetOut < -10)
                    betterGetOut = -10;
                // getLToTarget reads ultimateTarget when ultimate is true, so the threat is
                // swapped in for the test and the real goal is restored afterwards. justTest
                // leaves targetDash untouched.
                AIidentifier x = ultimateTarget;
                ultimateTarget = it;
                bool seesItThroughAList = getLToTarget(it.transform.position, true, true);
                ultimateTarget = x;

                float mag = (it.trans.position - myTrans.position).magnitude;
                // Blast radius estimate: 100 + 140*Powerup.range, e.g. 170 at range 0.5.
                float myRad = (100 + Powerup.range * (140));
                bool inBlow = mag < myRad;

                // The distance cut-off is 3*betterGetOut2, so as danger ticks pile up, only
                // ever-farther threats still add pressure.
                if (mag > betterGetOut2*3)
                {
                    betterGetOut++;
                }

                if (!seesItThroughAList)
                {
                    if (betterGetOut2 > 30)
                        betterGetOut++;

                    betterGetOut += 2;
                }
                if (!inBlow)
                {
                    if (betterGetOut2 > 40)
                    {
                        betterGetOut++;
                    }
                    betterGetOut += 2;
                }
                else if (seesItThroughAList && betterGetOut < 30)
                {
                    // Inside the blast with a clear line: pressure drains by 3 per tick and the
                    // age counter by 1, but only while pressure is under 30.
                    betterGetOut2--;
                    betterGetOut -= 3;
                }

                // Crossing 30 starts fleeing. While fleeing, each tick inside the blast with a
                // clear line keeps 80% of the pressure. When it falls under 5, fleeing ends and
                // any positive remainder is pushed below zero (4 becomes -6), so fleeing does not
                // restart on the next tick.
                if (betterGetOut > 30 && !fleeing)
                {
                    fleeing = true;
                }
                else if (inBlow && fleeing && seesItThroughAList)
                {
                    betterGetOut = (int)(betterGetOut * 0.8f);
                    if (betterGetOut < 5)
                    {
                        if (betterGetOut > 0)
                        {
                            betterGetOut -= 10;
                        }
                        fleeing = false;
                    }
                }
            }
            else
            {
                // Outside Explosive modes, any active knocker makes this AI flee; only
                // findNewTarget resets it once the knocker is gone.
                fleeing = true;
            }
        }
    }

    /// <summary>
    /// Runs only when a child named "Sphere" exists. It disables the main collider, enables the
    /// sphere's and installs AIupdate, and sets readyForAI so interruptDashOnHit does not repeat
    /// the switch.
    /// </summary>
    void removeSquareCol()
    {
        if (transform.FindChild("Sphere"))
        {
            readyForAI = true;
            collider.enabled = false;
            pup.SetUpdate(AIupdate, "aiUpdate");
            transform.FindChild("Sphere").collider.enabled = true;
        }
    }

    public override void interruptDashOnHit(bool onWall = false, bool playSound = true, bool onBlock = false)
    {
        // Cooldown set before the base handler runs: 50 - 17*difficulty ticks, e.g. 33 at d=1 and
        // 16 at d=2; onBlock below replaces it.
        dashCooldown = (int)(50 - difficulty * 17);
        base.interruptDashOnHit(onWall, playSound, onBlock);
        // If the collider switch has not happened yet and the round is past its beginning, it is
        // done here.
        if (!readyForAI && !beginning)
        {
            removeSquareCol();
        }
        // During the beginning only the sphere collider is re-enabled and AIupdate is not
        // installed. Later, AIupdate is reinstalled unless a geyser dash owns the movement.
        if (!beginning)
        {
            if (!dashingGeyser)
            {
                pup.SetUpdate(AIupdate, "aiUpdate");
            }
            
        }
        else
        {
            sphereCol.enabled = true;
        }
        if (onBlock)
        {
            // Bouncing off a block gives a short random cooldown of 7-2d to 10-2d ticks (5 to 8 at
            // d=1) and clears overheat and follow state.
            dashCooldown = (int)Random.Range(7 - difficulty * 2, 10 - difficulty * 2);
            dashCooldownEval = dashOverheat = dashCooldownEval = 0;
            overheatOnDash = followingUltimate= false;
        }
    }

    /// <summary>
    /// Menu-screen variant: random sine phases make several characters bob out of step,
    /// wanderAround takes the "aiUpdate" slot, and physics is turned off.
    /// </summary>
    protected override void onActivateTotosUI()
    {
        base.onActivateTotosUI();
        sinPhaseX = Random.Range(0f, 3f);
        sinPhaseY = Random.Range(0f, 3f);
        pup.SetUpdate(wanderAround, "aiUpdate");
        xAim = transform.localPosition.x;
        physicsAffected = false;
    }

    /// <summary>
    /// Menu drift: vY follows a slow sine with 0.94 damping. vX is damped by 0.98 and pushed back
    /// by 0.14 per tick when more than 45 units from xAim; otherwise it wobbles on its own sine.
    /// </summary>
    void wanderAround()
    {
        vY += Mathf.Sin(sinPhaseY) * 0.07f;
        sinPhaseX += 0.023f;
        sinPhaseY += 0.025f;
        vY *= 0.94f;
        vX *= 0.98f;
        float x = myTrans.localPosition.x;
        if (xAim - 45 > x)
        {
            vX += 0.14f;
        }
        else if (xAim + 45 < x)
        {
            vX -= 0.14f;
        }
        else
        {
            vX += Mathf.Sin(sinPhaseX) * 0.05f;
        }
        // Any other menu character within 70 units on x moves xAim 120 units to the far side and
        // turns this one away from it. The clamp keeps xAim inside the band allowed for the
        // current parent page.
        int i = MainChar.activeUIChars.Count;
        while (i-- > 0)
        {
            Transform t = MainChar.activeUIChars[i];
            if (t != myTrans)
            {
                float d = t.localPosition.x - x;
                if (Mathf.Abs(d) < 70)
                {
                    if (d > 0)
                    {
                        xAim = x - 120;
                        looksStraight = false;
                    }
                    else
                    {
                        xAim = x + 120;
                        looksStraight = true;
                    }
                    if (UI.getParent(gameObject).name == "sc_modeSelect")
                    {
                        xAim = Mathf.Clamp(xAim, -170, 450);
                    }
                    else
                    {
                        xAim = Mathf.Clamp(xAim, -130, 380);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-tick brain in the "aiUpdate" slot, in a fixed order. Timers tick, re-planning and
    /// nearby-target scoring run, and the path is validated. A steering direction is then built and
    /// applied to vX/vY. Only when no goat is carried and cooldown and overheat allow does
    /// aiDashControl try a dash.
    /// </summary>
    void AIupdate()
    {
        try
        {
            if (!canControl)
                return;
            // Clones and the final dash remove this update and switch physics off; nothing in this
            // method reinstalls it.
            if (isCloneOf != null || finalDash)
            {
                pup.SetUpdate(null, "aiUpdate");
                physicsAffected = false;
                return;
            }
            myPos = myTrans.position;

            // Ground contact is cleared every tick, so the AI never stays grounded while this
            // update runs.
            if (onGround)
                forceUnground();

            dashCooldownEval--;
            if (dashOverheat > 0)
                dashOverheat--;

            feintDashCooldown--;

            // Outside a dash, the post-dash window and ultimate-follow are cleared so they cannot
            // carry over into the next dash.
            if (!dashing)
            {
                dashCooldownEval = 0;
                followingUltimate = false;
            }
            if ((isGhost) && currentAnim != "ghost")
            {
                currentAnim = "ghost";
                anim.Play("ghost");
            }

            // Re-plans when the countdown runs out and the character is in a node. A failing plan
            // resets everything instead of propagating.
            if (curEvaluateTargetInterval-- <= 0 && nearestNode != null)
            {
                try
                {
                    getPath();
                }
                catch {
                    onReconfigurePath();
                }
                // While dashing the countdown is held at 0, so re-planning repeats every tick and
                // findShortcut is queued with no delay to refresh immediateDestination mid-dash.
                if (dashing)
                {
                    curEvaluateTargetInterval = 0;
                    pup.WaitToDo(findShortcut, 0, "findShortcut");
                }
            }

            try
            {
                // Nearby-target steering is refreshed every fourth tick: the counter is reset to 3
                // and tested before decrementing (3, 2, 1, 0, then run).
                if (evalImmediateInterval-- <= 0)
                {
                    evalImmediateInterval = 3;
                    findImmediateObjectives();
                }
                // Path validation: if any step before the last has an unavailable link, or a node
                // that stops the goat carrier while this AI carries it, the path is thrown away.
                if (myPath != null)
                {
                    int i = -1;
                    while (++i < myPath.path.Count - 1)
                    {
                        if (!myPath.path[i].link.available || (myPath.path[i].link.node.stopsTheGoat && MainChar.theOneWithTheGoat == this))
                        {
                            onReconfigurePath();
                            break;
                        }
                    }
                }
                if (!stunned)
                {
                    // dir is the unit direction toward immediateDestination; dir2 keeps that
                    // unblended copy for the look-ahead fallback below.
                    Vector2 dir = (immediateDestination - myTrans.position).normalized;
                    Vector3 dir2 = dir;
                    // A node-only plan still steers, because the node becomes the goal.
                    if (ultimateTarget == null && ultimateTargetNode != null)
                    {
                        ultimateTarget = ultimateTargetNode;
                    }

                    if (ultimateTarget != null)
                    {
                        // As theKnockingOne the AI does not ram its goal; it stops short when
                        // close or when the approach line is clear.
                        if (MainChar.theKnockingOne == this)
                        {
                            Vector3 ultPos = ultimateTarget.trans.position;
                            Vector2 aDir = new Vector2();
                            if (choosesCenter)
                            {
                                // Direction is measured from a weighted average of own position
                                // and the fixed point. The weights (8-d) and (d+2) sum to 10, so
                                // at d=1 the origin is 70% own position and 30% that point.
                                aDir = (ultPos - ((myTrans.position * (8 - difficulty) + (new Vector3(637, -372) * (difficulty+2))) * 0.1f)).normalized;
                            }
                            else
                            {
                                aDir = (ultPos - myTrans.position).normalized;
                            }
                            // Radius is 60 + 135*Powerup.range. Inside it, or with sight of a
                            // point 30 units before the goal, the destination is pulled back along
                            // aDir by radius*d/3: a full radius at d=3, nothing at d=0. Otherwise
                            // it heads straight at the goal.
                            float myRad = (60 + Powerup.range * (135));
                            if ((ultimateTarget.trans.position - transform.position).magnitude < myRad || checkIfSeesCoord(ultPos + (Vector3)aDir * -30, !hasTheGoat, true))
                            {
                                Vector3 ao = -aDir * myRad * difficulty/3;
                                immediateDestination = ultPos + ao;
                            }
                            else
                            {
                                immediateDestination = ultPos;
                            }
                            dir = (immediateDestination - myTrans.position).normalized;
                        }

                        // A powerup goal is also marked as the block to break, unless one is
                        // already marked.
                        if (ultimateTarget.type == "powerup" && destructibleBlockTarget == null)
                        {
                            destructibleBlockTarget = ultimateTarget.transform;
                        }
                        // Blends path and nearby-target directions. With secondaryStrength 0.25
                        // the result is 75% path and 25% nearby pull, renormalized.
                        dir = (dir * (1f - secondaryStrength) + secondaryDirection * secondaryStrength).normalized;
                    }
                    else
                    {
                        // Without any goal the AI drifts along the nearby pull, pins its
                        // destination to itself and clears the plan for a fresh getPath.
                        dir = secondaryDirection;
                        immediateDestination = transform.position;
                        onReconfigurePath();
                    }
                    if (ultimateTarget != null)
                    {
                        // Leading a character goal: mult = clamp(distance - 100, 0, 400) / 300, so
                        // there is no lead inside 100 units and 0.5 at 250. The goal's velocity is
                        // multiplied by a random 3+d to 9-d (exactly 6 at d=3) and by mult.
                        immediateDestinationIsChar = immediateDestination == ultimateTarget.trans.position && ultimateTarget.type == "character";
                        if (immediateDestinationIsChar)
                        {
                            MainChar imc = ultimateTarget.GetComponent<MainChar>();
                            float mult = Mathf.Max(Mathf.Min((imc.transform.position - transform.position).magnitude - 100, 400), 0) / 300;
                            immediateDestination += new Vector3(imc.vX * Random.Range(3 + difficulty, 9 - difficulty), imc.vY * Random.Range(3 + difficulty, 9 - difficulty)) * mult;
                        }
                    }
                    // Facing changes only after the cooldown has run down and never mid-dash,
                    // which stops flicker when dir.x hovers around 0.
                    if (dir.x > 0 != looksStraight)
                    {
                        if (changeFaceCooldown-- <= 0 && !dashing)
                        {
                            looksStraight = dir.x > 0;
                            changeFaceCooldown = 10;
                        }
                    }
                    // A carried goat is mirrored to match facing. In the Explosive Goat modes,
                    // unless it is a team goat, it is treated as a Powerup and flipped through
                    // goScale instead.
                    if (myGoat != null && myMultiplierShower == null && !isUI)
                    {
                        if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat" || myGoat.team)
                        {
                            if (looksStraight)
                            {
                                myGoat.transform.localScale = new Vector3(-1, 1, 1);
                            }
                            else
                            {
                                myGoat.transform.localScale = new Vector3(1, 1, 1);
                            }
                        }
                        else
                        {
                            if (looksStraight)
                            {
                                ((Powerup)myGoat).goScale(new Vector3(-1, 1, 1));
                            }
                            else
                            {
                                ((Powerup)myGoat).goScale(new Vector3(1, 1, 1));
                            }
                        }

                    }

                    // A held powerup is mirrored the same way.
                    if (myPowerup != null) {
                        if (looksStraight)
                        {
                            myPowerup.goScale(new Vector3(-1, 1, 1));
                        }
                        else
                        {
                            myPowerup.goScale(new Vector3(1, 1, 1));
                        }
                    }

                    // Fleeing replaces steering with the unit vector away from the knocker, but
                    // only while pressure is above 30.
                    if (fleeing)
                    {
                        Vector3 off = myTrans.position - MainChar.theKnockingOne.transform.position;
                        Vector3 aO = off.normalized;
                        float myRad = (80 + Powerup.range * (120));
                        if (betterGetOut > 30)
                        {
                            dir = aO;
                        }
                    }

                    // Flight physics runs only when not dashing. Normal: add a =
                    // totalSpd*cSpeed*dir, damp by 0.8, then apply gravity; the steady speed
                    // before gravity is 4a per axis. Ghost: damp by 0.97, then add 0.1a, which
                    // settles near 3.3a but takes many more ticks to get there.
                    if (!dashing)
                    {
                        Vector2 spd = dir * totalSpd * cSpeed;
                        if (isGhost)
                        {
                            spd.x *= 0.1f;
                            spd.y *= 0.1f;
                            vX *= 0.97f;
                            vY *= 0.97f;
                            vX += spd.x;
                            vY += spd.y;
                        }
                        else
                        {
                            vX += spd.x;
                            vY += spd.y;
                            vX *= 0.8f;
                            vY *= 0.8f;
                            vY -= PlatformingEntity.globalGravity;
                        }
                        // Bleeding adds damping of 0.85 + 0.025*bleedingAdvantage per tick, e.g.
                        // 0.9 with advantage 2.
                        if (bleeding)
                        {
                            vX *= 0.85f + bleedingAdvantage * 0.025f;
                            vY *= 0.85f + bleedingAdvantage * 0.025f;
                        }
                    }
                    // Looks 40 units ahead along the current velocity. A blocked line while
                    // fleeing in Explosive Goat lowers the counters by 20 and 6 and stops fleeing.
                    if (!checkIfSeesCoord(transform.position + new Vector3(vX, vY).normalized * 40, false, true))
                    {
                        if (fleeing && FPI.sessionStats.currentMode.Contains("Explosive Goat"))
                        {
                            betterGetOut -= 20;
                            betterGetOut2 -= 6;
                            fleeing = false;
                        }
                        dir = dir2;
                    }
                    // More than 6 ticks near a node goal blacklists it through doNotGoToUltimate.
                    if (curTimeNearUltimateTarget > 6 && ultimateTarget == ultimateTargetNode)
                    {
                        doNotGoToUltimate();
                    }
                    // Clones that are not stunned copy this velocity.
                    if (myClonesAI != null)
                    {
                        int i = myClonesAI.Count;
                        while (i-- > 0)
                        {
                            MainCharAI mc = myClonesAI[i];
                            if (!mc.stunned)
                            {
                                mc.vX = vX;
                                mc.vY = vY;
                            }
                        }
                    }
                    // The near-goal timer counts only for node goals and only within 80 units
                    // (6400 squared) of getCharDiff, which aims 5 units below a non-character. Any
                    // other case resets it.
                    if (ultimateTarget != null)
                    {
                        if (ultimateTarget.isNode)
                        {
                            if (getCharDiff().sqrMagnitude < 6400)
                            {
                                curTimeNearUltimateTarget++;
                            }
                            else
                            {
                                curTimeNearUltimateTarget = 0;
                            }
                        }
                        else
                        {
                            curTimeNearUltimateTarget = 0;
                        }

                    }
                    else
                    {
                        curTimeNearUltimateTarget = 0;
                    }

                    // Fleeing shifts cooldown decay by difficulty-1 per tick: two extra ticks at
                    // d=3, none at d=1, and one tick added back at d=0, which cancels the
                    // decrement below.
                    if (fleeing)
                    {
                        dashCooldown -= (int)difficulty - 1;
                        dashOverheat -= (int)difficulty - 1;
                    }
                    // No dash while carrying a goat, as a ghost, or while the pre-decremented
                    // cooldown is still positive.
                    if (myGoat != null || (--dashCooldown > 0 || isGhost))
                    {
                        return;
                    }
                    // The overheat lockout lasts until dashOverheat, decayed each tick above,
                    // reaches 0.
                    if (overheatOnDash)
                    {
                        if (dashOverheat <= 0)
                        {
                            overheatOnDash = false;
                        }
                        else
                        {
                            return;
                        }
                    }

                    aiDashControl();

                    // The overshoot allowance lives only inside a dash.
                    if (!dashing && !dashing2)
                    {
                        overshootTime = 0;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors in steering reset the plan and force an immediate re-plan.
                onReconfigurePath();
                curEvaluateTargetInterval = 0;
            }
        }
        catch (System.Exception e)
        {
            // Anything thrown outside the inner block silently skips the tick.
            return;
        }
    }

    /// <summary>
    /// Picks a goal and resets the re-plan countdown to 19 - 4*difficulty ticks (15 at d=1, 7 at
    /// d=3). If a goal node exists it builds a path to it, then queues findShortcut one tick later.
    /// A missing path requests a re-plan on the next tick.
    /// </summary>
    void getPath()
    {
        try
        {
            curEvaluateTargetInterval = (int)(19 - difficulty * 4);
            findNewTarget();
            // Random 200 to 299.
            distToDash = Random.Range(200, 300);
            if (ultimateTargetNode != null)
            {
                findPathToTarget();
                if (myPath == null)
                {
                    curEvaluateTargetInterval = 0;
                    return;
                }
                // If no candidate path reaches the goal and neither the goal nor its node is in
                // line of sight, the goal is blacklisted. A character that is currently knocking
                // stays chosen.
                if (!myPath.finishesRight && !checkIfSeesItem(ultimateTarget.trans) && !checkIfSeesItem(ultimateTargetNode.trans))
                {
                    if (ultimateTarget.type != "character" || !ultimateTarget.myChar.isTheOneKnocking)
                    {
                        doNotGoToUltimate();
                    }
                }
            }
            if (myPath != null)
            {
                pup.WaitToDo(findShortcut, 1, "findShortcut");
            }
            else
            {
                curEvaluateTargetInterval = 0;
            }
        }
        catch { }
    }

    /// <summary>
    /// Decides on dashes after AIupdate's cooldown and overheat checks. It looks for an L-shaped
    /// dash to the goal first, then to immediateDestination. On success it starts a dash along the
    /// rounded direction to targetDash; when already within 30 units of targetDash it ends the
    /// running dash.
    /// </summary>
    void aiDashControl()
    {
        try
        {
            if (feintDash || overheatOnDash)
                return;
            bool seesTargetNow = false;
            if (ultimateTarget != null)
            {
                // Tests against the goal itself; this call also fills targetDash.
                seesTargetNow = getLToTarget(ultimateTarget.trans.position, true);
            }
            else
            {
                followingUltimate = false;
            }
            // If the goal is out of reach, the path point is tried instead. If it is seen and is a
            // hittable type, it is followed for 10 ticks even if sight is lost.
            if (!seesTargetNow && !followingUltimate)
            {
                seesTargetNow = getLToTarget(immediateDestination, false);
            }
            else if (ultimateTarget.type == "character" || ultimateTarget.type == "powerup" || ultimateTarget.type == "altar")
            {
                followingUltimate = true;
                pup.WaitToDo(() => { followingUltimate = false; }, 10, "followUltimate");
            }

            if (seesTargetNow && !feintDash)
            {
                // Rounding each component of the unit direction gives an axis direction.
                // targetDash shares an x or y with the current position, so the result is usually
                // (±1,0) or (0,±1); e.g. (0.96,0.28) becomes (1,0).
                Vector2 possibleDashDir = (targetDash - (Vector2)transform.position).normalized;
                possibleDashDir.x = Mathf.Round(possibleDashDir.x);
                possibleDashDir.y = Mathf.Round(possibleDashDir.y);
                // A dash in the same direction is already running, so nothing restarts. No new
                // dash starts at the beginning of a round or during a second-stage dash either.
                if (possibleDashDir == dashDirTo && dashing)
                {
                    return;
                }
                if (beginning || ((dashing2) && dashing))
                {
                    return;
                }
                // Inside a bubble no dash starts here; updateBubble kicks instead.
                if (!myBubble)
                {
                    if (dashing)
                    {
                        interruptDash();
                    }

                    dashDirTo = possibleDashDir;
                    // Chasing a character opens a long window, a random 60-23d to 100-27d ticks
                    // (37 to 73 at d=1), in which diagonal re-aims are refused; otherwise the
                    // window is 6-2d ticks.
                    if (followingUltimate && ultimateTarget.type == "character")
                    {
                        dashCooldownEval = (int)Random.Range(60 - difficulty * 23, 100 - difficulty * 27);
                    }
                    else
                    {
                        dashCooldownEval = (int)(6 - difficulty * 2);
                    }
                    // Overheat: each dash adds 28-7d (21 at d=1), 5 less above d=2. Past 30+10d,
                    // the lockout is set to 40-10d plus a random 12-3d to 38-10d, e.g. 39 to 58
                    // ticks at d=1.
                    if (dashOverheat < 0)
                        dashOverheat = 0;
                    dashOverheat += (int)(28 - difficulty * 7);
                    if (difficulty > 2)
                        dashOverheat -= 5;
                    if (dashOverheat > 30 + 10 * difficulty)
                    {
                        dashOverheat = (int)(40 - difficulty * 10 + Random.Range(12 - difficulty * 3, 38 - difficulty * 10));
                        overheatOnDash = true;
                    }
                    dashBegin();
                }
            }
            else if (!followingUltimate && (targetDash - (Vector2)transform.position).sqrMagnitude < 30 * 30)
            {
                // Close to the dash corner without following, a running dash stops with a small
                // upward bounce and a cooldown of 80-20d. When a block was targeted, the cancel
                // waits 2 ticks and is skipped if the dash broke through.
                if (dashing)
                {
                    vY = 6;
                    vX = 0;
                    dashCooldown = (int)(80 - difficulty * 20);
                    if (destructibleBlockTarget != null)
                    {
                        destructibleBlockTarget = null;
                        pup.WaitToDo(cancelDashIfNotThrough, 2);
                    }
                    else
                    {
                        cancelDash();
                    }
                }
                else
                {
                    // Not dashing: the stored direction is cleared so the next dash is not
                    // compared against a stale one.
                    dashDirTo = Vector2.zero;
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Delayed cancel for dashes aimed at a block: the dash continues only if it is passing
    /// through.
    /// </summary>
    void cancelDashIfNotThrough()
    {
        if (!dashingThrough)
        {
            cancelDash();
        }
    }
    /// <summary>
    /// Check if you can see something in a straight line. Also fills in targetDash to the new dash you should use.
    /// </summary>
    /// <param name="dest">the thing you want to dash to. You must aim right in front of it because things sometimes hit the broad line you draw in a raycast astar</param>
    /// <returns>true if you can, false if you cannot</returns>
    bool getLToTarget(Vector3 dest, bool ultimate, bool justTest = false)
    {
        try
        {
            RaycastHit hit;
            Vector2 theirDir = dest - transform.position;
            float theirMag = theirDir.magnitude;
            // Only a character goal tested as the goal itself counts as moving.
            bool targetIsMoving = ultimate && ultimateTarget.type == "character";
            if (targetIsMoving)
            {
                // Lead grows with distance up to 200 units at 0.04 per unit, e.g. 6 velocity steps
                // at 150 units.
                float timeToHits = Mathf.Min(theirMag, 200) * 0.04f;
                float initialTimeToHits = timeToHits;
                Vector3 spdv = new Vector3(ultimateTarget.myChar.vX * timeToHits, ultimateTarget.myChar.vY * timeToHits);
                Vector3 dest2 = dest + spdv;
                theirDir = dest2 - transform.position;
                //mess with their tangent
                Quaternion badDir = Quaternion.Euler(0, 0, Mathf.Sqrt(Mathf.Abs(randModif) * 8) * (randModif > 0 ? 1 : -1));
                // Rotation of sign(randModif)*sqrt(|randModif|*8) degrees; randModif 18 gives 12
                // degrees.
                theirDir = badDir * theirDir;
                float d2 = randModif2;
                // randModif2 (0 or more) pushes the aim point further out; the length never drops
                // below 10.
                timeToHits = theirDir.magnitude + d2;
                if (timeToHits < 10)
                    timeToHits = 10;
                theirDir = theirDir.normalized * timeToHits;
                spdv = transform.position + (Vector3)theirDir;
                theirDir = spdv - ultimateTarget.transform.position;

                // Casts from the goal toward the skewed aim point. If terrain is in between, the
                // aim moves to 10 units before the hit, so the dash is not planned into a wall.
                ray.origin = ultimateTarget.transform.position;
                float length = theirDir.magnitude;
                ray.direction = theirDir.normalized;
                if (Physics.Raycast(ray, out hit, length, 32768))
                {
                    dest2 = hit.point - ray.direction * 10;
                }

                dest = dest2;
                theirDir = dest - transform.position;
            }

            //check circle cast
            bool obscuredTarget = false;

            float theirDif1 = Mathf.Abs(theirDir.x);
            float theirDif2 = Mathf.Abs(theirDir.y);
            // goodBonk is false only inside the post-dash window when the target is more than 35
            // units off on both axes.
            bool goodBonk = !(dashCooldownEval > 0 && theirDif1 > 35 && theirDif2 > 35);
            if (targetIsMoving)
                obscuredTarget = theirMag < 16; //the target is so close, you pretty much already hit
            if(ultimate && ultimateTarget.type == "altar" && theirMag < 30)
                obscuredTarget = true; //the target is so close, you pretty much already hit
            bool tempBonk = false;

            // Hittable goal types are those a dash strikes directly. seeThroughYourOwnHittables is
            // set when testing a goal that is not one of them.
            bool ultIsAHittable = false;
            if (ultimateTarget != null)
            {
                ultIsAHittable = (ultimateTarget.type == "character" || ultimateTarget.type == "powerup" || ultimateTarget.type == "altar");
            }
            bool seeThroughYourOwnHittables = ultimate && !ultIsAHittable;

            if (!justTest)
            {
                // A direct ray to the target, skipped for a power ghost. If the first hit is a
                // box, support or geyser, a second ray along the reversed surface normal looks for
                // its face; if it hits the same object, the dash goes straight there.
                if (!isPowerGhost && Physics.Raycast(new Ray(transform.position, theirDir.normalized), out hit, theirMag + 10, 32768))
                {
                    string name = hit.transform.name;
                    if (name == "PowerBox(Clone)" || name == "PowerBoxBomb(Clone)" || name == "supportingToto"
                        || name == "geyserCenter" || name == "geyser" )
                    {
                        //cut it short! assume it is the front of the box and dash to it directly
                        if (Physics.Raycast(new Ray(transform.position, -hit.normal), out hit, theirMag + 10, 32768) && hit.transform.name == name)
                        {
                            targetDash = hit.point;
                            return true;
                        }
                    }
                    else if (name == "Destructible_strong" || name == "Destructible_strong2")
                    {
                        // Strong destructibles are worth dashing into, which switches off the
                        // close-range vetoes below.
                        tempBonk = true;
                    }
                }
                if (!obscuredTarget)
                {


                    // Close non-hittable targets, within 250-50d (200 at d=1), are not dashed to
                    // when not already dashing. The same holds when they are over 35 off on both
                    // axes and on a different side than the running dash. The ultimate-follow is
                    // dropped as well.
                    if (theirMag < 250 - difficulty * 50)
                    {
                        if (!ultimate || !ultIsAHittable)
                        {
                            if (!tempBonk)
                            {
                                if (((theirDif1 > 35 && theirDif2 > 35) && ((theirDir.x > 0) != (dashDirTo.x > 0) || (theirDir.y > 0) != (dashDirTo.y > 0))) || !dashing)
                                {
                                    //no matter what, do not follow an ultimate target that is too close after you have already began hunting it
                                    pup.CancelWaitToDo("followUltimate");
                                    followingUltimate = false;
                                    return false;
                                }
                            }
                        }
                    }
                    if (theirMag < 43 && Mathf.Abs(theirDif1 - theirDif2) < 23 && !tempBonk)
                    {
                        //it is easy to just reach the thing by running, so don't dash to it
                        return false;
                    }
                }
            }

            // alignedHorizontally means the first leg runs along x.
            bool alignedHorizontally = false;
            bool alignedVertically = false;
            bool wouldBonkAlongTheWayTravelling = true;
            bool alignCheck1, alignCheck2;
            bool xIsF = theirDif1 > theirDif2;
            // While dashing, the axis choice depends on the current dash. With an x dash, x goes
            // first only if the target is more than 30 units away on x and on the same side. With
            // a y dash, x goes first when the target is within 30 units on y or behind on y.
            if (dashing)
            {
                bool xIsF2 = Mathf.Abs(dashDirTo.x) > Mathf.Abs(dashDirTo.y);
                if (goodBonk)
                {
                    if (xIsF2)
                    {
                        alignCheck1 = false;
                        if (theirDif1 < 30)
                        {
                            //they are already almost aligned, so don't bother
                            alignCheck1 = true;
                        }
                        else
                        {
                            if (dashDirTo.x > 0 != theirDir.x > 0)
                            {
                                alignCheck1 = true;
                            }
                        }
                        if (alignCheck1)
                        {
                            alignedHorizontally = false;
                        }
                        else
                        {
                            alignedHorizontally = true;
                        }
                    }
                    else
                    {
                        if (theirDif2 < 30)
                        {
                            alignCheck1 = true;
                            //they are already almost aligned, so don't bother
                        }
                        else
                        {
                            if (dashDirTo.y > 0 != theirDir.y > 0)
                            {
                                alignCheck1 = true;
                            }
                            else
                            {
                                alignCheck1 = false;
                            }
                        }
                        if (alignCheck1)
                        {
                            alignedHorizontally = true;
                        }
                        else
                        {
                            alignedHorizontally = false;
                        }
                    }
                }
                else if (!obscuredTarget)
                {
                    alignedHorizontally = xIsF2;
                    if (alignedHorizontally)
                    {
                        if ((dashDirTo.x > 0 != theirDir.x > 0))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if ((dashDirTo.y > 0 != theirDir.y > 0))
                        {
                            return false;
                        }
                    }
                }
                // Overshoot is rolled at dash start as 0 to 0.75*(40-15d) ticks; each call here
                // spends one of them.
                if (xIsF2 && !alignedHorizontally && wasAimingUltimate)
                {
                    //dashing in a direction we shouldn't, but it could be appropriate because of the overshoot rule
                    if (overshootTime-- > 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // From rest, x goes first when it is the larger gap (unless testing a non-hittable
                // goal) or when the y gap is 35 or less.
                if ((theirDif1 > theirDif2 && !seeThroughYourOwnHittables) || theirDif2 <= 35)
                {
                    //dash norm-ish
                    alignedHorizontally = true;
                }
            }
            // A moving goal within 180 units counts as the real target, which enables the 1-unit
            // nudge and the feint.
            bool actuallyIsUlt = targetIsMoving && theirMag < 180;
            if (!justTest && !obscuredTarget)
            {
                // For non-hittable targets, a target nearly aligned on the first-leg axis but on
                // the other side of the current dash is refused.
                if (!ultIsAHittable || !ultimate)
                {
                    if (alignedHorizontally)
                    {
                        if (theirDif1 < 35 && dashDirTo.x > 0 != theirDir.x > 0)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (theirDif2 < 35 && dashDirTo.y > 0 != theirDir.y > 0)
                        {
                            return false;
                        }
                    }
                }
                // Feint: above d=1, mid-dash, after the 120-tick feint cooldown, and on a moving
                // goal 100 to 180 units away. A roll succeeds with chance 0.048d - 0.01, minus
                // 0.04 in the Explosive Goat modes: about 13% at d=3, or 9% there. A success
                // refuses dashes for 2 to 15 ticks and stops following.
                if (difficulty > 1 && dashing && feintDashCooldown < 0 && actuallyIsUlt && theirMag > 100)
                {
                    if (Random.value > 1.01f - difficulty * 0.048f + (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat" ? 0.04f : 0))
                    {
                        feintDash = true;
                        feintDashCooldown = 120;
                        pup.WaitToDo(() => { feintDash = false; }, Random.Range(2, 16));
                        pup.CancelWaitToDo("followUltimate");
                        followingUltimate = false;
                        return false;
                    }
                }
            }

            // Legs start from the sphere collider's centre, not the transform.
            Vector3 origin = sphereCol.bounds.center;
            bool veryPointyCollider = false;
            bool veryPointyEffective = false;
            // From d=2.3, or from d=2 for a still target, a clear straight sight line lets the
            // dominant-axis plan skip its second-leg check.
            if (difficulty >= 2)
            {
                if (difficulty >= 2.3f || !targetIsMoving)
                    veryPointyEffective = checkIfSeesCoord(dest, true, true);
            }
            // X first, with leg one to (dx, 0). firstPass is set when the y gap is over 100, so a
            // Destructible_strong2 on leg one is not treated as breakable. If leg one ended on a
            // breakable, or the straight line qualifies, leg two is not checked. targetDash is the
            // corner at the target's x and own y; for a real moving goal it is pushed 1 unit
            // further.
            if (alignedHorizontally)
            {
                if (checkIfSeesCoord(origin + new Vector3(theirDir.x, 0), origin, out veryPointyCollider, Mathf.Abs(theirDir.y) > 100) || obscuredTarget)
                {
                    if (veryPointyEffective && xIsF || veryPointyCollider || checkIfSeesCoord(origin + (Vector3)theirDir, origin + new Vector3(theirDir.x, 0), out veryPointyCollider) || obscuredTarget)
                    {
                        if (!justTest)
                        {
                            targetDash = new Vector2(dest.x, transform.position.y);
                            if (actuallyIsUlt)
                            {
                                wasAimingUltimate = targetIsMoving;
                                Vector2 castToDir = (targetDash - (Vector2)transform.position).normalized;
                                targetDash += castToDir;
                            }
                        }
                        return true;
                    }
                }

                // Y first is tried as a fallback only for y gaps of 100 or more, or for a hittable
                // goal, and only with goodBonk.
                if (Mathf.Abs(theirDir.y) < 100 && (!ultimate || !ultIsAHittable) || !goodBonk)
                {
                    return false;
                }
                if (checkIfSeesCoord(origin + new Vector3(0, theirDir.y), origin, out veryPointyCollider, Mathf.Abs(theirDir.x) > 100))
                {
                    if (veryPointyCollider || checkIfSeesCoord(origin + (Vector3)theirDir, origin + new Vector3(0, theirDir.y), out veryPointyCollider))
                    {
                        if (!justTest)
                        {
                            targetDash = new Vector2(transform.position.x, dest.y);
                            if (actuallyIsUlt)
                            {
                                wasAimingUltimate = targetIsMoving;
                                Vector2 castToDir = (targetDash - (Vector2)transform.position).normalized;
                                targetDash += castToDir;
                            }
                        }
                        return true;
                    }
                }
            }
            else
            {
                // Mirror of the x-first case with the legs swapped; targetDash takes own x and the
                // target's y.
                if (checkIfSeesCoord(origin + new Vector3(0, theirDir.y), origin, out veryPointyCollider, Mathf.Abs(theirDir.x) > 100) || obscuredTarget)
                {
                    if (veryPointyEffective && !xIsF || veryPointyCollider || checkIfSeesCoord(origin + (Vector3)theirDir, origin + new Vector3(0, theirDir.y), out veryPointyCollider) || obscuredTarget)
                    {
                        if (!justTest)
                        {
                            targetDash = new Vector2(transform.position.x, dest.y);
                            if (actuallyIsUlt)
                            {
                                wasAimingUltimate = targetIsMoving;
                                Vector2 castToDir = (targetDash - (Vector2)transform.position).normalized;
                                targetDash += castToDir;
                            }
                        }
                        return true;
                    }
                }

                // X first as a fallback, under the same conditions as the y-first fallback above.
                if (Mathf.Abs(theirDir.x) < 100 && (!ultimate || !ultIsAHittable) || !goodBonk)
                {
                    return false;
                }
                if (checkIfSeesCoord(origin + new Vector3(theirDir.x, 0), origin, out veryPointyCollider, Mathf.Abs(theirDir.y) > 100))
                {
                    if (veryPointyCollider || checkIfSeesCoord(origin + (Vector3)theirDir, origin + new Vector3(theirDir.x, 0), out veryPointyCollider))
                    {
                        if (!justTest)
                        {
                            targetDash = new Vector2(dest.x, transform.position.y);
                            if (actuallyIsUlt)
                            {
                                wasAimingUltimate = targetIsMoving;
                                Vector2 castToDir = (targetDash - (Vector2)transform.position).normalized;
                                targetDash += castToDir;
                            }
                        }
                        return true;
                    }
                }
            }

            // No clear L in either order.
            return false;
        }
        catch
        {
            // Any error counts as not visible.
            return false;
        }
    }

    /// <summary>
    /// Gives up the current goal. The goal and its node go into doNotGo and the plan is cleared; 30
    /// ticks later the set is emptied and the AI re-plans.
    /// </summary>
    void doNotGoToUltimate()
    {
        myPath = null;
        doNotGo.Add(ultimateTarget);
        doNotGo.Add(ultimateTargetNode);
        pup.WaitToDo(clearTheDontGos, 30, "clearDontGos");
        ultimateTarget = ultimateTargetNode = null;
    }

    /// <summary>
    /// Re-enables every blacklisted goal at once and forces a fresh plan.
    /// </summary>
    void clearTheDontGos()
    {
        doNotGo.Clear();
        onReconfigurePath();
    }

    /// <summary>
    /// Returns the vector from this character to where its goal is aimed. Without a goal it first
    /// tries findNewTarget, falling back to (1, 0). Characters are led by their velocity times a
    /// random 7-d to 1+d (exactly 4 at d=3). Other goals are aimed 5 units below their position.
    /// </summary>
    Vector2 getCharDiff()
    {
        //prediction so the thing isn't behind you all damn time
        if (ultimateTarget == null)
        {
            findNewTarget();
            if (ultimateTarget == null)
            {
                return new Vector2(1, 0);
            }
        }

        MainChar otherChar = ultimateTarget.GetComponent<MainChar>();
        Vector2 derivedChar;
        if (otherChar)
        {
            derivedChar = (ultimateTarget.trans.position
                + new Vector3(otherChar.vX * Random.Range(7 - difficulty, 1 + difficulty)
                , otherChar.vY * Random.Range(7 - difficulty, 1 + difficulty), 0)
                - myTrans.position);
        }
        else
        {
            derivedChar = ultimateTarget.trans.position + new Vector3(0, -5) - myTrans.position;
        }
        return derivedChar;
    }

    /// <summary>
    /// Dash-through start. Unless entering from the front, the vector is scaled by 1.5. Then,
    /// unless going through the front outside a geyser dash, both colliders are hidden, AIupdate is
    /// removed and the character jumps 20 dash vectors ahead. Colliders and control come back with
    /// unstun after 5 ticks. aiDashingThrough is set after the dash starts, so this dash still
    /// rolls its errors and later ones skip them until unDashThrough.
    /// </summary>
    protected virtual void dashBeginJeyser(Vector3 vec)
    {
        print(myInfo.color+" MoveColliderBack");
        onGround = false;
        myDashLine.renderer.enabled = false;
        dashing2 = true;
        dashing = true;
        if (!dashingThroughFront)
        {
            vec *= 1.5f;
        }
        dashBeginEffective(vec);
        aiDashingThrough = true;

        if (!dashingThroughFront || dashingGeyser)
        {
            pup.CancelWaitToDo("dashing");
            sphereCol.enabled = false;
            collider.enabled = false;
            canCol = false;
            pup.SetUpdate(null, "aiUpdate");
            myTrans.position += vec * 20;
            pup.WaitToDo(() => { sphereCol.enabled = true; collider.enabled = true; unstun(); canCol = true; }, 5, "dashThroughStepOne");
        }
    }

    /// <summary>
    /// Rolls the per-dash aim errors. With modif = 40-15d (25 at d=1), randModif is uniform in
    /// ±31.25, randModif2 in -25..225 floored at 0, and overshootTime 0 to 18. A zero vector means
    /// the direction chosen by aiDashControl. During a dash-through nothing starts here.
    /// </summary>
    protected override void dashBeginEffective(Vector3 vec)
    {
        if (aiDashingThrough)
        {
            return;
        }
        else
        {
            float modif = (40 - difficulty * 15);
            randModif = Random.Range(-modif * 1.25f, modif * 1.25f);
            randModif2 = Mathf.Max(Random.Range(-modif * 1, modif * 9), 0);
            overshootTime = (int)Mathf.Max(Random.Range(-5, modif * 0.75f), 0);
            if (vec == Vector3.zero)
            {
                vec = dashDirTo;
            }
        }
        base.dashBeginEffective(vec);
    }

    public override void DashUp(float target = -1000f)
    {
        // Records the upward direction so aiDashControl's same-direction check sees the running
        // dash.
        dashDirTo = new Vector3(0, 1, 0);
        base.DashUp(target);
    }

    internal override void AcquireGoat(FollowingGoat goat)
    {
        // Taking a goat restores collisions and ends a power-ghost dash-through.
        base.AcquireGoat(goat);
        canCol = true;
       if (isPowerGhost)
        {
            unDashThrough();
        }
    }

    /// <summary>
    /// Ending a dash-through discards the plan and reinstalls AIupdate. A ghost also gets the main
    /// update back and leaves the dash and stun states with physics off.
    /// </summary>
    protected override void unDashThrough()
    {
        base.unDashThrough();
        onReconfigurePath();
        aiDashingThrough = false;
        if (isGhost)
        {
            pup.SetUpdate(update, "mainUpdate");
            pup.SetUpdate(AIupdate, "aiUpdate");
            dashing = false;
            stunned = false;
            physicsAffected = false;
        }
        else
        {
            pup.SetUpdate(AIupdate, "aiUpdate");
        }
    }

    /// <summary>
    /// While falling with a powerup, moves it 25% of the way toward the character each call; 40
    /// units behind becomes 30.
    /// </summary>
    void updateDash()
    {
        if (myPowerup != null && vY < 0)
        {
            Vector3 curpos = myPowerup.transform.position;
            curpos -= (curpos - transform.position) * 0.25f;
            myPowerup.transform.position = curpos;
        }
    }

    /// <summary>
    /// Sets the secondary pull from the nearby targets found by the last findNewTarget. The top one
    /// by findInterest attracts or repels, and its strength falls with squared distance. When it is
    /// a character, mask or geyser, a circular slash may fire. Strength is 0 at difficulty 0.
    /// </summary>
    void findImmediateObjectives()
    {
        secondaryStrength = 0;
        secondaryDirection = new Vector3();
        myPos = myTrans.position;


        if (nearbyPOIs.Count == 0)
            return;
        // currentTarget is taken out of the list, so the pull comes from something other than the
        // path target.
        if (currentTarget != null)
        {
            if (nearbyPOIs.Contains(currentTarget) || currentTarget.type != "character" || currentTarget.myChar.myTeam != myTeam
                || (currentTarget.type == "mask" && currentTarget.GetComponent<Seeker>().myMaster.myTeam == myTeam))
            {
                nearbyPOIs.Remove(currentTarget);
            }
        }

        if (nearbyPOIs.Count == 0)
            return;
        // Descending by findInterest, so index 0 is the most interesting.
        nearbyPOIs.Sort(compareNearestMostUseful);
        AIidentifier ather = nearbyPOIs[0];
        ather.interest = findInterest(ather);
        // A negative base value for the current goat state turns the score into half its opposite;
        // a distance-inflated 0.6 becomes -0.3, a repulsion.
        if (hasTheGoat && ather.interestWithGoat < 0 || !hasTheGoat && ather.interestWithoutGoat < 0)
        {
            ather.interest *= -0.5f;
        }

        // A positive score pulls toward the target; zero or negative pushes away.
        if (ather.interest > 0)
        {
            secondaryDirection = (ather.trans.position - myPos).normalized;
        }
        else
        {
            secondaryDirection = -(ather.trans.position - myPos).normalized;
        }

        // Squared slash range, uniform between (10+20d)^2 and (220-20d)^2, i.e. 30^2 to 200^2 at
        // d=1.
        float minSlashRange = 10 + 20 * difficulty;
        float maxSlashRange = 220 - 20 * difficulty;

        float slashRangeRand = Random.Range(minSlashRange * minSlashRange, maxSlashRange * maxSlashRange);

        float fll = (ather.trans.position - myPos).sqrMagnitude;
        if (myGoat != null)
        {
            if (nearbyPOIs[0].type == "character" || nearbyPOIs[0].type == "mask")
            {
                // With a goat, a close character or mask is slashed with chance 0.32d - 0.2: 12%
                // at d=1, never below d=0.625.
                if (fll < slashRangeRand && Random.value > 1.2f - difficulty * 0.32f)
                {
                    circularSlash(false);
                }
            }

            // With a goat, a geyser as top nearby target is slashed every time.
            if (nearbyPOIs[0].type == "geyser")
            {
                circularSlash(false);
            }
        }
        else if (isGhost && nearbyPOIs[0].type == "character" && fll < slashRangeRand && Random.value > 1.2f - difficulty * 0.3f)
        {
            // A ghost slashes nearby characters with chance 0.3d - 0.2.
            circularSlash(false);
        }
        // Strength = |interest clamped to ±200| * d * 250 / squared distance, clamped to 0..1.
        // Interest 50 at d=1 gives 1 at 100 units and 0.31 at 200.
        secondaryStrength = Mathf.Clamp(Mathf.Abs(Mathf.Clamp(nearbyPOIs[0].interest, -200, 200)) * difficulty / fll * 250, 0, 1);
    }

    /// <summary>
    /// Nearby-target score: 0.2 * |base interest for the current goat state| + 0.8 * a distance
    /// factor of 1 - d²/400² (0.75 at 200 units, negative past 400). Characters override the base:
    /// -100000 for the knocker, 0 when stunned or when a high-value coin is being chased, and -1000
    /// for teammates, which wins over the rest. Null or failing input scores 0.
    /// </summary>
    float findInterest(AIidentifier x)
    {
        if (x == null)
        {
            return 0;
        }
        try
        {
            float b = Mathf.Abs(hasTheGoat ? x.interestWithGoat : x.interestWithoutGoat);
            float dist = 1 - (x.trans.position - myPos).sqrMagnitude / (400 * 400);
            if(x.type == "character")
            {
                if (x.myChar.isTheOneKnocking) {
                    b = -100000;
                }
                else if (x.myChar.stunned || (currentTargetInterest >= 100 && currentTarget != null && currentTarget.type == "coin"))
                {
                    b = 0;
                }
                if (x.myChar.myTeam == myTeam)
                {
                    b = -1000;
                }
            }

            return b * 0.2f + dist * 0.8f;
        }
        catch { }

        return 0;
    }

    /// <summary>
    /// Descending order. The float difference is truncated to int, so scores within 1 of each other
    /// compare equal.
    /// </summary>
    int compareNearestMostUseful(AIidentifier x, AIidentifier y)
    {
        return (int)(findInterest(y) - findInterest(x));
    }

    /// <summary>
    /// Collision hooks ignore contacts while canCol is off. After the base landing, a stunned AI
    /// slides with 0.85 x damping; otherwise it leaves the ground with no downward speed. A
    /// second-stage dash bounces up at 5.
    /// </summary>
    protected override void onLand(Collision collisionInfo, Vector3 normal)
    {
        if (!canCol)
            return;
        bool du = dashing;
        base.onLand(collisionInfo, normal);
        if (stunned)
        {
            vX *= 0.85f;
        }
        else
        {
            forceUnground();
            vY = Mathf.Max(0, vY);
        }

        if (dashing2)
        {
            vY = 5;
        }
    }

    protected override void onCeiling(Collision collisionInfo, Vector3 normal)
    {
        if (!canCol)
            return;
        bool du = dashing;
        base.onCeiling(collisionInfo, normal);
        // At the ceiling upward speed is cut, and a second-stage dash rebounds down at 5.
        vY = Mathf.Min(0, vY);

        if (dashing2)
        {
            vY = -5;
        }
    }

    protected override void onWall(Collision collisionInfo, Vector3 normal)
    {
        if (!canCol)
            return;
        bool du = dashing;
        base.onWall(collisionInfo, normal);
        // At a wall, speed into it is removed using the normal's sign, and a second-stage dash
        // rebounds at 5 away from it.
        if (normal.x > 0)
        {
            vX = Mathf.Max(0, vX);
            if (dashing2)
            {
                vX = 5;
            }
        }
        else
        {
            vX = Mathf.Min(0, vX);
            if (dashing2)
            {
                vX = -5;
            }
        }
    }

    /// <summary>
    /// Chooses immediateDestination: the goal if it is visible, else the furthest visible point
    /// along the path. That point is found by walking nodes until one is hidden, then bisecting the
    /// segment into it. Passed steps are removed, the path is recompiled and its length adjusted.
    /// The re-plan countdown is shortened when the destination is close. Errors reset the plan with
    /// a 2-tick countdown.
    /// </summary>
    void findShortcut()
    {
        try
        {
            //target itself:


            destructibleBlockTarget = null;

            // i starts at 1 and is pre-incremented, so the node scan begins at index 2, the entry
            // after the first real step.
            int i = 1;
            float targetDist = 0;
            Vector3 kayat = Vector3.zero;
            // A visible goal is headed for directly, and the path length becomes the straight
            // distance.
            if (ultimateTarget != null && checkIfSeesItem(ultimateTarget.trans))
            {
                kayat = ultimateTarget.trans.position;
                targetDist = (myTrans.position - kayat).magnitude;
                myPath.length = targetDist;
                currentTarget = null;
            }
            else
            {
                if (myPath == null)
                {
                    curEvaluateTargetInterval = 0;
                    return;
                }
                // With more than two entries, i ends at the first hidden node or at the last
                // index. With two or fewer, the last node is the destination.
                if (myPath.path.Count > 2)
                {
                    //iterate through the path, find the last node that's visible, and go to it. 
                    while (++i < myPath.path.Count - 1)
                    {
                        // A missing node makes the path unusable, so it is dropped and re-planned
                        // next tick.
                        if (myPath.path[i].link.node == null) {
                            myPath = null;
                            curEvaluateTargetInterval = 0;
                            return;
                        }
                        Vector3 coords = myPath.path[i].link.node.transform.position;
                        if (!checkIfSeesCoord(coords))
                        {
                            break;
                        }
                    }
                }
                else
                {
                    immediateDestination = myPath.path[myPath.path.Count - 1].link.node.transform.position;
                    return;
                }
                try
                {
                    //visible target:
                    Vector3 prevPos = myPath.path[i - 1].link.node.transform.position;
                    // This local myPos is the node at i, not the field; prevPos is the last node
                    // known to be visible.
                    Vector3 myPos = myPath.path[i].link.node.transform.position;
                    // Teleport link: aims at its start node and marks it as the thing to dash
                    // into.
                    if (myPath.path[i].link.teleportLink)
                    {
                        kayat = myPath.path[i].link.startNode.trans.position;
                        destructibleBlockTarget = myPath.path[i].link.startNode.trans;
                        removeFirstStep(myPath, i - 1);
                        myPath.compile(MainChar.theOneWithTheGoat == this);
                    }
                    else
                    {
                        // Drops the passed steps, then bisects prevPos→myPos with 3 samples
                        // starting at f=0.5, stepping by 0.25 and then 1/6 toward the visible
                        // side. Visible at 0.5 and hidden at 0.75 samples 0.583 next; the last
                        // visible sample, or prevPos, wins.
                        removeFirstStep(myPath, i - 1);
                        myPath.compile(MainChar.theOneWithTheGoat == this);
                        i = 1;
                        float f = 0.5f;
                        kayat = prevPos;
                        while (++i < 5)
                        {
                            Vector3 sampled = Vector3.Lerp(prevPos, myPos, f);
                            if (checkIfSeesCoord(sampled, true))
                            {
                                f += 0.5f / i;
                                kayat = sampled;
                            }
                            else
                            {
                                f -= 0.5f / i;
                            }
                        }
                    }
                    // Length correction: twice the skipped stretch is removed and a quarter of the
                    // straight distance added.
                    targetDist = ((Vector2)(myTrans.position - kayat)).magnitude;
                    //adjust the dist of the path because the actual distance varies from the theoretical distance.
                    myPath.length -= (prevPos - kayat).magnitude * 2;
                    myPath.length += targetDist * 0.25f;
                }
                catch { curEvaluateTargetInterval = 2; onReconfigurePath(); return; }
            }

            // If the destination is closer than 30 ticks of top acceleration, the countdown is cut
            // by the shortfall times speed. With totalSpd*cSpeed = 2, a point 20 units away cuts
            // it by 80. The floor is 2.
            if (targetDist < 30 * totalSpd * cSpeed)
            {
                curEvaluateTargetInterval -= (int)((30 * totalSpd * cSpeed - targetDist) * totalSpd * cSpeed);
            }

            curEvaluateTargetInterval = Mathf.Max(curEvaluateTargetInterval, 2);

            immediateDestination = kayat;
        }
        catch { }
    }

    /// <summary>
    /// Builds the path from this character's own node to the goal. It makes a greedy main path, up
    /// to three alternatives branching from it, and includes the held path when the goal or node is
    /// unchanged. Lengths and interests are rescaled over the candidates; the best 0.75*length +
    /// 0.25*interest wins. A failure before any candidate exists leaves myPath as it was.
    /// </summary>
    void findPathToTarget()
    {
        AIPathNode.beginPathfinding();

        List<AIPathInCalc> otherPoss = new List<AIPathInCalc>();

        AIPathInCalc path1 = new AIPathInCalc();
        try
        {
            NodeLink myNLink = new NodeLink();
            ider.beginPathfindingSession();
            ider.findNodes(myGoat != null || hasTheGoat, true, MainChar.theOneWithTheGoat == this);
            myNLink.node = ider;
            myNLink.distance = 0;
            // The first entry is a zero-length link to the AI's own identifier, so index 1 is the
            // first real step.
            path1.path.Add(new AIPathNodeInfoInCalc(myNLink, 1, 0));
            findPathFromPath(path1);
        }
        catch { return; }

        //if the path returned is still the default path, then it cannot escape at all.

        try
        {
            int i = 0;
            // The first real step becomes currentTarget once the path has any length.
            if (path1.length > 1)
            {
                currentTarget = path1.path[1].link.node;
            }
            AIPathInCalc preferredRoute = path1;

            //pretty much it should ask for you to continue on your current path as much as it can. only consider other paths if forced.
            if (path1.path.Count > 2)
            {
                //create alternative paths from path1. 
                AIPathInCalc path2 = findAlternative(path1);
                // findBestBranchForPath removes the branch it returns, so path2 and path3 leave
                // path1 along different branches; path4 branches from path2.
                AIPathInCalc path3 = findAlternative(path1);
                AIPathInCalc path4 = findAlternative(path2);

                otherPoss.Add(path1);
                otherPoss.Add(path2);
                otherPoss.Add(path3);
                otherPoss.Add(path4);

                //create the current path and compare it to the paths.
                if (sameUltimateNode || sameUltimateGoal)
                { //consider it even on the first cycle, because you might have enough time to dash to a location before reaching the last node.
                    // The held path competes only if it has more than three entries and its first
                    // step is visible. When only the goal is unchanged, its last step is replaced
                    // by a fresh greedy search.
                    if (myPath != null && myPath.path.Count > 3 && checkIfSeesCoord(myPath.path[1].link.node.trans.position, false))
                    {
                        if (!sameUltimateNode)
                        {
                            myPath.removeLast();
                            findPathFromPath(myPath);
                            myPath.compile(MainChar.theOneWithTheGoat == this);
                        }
                        otherPoss.Add(myPath);
                    }
                }

                //assume path1 is the best
                Vector2 rangeOfMyPaths = new Vector2(100000, 0);
                Vector2 rangeOfMyInterests = new Vector2(100000, 0);

                bool anyRightPaths = false;

                i = otherPoss.Count;
                while (i-- > 0)
                {
                    AIPathInCalc n = otherPoss[i];
                    if (n != null)
                    {
                        // New candidates are compiled. The held path keeps its values but has its
                        // length multiplied by 0.2, a strong bias toward continuing.
                        if (n != myPath)
                        {
                            n.compile(MainChar.theOneWithTheGoat == this);
                        }
                        else
                        {
                            //add weight to the current path
                            n.length *= 0.2f;
                        }
                        rangeOfMyPaths.x = Mathf.Min(rangeOfMyPaths.x, n.length);
                        rangeOfMyPaths.y = Mathf.Max(rangeOfMyPaths.y, n.length);
                        rangeOfMyInterests.x = Mathf.Min(rangeOfMyInterests.x, n.interest);
                        rangeOfMyInterests.y = Mathf.Max(rangeOfMyInterests.y, n.interest);
                        if (n.finishesRight)
                        {
                            anyRightPaths = true;
                        }
                    }
                }

                // y becomes max - min + 0.1, a span that cannot be 0.
                rangeOfMyPaths.y -= rangeOfMyPaths.x - 0.1f;
                rangeOfMyInterests.y -= rangeOfMyInterests.x - 0.1f;

                //normalize path sending.
                i = otherPoss.Count;
                while (i-- > 0)
                {
                    AIPathInCalc n = otherPoss[i];
                    // Only paths with the same finishesRight as the best available are rescaled
                    // and ranked, so if any path reaches the goal, those are compared. Length
                    // score runs from 1 for the shortest to about 0 for the longest; lengths 100,
                    // 150 and 300 give 1, 0.75 and 0.0005.
                    if (n != null && n.finishesRight == anyRightPaths)
                    {
                        n.length = 1f - (n.length - rangeOfMyPaths.x) / (rangeOfMyPaths.y);
                        n.interest = (n.interest - rangeOfMyInterests.x) / (rangeOfMyInterests.y);
                    }
                }

                //select the best path
                i = otherPoss.Count;
                while (i-- > 0)
                {
                    AIPathInCalc n = otherPoss[i];
                    if (n != null && n.finishesRight == anyRightPaths)
                    {
                        if (preferredRoute == null)
                        {
                            preferredRoute = n;
                        }
                        else
                        {
                            if (n.length * 0.75f + n.interest * 0.25f > preferredRoute.length * 0.75f + preferredRoute.interest * 0.25f)
                            {
                                preferredRoute = n;
                            }
                        }
                    }
                }
            }

            myPath = preferredRoute;
        }
        catch (System.Exception e)
        {
            // If ranking failed, falls back to the main path unless a path with more than three
            // entries is already held.
            if (myPath == null || myPath.path.Count <= 3)
            {
                myPath = path1;
            }
            return;
        }

    }

    int firstStep(AIPathInCalc basicPath, AIPathInCalc myPath)
    {
        int i = 0;
        while (++i > myPath.length)
        {
            if (myPath.path[i].link.node == basicPath.path[1].link.node)
            {
                return i - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Removes index-1 entries right after the anchor at 0 and subtracts their distances; index 3
    /// removes the entries at 1 and 2. Index 1 or less removes nothing.
    /// </summary>
    void removeFirstStep(AIPathInCalc myPath, int index)
    {
        while (index-- > 1)
        {
            myPath.length -= myPath.path[1].link.distance;
            myPath.path.RemoveAt(1);
        }
    }

    /// <summary>
    /// Clones basicPath up to the chosen branch, steps onto it and continues greedily; returns null
    /// when no branch is left.
    /// </summary>
    AIPathInCalc findAlternative(AIPathInCalc basicPath)
    {
        AIPathNodeInfoInCalc otherNode = findBestBranchForPath(basicPath);

        if (otherNode == null)
        {
            return null;
        }

        AIPathInCalc myPath = basicPath.Clone(otherNode);

        myPath.Add(otherNode);

        findPathFromPath(myPath);

        return myPath;
    }

    /// <summary>
    /// Greedy extension from the last entry, taking getBestNode toward the goal for at most 25
    /// steps and stopping at the goal node or goal. A dead end marks finishesRight false. Unless
    /// the last step is the goal itself, a final link to the goal is appended.
    /// </summary>
    void findPathFromPath(AIPathInCalc evaluatedPath)
    {
        AIidentifier me = evaluatedPath.path[evaluatedPath.path.Count - 1].link.node;
        int failSafe = 25;
        AIPathNodeInfoInCalc bestNode = null;
        while (me != ultimateTargetNode && me != ultimateTarget && failSafe-- > 0)
        {
            bestNode = me.getBestNode(ultimateTargetNode, evaluatedPath, ultimateTarget, myGoat != null
                , isTheOneKnocking, MainChar.theOneWithTheGoat == this);

            if (bestNode == null)
            {
                evaluatedPath.finishesRight = false;
                break;
            }

            me = bestNode.link.node;
            evaluatedPath.Add(bestNode);
        }
        if (bestNode != null && bestNode.link.node != ultimateTarget && ultimateTarget != null)
        {
            evaluatedPath.path.Add(((AIPathNode)evaluatedPath.path[evaluatedPath.path.Count - 1].link.node).finalizePath(ultimateTarget, evaluatedPath.path.Count, 0));
        }
    }

    /// <summary>
    /// Picks the side link with the highest dot whose node is not already in the path; bestDot
    /// starts at -2, below any cosine. The pick is removed from allLinkInfos so the next call finds
    /// another.
    /// </summary>
    AIPathNodeInfoInCalc findBestBranchForPath(AIPathInCalc basicPath)
    {
        if (basicPath == null)
        {
            return null;
        }

        try
        {
            float bestDot = -2, currentDot;
            int i = basicPath.allLinkInfos.Count;
            AIPathNodeInfoInCalc curBestNode = null;
            while (i-- > 0)
            {
                AIPathNodeInfoInCalc node = basicPath.allLinkInfos[i];
                if (node != null)
                {
                    currentDot = node.dot;
                    if (!node.link.node.inPath && currentDot > bestDot)
                    {
                        curBestNode = node;
                        bestDot = currentDot;
                    }
                }
            }
            basicPath.allLinkInfos.Remove(curBestNode);
            return curBestNode;
        }
        catch { }

        return null;
    }

    /// <summary>
    /// Power ghosts without a goat see everything.
    /// </summary>
    bool seesTarget(AIidentifier currentTarget)
    {
        if (isPowerGhost && !hasTheGoat)
            return true;
        if (currentTarget == null)
        {
            return false;
        }
        return checkIfSeesItem(currentTarget.trans);
    }

    /// <summary>
    /// Ray from this character toward the item. A default hit (zero normal) means nothing blocked,
    /// and hitting the item itself also counts. The goat carrier casts against a different layer
    /// mask.
    /// </summary>
    bool checkIfSeesItem(Transform trans)
    {
        if (isPowerGhost && !hasTheGoat)
            return true;
        ray.origin = myTrans.position;
        Vector2 dir = trans.position - myTrans.position;
        ray.direction = dir.normalized;
        RaycastHit hit;
        hit = new RaycastHit();
        if (MainChar.theOneWithTheGoat == this)
        {
            Physics.Raycast(ray, out hit, dir.magnitude, 294912);
        }
        else
        {
            Physics.Raycast(ray, out hit, dir.magnitude, 32768);
        }

        return hit.normal == Vector3.zero || hit.transform == trans;
    }

    /// <summary>
    /// Line of sight to a point, with the ray starting 8 units behind the centre. simpleLine uses a
    /// plain ray shortened by half the collider radius and treats points within that half radius as
    /// visible. Otherwise a sphere of the scaled collider radius is swept. In shortcut mode without
    /// a goat, a blocked cast still counts as visible when the blocker is a breakable or box-like
    /// object, which is stored in destructibleBlockTarget; Destructible_strong2 does not count in
    /// that mode.
    /// </summary>
    bool checkIfSeesCoord(Vector3 pos, bool forShortcut = false, bool simpleLine = false)
    {
        if (isPowerGhost && !hasTheGoat)
            return true;
        ray.origin = myTrans.position;
        Vector2 thingDir = pos - myTrans.position;
        float mag = 0;
        //offset ray to be at the boundary of your circle.
        ray.direction = thingDir.normalized;
        ray.origin -= ray.direction * 8;
        RaycastHit hit;
        hit = new RaycastHit();
        bool casted = false;

        float circleRadius = sphereCol.radius * curSize;

        if (simpleLine)
        {
            mag = thingDir.magnitude;
            if (mag > circleRadius * 0.5f)
            {
                if (MainChar.theOneWithTheGoat == this)
                {
                    casted = Physics.Raycast(ray, out hit, mag - circleRadius * 0.5f, 294912); //includes everything whether it be terrain or voidspace
                }
                else
                {
                    casted = Physics.Raycast(ray, out hit, mag - circleRadius * 0.5f, 32768); //only nonpassthrough terrain
                }
            }
            else
            {
                casted = false;
            }
        }
        else
        {
            if (MainChar.theOneWithTheGoat == this)
            {
                casted = Physics.SphereCast(ray, circleRadius, out hit, thingDir.magnitude - circleRadius * 0.5f, 294912); //includes everything whether it be terrain or voidspace
            }
            else
            {
                casted = Physics.SphereCast(ray, circleRadius, out hit, thingDir.magnitude - circleRadius * 0.5f, 32768); //only nonpassthrough terrain
            }
        }

        
        if (!casted)
        {
            return true;
        }

        if (hit.transform.name == "Destructible_strong" || (hit.transform.name == "Destructible_strong2" && !forShortcut) || (hit.transform.name == "PowerBoxBomb(Clone)" || hit.transform.name == "PowerBox(Clone)" || hit.transform.name == "Goat"
            || hit.transform.name == "supportingToto" || hit.transform.name == "geyserCenter" || hit.transform.name == "geyser"))
        {
            if (forShortcut && myGoat == null)
            {
                destructibleBlockTarget = hit.transform;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sight check for the dash legs. It starts at startPos moved back 4 units and sweeps 80% of
    /// the scaled radius. Breakable or box-like blockers are reported through hitsHittable and
    /// stored in destructibleBlockTarget even when a goat is carried. firstPass excludes
    /// Destructible_strong2.
    /// </summary>
    bool checkIfSeesCoord(Vector3 pos, Vector3 startPos, out bool hitsHittable, bool firstPass = false)
    {
        hitsHittable = false;
        if (isPowerGhost && !hasTheGoat)
            return true;
        ray.origin = startPos;
        Vector2 thingDir = pos - startPos;
        float mag = 0;
        //offset ray to be at the boundary of your circle.
        ray.direction = thingDir.normalized;
        ray.origin -= ray.direction * 4;
        RaycastHit hit;
        hit = new RaycastHit();
        bool casted = false;

        float circleRadius = sphereCol.radius * curSize * 0.8f;

        
        if (MainChar.theOneWithTheGoat == this)
        {
            casted = Physics.SphereCast(ray, circleRadius, out hit, thingDir.magnitude - circleRadius * 0.5f, 294912);
        }
        else
        {
            casted = Physics.SphereCast(ray, circleRadius, out hit, thingDir.magnitude - circleRadius * 0.5f, 32768);
        }

        if (!casted)
        {
            return true;
        }

        if (hit.transform.name == "Destructible_strong" || (hit.transform.name == "Destructible_strong2" && !firstPass) || (hit.transform.name == "PowerBox(Clone)" || hit.transform.name == "PowerBoxBomb(Clone)" || hit.transform.name == "Goat"
            || hit.transform.name == "supportingToto" || hit.transform.name == "geyserCenter" || hit.transform.name == "geyser"))
        {
            hitsHittable = true;
            destructibleBlockTarget = hit.transform;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Ending a geyser-dash stun only clears the flag, and base.unstun is not called on that path.
    /// Otherwise AIupdate is reinstalled, idle plays unless the character is a ghost, and ghosts
    /// keep physics off.
    /// </summary>
    public override void unstun()
    {
        canCol = true;
        if (dashingGeyser)
        {
            dashingGeyser = false;
            return;
        }
        else
        {
            pup.SetUpdate(AIupdate, "aiUpdate");
            if (!isGhost)
            {
                anim.Play("idle");
            }
        }
        base.unstun();
        if (isGhost)
        {
            physicsAffected = false;
        }
    }

    /// <summary>
    /// Stun removes AIupdate until unstun. Being stunned while someone else knocks adds 40 and 20
    /// to the flee counters, pushing toward checkDanger's threshold of 30.
    /// </summary>
    public override void stunFor(int time, bool loseGoat = true)
    {
        canCol = true;
        pup.SetUpdate(null, "aiUpdate");
        base.stunFor(time, loseGoat);
        dashing = false;

        if (!isTheOneKnocking && MainChar.theKnockingOne != null)
        {
            betterGetOut += 40;
            betterGetOut2 += 20;
        }
        if (isPowerGhost)
        {
            unDashThrough();
        }
    }

    /// <summary>
    /// Goal selection over the shared targets list. Nodes and objects are scored separately: the
    /// best node goes to tempBestTarget and currentBestInterest, the best object to bestTarget and
    /// bestInterest. Both scores start at 0, so only positive scores can win. Objects in sight
    /// range also fill nearbyPOIs. The result sets ultimateTarget, ultimateTargetNode,
    /// currentTarget and the same-goal flags.
    /// </summary>
    void findNewTarget()
    {

        // With no knocker, the flee state and counters are cleared.
        if (MainChar.theKnockingOne == null)
        {
            fleeing = false;
            betterGetOut = 0;
            betterGetOut2 = 0;
        }
        nearbyPOIs.Clear();
        int i = targets.Count;
        float bestInterest = 0;
        float currentBestInterest = 0;
        AIidentifier bestTarget = null;
        AIidentifier tempBestTarget = null;
        AIidentifier unappeared = null;
        while (i-- > 0)
        {
            AIidentifier t = targets[i];
            bool badDude = false;

            float interestNum = 0;

            // Teammate characters are excluded from all scoring.
            if (t.type == "character" && t.myChar.myTeam == myTeam)
            {
                badDude = true;
                interestNum = -100;
            }
            
            // Skips this character itself, blacklisted targets, targets teleporting out, teammates
            // and ghosts.
            if (t.gameObject != base.gameObject && !doNotGo.Contains(t) && !t.teleportOut && !badDude && t.type != "ghost")
            {
                //new target selection
                if (((AIidentifier)t).isNode && t.type != "powerup")
                {
                    //is it a positional section?

                    AIPathNode tf = (AIPathNode)t;

                    // Node score: own plus propagated interest for the current goat state, minus
                    // 1000 for a blocked node when a goat is involved.
                    if (hasTheGoat)
                    {
                        tf.interest = tf.interestWithGoat + tf.propagatedInterestWithGoat + (tf.myblock ? -1000 : 0);
                    }
                    else if (myGoat != null)
                    {
                        tf.interest = tf.interestWithoutGoat + tf.propagatedInterestWithoutGoat + (tf.myblock ? -1000 : 0);
                    }
                    else
                    {
                        tf.interest = tf.interestWithoutGoat + tf.propagatedInterestWithoutGoat;
                    }

                    // A knocker ignores negative node scores.
                    if (isTheOneKnocking && tf.interest < 0)
                    {
                        tf.interest = 0;
                    }

                    // Stickiness: the current node gets +20, 60 more mid-dash and 100 more while
                    // fleeing.
                    if (tf == ultimateTargetNode)
                    {
                        tf.interest += 20;
                        if (dashing)
                        {
                            tf.interest += 60;
                        }
                        if (fleeing)
                        {
                            tf.interest += 100;
                        }
                    }

                    tf.interest *= 0.75f;


                    Vector2 tfm = (Vector2)t.trans.position - (Vector2)myPos;
                    float tfmag = tfm.magnitude;
                    // Distance shaping keeps 70%, scales 30% by min(1, 250/distance), then adds
                    // (1000 - distance)*0.0075. At 500 units a score of 40 becomes 30 after the
                    // 0.75, then 21 + 4.5 + 3.75 = 29.25, and the far-node factor below gives
                    // about 18.4.
                    tf.interest = tf.interest * 0.7f + tf.interest * 0.3f * Mathf.Min(1, 250f / tfmag);
                    tf.interest += (1000 - tfmag) * 0.0075f;

                    // Fleeing subtracts up to 30*d for nodes toward the knocker and adds as much
                    // for nodes away from it.
                    if (fleeing)
                    {
                        Vector2 fVc = (Vector2)MainChar.theKnockingOne.transform.position - (Vector2)myPos;
                        tf.interest -= Vector2.Dot(tfm.normalized, fVc.normalized) * difficulty * 30;
                    }

                    //the alternative method:
                    if (tfmag < 350f)
                    {
                        // Geysers within 100 units are always nearby targets.
                        if (t.type == "geyser" && tfmag < 100)
                        {
                            nearbyPOIs.Add(t);
                        }
                        // Nodes within 350 units with a wall between are scaled by 0.75; farther
                        // nodes by 0.9*350/distance.
                        ray.origin = t.trans.position;
                        ray.direction = -tfm.normalized;
                        bool seesWall;
                        if (MainChar.theOneWithTheGoat == this)
                        {
                            seesWall = Physics.Raycast(ray, tfmag, 294912);
                        }
                        else
                        {
                            seesWall = Physics.Raycast(ray, tfmag, 32768);
                        }

                        if (seesWall)
                        {
                            tf.interest *= 0.75f;
                        }
                    }
                    else
                    {
                        tf.interest *= 350f / tfmag * 0.9f;
                    }

                    
                    if (tf.interest > currentBestInterest)
                    {
                        tempBestTarget = t;
                        currentBestInterest = tf.interest;
                    }
                }
                else if (!((AIidentifier)t).appeared)
                {
                    // Only the first unappeared target in this backward scan is recorded; it is
                    // removed from the shared list after the loop.
                    if (unappeared == null)
                    {
                        unappeared = t;
                    }
                }
                else
                {

                    // The object score starts from its base interest for the current goat state.
                    if (hasTheGoat)
                    {
                        interestNum = t.interestWithGoat;
                    }
                    else
                    {
                        interestNum = t.interestWithoutGoat;
                    }

                    // Stickiness for the current goal: +15, 50 more mid-dash. A gem is worth 100
                    // more to the goat carrier and is set to -1 for anyone else.
                    if (t == ultimateTarget)
                    {
                        interestNum += 15;
                        if (dashing)
                        {
                            interestNum += 50;
                        }
                        if (t.type == "gem")
                        {
                            if (MainChar.theOneWithTheGoat == this)
                            {
                                interestNum += 100;
                            }
                            else
                            {
                                interestNum = -1;
                            }
                        }
                    }

                    // Coins and gems scale as x(1+0.3d) - 0.5d, so 20 becomes 25.5 at d=1. With a
                    // ReverseMagnet powerup, coins are scaled by (1-0.2d) instead.
                    if (t.type == "coin") {
                        if (myPowerup != null && myPowerup.type == "ReverseMagnet")
                        { //won't matter
                            interestNum *= 1f - difficulty * 0.2f;
                        }
                        else
                        {
                            interestNum *= 1f + difficulty * 0.3f;
                            interestNum -= difficulty * 0.5f;
                        }
                    }
                    else if (t.type == "gem")
                    {
                        interestNum *= 1f + difficulty * 0.3f;
                        interestNum -= difficulty * 0.5f;
                    }

                    
                    

                    // A knocker clamps negative scores to 0 and adds 10,000,000 to characters.
                    // Others score the knocker at -10000 while fleeing and 10000 otherwise. These
                    // branches also write t.interest.
                    if (isTheOneKnocking)
                    {
                        if (t.interest < 0)
                        {
                            interestNum = t.interest = 0;
                        }
                        if (t.type == "character")
                        {
                            interestNum = t.interest += 10000000;
                        }
                    }
                    else if (t.type == "character" && t.myChar == MainChar.theKnockingOne)
                    {
                        if (fleeing)
                        {
                            interestNum = t.interest = -10000;
                        }
                        else
                        {
                            interestNum = t.interest = 10000;
                        }
                    }

                    // Ghosts score characters 100 and everything else -1. Powerups are -1 for a
                    // goat carrier and otherwise x(1+0.5d).
                    if (isGhost)
                    {
                        if (t.type == "character")
                        {
                            interestNum = 100;
                        }
                        else
                        {
                            interestNum = -1;
                        }
                    }
                    else if (t.type == "powerup")
                    {
                        if (myGoat != null)
                        {
                            interestNum = t.interest = -1;
                        }
                        else
                        {
                            interestNum *= 1f + difficulty * 0.5f;
                        }
                    }

                    if (badDude)
                    {
                        interestNum = -1000;
                    }

                    // Non-negative objects: a clear line back from the target, tested only within
                    // 5x its score, makes it a nearby target. It then scores interest*0.8 +
                    // interest*10/distance, +14 under 150 units. Blocked or far objects are
                    // discounted with a 0.018 per unit penalty. E.g. 25.5 at 100 units in sight
                    // gives 20.4 + 2.55 + 14 = 36.95.
                    if (interestNum >= 0)
                    {
                        //is it a point that directly links to the target? If not, reduce its interest massively
                        bool Xon = false;
                        Vector2 dirToTarget = t.trans.position - myPos;
                        float distToTarget = 1;
                        distToTarget = dirToTarget.magnitude;

                        if (distToTarget < interestNum * 5)
                        {

                            ray.origin = t.trans.position;
                            ray.direction = -dirToTarget.normalized;
                            bool fireball;
                            if (MainChar.theOneWithTheGoat == this)
                            {
                                fireball = Physics.Raycast(ray, dirToTarget.magnitude, 294912);
                            }
                            else
                            {
                                fireball = Physics.Raycast(ray, dirToTarget.magnitude, 32768);
                            }

                            if (!fireball)
                            {
                                Xon = true;
                                float oldInt = interestNum;
                                interestNum = interestNum * 0.8f + interestNum / distToTarget * 10;
                                nearbyPOIs.Add(t);
                                if (distToTarget < 150)
                                {
                                    interestNum += 14;
                                }
                            }
                            else
                            {
                                interestNum = interestNum * 0.43f - distToTarget * 0.018f;
                            }
                        }
                        else
                        {
                            //far away = not very interesting
                            interestNum = interestNum * 0.27f - distToTarget * 0.018f;
                        }

                        // numIntensity weighs the object's own score against its node's. It is
                        // 0.765 for an in-sight coin under 80, otherwise 0.9 or 0.75 times a
                        // distance factor. It is halved when the target is not ready and forced to
                        // 1 for ghosts.
                        float numIntensity = 1; //X on : 0.5f. Else it is coinIntensity
                        if (t.type == "coin" && interestNum < 80)
                        {
                            numIntensity = 0.85f * (Xon ? 0.9f : 0.75f);
                        }
                        else
                        {
                            numIntensity = 1f * (Xon ? 0.9f : 0.75f) * Mathf.Min(1, 300 / (distToTarget * 0.2f + 250));
                        }

                        if (!t.ready)
                        {
                            numIntensity *= 0.5f;
                        }

                        if (isGhost)
                        {
                            numIntensity = 1;

                        }

                        // Blends in the node's interest for the current goat state. A knocker
                        // ignores node interest, and a blocked node costs 10000 when a goat is
                        // involved.
                        if (hasTheGoat)
                        {
                            if (t.myNode != null)
                            {
                                interestNum = interestNum * numIntensity + ((isTheOneKnocking ? 0 : t.myNode.interestWithGoat + t.myNode.propagatedInterestWithGoat) + (t.myNode.myblock ? -10000 : 0)) * (1f - numIntensity);
                            }
                        }
                        else if (t.myNode != null)
                        {
                            if (myGoat != null)
                            {
                                interestNum = interestNum * numIntensity + ((isTheOneKnocking ? 0 : t.myNode.interestWithoutGoat + t.myNode.propagatedInterestWithoutGoat) + (t.myNode.myblock ? -10000 : 0)) * (1f - numIntensity);
                            }
                            else
                            {
                                interestNum = interestNum * numIntensity + (isTheOneKnocking ? 0 : t.myNode.interestWithoutGoat + t.myNode.propagatedInterestWithoutGoat) * (1f - numIntensity);
                            }
                        }

                        if (interestNum > bestInterest)
                        {
                            bestInterest = interestNum;
                            bestTarget = t;
                        }
                    }
                    else
                    {
                        // Negative objects within 400 units become nearby targets when overlapping
                        // or in line of sight, so findImmediateObjectives can steer away from
                        // them.
                        Vector2 dirToTarget = t.trans.position - myPos;
                        float distToTarget = dirToTarget.magnitude;
                        if (distToTarget < 400 && !badDude)
                        {
                            if (distToTarget <= 1)
                            {
                                nearbyPOIs.Add(t);
                            }
                            else
                            {
                                ray.origin = t.trans.position;
                                ray.direction = -dirToTarget.normalized;
                                bool fireball;
                                if (MainChar.theOneWithTheGoat == this)
                                {
                                    fireball = Physics.Raycast(ray, distToTarget, 294912);
                                }
                                else
                                {
                                    fireball = Physics.Raycast(ray, distToTarget, 32768);
                                }
                                if (!fireball)
                                {
                                    nearbyPOIs.Add(t);
                                }
                            }
                        }
                    }
                }
            }
        }


        if (unappeared != null)
        {
            targets.Remove(unappeared);
        }

        // Final choice. When the node wins and the best object lies in that node, both are taken
        // together. Otherwise the node's own bestTarget, or the node itself, becomes the goal.
        // When the object wins, it and its node are taken; bestTarget is non-null then, since any
        // set tempBestTarget has a positive score.
        if (bestTarget || tempBestTarget)
        {
            if (currentBestInterest > bestInterest)
            {
                if (bestTarget != null && bestTarget.myNode == tempBestTarget)
                {
                    sameUltimateGoal = ultimateTarget == bestTarget;
                    sameUltimateNode = ultimateTargetNode == (AIPathNode)tempBestTarget;

                    ultimateTarget = bestTarget;
                    currentTarget = bestTarget;
                    ultimateTargetNode = (AIPathNode)tempBestTarget;
                }
                else
                {
                    sameUltimateGoal = false;
                    sameUltimateNode = ultimateTargetNode == (AIPathNode)tempBestTarget;

                    ultimateTargetNode = (AIPathNode)tempBestTarget;
                    ultimateTarget = ultimateTargetNode.bestTarget(this);
                    if (ultimateTarget == null)
                    {
                        ultimateTarget = ultimateTargetNode;
                    }
                    currentTarget = tempBestTarget;
                }
            }
            else
            {
                sameUltimateGoal = ultimateTarget == bestTarget;
                sameUltimateNode = ultimateTargetNode == bestTarget.myNode;

                ultimateTarget = bestTarget;
                currentTarget = bestTarget;
                ultimateTargetNode = bestTarget.myNode;
            }
        }
        else
        {
            // Nothing scored positive, so the plan is cleared.
            onReconfigurePath();
        }

        // A teammate is never kept as goal; the node takes its place.
        if (ultimateTarget != null && ultimateTarget.type == "character" && ultimateTarget.GetComponent<MainChar>().myTeam == myTeam) {
            ultimateTarget = null;
        }

        if(ultimateTarget == null)
        {
            ultimateTarget = ultimateTargetNode;
        }

        // Remembers the winning object score for findInterest; a blocked goal is marked for
        // breaking.
        if (ultimateTarget != null)
        {
            currentTargetInterest = bestInterest;
            if (ultimateTarget.myblock)
            {
                destructibleBlockTarget = ultimateTarget.trans;
            }
        }
    }

    /// <summary>
    /// Squared 2D distance to the transform, ignoring z.
    /// </summary>
    float getDistanceFromPath(Transform thing)
    {
        return ((Vector2)(thing.position - myTrans.position)).sqrMagnitude;
    }

    /// <summary>
    /// Projects vPoint onto segment AB, clamped to the ends. A(0,0), B(10,0), P(4,3) gives (4,0);
    /// P(-2,5) gives A.
    /// </summary>
    Vector2 closestPointOnLine(Vector2 vA, Vector2 vB, Vector2 vPoint)
    {
        var vVector1 = vPoint - vA;
        var vVector2 = (vB - vA).normalized;

        var d = Vector2.Distance(vA, vB);
        var t = Vector2.Dot(vVector2, vVector1);

        if (t <= 0)
            return vA;
        if (t >= d)
            return vB;

        var vVector3 = vVector2 * t;

        var vClosestPoint = vA + vVector3;
        return vClosestPoint;
    }

    /// <summary>
    /// Bubble movement: runs the normal AIupdate for steering, flattens rotation to z=0, faces
    /// along velocity, then pushes the bubble each tick or kicks it when bubbleDashCooldown runs
    /// out.
    /// </summary>
    protected override void updateBubble()
    {
        AIupdate();
        Vector3 look;
        Quaternion rot = myTrans.rotation;
        look = rot.eulerAngles;
        look.z = 0;
        myTrans.rotation = Quaternion.Euler(look);
        if (!stunned && canControl)
        {
            Vector2 dir = new Vector2(vX, vY);
            dir = dir.normalized;
            float inputX = dir.x, inputY = dir.y;
            if (inputX != 0)
            {
                if (inputX > 0)
                {
                    looksStraight = true;
                }
                else
                {
                    looksStraight = false;
                }
            }

            if (myGoat != null && inputX != 0)
            {
                if (myGoat != null && myMultiplierShower == null && !isUI)
                {
                    if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat" || myGoat.team)
                    {
                        if (inputX > 0)
                        {
                            myGoat.transform.localScale = new Vector3(-1, 1, 1);
                        }
                        else
                        {
                            myGoat.transform.localScale = new Vector3(1, 1, 1);
                        }
                    }
                    else
                    {
                        if (inputX > 0)
                        {
                            ((Powerup)myGoat).goScale(new Vector3(-1, 1, 1));
                        }
                        else
                        {
                            ((Powerup)myGoat).goScale(new Vector3(1, 1, 1));
                        }
                    }
                }

                if (myPowerup != null)
                {
                    if (inputX > 0)
                    {
                        myPowerup.goScale(new Vector3(-1, 1, 1));
                    }
                    else
                    {
                        myPowerup.goScale(new Vector3(1, 1, 1));
                    }
                }
            }

            if (bleeding)
            {
                inputX *= 0.5f + bleedingAdvantage * 0.05f;
                inputY *= 0.5f + bleedingAdvantage * 0.05f;
            }

            // Kicks every 13..19 - 2d ticks (integer Random.Range, upper bound exclusive), with
            // input blended 10% with cSpeed and scaled by 0.65; undashInBubble is queued 10 ticks
            // later. Otherwise, unless a bubble dash is active, a gentler push uses 5% cSpeed and
            // a 0.1 downward bias.
            if (bubbleDashCooldown-- < 0)
            {
                bubbleDashCooldown = (int)(Random.Range(13, 20) - difficulty * 2);
                pup.WaitToDo(undashInBubble, 10);
                inputX = (cSpeed * inputX * 0.1f + inputX * 0.9f) * 0.65f;
                inputY = (cSpeed * inputY * 0.1f + inputY * 0.9f) * 0.65f;
                myBubble.getKickedFromInside(inputX, inputY);
            }
            else if (!dashingInBubble)
            {
                inputX = (cSpeed * inputX * 0.05f + inputX * 0.95f) * 0.65f;
                inputY = (cSpeed * inputY * 0.05f + inputY * 0.95f) * 0.65f;
                inputY -= 0.1f;
                myBubble.getPushed(inputX, inputY);

            }

        }
        // The slash-dash cooldown runs only while holding the goat or a team goat.
        if (hasTheGoat || (myGoat && myGoat.team))
        {
            slashDashCooldown--;
        }
    }

    /// <summary>
    /// Registers a target once; duplicates are ignored.
    /// </summary>
    internal static void addIdentifier(AIidentifier aIidentifier)
    {
        if (!targets.Contains(aIidentifier))
            targets.Add(aIidentifier);
    }

    /// <summary>
    /// Removal also tells every AI, so a goal that vanished triggers an immediate re-plan.
    /// </summary>
    internal static void removeIdentifier(AIidentifier aIidentifier)
    {
        targets.Remove(aIidentifier);
        int i = ais.Count;
        while (i-- > 0)
        {
            ais[i].checkIfmyGoalIsVanished(aIidentifier);
        }
    }

    /// <summary>
    /// Only currentTarget and the countdown are reset, and the queued findShortcut is cancelled;
    /// the next findNewTarget replaces ultimateTarget.
    /// </summary>
    void checkIfmyGoalIsVanished(AIidentifier aIidentifier)
    {
        if (aIidentifier == ultimateTarget)
        {
            currentTarget = null;
            curEvaluateTargetInterval = 0;
            pup.CancelWaitToDo("findShortcut");
        }
    }
}
