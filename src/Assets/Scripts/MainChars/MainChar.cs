/*
 * Drives one player character on top of PlatformingEntity: stick and button input, jumping,
 * two-phase dashes, carrying the goat, being trapped in bubbles, powerup effects, stuns, coin
 * scattering, score statistics, and menu and debrief behaviour. Per-tick behaviour is swapped by
 * installing different callbacks into the Puppet's "mainUpdate" slot (update, dashBeginUpdate,
 * dashUpdate, updateBubble, ghostUpdate), while the LateUpdate override handles followers, depth
 * layering and clamping every frame. Awake wires the event listeners, start gathers components and
 * builds the dash trail and head anchor, and the "go" event hands over control. Static fields such
 * as theOneWithTheGoat, theOneWithTheMagnet, multiplier, timer and numEntered are shared by all
 * characters.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class MainChar : PlatformingEntity {

	public bool onForeground;
	private int lastPressedTime;
	private bool invulnerable = false;

	private bool touchingEnemy = false;

	public bool isDead = false;
	public bool isInvincible = false;

	private BlinkingFlashInvisible blink;

    /// <summary>
    /// Shared across characters: each onSet call schedules its drop after startDelay * 10 steps and
    /// then increments it, so successive characters start 0, 10, 20 steps apart.
    /// </summary>
    static public int startDelay = 0;

	public MultiPlayerInterface mp;


	protected float difficulty = 3;
	
	protected float dashSpeed = 19;

	private bool canPress = true;
	public bool canControl = true;

	//Directions and data
	private bool canDash = true;
	private float dashVX;
	private float dashVY;
	protected int dashCooldown;
	public bool stunned;
	private int timeStun;
	private bool _knock;

	private bool lastDashFromGround = false;

    public bool alreadyFinishedPoints = false;

    /// <summary>
    /// Setting true records this character in the static theKnockingOne; setting false clears that
    /// static no matter which character had set it.
    /// </summary>
    public bool isTheOneKnocking {
        get { return _knock; }
        set
        {
            _knock = value;
            if (!value)
            {
                theKnockingOne = null;
            }
            else
            {
                theKnockingOne = this;
            }
        }
    }

	/// <summary>
	/// Index of this character's team in PlayerManager.teams, which goatUpdate and AcquireGoat turn
	/// into a rank by adding one; IndexOf gives -1 when the team is not listed.
	/// </summary>
	public int currentRanking {
		get {
			return PlayerManager.teams.IndexOf (myTeam); }
	}

	/// <summary>
	/// Mean of every team's playerStats.skills, used by calculateAdvantage when no opponent is
	/// given. With no teams the float division is 0/0 and yields NaN.
	/// </summary>
	private static float avgSkillz {
		get {
			float pts = 0;
			List<Team> teams = PlayerManager.teams;
			int i = teams.Count;
			while (i-- > 0) {
				pts += teams [i].playerStats.skills;
			}
			pts /= teams.Count;
			return pts;
		}
	}


	/// <summary>
	/// While superToto is true any assigned value is replaced by 10, so writes such as cSpeed =
	/// cSpeed or the slowDown tween reapply that override.
	/// </summary>
	public override float cSpeed {
		get {
			return base.cSpeed;
		}
		set
		{
			if (superToto) value = 10;
			base.cSpeed = value;
		}
	}

	private bool canPlaceHere;

	//Anims
	public tk2dSpriteAnimation[] anims;

	protected tk2dSpriteAnimator anim;

	protected string currentAnim = "idle";

	public Color[] colors;
	public Color color;
	
	protected Transform destructibleBlockTarget;
	private bool inited;

	public int points;
	public int trapCurrency = 0;

	private bool hasLife;

    private MainChar hitter;

	public bool hasTheGoat = false;
	
	public FollowingGoat followingGoat;

	protected int numDashes = 0;
	
	public bool dashing = false;

	protected bool realEasy = false;
	protected bool realRealEasy = false;

	public bool dashing2 = false;

	private float vYWhenDashingStart;
	private float vXWhenDashingStart;
	
	//Goats
	private int goatPoints = 0;
	private int goatCountDown;

	private int goatPoints2 = 0;
	
	public FollowingGoat myGoat;
	public FollowingGoat myGoat2;

	public Powerup myPowerup;

	private float incrementPtsOverTime = 0;
	
	//Texts
	public tk2dFontData[] fonts;
	public tk2dFontData myFont;

	//Speed
	public float goatSpeed;
	protected float normalSpeed;

	private Vector3 origSize;

	int joystickCheck;

	public tk2dFontData whiteFont;

	public tk2dSprite myDashLine;
	public tk2dSprite[] dashLines;
	private float dashLineLenght;

	//Permanent powerups!
	private bool thieving = false;
	private bool magnetized;

	public static int numBombs = 0;

	private bool inAura;
	private bool x2;
	private bool inBomb = false;

	private Vector2 lastDir = new Vector2();

	public static MainChar theOneWithTheMagnet;

	private static bool goatLost;
	
	public Transform myAura;

	private float rotSpeed;
	
	protected bool bleeding = false;
	protected float bleedingAdvantage = 0;

	public float lost = 0;

	public static MainChar theOneWithTheGoat;

	bool uiToto = false;

    protected Vector2 dashAxis;

	public static int numEntered = 0;

	Vector3 startingPosition;

	public static float topPlayerSkillzPts = 0;

	/// <summary>
	/// The combo multiplier and its countdown are static, so targets hit by any character raise the
	/// same value and getPoints from any character extends the same timer.
	/// </summary>
	static int multiplier = 0;
    static float timer = 0;

	protected MultiplierShower myMultiplierShower;

	private bool touchingCollider = false;
	protected int slashDashCooldown;

	protected static List<Transform> activeUIChars = new List<Transform>();

	private tk2dSprite spr;
	private bool slashInvincible = false;
	private int coinCooldown;

	public static MainChar curser = null;

	public bool isBubbling;

	private float lSpdX;
	private float llspdX;

	public TrappingBubble myBubble;
	private bool inverted;
	private bool gravityInverted;

	private bool wasJumping = false;
	protected bool wasDashing;

	private bool cancelJump = false;

	private bool overrideOnLand = false;

	private float originZ;

	public bool dashingThrough = false;
	public int stolenPoints = 0;
	private bool dashInBubbleCooldown;
	/// <summary>
	/// Coin values still waiting to be scattered by distributeOverTime; distributeNumCoins removes
	/// entries at random until the list is empty.
	/// </summary>
	private List<int> pointsLostList;
	private float numCoinsToDistributePerFrame;
	private float numToDistributeToDate;
	private bool tryingToJump;

	private int coinTarget = 10;
	private Vector3 diffPosInBubble;

	private bool burned;

	/// <summary>
	/// Last value requested through curSize; the setter may apply a different scale (such as the
	/// enlarged superToto size) without changing this stored value.
	/// </summary>
	private float _curSize;

	public bool bombed = false;

	private bool frozen = false;

	/// <summary>
	/// Collider box for the enlarged superToto state, built in Awake: 15 by 25 with the original
	/// depth, and its center moved to y -5.5.
	/// </summary>
	private Vector3 bigSize;
	public bool superToto = false;
	private float superTotoSize = 2;

	private Vector3 origColPos;
	private Vector3 bigColPos;

	public Seeker seeker;
	public Transform myDrill;
	protected bool wasDrilling;


	public string lastPower;
	public float bonusAdvantage;

	public int stolenPointsBat = 0;

	private float origJump;

	public static bool someoneHasInverseMagnet = false;
	public bool inverseMagnet = false;

	public Transform publicTrans;

	private SphereCollider collectorCol;
	
	public FollowingEgg lastEggToFollow;
	public int allOrder;
	public int numEggs;
	
	private Vector3 sphereColliderCenter;
	protected SphereCollider sphereCol;
	private List<FollowingGoat> myOtherGoats = new List<FollowingGoat>();

	/// <summary>
	/// Recent positions during a dash, at most 20, from which dashLineUpdate stretches the trail
	/// sprite.
	/// </summary>
	private List<Vector2> posList = new List<Vector2>();

	public bool beginning;
	private bool crossing;

	public bool isAI;
	public static bool lastBomb;

	public bool looksRightInBeginningUI;
	
	[System.NonSerialized]
	public CharSelectRoom myRoom;
	public bool charSelectScreen;

	private MainChar ptsLostTarget;
	public int selectedChar = 0;
	protected bool isUI = false;
	private bool activeAura;
	private PlayerPointer playerPointer;
	private float diff;
	private bool sleeping;

	public static bool lavaLevelBegin;
	public Transform topOfHead;
	private bool hitByCross = false;


	private Vector3 currentSupposedPos;
	private bool explodingCross;
	private FollowingEffect myMiniRays;
	private bool auraWasActive;
	private Transform auraTeeth;

	public AIPathNode ider;

	public MainChar isCloneOf;
	private bool justLostTheGoat;

	protected bool dashingInBubble;
	protected bool finalDash;
	private string currentSprite;
	public Vector3 epicenter;
	private float origAirFrict;

	private Collider gateCollider;

	Flasher flasher;
	Flasher avatarFlasher;
	private bool nearEnd;

	public TrappingBubble bubbleWhenLand;
	protected List<MainCharAI> myClonesAI;

	private int spawnBubbleTimer = 120;
	public static MainChar theKnockingOne = null;

	private static float averageStatHyperactive = 0;
	private static float averageStatOnGround = 0;
	private static float averageStatDashing = 0;
	public bool isGhost = false;
	private bool aiDebrief;
	protected List<MainChar> myClones;
	public bool isDebrief;

	protected bool isPowerGhost;

	protected bool dashingThroughFront;

	protected bool isBundled;
	private float targetHeight;

	protected bool dashingGeyser;
	protected Vector2 dashDirTo;
	private int bigMotor;
	private int smallMotor;
	
	public Team myTeam;
	public PlayerInfo myInfo;
	private MainChar teammate;
	private GameObject iceCube;

	/// <summary>
	/// -1000 is the "no target" value: checkTarget returns zero input for it and JumpUI replaces it
	/// with the current x.
	/// </summary>
	[System.NonSerialized]
	public float jumpTarget = -1000;

	protected bool canCol = true;

	/// <summary>
	/// Runs before start and resets the static statistics and counters for a new scene; the
	/// play/menu split below decides which event bus the character listens to.
	/// </summary>
	protected virtual void Awake() {
		theKnockingOne = null;

		// The optional child named Sphere holds a SphereCollider that starts disabled; die and
		// comebackToLife swap between it and the box collider, and ghost and AI collider shifts
		// move its center.
		if (transform.FindChild ("Sphere")) {
			sphereCol = (SphereCollider)transform.FindChild ("Sphere").collider;
		} 
		
		if (sphereCol) {
			sphereColliderCenter = sphereCol.center;
			sphereCol.enabled = false;
		}
		ider = GetComponent<AIPathNode>();

		averageStatHyperactive = 0;
		averageStatOnGround = 0;
		averageStatDashing = 0;


		numBombs = 0;
		multiplier = 0;

        flasher = GetComponent<Flasher>();
		pup = GetComponent<Puppet> ();
        // Any Puppet state other than Play marks this as a menu or debrief character, which
        // changes most code paths in this class.
        isUI = !(pup.activeState == ActiveState.Play);

		publicTrans = transform;

		origJump = jumpSpeed;

		uiToto = (GetComponent<UIToto>() != null );

		// In play the character waits for the ready/set/go sequence; in menus it listens for page
		// transitions and end-of-game stances instead.
		if (!isUI)
		{
			if (ider != null)
			{
				ider.propagateMe = true;
				ider.interestWithGoat = -300;
			}
            GameMaster.caller.Listen("ready", onInit);
			GameMaster.caller.Listen("set", onSet);
			GameMaster.caller.Listen("go", onGo);
		}
		else
		{
			startingPosition = transform.localPosition;
			Master.caller.Listen ("transitBeginEnter", onInitUIIfActive);
			Master.caller.Listen ("showTotosTokens", OnShowTokens);
			Master.caller.Listen("finishStance", onFinishStance);
			Master.caller.Listen ("winStance", onWinStance);
			Master.caller.Listen ("loseStance", onLoseStance);
			// Only characters on the mode select page react to the team-setting events.
			if (UI.getParent(gameObject).name == "sc_modeSelect") {
				Master.caller.Listen ("Set Teams", onSetTeams);
				Master.caller.Listen ("Set no Team", onSetNoTeam);
				Master.caller.Listen ("Set one Team", onSetOneTeam);
			}
		} 



		mp = GetComponent<MultiPlayerInterface>();

		mp.doNotDisturbIfNotPlaying = false;

		gateCollider = getCollider("goatCollider");
		if (gateCollider != null) {
			gateCollider.enabled = false; }

		// The attack collider is switched on only in the active phase of a dash
		// (dashBeginEffective) and off again when the dash ends.
		getCollider("attackCollision").enabled = false;

		
		// These casts require the main collider to be a BoxCollider; the original size and center
		// are the values every collider restore returns to.
		origSize =  ((BoxCollider)collider).size;
		origColPos =  ((BoxCollider)collider).center;
		bigSize = new Vector3(15, 25, origSize.z);
		bigColPos = origColPos;
		bigColPos.y = -5.5f;


		// Captured before any goat or powerup changes speed; loseTheGoat, loseTheGoat0 and the end
		// of superToto restore cSpeed to this value.
		normalSpeed = cSpeed;

		spr = GetComponent<tk2dSprite>();

		_curSize = 1;

		lastBomb = false;
	}

	/// <summary>
	/// Ghost player slots are left out when everyone is put on team 0.
	/// </summary>
	void onSetOneTeam() {
		if (!gameObject.activeInHierarchy) return;
		if (myInfo.isGhost) return;
		PlayerManager.addPlayerToTeam (0, myInfo);
	}

	/// <summary>
	/// Each active character gets a Team of its own.
	/// </summary>
	void onSetNoTeam() {
		if (!gameObject.activeInHierarchy) return;
		Team team = new Team();
		team.addPlayer (myInfo);
	}

	void rumbleUpdate() {
	}

	public static void rumbleAll(int bigMotor, int smallMotor, int time) {
		int i = PlayerManager.allChars.Length;
		while (i-- > 0) {
			PlayerManager.allChars [i].rumble (bigMotor, smallMotor, time);
		}
	}

	/// <summary>
	/// Rumble requests stack: strengths are summed, the update slot is installed only when both
	/// totals were zero before, and each request schedules its own endRumble that subtracts exactly
	/// what it added. Clones and AI characters are skipped. Example: rumble(200,100,10) then
	/// rumble(0,100,50) gives totals 200/200; after 10 steps 0/100 remain, and after 50 both are
	/// zero and the slot is removed.
	/// </summary>
	public void rumble(int bigMotor, int smallMotor, int time) {
		if (isAI || isCloneOf) return;
		bool start = this.bigMotor == 0 && this.smallMotor == 0;
		this.bigMotor += bigMotor;
		this.smallMotor += smallMotor;

		if ((bigMotor != 0 || smallMotor != 0) && start) {
			pup.SetUpdate(rumbleUpdate, "rumbleUpdate", 0, true);
		}
		rumbleUpdate ();
		pup.WaitToDo (() => { endRumble (bigMotor, smallMotor); }, time, null, 0, true);
	}

	/// <summary>
	/// Totals are floored at zero because absoluteEndRumble may already have reset them before a
	/// pending endRumble subtracts its share.
	/// </summary>
	private void endRumble(int bigMotor, int smallMotor) {
		this.bigMotor -= bigMotor;
		this.smallMotor -= smallMotor;
		if (this.bigMotor < 0) this.bigMotor = 0;
		if (this.smallMotor < 0) this.smallMotor = 0;
		if (this.bigMotor <= 0 && this.smallMotor <= 0) {
			
			pup.SetUpdate(null, "rumbleUpdate", 0);
			rumbleUpdate ();
		}
	}

	/// <summary>
	/// Drops every pending rumble total at once; die schedules it so no total outlives the death.
	/// </summary>
	private void absoluteEndRumble() {
		bigMotor = 0;
		smallMotor = 0;
		pup.SetUpdate(null, "rumbleUpdate", 0);
		rumbleUpdate ();
	}

	public int getMyUserId() {
		return mp.myPlayer;
	}

	/// <summary>
	/// Plays lose after a random 20 to 39 step delay so characters do not move in unison, then
	/// looplose switches to the looping clip once the one-shot clip completes.
	/// </summary>
	void onLoseStance() {
		if (aiDebrief) return;
		if (currentAnim != "lose" && gameObject.activeInHierarchy) {
			currentAnim = "lose";
			pup.WaitToDo(() => {
				anim.AnimationCompleted = looplose;
				anim.Play("lose");
			}, Random.Range(20, 40), null, 0, true); }
	}

	void onWinStance() {
		if (aiDebrief) return;
		if (currentAnim != "win" && gameObject.activeInHierarchy) {
			currentAnim = "win"; 
			pup.WaitToDo(() => {
				anim.AnimationCompleted = loopwin;
				anim.Play("win");
			}, Random.Range(1, 20), null, 0, true);
		}
	}

	/// <summary>
	/// Members of the best overall team celebrate at once; everyone else plays the lose stance only
	/// when FPI.last is set, and 90 steps later.
	/// </summary>
	void onFinishStance() {
		if (aiDebrief) return;
		if (!gameObject.activeInHierarchy) return;
		if (myTeam == PlayerManager.bestOverallTeam) {
			onWinStance();
		}
		else if (FPI.last) {
			pup.WaitToDo(onLoseStance, 90, null, 0, true);
		}
	}

	void looplose(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		anim.AnimationCompleted = null;
		anim.Play("loseloop");
	}

	void loopwin(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) {
		anim.AnimationCompleted = null;
		anim.Play("winloop");
	}

	/// <summary>
	/// Builds a menu character at the start of a begin transition: it resolves its PlayerInfo,
	/// hides unconfirmed ghosts outside the mode select page, drops AI info on the character select
	/// screen, and hides slots without info unless on that screen. The object is activated first so
	/// that activeInHierarchy reflects whether its parents are visible.
	/// </summary>
	void onInitUIIfActive() {
		gameObject.SetActive (true);
		if (gameObject.activeInHierarchy) {
			myInfo = PlayerManager.getPlayerInfoFromPlayer (mp.myPlayer);
			if (myInfo != null && myInfo.isGhost && !myInfo.isConfirmed) {

				if (transform.parent.parent.name != "sc_modeSelect") {
					gameObject.SetActive(false);
					return;
				}
			}

			if (charSelectScreen) {
				if (myInfo != null && myInfo.isAI) {
					myInfo = null;
				}
			}
			if ( myInfo != null || charSelectScreen) {
				onInitUI ();
				if (!isDebrief && myInfo != null)
					changeColor (myInfo.color, true, false, true);
				if (looksRightInBeginningUI) {
					looksStraight = false;
				}
			}
			else {
				gameObject.SetActive(false);
			}
		}
		else {
			gameObject.SetActive (false);
		}

		// An empty character select slot gets a placeholder PlayerInfo, the library at anims[4],
		// and a sleep clip with a breathing loop until unsleep is triggered by the stick, jump or
		// dash.
		if (charSelectScreen && myInfo == null) {
			myInfo = new PlayerInfo(0, -1, false);

			sleeping = true;
			changeColor (myInfo.color, true, false, false);

			anim.Library = anims [4];
			pup.WaitToDo (() => { anim.Play ("sleep" ); }, 10, null, 0, false);

			sleepingBreathIn();
		}
		else {
			sleeping = false;
		}
		// An unconfirmed ghost AI is drawn half transparent and registered as
		// PlayerManager.theGhostPlayer; every other case resets the tint to opaque black.
		if (myInfo != null && myInfo.isGhost && !myInfo.isConfirmed && isAI) {
			spr.color = new Color(0, 0, 0, 0.5f);
			PlayerManager.theGhostPlayer = this;
		}
		else {
			spr.color = new Color(0, 0, 0, 1);
		}
	}

	/// <summary>
	/// Breathing is two tweens that start each other on completion; the id carries the player
	/// number so unsleep can find and kill the running one.
	/// </summary>
	void sleepingBreathIn() {
		pup.Tween (transform, 1.15f, new TweenParms().Prop("localScale",
			new Vector3(1.05f, 0.9f, 1f)).Ease(EaseType.EaseInOutQuad).OnComplete(sleepingBreathOut), "sleeping"+mp.myPlayer);
	}

	void sleepingBreathOut() {
		pup.Tween (transform, 1.15f, new TweenParms().Prop("localScale",
			new Vector3(1, 1, 1)).Ease(EaseType.EaseInOutQuad).OnComplete(sleepingBreathIn), "sleeping"+mp.myPlayer);
	}

	public void setColor(int newColor, bool isSwapping = false) {
		changeColor (newColor, true, isSwapping);
	}

	/// <summary>
	/// Library index is color minus one, plus four for AI. Example: color 2 for an AI player picks
	/// anims[5].
	/// </summary>
	public void setSkin(PlayerInfo inf) {
		myInfo = inf;
		setColor (inf.color, false);
		anim.Library = anims [inf.color - 1 + (inf.isAI ? 4 : 0)];
	}
	
	void OnDisable() {
	}

	/// <summary>
	/// Animation events carry the head offset for the current frame in eventInt (x) and eventFloat
	/// (y). topOfHead is a child of the rotated character, so the offset is pre-rotated by the
	/// negative z angle to cancel that rotation and keep the anchor at a fixed screen offset; a
	/// drilling dash without the goat keeps the offset in the rotated frame so the drill points
	/// along the dash.
	/// </summary>
	void onTriggerAnim(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip clip, int arg3) {
		if (topOfHead == null) return;
		tk2dSpriteAnimationFrame frame = clip.frames [arg3];
		if (gravityInverted) {
			currentSupposedPos = new Vector3(0, -20);
		}
		else {
			currentSupposedPos = new Vector3((float)frame.eventInt, frame.eventFloat);
		}

		
		if (myDrill != null && !hasTheGoat && dashing)
			topOfHead.localPosition = currentSupposedPos;
		else
			topOfHead.localPosition = Quaternion.Euler(-new Vector3(0, 0, myTrans.localRotation.eulerAngles.z)) * currentSupposedPos;
	}

	/// <summary>
	/// Reapplies the counter-rotation after the character turns, reusing the last offset from
	/// onTriggerAnim; with a drill and no goat the anchor is left alone.
	/// </summary>
	void setPosOnRotation () {
		if (gravityInverted) {
			currentSupposedPos = new Vector3(0, -20);
		}
		if (myDrill == null || hasTheGoat) {
			topOfHead.localPosition = Quaternion.Euler(-new Vector3(0, 0, myTrans.localRotation.eulerAngles.z)) * currentSupposedPos;
		}
	}

	/// <summary>
	/// The "set" step of the intro. start raised the character 1000 units, so here its collider is
	/// turned off, it is moved 300 units toward the camera, it faces right when its x is at most
	/// 640, and its landing height is set 1000 units lower.
	/// </summary>
	void onSet() {
		base.collider.enabled = false;
		beginning = true;
		pup.WaitToDo(onSet2, startDelay * 10, null, 0, false);
		startDelay++;
		myTrans.Translate(new Vector3(0, 0, -300));
		looksStraight = transform.position.x <= 640;
		targetHeight = base.transform.position.y - 1000;
		teammate = myTeam.myTeammate(this);
	}

	/// <summary>
	/// Drops straight down with a scripted dash. With a bubble waiting, the landing into it is
	/// timed at 42 steps; otherwise checkIfGoodHeight polls each update.
	/// </summary>
	void onSet2() {
		DashDown (-1000);
		if (bubbleWhenLand != null) {
			pup.WaitToDo(landOnBubble, 42, null, 0, true);
		} else {
			pup.SetUpdate (checkIfGoodHeight, "startingHeight", 0, true);
		}
	}

	/// <summary>
	/// Within 80 units of the target height the collider comes back, the z shift from onSet is
	/// undone and the poll removes itself.
	/// </summary>
	void checkIfGoodHeight() {
		if (transform.position.y <= targetHeight + 80) {
			collider.enabled = true;
			myTrans.Translate (new Vector3 (0, 0, 300), transform.parent);
			pup.SetUpdate (null, "startingHeight", 0);
		}
	}

	/// <summary>
	/// Same restoration as checkIfGoodHeight, after which the character starts trapped inside
	/// bubbleWhenLand.
	/// </summary>
	void landOnBubble() {

		collider.enabled = true;
		myTrans.Translate(new Vector3(0, 0, 300), transform.parent);
		getTrapped (bubbleWhenLand);
	}

	/// <summary>
	/// Starts play. The intro listeners are dropped so a repeated "set" or "go" does not rerun
	/// them, and only originals record the air friction that unstun restores; clones copy it from
	/// their owner in CloneOf.
	/// </summary>
	protected virtual void onGo() {
		if (FPI.sessionStats.currentMode != "Collector") 
			avatarFlasher = myTeam.myAvatar.GetComponent<Flasher> ();
		GameRanker.begun = true;
		GameMaster.caller.CancelListen("set", onSet);
		GameMaster.caller.CancelListen("go", onGo); 
		if (isCloneOf == null) {
			origAirFrict = airFrict;
		}
		canControl = true;
		beginning = false;
		ider.appear();
	}

	/// <summary>
	/// Tears down a menu character after the end transition and re-arms the listener that rebuilds
	/// it at the next begin transition; a team selecter goat is dismissed and the pointer hidden.
	/// </summary>
	public void onHideUI() {

		Master.caller.Listen ("transitBeginEnter", onInitUIIfActive);
		myOtherGoats = new List<FollowingGoat> ();
		Master.caller.CancelListen("transitEndExit", onHideUI);
		onGround = false;
		hideDashLine();
		pup.Pool ();
		if (myGoat != null) {
			if (myGoat.GetComponent<TeamSelecter> ()) {
				myGoat.GetComponent<TeamSelecter> ().disappear (); 
			}
			myGoat = null;
			myGoat2 = null;
		}
		hidePlayerPointer ();
	}

	public void onHideUI00() {
		onGround = false;
		hideDashLine();
		pup.Pool ();
	}

	/// <summary>
	/// Freezes a menu character when its page starts to leave: control and platform movement stop,
	/// a running dash ends, and it leaves activeUIChars.
	/// </summary>
	void onHideUI0() {
		Master.caller.CancelListen ("transitBeginExit", onHideUI0);
		Master.caller.CancelListen ("transitBeginEnter", onInitUIIfActive);
		Master.caller.Listen("transitEndExit", onHideUI);
		cancelMoveWithPlatform = true;
		canControl = false;
		if (dashing) cancelDash();
		if (onGround && !sleeping) {currentAnim = "idle"; anim.Play("idle"); }
		if (myGoat != null && myGoat.GetComponent<TeamSelecter> ()) {
			myGoat.GetComponent<TeamSelecter> ().stop (); 
		}
		if (activeUIChars.Contains (transform) && !isAI)
			activeUIChars.Remove (transform);
	}

	void onInitUI0() {
		if (myInfo != null && myInfo.isAI == isAI) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resets a menu character to its starting spot with physics on and control off; control comes
	/// later from the ActivateTotos event.
	/// </summary>
	void onInitUI() {
		if (transform.parent.name == "selEnv") {
			onInitUI0 ();
		}
		if (!gameObject.activeInHierarchy) return;
		Master.caller.Listen ("ActivateTotos", onActivateTotosUI);
		cancelMoveWithPlatform = true;
		transform.localPosition = startingPosition;
		gameObject.SetActive (true);
		pup.similiInit ();
		rigidbody.velocity = Vector3.zero;
		physicsAffected = true;

		stunned = onGround = dashing = false;
		pup.SetUpdate(update, "mainUpdate", 0, false);
		vX = vY = 0;
		resetUI();

		Vector3 rot = transform.rotation.eulerAngles;
		rot.z = 0;
		transform.rotation = Quaternion.Euler(rot);

		canControl = false;

		if (!activeUIChars.Contains(transform) && !isAI) activeUIChars.Add(transform);
	}

	/// <summary>
	/// Spawns one pooled token per team token, each following the "top" child of the previous one
	/// so they stack above the head.
	/// </summary>
	void OnShowTokens() {

		if (!gameObject.activeInHierarchy) return;
		List<string> toks = PlayerManager.getTeamFromColor (myInfo.color).tokens;
		int i = -1;

		Transform posped = topOfHead;
		while (i++ < toks.Count - 1) {
			GameObject go = Pooled.instantiate ("tokenInLevelSelect");
			go.GetComponent<FollowingToken> ().beginFollow2 (posped, toks [i], i, this);
			posped = go.transform.FindChild("top");
			go.transform.position = posped.position + new Vector3(0, 0, 0.1f);
		}
	}

	protected virtual void onActivateTotosUI() {
		cancelMoveWithPlatform = false;
		Master.caller.CancelListen ("ActivateTotos", onActivateTotosUI);
		canControl = true;
		Master.caller.Listen("transitBeginExit", onHideUI0);
	}

	void unBleed() {
		bleeding = false;
		bleedingAdvantage = 0;
	}

	void onBleed() {
		bleeding = true;
		lost = 0;
	}
	// Use this for initialization
	protected virtual void Start()
	{
		start ();
	}

	/// <summary>
	/// If "ready" arrives before start has run, start is queued for the next generic step.
	/// </summary>
	void onInit() { 
        if (!inited) {
			PuppetMaster.WaitToDo (start, 0, ActiveState.Generic, 0, true);
		}
	}

	/// <summary>
	/// One-time setup guarded by inited, reachable from Start, onInit, setPlayer and CloneOf.
	/// </summary>
	public void start()
	{
        if (inited) return;
		GameMaster.caller.CancelListen("ready", onInit);
        inited = true;
		if (!isUI) {
			// Originals bind to their PlayerInfo and team (creating an empty Team if none) and
			// register with the ranker outside Collector mode; clones only lower their path node
			// interest.
			if (isCloneOf == null) {
				GameMaster.caller.Listen ("finishGame", onFinishGame);
				myInfo = PlayerManager.getPlayerInfoFromPlayer (mp.myPlayer);
				myInfo.mChar = this;
				myTeam = PlayerManager.getTeamFromPlayer(mp.myPlayer);
				if (myTeam == null) myTeam = new Team();
				if (FPI.sessionStats.currentMode != "Collector") 
					GameRanker.instance.receivePlayer (this);
			}
			else {
				ider.propagateMe = false;
				ider.interestWithGoat = -50;
			}
		} else {
			// On the mode select page the team select listeners are added one generic step later.
			if (!uiToto && UI.getParent(gameObject) == UI.getPage("sc_modeSelect")) {
				PuppetMaster.WaitToDo (() => { Master.caller.Listen ("beginTeamSelect", onBeginTeamSelect); }, 1, ActiveState.Generic, 0, true);
				PuppetMaster.WaitToDo (() => { Master.caller.Listen ("endTeamSelect", onEndTeamSelect); }, 1, ActiveState.Generic, 0, true);
			}
		}

		inited = true;
		colIdentity = "mainChar";

		canControl = true;

		blink = GetComponent<BlinkingFlashInvisible>();
		getStats();
        init();

		pup.Listen ("crossExplosion", onCrossExplosion);

		anim = GetComponent<tk2dSpriteAnimator>();

		anim.AnimationEventTriggered = onTriggerAnim;

		// Each character owns a copy of the dash trail sprite; menu copies move to the character's
		// layer and survive scene loads.
		myDashLine = (tk2dSprite)Instantiate(dashLines[0]);
		myDashLine.color = new Color(0, 0, 0, 1);
		myDashLine.renderer.enabled = false;
		if (isUI) {
			myDashLine.gameObject.layer = gameObject.layer;
			DontDestroyOnLoad (myDashLine.gameObject);
		} else {
			changeColor (myInfo.color, true);
			ider.myChar = this;
		}

		// Half width of the trail sprite's rendered bounds, the unit dashLineUpdate stretches the
		// trail against.
		dashLineLenght = myDashLine.renderer.bounds.extents.x;

		if (pup.activeState != ActiveState.Play) {
			PuppetMaster.WaitToDo(onHideUI00, 0, ActiveState.Generic, 0, true );

		}

		Vector3 pos = transform.position;
		originZ = pos.z;

		collectorCol = myTrans.FindChild ("collectorCollision").GetComponent<SphereCollider> ();

		canControl = false;

		// In play the character starts 1000 units above its spot and drops in during onSet2.
		if (!isUI) { 
			myTrans.Translate (new Vector3 (0, 1000, 0));
			beginning = true;
		}

		physicsAffected = false;
		// Creates the head anchor that goats, powerups, tokens and the drill follow; onTriggerAnim
		// moves it per animation frame.
		topOfHead = (new GameObject()).transform;
		topOfHead.name = "topOfHead";
		topOfHead.parent = myTrans;
		topOfHead.localPosition = new Vector2();
		if (ider != null)
			ider.disappear();
	}

	void onEndTeamSelect ()
	{
		if (!gameObject.activeSelf) return;
		if (myGoat != null) {
			myGoat.disappear();
			myGoat = null;
		}
	}

	/// <summary>
	/// Gives the character a team selecter goat at its position if it has none and binds that
	/// selecter to this character.
	/// </summary>
	void onBeginTeamSelect ()
	{
		if (!gameObject.activeSelf) return;
		if (myGoat == null) {
			myGoat = Pooled.instantiate ("teamSelecter").GetComponent<FollowingGoat> ();
			myGoat.transform.position = myTrans.position + new Vector3(0, 0, 0.1f);
		}

		myGoat.GetComponent<TeamSelecter> ().setChar (this);

	}

	/// <summary>
	/// Team is chosen by screen side: an x above 640 joins team 1, otherwise team 0.
	/// </summary>
	void onSetTeams ()
	{
		if (!gameObject.activeSelf) return;
		if (gameObject.activeInHierarchy) {
			int num = transform.position.x > 640 ? 1 : 0;
			PlayerManager.addPlayerToTeam (num, PlayerManager.getPlayerInfoFromPlayer(mp.myPlayer));
		}
	}

	/// <summary>
	/// Everything on this character freezes while the cross explodes, except the coin scattering
	/// and heavy stun timers, which are resumed by id so losses keep flowing. Play resumes 80 steps
	/// later.
	/// </summary>
	void onCrossExplosion() {
		crossing = true;
		pup.SuspendWaitToDo();
		pup.SuspendUpdate();
		vX = vY = 0;
		rigidbody.velocity = new Vector3();
		pup.WaitToDo(resumeOnCrossExplosion, 80, null, 0, true);
		pup.ResumeWaitToDo("distCoin1"); 
		pup.ResumeWaitToDo("distCoin2"); 
		pup.ResumeUpdate ("distCoin"); 
		pup.ResumeWaitToDo ("heavyStun"); 

	}

	/// <summary>
	/// Resuming also ends any bomb state and any dash cut short by the freeze; physics stay off for
	/// a stunned character.
	/// </summary>
	void resumeOnCrossExplosion() {
		crossing = false;
		pup.ResumeWaitToDo();
		pup.ResumeUpdate();
		explodingCross = false;
		onGround = false;
		if (!stunned) {
			physicsAffected = true;
		}
		if (inBomb) {
			finishBomb();
		}
		if (dashing || dashing2) {
			cancelDash ();
		}
	}

	/// <summary>
	/// Color index 1 to 5 selects the animation library, trail sprite name, font and tint. On a
	/// swap the sprite pops to 1.2 scale and flashes white before easing back, with a burst of
	/// rays. Outside the character select screen color 0 is ignored; on it, 0 is treated as brown
	/// (5).
	/// </summary>
	void changeColor(int colr, bool initial = false, bool swap = false, bool fromUI = false) {
		if (swap && gameObject.activeSelf) {
			pup.Tween (spr, 0.03f, new TweenParms ().Prop ("scale", new Vector3 (1.2f, 1.24f, 1f)).Ease (EaseType.EaseOutSine).OnComplete (() => {changeSizeFinishSwapAnim(colr);}), "totoChangeSize" + colr);
			pup.Tween (spr, 0.07f, new TweenParms ().Prop ("color", Color.white).Ease (EaseType.EaseOutQuart).OnComplete (() => {changeColorFinishSwapAnim(colr);}), "totoChangeColor" + colr);

			myMiniRays = Pooled.instantiate ("raysMiniChangeColor").GetComponent<FollowingEffect>();

			Vector3 posi = myTrans.position;
			posi.z -= 10;
			posi.y += 5;
			myMiniRays.transform.position = posi;
			myMiniRays.init2 (myTrans, colr);

		}

		if(colr == 0) {
			if (charSelectScreen) {
				colr = 5;
			}
			else {
				return;
			}
		}
        // When not initial, the playing clip and its time are saved so switching the library does
        // not restart the animation.
        string oldAnimation = string.Empty;
        float oldClipTime = 0;
        if (!initial)
        {
			oldAnimation = anim.CurrentClip.name;
            oldClipTime = anim.ClipTimeSeconds;
        }
		anim.Library = anims [colr-1];
        if (!initial)
			anim.PlayFrom(oldAnimation, oldClipTime);
		else 
			if (isAI)
				anim.Play("idle");

		string str = string.Empty;
		switch (colr) {
		case 1:
			str = "blue";
			break;
		case 2:
			str = "red";
			break;
		case 3:
			str = "yellow";
			break;
		case 4:
			str = "green";
			break;
		case 5:
			str = "brown";
			break;
		}
		myDashLine.GetComponent<tk2dSprite> ().SetSprite ("dash_" + str);
		// Font and tint change only on initial calls, so a swap keeps the previous ones.
		if (initial) {
            myFont = fonts[colr-1];
			color = colors[colr-1];
        }

		// Only brown shows the player pointer, and not while sleeping.
		if(colr == 5 && !sleeping) showPlayerPointer (); else hidePlayerPointer ();
	}

	void changeSizeFinishSwapAnim(int p) {
		pup.Tween (spr, 0.07f, new TweenParms ().Prop ("scale", new Vector3 (1, 1, 1)).Ease (EaseType.EaseInSine), "totoChangeSize" + p);
	}

	void changeColorFinishSwapAnim(int p) {
		pup.Tween (spr, 0.18f, new TweenParms ().Prop ("color", Color.black).Ease (EaseType.EaseOutCubic), "totoChangeColor" + p);
	}

	void hidePlayerPointer() { 
		if (playerPointer == null) return;
		playerPointer.finishEffect ();
		playerPointer = null;
	}

	/// <summary>
	/// The pointer appears 28 units above the character, is labelled with the player number and is
	/// reparented to the character's parent.
	/// </summary>
	void showPlayerPointer() {
		if (playerPointer != null) return;
		playerPointer = Pooled.instantiate ("PlayerPointer").GetComponent<PlayerPointer>();
		playerPointer.transform.position = transform.position + new Vector3(0, 28, -100); 
		playerPointer.init2 (transform, 1);
		playerPointer.changeGraph(mp.myPlayer.ToString());
		playerPointer.transform.parent = transform.parent;


	}

	/// <summary>
	/// Ends play for this character. The team master's comeback stat is scaled by the fourth power
	/// of how far past half the target score the team finished. Example: target 1000 and 750 points
	/// give (750 - 500) / 500 = 0.5, so comeback is multiplied by 0.0625; any score at or below
	/// half zeroes it.
	/// </summary>
	void onFinishGame () {
		topPlayerSkillzPts = Mathf.Max (topPlayerSkillzPts, myTeam.playerStats.skills);
		GameMaster.caller.Listen ("finishGame1", onFinishGame1);
		pup.SetUpdate (null, "aiUpdate", 0, true);
		theOneWithTheMagnet = null;
		// Human originals add to the shared totals that AI characters average in onFinishGame1.
		if (!isAI && isCloneOf == null) {
			averageStatHyperactive += myTeam.playerStats.hyperactive;
			averageStatOnGround += myTeam.playerStats.timeOnGround;
			averageStatDashing += myTeam.playerStats.dashingTime;
		}
		if (myTeam.teamMaster == myInfo) {
			float targ = GameRanker.instance.targetScore * 0.5f;
			float val = (Mathf.Min (myTeam.ingamePoints, GameRanker.instance.targetScore) - targ) / targ;
			val = Mathf.Max (0, val);
			myTeam.playerStats.comeback *= val * val * val * val;
		}
	}

	void onFinishGame1 () {
		// AI statistics are replaced by the human average per human player.
		if (isAI && isCloneOf == null) {
			myTeam.playerStats.hyperactive = averageStatHyperactive/ PlayerManager.numHumanPlayers;
			myTeam.playerStats.timeOnGround = averageStatOnGround/ PlayerManager.numHumanPlayers;
			myTeam.playerStats.dashingTime = averageStatDashing/ PlayerManager.numHumanPlayers;
		}
		if (FPI.sessionStats.currentMode != "Collector" && myTeam.teamMaster == myInfo) {
			// Only the best scoring team keeps comeback: minus the ranker's average, times 0.0015,
			// then times (0.75 + 0.25 per team), so four teams give a factor of 1.75; negative
			// results become zero.
			if (PlayerManager.bestScoreTeam == myTeam) {
				myTeam.playerStats.comeback -= GameRanker.instance.comebackAveraged;
				myTeam.playerStats.comeback *= 0.0015f;
				myTeam.playerStats.comeback = myTeam.playerStats.comeback * 0.75f + myTeam.playerStats.comeback * 0.25f * PlayerManager.teams.Count;
				if (myTeam.playerStats.comeback < 0) myTeam.playerStats.comeback = 0;
			}
			else {
				myTeam.playerStats.comeback = 0;
			}

			myTeam.playerStats.pointsTotal += points;
			myTeam.playerStats.comebackFinal += myTeam.playerStats.comeback;
			myTeam.playerStats.comeback = 0;
		}

		// Everything that could move the character is stopped, and it is moved 200 units toward
		// the camera with its powerup, drill and goat kept one unit in front of it.
		gravityInverted = false;

		if (dashingThrough) {
			dashingThrough = false;
		}
		if (myBubble) {
			pup.CancelWaitToDo ("releaseBubble");
			releaseFromBubble ();
			anim.Play ("idle");
		}
		if (getCollider ("weakCollision"))
			getCollider("weakCollision").enabled = false;
		stunned = false;
		blink.stop();
		numEntered = 0;
		canControl = false;
        pup.activeState = ActiveState.Interface;
		GameMaster.caller.Listen("allDashUp", dashUpBegin);

		currentSprite = spr.CurrentSprite.name;


		finalDash = true;

		// freezeInTime replaces movement and pins the sprite to the frame saved above until
		// allDashUp.
		pup.SetUpdate (freezeInTime, "mainUpdate2", 0, true);
		uiToto = true;

		Vector3 pos = transform.position;
		vX = vY = 0;
		pos.z-=200;
		Vector3 pos2;
		if (myPowerup != null) {
			pos2 = myPowerup.transform.position;
			pos2.z = pos.z - 1;
			myPowerup.transform.position = pos2;
		}

		if (myDrill != null) {
			pos2 = myDrill.transform.position;
			pos2.z = pos.z - 1;
			myDrill.transform.position = pos2;
		}

		if (myGoat != null) {
			pos2 = myGoat.transform.position;
			pos2.z = pos.z - 1;
			myGoat.transform.position = pos2;
		}
		transform.position = pos;

		// The member holding the team's first color cuts the team's skills by 25%.
		if (myTeam.indexOfMyColor(myInfo.color) == 0 && isCloneOf == null) {
			myTeam.playerStats.skills*=0.75f;
		}
	}

	/// <summary>
	/// Dashes up for the debrief exit; if checkIfHighEnough never reports success, the fallback
	/// forces it after 180 steps.
	/// </summary>
	void dashUpBegin() {
		DashUp(-1000);
		transform.FindChild("Sphere").collider.enabled = false;
		collider.enabled = false;
		pup.SetUpdate (checkIfHighEnough, "mainUpdate2", 0, true);
		pup.WaitToDo(hiEnoughIfWasNot, 180, "hiEnoughFallback", 0, true);
	}

	void hiEnoughIfWasNot() {
		isHiEnough();
	}

	void freezeInTime() {
		vX = vY = 0;
		physicsAffected = false;
		spr.SetSprite(currentSprite);
	}

	void getStats() {
	}

	protected override void OnCollisionEnter(Collision collisionInfo)
	{
		base.OnCollisionEnter(collisionInfo);
	}

	void checkIfUndash() {
		if (dashing && !dashing2) {
			if (vX * vX + vY * vY < 10 && !dashingThrough) {
				interruptDashOnHit(false, true, false);
			}
			else {
				pup.WaitToDo (() => {
					pup.SetUpdate (null, "checkDashUndoPatch", 0);
				}, 1, "undashCHeckFinishDelay", 0, true);
			}
		}
	}


	/// <summary>
	/// Runs every frame regardless of which callback holds mainUpdate: it ticks followers, keeps
	/// the character centered in its bubble, draws the trail, updates team stats, sets depth
	/// layering and clamps the play position.
	/// </summary>
	public override void LateUpdate()
	{
		
		coinCooldown--;

		if (myGoat != null && !crossing) {
			myGoat.upd (); 
			if (myMultiplierShower == null && !isUI && !finalDash) goatUpdate();
		}

		if (myGoat2 != null)
			myGoat2.upd();

		if (myPowerup != null)
			myPowerup.upd ();

		if (myPowerup != null && myAura != null)
			updateAura();
		
		if (myBubble != null) {

			// Inside a bubble the character sits at its center plus an offset that decays by 5%
			// per frame, so a kick visibly shakes it. Example: an offset of 20 becomes 19 next
			// frame and about 7 after 20 frames.
			Vector3 diffThing = new Vector3(0, 0, 0.01f);
			diffThing += diffPosInBubble;
			diffPosInBubble*=0.95f;

			myTrans.localPosition = diffThing;

			Vector3 rot2 = myTrans.rotation.eulerAngles;
			rot2.z = 0;
			myTrans.rotation = Quaternion.Euler(rot2);
		}

		if (dashing && !dashing2) dashLineUpdate();

		if (!isUI)
		{
			if (myTeam != null && isCloneOf == null) {
				// Each non-clone member subtracts the team's player count every frame; the
				// hyperactive countdown stops at -10.
				if (myTeam.playerStats.hitOnWallCountdown > 0)
					myTeam.playerStats.hitOnWallCountdown -= myTeam.players.Count;

				if (myTeam.playerStats.hyperactiveCountDown > -10) {
					myTeam.playerStats.hyperactiveCountDown -= myTeam.players.Count;
					if (myTeam.playerStats.hyperactiveCountDown < -10) {
						myTeam.playerStats.hyperactiveCountDown = -10;
					}
				}

				// Counts frames in which this team leads after passing half the target score,
				// outside Collector mode.
				if (FPI.sessionStats.currentMode != "Collector" && !finalDash && isCloneOf == null && myTeam == PlayerManager.bestScoreTeam && myTeam.ingamePoints > GameRanker.instance.targetScore * 0.5f) {
					myTeam.playerStats.timeBeignFirst++;
				}
			}
			if (!beginning && !uiToto)
			{
				Vector3 pos = myTrans.position;
				
				// Depth layering: 135 puts a pass-through or enlarged character in front of the
				// usual 136, and 115 is used during a cross explosion.
				if (!explodingCross) {
					if (superToto && !hasTheGoat) { pos.z = 135; }
					else if (dashingThrough || dashingThroughFront)
					{
						pos.z = 135;
					}
					else pos.z = 136;
				}
				else {
					pos.z = 115;
				}
				myTrans.position = pos;
				Vector3 pos2 = myTrans.position;
				// Reaching the top edge counts as a ceiling hit with no collision, then x is
				// clamped to 40..1240 and y to -690..-30.
				if (myTrans.position.y > -30) onCeiling (null, new Vector3());

				pos2.x = Mathf.Clamp(pos2.x, 40, 1240);
				pos2.y = Mathf.Clamp (pos2.y, -690, -30);
				myTrans.position = pos2;
			}
		}
		else {
			int i = -1;
			while (i++ < myOtherGoats.Count - 1) {
				myOtherGoats [i].upd (); 
			}
		}

		if (myDrill != null) {
			updateDrill();
		}

		base.LateUpdate();
	}

	void beginFlashForNearEnd() {
		nearEnd = true;
		pup.WaitToDo (flashForNearEnd, 1, "flashNearEnd", 0, true);
	}

	void flashForNearEnd() {
		float ratio = (myTeam.ingamePoints - (GameRanker.inst.targetScore - 800)) / 800;

		if (ratio < 0 || finalDash) {
			nearEnd = false;
			return;
		}

		avatarFlasher.flash (new Color (0.25f + ratio * 0.55f, 0.25f + ratio * 0.55f, 0.25f + ratio * 0.55f), 0.5f - 0.25f * ratio);
		pup.WaitToDo (flashForNearEnd, (int)(60 - 50 * ratio), "flashNearEnd", 0, true);
	}

	/// <summary>
	/// The aura sits above the powerup when the goat is carried or it is inactive, on the character
	/// otherwise, or on its bubble. Inactive, it shrinks 8% per frame down to 0.66 and hides its
	/// teeth; active, the teeth spin up by 0.5 per frame to 15 and the ring grows 8% per frame to
	/// 1.1 + 0.2 * bonusAdvantage, e.g. 1.2 at an advantage of 0.5.
	/// </summary>
	void updateAura() {
		if (hasTheGoat || !activeAura)
			myAura.position = myPowerup.transform.position + new Vector3(0, 16, -10);
		else if (myBubble == null)
			myAura.position = renderer.bounds.center;
		else
			myAura.position = myBubble.transform.position;

		myAura.Translate (0, 0, 1);
		if (myPowerup.type == "Aura") {
			if (!activeAura) {
				rotSpeed *= 0.25f;
				if (myAura.localScale.x > 0.66f) {
					myAura.localScale = new Vector3 (myAura.localScale.x * 0.92f, myAura.localScale.y * 0.92f, 1);
				} else {
					myAura.localScale = new Vector3 (0.66f, 0.66f, 1);
				}

				if (auraWasActive) {
					auraWasActive = false;
					auraTeeth.renderer.enabled = false;
					myAura.GetComponent<tk2dSprite> ().SetSprite ("powerAura_Inactive");
				}
			}
			else {
				if (!auraWasActive) {
					auraWasActive = true;
					auraTeeth.renderer.enabled = true;
					myAura.GetComponent<tk2dSprite> ().SetSprite ("powerAura_Active_Ring");
				}
				if (rotSpeed < 15) {
					rotSpeed += 0.5f;
				}

				auraTeeth.Rotate (new Vector3(0, 0, -rotSpeed)); 

				float targetScale = 1.1f + 0.2f * bonusAdvantage;

				if (myAura.localScale.x < targetScale) {
					myAura.localScale = new Vector3(myAura.localScale.x * 1.08f, myAura.localScale.y * 1.08f, 1);
				}
				else {
					myAura.localScale = new Vector3(targetScale, targetScale, 1);
				}
			}
		}
	}
	/// <summary>
	/// Default mainUpdate callback for walking and jumping.
	/// </summary>
	public override void update()
	{
		// On the underwater level a random bubble particle is released every 60 to 149 updates.
		if (FPI.currentInfo != null && FPI.currentInfo.systemName == "level_05_underwater" && !isUI)  {
			if ((spawnBubbleTimer -= 1) <= 0) {
				int p = Random.Range(1, 7);
				NormalParticleExplosion nump = Pooled.instantiate("particles/bubbles/bubbleParticle_" + p).GetComponent<NormalParticleExplosion>();
				nump.explode(transform, new Vector3(10, -15, 177), false);
				spawnBubbleTimer = Random.Range(60, 150);
			}
		}

		// A trapped character hands mainUpdate to updateBubble and runs it right away, so nothing
		// below applies while in a bubble.
		if (myBubble != null) {
			updateBubble();
			pup.SetUpdate(updateBubble, "mainUpdate", 0, false);
			return;
		}
		lastPressedTime++;

		controls();
		
		// Airborne humans show jump while rising and fall while descending; AI characters stay
		// idle.
		if (!onGround && !stunned && !dashing && !isGhost)
		{
			if (!isAI)
			{ 
				if (vY > 0)
				{
					if (currentAnim != "jump")
					{
						currentAnim = "jump";
						anim.Play("jump");
					}
				}
				else {
					if (currentAnim != "fall")
					{
						currentAnim = "fall";
						anim.Play("fall");
					}
				}
			}
			else
			{
				if (currentAnim != "idle")
				{
					currentAnim = "idle";
					anim.Play("idle");
				}
			}
		}
		
		if (onGround) {
			numDashes = 0;
			if (myTeam != null && !isUI && isCloneOf == null)
				myTeam.playerStats.timeOnGround++;
		}

		// A finished dash is re-armed on the ground, after a dash started from the ground, or
		// while fewer than two dashes were used.
		if (!canDash && dashCooldown > -1000)
		{
			if (onGround || lastDashFromGround || numDashes < 2)
			{
				canDash = true;
			}
		}
		//Foreground things
		if (onForeground)
		{
			vX *= 2;
			vY *= 2;
		}

		// The slash cooldown only ticks while the character holds the goat or a team goat, or is a
		// ghost.
		if (hasTheGoat || (myGoat && myGoat.team || isGhost))
		{
			slashDashCooldown--;
		}

		base.update();
	}

	/// <summary>
	/// With inverted gravity vertical values are mirrored; doing it twice restores them, so
	/// revertChangeSpds is the same operation.
	/// </summary>
	protected override Vector3 changeSpds(Vector3 spds) {
		if (gravityInverted) {
			spds.y *= -1;
		}
		return spds;
	}

	protected override Vector3 revertChangeSpds(Vector3 spds) {
		if (gravityInverted) {
			spds.y *= -1;
		}
		return spds;
	}



	/// <summary>
	/// Handles input for a human character in play or menus: walking speed, facing of goat and
	/// powerup, the walk or idle clip, then jump and dash input unless uiToto; a burned character
	/// cannot dash.
	/// </summary>
	void controls()
	{
		
		if (!isAI) {
			if (canControl && !stunned && !dashingThrough) {

				float axis;
				if (!uiToto) {

					// Both sticks are summed and clamped to -1..1, so either stick steers.
					float axisAverageX = Mathf.Clamp (mp.GetAxis (ControllerAxis.LeftStickX) + mp.GetAxis (ControllerAxis.RightStickX), - 1, 1);
					if (inverted)
						axisAverageX *= -1;
					axis = goSpeed (axisAverageX);

					if (isUI && axisAverageX != 0) {
						unsleep ();
					}
				} else {
					
					// uiToto characters walk toward jumpTarget instead of reading input.
					axis = goSpeed (checkTarget ());
					
				}
				
				if (!stunned) {
					// The carried goat faces the walking direction by flipping x scale; in
					// explosive modes a non-team goat is a Powerup and flips through goScale.
					if (myGoat != null && myMultiplierShower == null && !isUI && axis != 0) {
						if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat" || myGoat.team)
						{
							if (axis > 0) {
								myGoat.transform.localScale = new Vector3 (- 1, 1, 1);
							} else {
								myGoat.transform.localScale = new Vector3 (1, 1, 1);
							}
						}
						else {
							if (axis > 0) {
								((Powerup)myGoat).goScale(new Vector3 (- 1, 1, 1));
							} else {
								((Powerup)myGoat).goScale(new Vector3 (1, 1, 1));
							}
						}
					}
					if (myPowerup != null && axis != 0) {
						if (axis > 0) {
							myPowerup.goScale(new Vector3 (- 1, 1, 1));
						} else {
							myPowerup.goScale(new Vector3 (1, 1, 1));
						}
					}
					
					if (onGround && !cancelMoveWithPlatform) {
						float axisSqr = axis * axis;
						if (axis * axis > 0.01f) {
							if (currentAnim != "walk") {
								currentAnim = "walk";
								anim.Play ("walk");
							} else {
								// The walk clip speeds up with input: 6 + axis² * 6 fps on
								// goSpeed's result, so an axis of 1 gives 12, or 9 when enlarged
								// without the goat.
								anim.ClipFps = 6 + axisSqr * 6 * (superToto && !hasTheGoat ? 0.5f : 1);
							}
						} else if (currentAnim != "idle") {
							currentAnim = "idle";
							anim.Play ("idle");
						}
					}
				}
				if (!uiToto) {
					jumpControl ();
					if (!burned) dashControl ();
				}
			}
		}
	}

	/// <summary>
	/// Kills the breathing tween by its id, restores scale and hops the character up with vY 9.
	/// </summary>
	private void unsleep() {
		if (sleeping) {
			if (pup.GetTween ("sleeping" + mp.myPlayer) != null) {
				((Holoville.HOTween.Core.ABSTweenComponent)pup.GetTween ("sleeping" + mp.myPlayer)).Kill ();
			}
			transform.localScale = new Vector3(1, 1, 1);

			sleeping = false;
			forceUnground ();
			vY = 9;
			showPlayerPointer ();
		}
	}

	/// <summary>
	/// Holding A calls jump every update until a dash or slash sets cancelJump, or until the
	/// character is bubbling after the first press; then nothing happens until A is released, which
	/// clears both flags.
	/// </summary>
	private void jumpControl() {
		if (isAI || uiToto) 
			return;
		
		if (mp.GetButton(ControllerButton.A)){ 
			if (wasJumping && (isBubbling || cancelJump)) { cancelJump = true; }
			else { 
				cancelJump = false;
				wasJumping = true;
				jump();
				if (isUI) {
					unsleep();
				}
			}
		}
		else {
			wasJumping = false;
			cancelJump = false;
		}
	}

	/// <summary>
	/// Edge triggered on X through wasDashing: a fresh press dashes when there is no goat or team
	/// goat, fewer than two dashes and no bubble, interrupting a running dash first; with the goat
	/// or a team goat it throws a circular slash instead.
	/// </summary>
	private void dashControl() {
		if (isAI || uiToto) return;
		
		if (isCloneOf != null && isCloneOf.hasTheGoat) return;
		
		if (dashingThrough && !isPowerGhost) return;
		
		if (mp.GetButton(ControllerButton.X))
		{
			if (wasDashing || beginning) return;
			wasDashing = true;
			if ( !hasTheGoat)
			{
				if (!myGoat || !myGoat.team)
				{
					if (numDashes < 2 && myBubble == null)
					{
						if (dashing) interruptDash();
						dashBegin();
					}
				}
			}
			if ((hasTheGoat || myGoat && myGoat.team)) {
				circularSlash(false);
			}
		}
		else {
			wasDashing = false;
		}
	}

	/// <summary>
	/// Ends the active dash softly: 30% of the speed is kept, the joystick redash watcher stops,
	/// dashCooldown becomes 20 and the y scale sign follows gravity. Only ghosts also clear dashing
	/// here.
	/// </summary>
	protected void interruptDash()
	{
		if (dashingThrough) {
			if (!isAI || !isPowerGhost) {
				unDashThrough();
				unDashThrough2();
			}
		}
		dashCooldown = 20;
		joystickCheck = 0;
		pup.SetUpdate(null, "checkIfDashDiffDir", 0, true);
		Vector3 localScale = transform.localScale;
		if (gravityInverted)
		{
			localScale.y = -Mathf.Abs(localScale.y);
		}
		else
		{
			localScale.y = Mathf.Abs(localScale.y);
		}
		transform.localScale = localScale;

		vX *= 0.3f;
		vY *= 0.3f;

		dashing2 = false;
		if (isGhost) 
			dashing = false;
	}

	
	protected override void onLand(Collision collisionInfo, Vector3 normal)
	{	
		if (!canCol) return;
		if (isGhost && dashingThrough) {
			interruptDashOnHit(true, true, false);
			return;
		}

		if (!collider.enabled && !isAI) return;
		
		// Since == binds tighter than &&, this returns when vY is zero, or when physics is off and
		// the surface normal points the same vertical way as the velocity.
		if (!physicsAffected && normal.y > 0 == vY > 0 || vY == 0) return;
		
		// bounceOff sets this so the contact right after a bounce only resets the jump count
		// instead of landing.
		if (overrideOnLand) {
			curNumJumps = 0;
			overrideOnLand = false;
			return;
		}
		
		lastDashFromGround = true;

		string fromWhere = string.Empty;
		// dashing without dashing2 is the active dash phase. A DashReacter on the surface, or one
		// found by checkForBonus, decides the outcome; "bouncer" redirects the dash instead of
		// ending it.
		if (dashing && !dashing2)
		{
			DashReacter react = collisionInfo.collider.GetComponent<DashReacter>();
			if (react) {
				fromWhere = react.touch(this, normal);
			} else {
				fromWhere = checkForBonus(collisionInfo, normal);
			}

			if (fromWhere == "bouncer") {
				changeDirectionOnBounce();
				return;
			}
			if (collisionInfo.collider.GetComponent<Bouncer> ()) {
				collisionInfo.collider.GetComponent<Bouncer> ().touch (this, normal);
				changeDirectionOnBounce ();
				return;
			}


			physicsAffected = true;
			dashing = false;
			// AI characters touching a geyser keep their dash; others end it, and a "block" result
			// lowers the wall-hit stat.
			if (fromWhere != "geyser" || !isAI) interruptDashOnHit(true, true, fromWhere == "block");
			// Impact shake: menus use FPI.shaker, an enlarged uiToto also shakes the game camera
			// harder, and in play an enlarged character shakes four times as strongly.
			if (isUI)  {
				if (uiToto) {
					if (myTrans.localScale.y > 1.2f) {
						FPI.shaker.shock(10, 0, 15, 7, 0.5f, 0);
						GameMaster.camShaker.shock(10, 0, 15, 7, 0.5f, 0);
					}
					else
						FPI.shaker.shock(5, 0, 3, 8, 0.5f, 0);
				}
				else 
					FPI.shaker.shock(5, 0, 3, 8, 0.5f, 0);
			}
			else if (!isAI) {
				if (!superToto) {
					GameMaster.camShaker.shock(5, 0, 3, 8, 0.5f, 0);
				}
				else
				{
					GameMaster.camShaker.shock(20, 0, 10, 6, 0.5f, 0);
				}
			} 
		}
		else {
			if (superToto && !hasTheGoat && !isAI) GameMaster.camShaker.shock(5, 0, 3, 8, 0.5f, 0);
		}

		if (currentAnim != "idle" && physicsAffected && !dashing && !stunned && !isGhost)
		{
			
			currentAnim = "idle";
			anim.Play("idle");
		}

		// A "bonus" hit stops vertical motion and stays airborne instead of landing.
		if (fromWhere != "bonus") {
			base.onLand (collisionInfo, normal);
		} else {
			vY = 0;
			Vector3 vel = base.rigidbody.velocity;
			vel.y = 0;
			base.rigidbody.velocity = vel;

			forceUnground();
		}
	}

	/// <summary>
	/// First phase of a dash: the character stops, physics are locked and after 5 steps (10 for
	/// uiToto) dashBeginEffective runs, while dashBeginUpdate steers the windup. The hyperactive
	/// stat adds the current countdown, then the countdown becomes 0.75 times itself plus 30: two
	/// dashes in a row from 0 add 0 and then 30, leaving the countdown at 52.5.
	/// </summary>
	protected void dashBegin()
	{
		if (myTeam != null && !isUI && isCloneOf == null) {
			myTeam.playerStats.hyperactive += myTeam.playerStats.hyperactiveCountDown;
			myTeam.playerStats.hyperactiveCountDown *= 0.75f;
			myTeam.playerStats.hyperactiveCountDown += 30;
		}

		if (isUI && sleeping) {
			unsleep();
		}
		Vector3 localScale = transform.localScale;
		localScale.y = Mathf.Abs(localScale.y);
		transform.localScale = localScale;
		lastDir = new Vector2();

		onGround = false;
		posList.Clear();
		myDashLine.renderer.enabled = false;
		vXWhenDashingStart = vYWhenDashingStart = 0;
		
		dashCooldown = 10;
		canDash = false;
		dashing2 = true;
		
		vX = 0;
		vY = 0;
		
		cancelJump = true;
		
		AudioController.Play("Dash");
		if (uiToto) {
			pup.WaitToDo(dashBeginEffective, 10, "dashing", 0, true);
		}
		else if (isPowerGhost) {
			pup.SetUpdate (null, "checkIfInCollision", 0, true);
			moveColliderBack();
			pup.WaitToDo(dashBeginEffectiveGhost, 5, "dashing", 0, true);
		}
		else {
			pup.WaitToDo(dashBeginEffective, 5, "dashing", 0, true);
		}
		pup.SetUpdate(dashBeginUpdate, "mainUpdate", 0, false);
		physicsAffected = false;
		dashing = true;
		if (!isGhost) {
			currentAnim = "dash";
			anim.Play("dash");
		}
	}

	/// <summary>
	/// Without the ghost power this falls back to a normal dash; with it the collider is moved back
	/// and a front pass-through dash starts in the stick direction.
	/// </summary>
	protected virtual void dashBeginEffectiveGhost() {
		if (!isPowerGhost) {
			dashingThroughFront = false;
			dashBeginEffective();
			return;
		}
		pup.SetUpdate (null, "checkIfInCollision", 0, true);
		moveColliderBack();
		dashingThrough = true;
		dashingThroughFront = true;
		dashBeginJeyser (getDashAxis ());
	}

	protected virtual void dashBeginEffective() {
		if (isPowerGhost && !finalDash) {
			dashBeginEffectiveGhost();
			return;
		}

		joystickCheck = 0;
		dashBeginEffective (Vector3.zero);
	}

	/// <summary>
	/// Shared start for geyser launches and ghost dashes. Unless it is a front pass-through dash
	/// the direction is scaled by 1.5, the windup timer is cancelled, the character jumps 20 *
	/// direction units ahead, and collisions are ignored for 2 steps before the collider returns
	/// and any stun ends.
	/// </summary>
	protected virtual void dashBeginJeyser(Vector3 vec) {
		dashCooldown = 0;
		Vector3 localScale = transform.localScale;
		localScale.y = Mathf.Abs(localScale.y);
		transform.localScale = localScale;
		lastDir = new Vector2();
		onGround = false;
		posList.Clear();
		myDashLine.renderer.enabled = false;
		vXWhenDashingStart = vYWhenDashingStart = 0;
		
		dashCooldown = 10;
		
		
		dashing2 = true;
		
		vX *= 0.3f;
		vY *= 0.3f;
		
		cancelJump = true;

		physicsAffected = false;
		dashing = true;
		if (!isGhost) {
			currentAnim = "dash";
			anim.Play("dash");
		}

		if (!dashingThroughFront)
			vec *= 1.5f;
		dashBeginEffective (vec);
		if (!dashingThroughFront || dashingGeyser) {
			canDash = false;
			pup.CancelWaitToDo ("dashing");
			myTrans.position += vec * 20;
			canCol = false;
			pup.WaitToDo (() => {
				if (isGhost || isAI) {
					sphereCol.enabled = true;
				}
				else {
					collider.enabled = true;
				}
				
				unstun ();
				canCol = true;
			}, 2, "dashThroughStepOne", 0, true);
		}
	}

	/// <summary>
	/// Shield slash for goat carriers and ghosts: blocked while slashDashCooldown is positive, then
	/// set to 90, or 15 for the automatic slash on pickup. It spawns SlashDash, hops with vY 6,
	/// removes control for 8 steps and keeps isBubbling for 3 + 12 (initial only) + (int)(advantage
	/// * 1.5) steps, e.g. 4 at advantage 1 and 2 at -1.
	/// </summary>
	protected void circularSlash(bool initial = false) {
		if (slashDashCooldown > 0) return;
		
		if (!initial) {
			slashDashCooldown = 90;
		}
		else {
			slashDashCooldown = 15;
		}
		GameObject slDash = Pooled.instantiate("SlashDash");
		rotSpeed = 0;
		slDash.transform.position =  transform.position;
		slDash.transform.Translate(0, 0, -10);
		SlashDash slashScript = slDash.GetComponent<SlashDash>();
		AudioController.Play ("shield_pop");

		slashScript.myMaster = this;

		slashScript.init2(initial);
		vX*=0.33f;
		isBubbling = true;
		cancelJump = true;


		int diff = 0;
		if (initial)
			diff = 12;

		pup.WaitToDo(() => {
			isBubbling = false;}, 3 + diff + (int)(calculateAdvantage() * 1.5f));

		forceUnground();
		vY = 6;
		// Until affectPhysics runs, falling speed is cut by 20% each update and control stays off.
		pup.SetUpdate (floatFriction, "floatFriction", 0, false);
		curNumJumps = 0;

		canControl = false;

		if (!isUI && !initial && isCloneOf == null) {
			myTeam.playerStats.shieldAttempt++;
			myTeam.playerStats.hyperactive += myTeam.playerStats.hyperactiveCountDown;
			myTeam.playerStats.hyperactiveCountDown *= 0.75f;
			myTeam.playerStats.hyperactiveCountDown += 30;
		}
		
		pup.WaitToDo(affectPhysics, 8, "afterSlash", 0, true);
		
		if (myBubble != null && !initial) {
			myBubble.almostStop();
		}

		if (isGhost) {
			rigidbody.velocity = Vector3.zero; 
		}
	}

	void finishZone() {
		if (!finalDash)
			canControl = true;
	}

	void floatFriction() {
		if (vY < 0)
			vY *= 0.8f;
	}

	void affectPhysics() {
		canControl = true;
		pup.SetUpdate (null, "floatFriction", 0);
	}

	/// <summary>
	/// Windup steering: speed decays 10% per update while 0.1 times the dash axis is added, and the
	/// character is rotated so its up vector points along that axis.
	/// </summary>
	void dashBeginUpdate() {
		vX *= 0.9f;
		vY *= 0.9f;
		
		Vector2 arrows = getDashAxis();
			
		dashVX = arrows.x * 0.1f;
		dashVY = arrows.y * 0.1f;
		
		vX += dashVX;
		vY += dashVY;
		if (dashVX != 0) {
			looksStraight = dashVX > 0;
		}

		onGround = false;
        if (gravityInverted)
        {
            arrows = revertChangeSpds(arrows);
        }
		Vector3 euler;
        if (looksStraight) {
			euler = Quaternion.FromToRotation(Vector3.up, arrows).eulerAngles;
		} else {
			euler = -Quaternion.FromToRotation(Vector3.up, arrows).eulerAngles;
		}
		euler.y = transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(euler);

		setPosOnRotation ();
		
		if (hasTheGoat || (myGoat && myGoat.team))
		{
			slashDashCooldown--;
		}
		base.update();
	}


	protected override void onWall(Collision collisionInfo, Vector3 normal)
	{
		if (!canCol) return;
		if (isGhost && dashingThrough) {
			interruptDashOnHit(true, true, false);
			return;
		}

		if (!collider.enabled && !isAI) return;
		if (overrideOnLand) {
			overrideOnLand = false;
			return;
		}
		
		// Returns when vX is zero, or when physics is off and the normal points the same
		// horizontal way as vX.
		if (!physicsAffected && normal.x > 0 == vX > 0 || vX == 0) return;

		if (dashing)
		{
			if (dashing2 == false)
			{
                string fromWhere = string.Empty;
                DashReacter react = collisionInfo.collider.GetComponent<DashReacter>();
                if (react)
                {
                    fromWhere = react.touch(this, normal);
                }
				else
                {
					fromWhere = checkForBonus(collisionInfo, normal);
				}
                if (fromWhere == "bouncer")
                {
					changeDirectionOnBounce();
					return;
                }
				if (collisionInfo.collider.GetComponent<Bouncer>())
				{
					collisionInfo.collider.GetComponent<Bouncer>().touch(this, normal);
					changeDirectionOnBounce();
					return;
				}

				vX = -normal.x * 0.1f;
				vY = 0;
				interruptDashOnHit(true, true, fromWhere == "block");
				if (isUI)  FPI.shaker.shock(5, 3, 0, 8, 0.5f, 0);
				else if (!superToto) {
					GameMaster.camShaker.shock(5, 3, 0, 8, 0.5f, 0);
				}
				else {
					GameMaster.camShaker.shock(20, 10, 0, 6, 0.5f, 0);
				}
			}
			else
			{
				// During the windup a wall contact adds 0.1 along its normal and records that side
				// in vXWhenDashingStart.
				vX += normal.x * 0.1f;
				vXWhenDashingStart = normal.x * 1;
			}
		}

		base.onWall(collisionInfo, normal);
	}

	/// <summary>
	/// Looks for a DashReacter near a contact at most once per step (touchingCollider). Two rays of
	/// length 40 are cast along the character's up vector, offset to either side: with vX non-zero
	/// from y - 5 then y + 5, otherwise from x - 5 then x + 5. "nothing" means no reacter was
	/// found.
	/// </summary>
	string checkForBonus(Collision collisionInfo, Vector3 normal) {
		if (touchingCollider) return "nothing";
		touchingCollider = true;
		pup.WaitToDo (() => {touchingCollider = false;}, 1);
		
		Vector3 pos = transform.position;
		bool found = false;
        if (vX != 0)
        {
            pos.y -= 5;
        }
		else {
			pos.x -= 5;
		}
		ray.origin = pos;
		ray.direction = transform.up;
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 40, 32768)) {
			found = true;
		}
		else {
			if (vX != 0)
			{
                pos.y += 10;
			}
			else {
				pos.x += 10;
			}
			ray.origin = pos;
			ray.direction = transform.up;
			if (Physics.Raycast (ray, out hit, 40, 32768)) {
				found = true;
			}
		}
		
		if (found) {
			DashReacter react = hit.collider.GetComponent<DashReacter>();
			if (react) {
				return react.touch(this, normal);
			}
		}

		return "nothing";
	}

    /// <summary>
    /// Ends an active dash after impact or on request and decides what runs next. redash is
    /// captured first: it holds when the joystick watcher still had more than one check left, the
    /// player has control, carries no goat and is not a ghost, and then a new dash starts at the
    /// end.
    /// </summary>
    public virtual void interruptDashOnHit(bool onWall = false, bool playSound = true, bool onBlock = false)
    {
        bool redash = joystickCheck > 1 && canControl && myGoat == null && !isGhost;

		if (dashingThrough)
		{
			if (!isAI || !isPowerGhost) {
				unDashThrough();
				unDashThrough2();
			}
		}
		joystickCheck = 0;

        // Surface impacts rumble and play one of three random dust sets, raised further up when
        // the character is upside down (z angle 180).
        if (playSound && onWall) {
			int p = Random.Range(1, 4);
            rumble(0, 1000, 3);

            GameObject go2 = Pooled.instantiate ("particles/dust/dustParticleMC_" + p);
            go2.layer = isUI ? 5 : 0;
            go2.transform.parent = transform.parent;
            go2.transform.rotation = transform.rotation;

            Quaternion q = transform.rotation;
            Vector3 ro = q.eulerAngles;
            float z = Mathf.Round(ro.z);

            if (z == 180) go2.GetComponent<NormalParticleExplosion>().explode(transform.position + transform.up * 20 + new Vector3(0, 0, -50));
            else go2.GetComponent<NormalParticleExplosion>().explode(transform.position + transform.up * 10 + new Vector3(0, 0, -50));
        }
        cancelDash();
		numDashes = 0;
		myDashLine.renderer.enabled = false;

        if (playSound) AudioController.Play("Dash_Impact");

		pup.SetUpdate (null, "checkIfDashDiffDir", 0);
		
        onGround = false;
		
		Quaternion q2 = transform.rotation;
		Vector3 ro2 = q2.eulerAngles;
		ro2.z = 0;
		transform.rotation = Quaternion.Euler(ro2);
		setPosOnRotation ();
		
		pup.CancelWaitToDo("dashing");

		curNumJumps = 0;


		// Outside bubbles, non-impact ends and AI characters restore physics and the normal
		// update. A human hitting a surface instead gets a short cling: mainUpdate only polls dash
		// and jump, a jump restores the normal update, and unDashOnwall takes over 4 steps later.
		if (myBubble == null) {
			if (!onWall || isAI) {
				if (!frozen) physicsAffected = true;
				if (!isGhost) pup.SetUpdate (update, "mainUpdate", 0, false);
			}
			else {

				physicsAffected = true;
				dashVX = dashVY = 0; 
				if (!isGhost) {
					dashControl ();
					if (!isAI){ 
						pup.SetUpdate(() => {
							dashControl();
							if (mp.GetButton(ControllerButton.A)) {
								jumpControl();
								pup.SetUpdate(update, "mainUpdate", 0, false);
							}
						}, "mainUpdate", 0, true);
					
					}
					if (physicsAffected)
		        		pup.WaitToDo(unDashOnwall, 4, "dashing", 0, true);
				}

			}
		}
		else {
			pup.SetUpdate(updateBubble, "mainUpdate", 0, false);
		}
		if (isAI) {
			collider.enabled = false;
		}
		transform.FindChild("attackCollision").collider.enabled = false;
		pup.SetUpdate (null, "checkDashUndoPatch", 0, true);

		// Restores the collider shape: the normal or enlarged box, or the sphere center for ghosts
		// and while a solid still overlaps; a power ghost instead ends its pass-through.
		if (!isPowerGhost) {
			if (!superToto)	{
				if (isGhost || inFrontOfCollision()) {
					sphereCol.center = sphereColliderCenter;
				}
				else {
					((BoxCollider)collider).size = origSize;
					((BoxCollider)collider).center = origColPos;
				}
			} else if (!isGhost) {
				((BoxCollider)collider).size = bigSize;
				((BoxCollider)collider).center = bigColPos;
			}
			else {
				sphereCol.center = sphereColliderCenter;
			}
			
		}
		else if (!isAI || !isPowerGhost) {
			unDashThrough();
		}
		
		wantToPreventCheapInter = true;
		dashing = false;
		canDash = false;

		Vector3 localScale = transform.localScale;
		if (gravityInverted)
		{
			localScale.y = -Mathf.Abs(localScale.y);
		}
		else
		{
			localScale.y = Mathf.Abs(localScale.y);
		}
		transform.localScale = localScale;
		// Surface hits add the pending countdown to the wall-hit stat and rearm it to 30; a
		// destructible block counts half and rearms to 10.
		if (onWall) {
			if (!isUI && isCloneOf == null) {
				if (!onBlock) {
					myTeam.playerStats.hitOnWall += myTeam.playerStats.hitOnWallCountdown;
					myTeam.playerStats.hitOnWallCountdown = 30;
				}
				else {
					myTeam.playerStats.hitOnWall += (int)(myTeam.playerStats.hitOnWallCountdown * 0.5f);
					myTeam.playerStats.hitOnWallCountdown = 10;
					myTeam.playerStats.hyperactiveCountDown = 10;
				}
			}
		}

		rigidbody.velocity = new Vector3();
		// Ghosts go back to floating: human ghosts to ghostUpdate, AI ghosts to update with
		// physics off.
		if (isGhost) {

			if (currentAnim != "ghost") { 
				currentAnim = "ghost";
				anim.Play ("ghost"); 
			}
			dashing = false;
			if (!isAI)
				pup.SetUpdate (ghostUpdate, "mainUpdate", 0, false);
			else {
				pup.SetUpdate(update, "mainUpdate", 0, false);
				physicsAffected = false;
			}
		}

		if (redash  && canControl) {
			dashBegin ();
		}
	}

	/// <summary>
	/// Ends the wall cling unless a pass-through dash started meanwhile.
	/// </summary>
	void unDashOnwall() {
		if (!dashingThrough) {
			if (!frozen) physicsAffected = true;
			if (!isGhost) pup.SetUpdate (update, "mainUpdate", 0, false);
			else pup.SetUpdate (ghostUpdate, "mainUpdate", 0, false);
		}
	}
	/// <summary>
	/// Ceiling handler; LateUpdate also calls it with a null collision at the top edge, in which
	/// case reacters and bouncers are skipped.
	/// </summary>
	protected override void onCeiling(Collision collisionInfo, Vector3 normal)
	{
		if (!canCol) return;
		if (isGhost && dashingThrough) {
			interruptDashOnHit(true, true, false);
			return;
		}
		if (!collider.enabled && !isAI) return;

		if (overrideOnLand) {
			overrideOnLand = false;
			return;
		}
		
		if (!physicsAffected && normal.y > 0 == vY > 0 || vY == 0) return;

		if (dashing)
		{
			if (dashing2 == false)
			{
				string fromWhere = string.Empty;
				if (collisionInfo != null) {
					DashReacter react = collisionInfo.collider.GetComponent<DashReacter>();
					if (react) {
						fromWhere = react.touch(this, normal);
					}
					else {
						fromWhere = checkForBonus(collisionInfo, normal);
					}
					if (fromWhere == "bouncer") {
						changeDirectionOnBounce();
						return;
					}
					if (collisionInfo.collider.GetComponent<Bouncer>())
					{
						collisionInfo.collider.GetComponent<Bouncer>().touch(this, normal);
						changeDirectionOnBounce();
						return;
					}
				
				}
				interruptDashOnHit(true, true, fromWhere == "block");
				if (isUI)  FPI.shaker.shock(5, 0, 3, 8, 0.5f, 0);
				else if (!superToto) {
					GameMaster.camShaker.shock(5, 0, 3, 8, 0.5f, 0);
				}
				else {
					GameMaster.camShaker.shock(20, 0, 10, 6, 0.5f, 0);
				}
			}
			else
			{
				// During the windup the ceiling moves the character 0.1 downward.
				vY -= 0.1f;
				vYWhenDashingStart = -1;
			}
		}

		base.onCeiling(collisionInfo, normal);
	}

	void invertGravity() {
		if (gravityInverted)
			return;
		setPosOnRotation ();
		gravityInverted = true;
		vY *= -1;
		dashVY *= -1;
		if (dashing) return;
		curSize = curSize;
	}

	void unInvertGravity() {
		if (!gravityInverted)
			return;
		gravityInverted = false;
		vY *= -1;
		dashVY *= -1;
		if (dashing) return;
		curSize = curSize;
	}

	/// <summary>
	/// Takes the current velocity as the new dash velocity, turns the sprite to face it and
	/// restarts the trail.
	/// </summary>
	void changeDirectionOnBounce() {
		dashVX = vX;
		dashVY = vY; 
		Vector3 spds = new Vector3(vX, vY);
		Vector3 euler;
		if (looksStraight) {
			euler = Quaternion.FromToRotation(Vector3.up, spds).eulerAngles;
		} else {
			euler = -Quaternion.FromToRotation(Vector3.up, spds).eulerAngles;
		}
		euler.y = transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(euler);

		setPosOnRotation ();
		posList.Clear();
		myDashLine.transform.localScale = new Vector3(0, 0, 0);
	}
	
	/// <summary>
	/// Active phase of a dash: the box collider is narrowed to 80% width, the attack collider
	/// enabled and the sprite aimed along the direction.
	/// </summary>
	protected virtual void dashBeginEffective(Vector3 vec)
	{
		Vector3 pos = transform.position;
		if (onGround)
			pos.y+=2;
		Vector3 size = origSize;
		
		
		if (!isPowerGhost && !dashingThrough) {
			if (!inFrontOfCollision()) {
				((BoxCollider)collider).center = origColPos;
			}

		}
		if (superToto)
		{
			size = bigSize;
		}
		
		size.x*=0.8f;
		((BoxCollider)collider).size = size; 
		
		forceUnground();
		dashing2 = false;
		dashing = true;

		
		// A zero vector means "use the current stick direction".
		if (vec == new Vector3()) vec = getDashAxis();
		if (!isGhost)
			transform.FindChild("attackCollision").collider.enabled = true;
		
		
		if (isGhost) {
			myDashLine.color = new Color(0, 0, 0, 0.33f);
		}
        onGround = false;
        Vector3 spds = vec;
        if (gravityInverted)
        {
            spds = revertChangeSpds(spds);
        }
		Vector3 euler;
        if (looksStraight) {
			euler = Quaternion.FromToRotation(Vector3.up, spds).eulerAngles;
		} else {
			euler = -Quaternion.FromToRotation(Vector3.up, spds).eulerAngles;
		}
		euler.y = transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(euler);

		setPosOnRotation ();

		// Components are rounded before scaling, so a normal dash moves dashSpeed per update along
		// one axis, while a geyser direction of 1.5 rounds to 2 and moves twice as fast (38 at the
		// default 19).
		vec.x = Mathf.Round (vec.x);
		vec.y = Mathf.Round (vec.y);

		dashVX = vec.x * (dashSpeed);
		dashVY = vec.y * (dashSpeed);

		// Inside a bubble the dash lasts 2 steps and then kicks the bubble instead of moving the
		// character.
		if (myBubble != null) {
			pup.WaitToDo(dashFinishBecuzImInBubble, 2, "finishInBubble", 0, true);
		}
		else {
			dashCooldown = 0;
			myDashLine.renderer.enabled = true;
			
			pup.SetUpdate(dashUpdate, "mainUpdate", 0, false);
			posList.Clear ();
			dashLineUpdate ();
		}
	}

	/// <summary>
	/// True when a sphere of radius 10, swept 400 units along +z from z -200 through the collider's
	/// center, hits the masked layer; the dash code treats that as still overlapping a solid.
	/// </summary>
	protected bool inFrontOfCollision() {
		Vector3 pos = collider.bounds.center;
		Ray ray = new Ray(new Vector3(pos.x, pos.y, -200), new Vector3(0, 0, 1));
		return Physics.SphereCast(ray, 10f, 400, 32768);
	}
	
	/// <summary>
	/// Ends the in-bubble dash and passes its speed to the bubble as a kick, scaled by 0.8 + 0.05 *
	/// advantage when bleeding; the character's offset in the bubble jumps by twice the speed and
	/// decays in LateUpdate.
	/// </summary>
	void dashFinishBecuzImInBubble() {
        interruptDashOnHit (false, true);
		if (myBubble != null) {
			if (bleeding) {
				vX *= 0.8f + bleedingAdvantage * 0.05f;
				vY *= 0.8f + bleedingAdvantage * 0.05f;
			}
			diffPosInBubble = new Vector3(vX, vY) * 2; 
			myBubble.getKickedFromInside(vX, vY);
		}
		else {
			Vector3 spinspin = myTrans.rotation.eulerAngles;
			spinspin.z = 0;
			myTrans.rotation = Quaternion.Euler(spinspin);
		}
	}
	
	/// <summary>
	/// Dash direction from both sticks. Tilts below 0.25 are neutral; a tilt above 0.75 replaces
	/// the remembered direction, a weaker one reuses it if that was strong. The result is
	/// normalized and snapped to the dominant axis, and neutral means the facing direction.
	/// Example: (0.6, -0.3) normalizes to (0.89, -0.45) and snaps to (0.89, 0), which
	/// dashBeginEffective rounds to (1, 0). AI and scripted dashes return dashDirTo or dashAxis.
	/// </summary>
	Vector2 getDashAxis()
	{
		if (!uiToto && !beginning && !isAI) {
			Vector2 arrows = new Vector2 (mp.GetAxis (ControllerAxis.LeftStickX) + mp.GetAxis (ControllerAxis.RightStickX), -mp.GetAxis (ControllerAxis.LeftStickY) - mp.GetAxis (ControllerAxis.RightStickY)); 

			if (arrows.magnitude < 0.25f) {
				arrows = new Vector2();
			}

            arrows = changeSpds(arrows);

			if (arrows.magnitude > 0.75f || lastDir.magnitude < 0.75f) {
				lastDir = arrows;
			} else {
				arrows = lastDir;
			}
			arrows.Normalize ();

			if (arrows.magnitude == 0) {
				arrows.x = 1 * (looksStraight ? 1 : -1);
			}
			
			if (arrows.x * arrows.x >= arrows.y * arrows.y)
				arrows.y = 0;
			else
				arrows.x = 0;

			if (inverted) {
				arrows.x *= -1;
				arrows.y *= -1;
			}

			return arrows;
		}
		else {
			if (isAI)
			return dashDirTo;
			return dashAxis;
		}
	}
	
	/// <summary>
	/// Per-update movement of the active dash. The base velocity is multiplied by 1.5 when
	/// enlarged, 1.7 in the intro, 1.55 as a power ghost, 2 for an enlarged uiToto, and 0.5 +
	/// 0.0625 * advantage when bleeding; with the default speed of 19 an enlarged character moves
	/// 28.5.
	/// </summary>
	void dashUpdate()
	{
		if (isCloneOf != null && isCloneOf.hasTheGoat) {
			interruptDashOnHit(false, false, false);
		}
		if (dashCooldown == 10) return;
		if (!isUI && isCloneOf == null) {
			myTeam.playerStats.dashingTime += 1f / myTeam.players.Count;
		}
		vX = dashVX;
		vY = dashVY;
		
		if (superToto)
		{
			vX *= 1.5f;
			vY *= 1.5f;
		}
		if (beginning) {
			vX *= 1.7f;
			vY *= 1.7f;
		}
		
		if (isPowerGhost) {
			vX *= 1.55f;
			vY *= 1.55f;
		}
		
		if (uiToto)  {
			if (myTrans.localScale.y > 1.2f) {
				vX *= 2;
				vY *= 2;
			}
		}
		
		canDash = true;

		// While the stick points elsewhere, dashControl can start a fresh dash on a new press; a
		// press in the same direction arms an 8-check watcher so a turn within it still redashes.
		// Holding A jumps out of the dash.
		if (!dashingThrough || (dashingThroughFront && !dashingGeyser)) {
			if (!isAI) {
				Vector2 axis = getDashAxis ();

				if (pointsGoodDirectionToDash (axis)) {
					dashControl ();
				} else if (mp.GetButton (ControllerButton.X)) {
					if (!wasDashing) {
						wasDashing = true;
						joystickCheck = 8;
						pup.SetUpdate (updateJoystick, "checkIfDashDiffDir", 0, false);
					}
				} else {
					wasDashing = false;
				}

				if (mp.GetButton (ControllerButton.A) && !uiToto && canControl) {
					if (wasJumping && cancelJump) {
						cancelJump = true;
					} else { 
						cancelJump = false;
						wasJumping = true;
						curNumJumps = 0;
						jump ();
					}
				} else {
					wasJumping = false;
				}

				if (bleeding) {
					vX *= 0.5f + bleedingAdvantage * 0.0625f;
					vY *= 0.5f + bleedingAdvantage * 0.0625f;
				}
			}
		}

		if (!dashingThrough || (dashingThroughFront && !dashingGeyser)) {
			if (isAI && bleeding) {
				vX *= 0.5f + bleedingAdvantage * 0.0625f;
				vY *= 0.5f + bleedingAdvantage * 0.0625f;
			}
		}
		
		// While moving down, powerup and goats are pulled a quarter of the way toward the
		// character each update so they stay close.
		if (myPowerup != null && vY < 0) {
			Vector3 vex = myPowerup.transform.position;
			vex -= (vex - transform.position) * 0.25f;
			myPowerup.transform.position = vex;
		}

		if (myGoat != null && vY < 0 && myGoat.supposedToFollow) {
			Vector3 vex = myGoat.transform.position;
			vex -= (vex - transform.position) * 0.25f;
			myGoat.transform.position = vex;
		}

		if (myGoat2 != null && vY < 0) {
			Vector3 vex = myGoat2.transform.position;
			vex -= (vex - transform.position) * 0.25f;
			myGoat2.transform.position = vex;
		}
		if (myAura != null) {
			myAura.position = transform.position;
			myAura.Translate (0, 0, 1);
		}

		if (myBubble == null) {
			base.update ();
		}

		if (hasTheGoat || (myGoat && myGoat.team)) {
			slashDashCooldown--;
		}

		dashCooldown = 0;
	}

	/// <summary>
	/// True when the stick differs from the current velocity in the sign or zero-ness of either
	/// component.
	/// </summary>
	private bool pointsGoodDirectionToDash(Vector2 vec) {
		return vec.x > 0 != vX > 0 || vec.y > 0 != vY > 0 || vec.x == 0 != (vX == 0) || vec.y == 0 != (vY == 0);
	}
	
	/// <summary>
	/// Stops passing through; if a solid still overlaps, the collider is restored only once
	/// checkIfInCollision sees the overlap end.
	/// </summary>
	protected virtual void unDashThrough() {
		dashingThrough = false;
		dashingThroughFront = true;
		Vector3 pos = ((BoxCollider)collider).bounds.center;
		Ray ray = new Ray(new Vector3(pos.x, pos.y, -200), new Vector3(0, 0, 1));
		if (!Physics.SphereCast(ray, 10f, 400, 32768)) {
			unDashThroughreal();
		} else {
			pup.SetUpdate(checkIfInCollision, "checkIfInCollision", 0, true);
		}
		dashingGeyser = false;
		overrideOnLand = false;
	}

	protected void checkIfInCollision() {
		Vector3 pos = ((BoxCollider)collider).bounds.center;
		Ray ray = new Ray(new Vector3(pos.x, pos.y, -200), new Vector3(0, 0, 1));
		if (!Physics.SphereCast(ray, 10f, 400, 32768)) {
			pup.SetUpdate (null, "checkIfInCollision", 0, true);
			unDashThroughreal();
		}
	}

	/// <summary>
	/// Moves the collider center back from its shifted depth: the enlarged box, the normal box, or
	/// the sphere for ghosts and AI.
	/// </summary>
	protected void unDashThroughreal() {
		dashingGeyser = false;
		if (superToto && !isAI) {
			((BoxCollider)collider).center = bigColPos;
		}	
		else if (!isGhost && !isAI) {
			((BoxCollider)collider).center = origColPos;
		}
		else {
			sphereCol.center = sphereColliderCenter;
		}

		wantToPreventCheapInter = true;
		dashingThroughFront = false;
	}
	
	private void unDashThrough2() {
		if (!isPowerGhost) dashingThrough = false;
		dashingGeyser = false;
	}

	/// <summary>
	/// Keeps the last 20 positions and stretches the trail from the oldest to the newest. Scale x
	/// is distance / (2 * half width), so the sprite spans that distance: 200 units with a half
	/// width of 50 gives 2. The trail sits 170 behind in z, or just behind the character in menus,
	/// the intro and pass-through.
	/// </summary>
	void dashLineUpdate() {
		posList.Add(transform.position);
		
        if (posList.Count > 20)
        {
            posList.RemoveAt(0);
        }
        
        Vector3 pos = posList[posList.Count - 1];
		pos.z+=170;
		Vector3 firstPos = posList[0];
		firstPos.z += 170;
		if (uiToto || beginning || dashingThrough || isUI) {
			firstPos.z = transform.position.z + 0.1f;
			pos.z = transform.position.z + 0.1f;
		}
        myDashLine.transform.position = pos;
				
        Vector3 rot = transform.rotation.eulerAngles;
        rot.z -= 90;
        myDashLine.transform.rotation = Quaternion.Euler(rot);
		
        Vector3 scale = new Vector3(1, 1, 1);
		if (superToto && myGoat == null) {
            scale.y =  superTotoSize + bonusAdvantage * 0.15f;
		}

		if (uiToto && !finalDash)  {
			if (myTrans.localScale.y > 1.2f) 
				scale.y = 2;
		}

        if (curSize < 1)
            scale.y = curSize;
        scale.x = (firstPos - pos).magnitude / dashLineLenght * 0.5f;

		if (bleeding) {
			scale.x *= 0.5f + bleedingAdvantage * 0.0625f;
		}

        myDashLine.transform.localScale = scale;

	}

	/// <summary>
	/// Runs for up to 8 updates after X was pressed while aiming along the dash; turning the stick
	/// within that window restarts the dash if allowed.
	/// </summary>
	void updateJoystick() {
		if (dashingThrough && !isPowerGhost || beginning) {
			joystickCheck = 0;
			pup.SetUpdate (null, "checkIfDashDiffDir", 0, true);
			return;
		}
		
		Vector2 axis = getDashAxis ();
		if (axis.x > 0 != vX > 0 || axis.y > 0 != vY > 0 || axis.x == 0 != (vX == 0) || axis.y == 0 != (vY == 0)) {
			if (canDash && !hasTheGoat && numDashes < 2) {
				if (dashing)
					cancelDash ();
				joystickCheck = 0;
				dashBegin ();
			}
		} else if (joystickCheck-- <= 0) {
			pup.SetUpdate (null, "checkIfDashDiffDir", 0, true);
			return;
		}
	}

	/// <summary>
	/// Inputs below 0.5 in magnitude count as zero. Pushing against the current motion is 1.75
	/// times stronger and counts as hyperactive; bleeding scales by 0.8 + 0.05 * advantage.
	/// Example: -1 while moving right becomes -1.75 before base.goSpeed.
	/// </summary>
	protected override float goSpeed(float speed)
	{
		if (speed * speed < 0.25f)
		{
			speed = 0;
		}
		
		if (speed > 0 != vX > 0 && vX != 0)
		{
			speed *= 1.75f;
			if (!isUI && isCloneOf == null) {myTeam.playerStats.hyperactive += myTeam.playerStats.hyperactiveCountDown * 0.1f; myTeam.playerStats.hyperactiveCountDown *= 0.75f; myTeam.playerStats.hyperactiveCountDown += 15;}
		}
		
		if (bleeding) {
			speed *= 0.8f + bleedingAdvantage * 0.05f;
		}

		return base.goSpeed(speed);
	}

	/// <summary>
	/// The attack collider of a dashing character touched something. Opposing goat carriers, or
	/// anyone while this character's aura is on, are knocked with speed 20 along the line between
	/// them plus twice this character's velocity, biased upward by 15 plus a fifth of the vertical
	/// gap; the attacker keeps 10% of its speed.
	/// </summary>
	protected override void attackCollision(CollisionInfo inf)
    {	
		if (inf.toucher.gameObject != gameObject)
		{
			if (inf.tag == "mainChar") {
				MainChar toucher = (MainChar)inf.toucher;
				if (toucher.myTeam == myTeam) return;
				if (!toucher.isInvincible) {
					if (!toucher.isBubbling || inAura) {
						if (toucher.hasTheGoat || inAura) 
						{
							if (toucher.myBubble == null) {
							    Vector2 newSpds = (Vector2)(transform.position - toucher.transform.position) + new Vector2(vX, vY) * 2;
                                newSpds.y += Mathf.Abs(newSpds.y) * 0.2f;
                                newSpds.y += 15;
								newSpds.Normalize();
								newSpds*=20;
								vX *= 0.1f;
								vY *= 0.1f;
								if (myAura == null) inAura = false;
								if (!inAura)
								    cancelDash();
								else {
									AudioController.Play("dale_hit_01");
									GameObject smacky = Pooled.instantiate("smack");
									Vector3 vec =  (transform.position + toucher.transform.position) * 0.5f;
									vec.z-=50;
									smacky.transform.position = vec;
									if (!isUI && FPI.sessionStats.currentMode != "Collector") {
										myTeam.playerStats.touchedSomeoneWithShield++;
										toucher.myTeam.playerStats.gotTouchedBySomeoneWithShield++;
									}
								}
                                ((MainChar)inf.toucher).onHitByPlayer(newSpds, this);
							}
						}
					}
				}
			}
			else if (inf.tag == "trappingBubble") {
				TrappingBubble bubble = (inf.toucher).GetComponent<TrappingBubble>();
				if (bubble.myGrabbed != null && bubble.myGrabbed.hasTheGoat && bubble.myGrabbed != this) {
					if (bubble.myGrabbed.myTeam == myTeam) return;
					bubble.myGrabbed.onHitByPlayer(new Vector2(vX, vY), this);
				}
			}
			else if (inf.tag == "ball") {
				// A party ball ends the dash and is kicked with speed 20 away from the character.
				PartyBall ball = (inf.toucher).GetComponent<PartyBall>();
				if (ball != null) {
					Vector2 diff = (Vector2)(ball.transform.position - transform.position) + new Vector2(vX, vY) * 2;
					diff.Normalize();
					interruptDashOnHit();
					vX = vY = 0;
					diff*=20;
					ball.getKicked(this, diff);
				}
			}
			base.attackCollision(inf);
		}
	}

	/// <summary>
	/// Debrief exit: above y 400 the character is done; otherwise, once not dashing or when
	/// falling, it stops, moves toward the camera and dashes up again, leaving any bubble.
	/// </summary>
	void checkIfHighEnough() {
		if (myPowerup)
			myPowerup.upd ();
		Vector3 pos;
		Vector3 pos2 = myTrans.position;

		if (pos2.y > 400) {
			isHiEnough();
		} else {
			if (!dashing || vY < -1) {
				pos = transform.position;
				vX = vY = 0;
				pos.z -= 200;
				collider.enabled = false;
				sphereCol.enabled = false;
				DashUp (-1000);
				if (myBubble != null) {
					releaseFromBubble ();
				}
			}
		}
	}

	/// <summary>
	/// Stops the exit sequence and, outside explosive modes, shows this player's debrief card; the
	/// last character to arrive fires "allEntered", and the object deactivates 20 steps later.
	/// </summary>
	void isHiEnough() {
		pup.CancelWaitToDo ("hiEnoughFallback");
		pup.SetUpdate(null, "mainUpdate", 0, true);
		pup.SetUpdate(null, "mainUpdate2", 0, true);
		pup.activeState = ActiveState.Play;
		if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
			UIToto.totos [mp.myPlayer - 1].realShowForDebrief ();
			if (++numEntered >= PlayerManager.allChars.Length) {
				Master.caller.Call ("allEntered");
				myDashLine.renderer.enabled = false;
			}
			
			pup.WaitToDo (() => {
				pup.Pause ();
				gameObject.SetActive (false);
			}, 20, null, 0, true);
		}
	}

	protected override void weakCollision(CollisionInfo inf)
	{
		if (inf.toucher.gameObject != gameObject)
		{
			// An active aura blocks everything except geysers; hits from teammates are ignored in
			// each branch.
			if (!inAura || inf.tag == "geyser") {
				base.weakCollision(inf);
				if (inf.tag == "megaBoom") {
					// Bomb hit. In explosive modes it kills, and with head hunter on (not in
					// teams) awards the bomber a point and ends the game at the target count.
					// Otherwise clones vanish and originals lose 350 - 150 * advantage points,
					// capped at the team's points: 275 at advantage 0.5. The loss scatters over 20
					// steps after 110, with a heavy stun and an ice cube.
					if (!inBomb) {
						MainChar bomber = inf.toucher.GetComponent<MegaBoom>().myMaster;
						if (bomber.myTeam == myTeam) return;
						if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
							if (!isGhost) {
								die(false);
								if (FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat") {
									if (!lastBomb) {
										bomber.points++;
										((BombModeRanker)GameRanker.bombInstance).pointsToDistribute.Add(
											bomber.mp.myPlayer
											);
									}
									if (bomber.myTeam.ingamePoints >= FPI.sessionStats.numMatchesToWinBombHeadHunt && !lastBomb) {
										pup.WaitToDo (() => {
											GameMaster.helper.finishGame(true);
										}, 2, null, 0, true);
										lastBomb = true;
									}
								}
							}
							return;
						}
						if (isCloneOf) {
							disappearPoof ();
							return;
						}
						rumble (200, 100, 10);
						rumble (0, 100, 50);
						int pointsLost = 350;
						float av = calculateAdvantage(bomber) * -150;
						pointsLost += (int)av;
						pointsLost = Mathf.Min(myTeam.ingamePoints, pointsLost);
						if (!isUI && FPI.sessionStats.currentMode != "Collector") {
							myTeam.playerStats.caughtByBomb++;
							bomber.myTeam.playerStats.caughtWithBombThisExpl++;
						}
						points -= pointsLost;
						distributeOverTime(pointsLost, 110, 20, null);
						pup.WaitToDo(startFrostBoucane, 110, null, 0, true);
						if (hasTheGoat) {
							goatLost = true;
						}
						bomber.addSkills(50);
						addSkills(-350);
						heavyStunFor(110, 60, true);
						spawnIceCube(65);

						bombed = true;
					}
				} else if (inf.tag == "stealingMegaBoom") {
					// Cross hit: 250 - 100 * advantage points go to the thrower over 20 steps
					// after 60 and are added to its stolenPoints; skipped when already bombed.
					MainChar steal = inf.toucher.GetComponent<MegaBoom>().myMaster;
					if (steal.myTeam == myTeam) return;
					if (steal != this) {
						if (!bombed) {

							if (isCloneOf) {
								disappearPoof ();
								return;
							}
							int pointsLost = 250;
							float av = calculateAdvantage(steal) * -100;
							pointsLost += (int)av;
							pointsLost = Mathf.Min(myTeam.ingamePoints, pointsLost);
							if (!isUI && FPI.sessionStats.currentMode != "Collector") {
								myTeam.playerStats.caughtByCross++;
								steal.myTeam.playerStats.caughtWithCrossThisExpl++;
							}

							rumble (200, 100, 25);
							rumble (0, 100, 60);

							points -= pointsLost;
							distributeOverTime(pointsLost, 60, 20, steal);
							steal.stolenPoints += pointsLost;
							if (hasTheGoat) {
								goatLost = true; 
							}

							pup.WaitToDo(startShockBoucane, 20, null, 0, true);

							steal.addSkills(50);
							addSkills(-150);

							spawnElectricCube(120);
							heavyStunFor(120, 0, true);
							bombed = true;
						}
					}
				} else if (inf.tag == "Thieving") {
					// Thieving aura: each contact adds 0.5 plus 0.0015 * (own points - thief's
					// points), clamped to -0.15..2, to lost and pulls the victim toward the thief.
					// When lost reaches 3, three points go directly to the thief. Example: a 400
					// point lead adds 1.1 per contact, so the third contact (3.3) pays out and
					// leaves 0.3.
					MainChar stealer = inf.toucher.GetComponent<ThievingAura>().myMaster;
					if (stealer.myTeam == myTeam) return;
					lost += 0.5f;
					float newCoinTarget = 0.0015f * (points - stealer.points);

					newCoinTarget = Mathf.Clamp(newCoinTarget, -0.15f, 2);
					lost += newCoinTarget;

					coinTarget = 3;
					
					Vector3 normal = (stealer.transform.localPosition - myTrans.position).normalized;
					
					if (myBubble == null) {
						normal *= 1.5f;
					}
					else {
						normal *= 0.9f;
					}

					vX += normal.x;
					vY += normal.y;
										
					if (lost >= coinTarget) {
						if (lost > 10)
							coinTarget = 10;
						lost -= coinTarget;
						points -= coinTarget;
						distribute(coinTarget, stealer, true, false);
						
					}
				}

				else if (inf.tag == "bubble") {
					SlashDash slushus = inf.toucher.GetComponent<SlashDash>();
					MainChar thrower = slushus.myMaster;
					// A character that just lost the goat ignores the new carrier's pickup slash.
					if (thrower.myTeam == myTeam || justLostTheGoat && slushus.initial) return;

					if (dashingThrough && lavaLevelBegin) {
						if (transform.position.y < slushus.transform.position.y) {
							transform.position = slushus.transform.position;
						}
					}

					rumble (0, 255, 15);

					if (!isUI && myTeam != null) {
						if (slushus.initial) {
							myTeam.playerStats.repelledOnGoat++; 
						} else {
							myTeam.playerStats.repelledNotOnGoat++;
							thrower.myTeam.playerStats.effectiveRepel++;
							if (!thrower.myInfo.isAI)
								MissionMaster.incrementMission("shieldPop", 1);
						}
					}
					if (FPI.sessionStats.currentMode == "Assassin Goat" && !slushus.initial) {
						die();
						return;
					}
					if (!frozen) {
						if (!isGhost) {
							cancelDash();
							forceUnground();
						}
						Vector2 newSpds = (Vector2)(transform.position - thrower.transform.position);
						newSpds.y += Mathf.Abs(newSpds.y) * 0.2f;
						if (inf.toucher.GetComponent<SlashDash>().initial) {
							newSpds.y += 15;
							newSpds.Normalize();
							if (!superToto) {newSpds*=25; stunFor(70, false); }
							else {newSpds*=15; stunFor(50, false); }
						}
						else {
                          	newSpds.y += 15;
							newSpds.Normalize();
							if (!superToto) {
								newSpds*=15;
								if (!thrower.isGhost)
							   		stunFor(40, false);
							   else 
							   		stunFor(25, false);
							}
							else {
								newSpds*=5; stunFor(30, false); 
							}

						}
						if (!slushus.initial)
							AudioController.Play ("shield_sucess");
						expedite(newSpds);
					}
				} else if (inf.tag == "lava") {
					// Lava burns once until unburn: a short stun and an upward launch of 40.
					if (!burned) {
						stunFor(30, false);
						burn();
						cancelDash();
						forceUnground();
						expedite(new Vector2(vX, 40));
					}
				} else if (inf.tag == "geyser") {
					rumble(10, 1000, 8);
					Propeller prop = inf.toucher.GetComponent<Propeller>();
					dashingThrough = false;
					onGeyser(prop);
				} else if (inf.tag == "ghostTrap" && !isGhost) {
					SwapGhostSmoke smoke = inf.toucher.GetComponent<SwapGhostSmoke>();
					die(true);
					smoke.myMaster.comebackToLife();
					if (hasTheGoat) {
						loseTheGoat();
						smoke.myMaster.isGhost = false;
						smoke.myMaster.AcquireGoat(FollowingGoat.instance);
						FollowingGoat.instance.resetAll();
					}
				}
			}
		}
	}

	/// <summary>
	/// Reverts a ghost: all scheduled work is dropped, the normal update resumes, and the box
	/// collider replaces the sphere when present.
	/// </summary>
	void comebackToLife() {
		if (!isGhost) 
			return;

		isGhost = false;
        spr.color = new Color(0, 0, 0, 1);

		pup.CancelUpdate();
		pup.CancelWaitToDo();
        pup.SetUpdate(update, "mainUpdate", 0, true);
		canControl = true;
		stunned = false;
        dashingThrough = false;

        currentAnim = "idle";
		anim.Play ("idle");

        if (transform.FindChild("Sphere"))
        {
            collider.enabled = true;
            transform.FindChild("Sphere").collider.enabled = false;
        }
		canControl = true;
		
		GameRanker.instance.playerUndied(this);
    }

    /// <summary>
    /// Removes a clone from its owner's list and destroys it together with its trail.
    /// </summary>
    void disappearPoof() {
		if (isCloneOf.isAI) {
			isCloneOf.myClonesAI.Remove((MainCharAI) this);
		}
		else {
        	isCloneOf.myClones.Remove(this);
		}
		ider.disappear();
		Destroy(myDashLine);
        Destroy(gameObject);
		if (myMiniRays && myMiniRays.enabled) myMiniRays.finishEffect();
    }

    /// <summary>
    /// Death is staged: control and dashing stop now, die2 turns the character into a ghost one
    /// step later, and die3 reports to the ranker after two. The path node becomes a ghost with no
    /// interest, and the sphere collider replaces the box when present.
    /// </summary>
    void die(bool exchange = false)
	{
		isDead = true;
		canControl = false;
		interruptDashOnHit(false, false, false);
		pup.SetUpdate (null, "checkIfDashDiffDir", 0, true);
		pup.SetUpdate(null, "mainUpdate", 0, true);
		pup.CancelWaitToDo();
		pup.WaitToDo(die2, 1);
		pup.WaitToDo(die3, 2);

        if (currentAnim != "ghost")
        {
            currentAnim = "ghost";
			anim.Play ("ghost");
        }
		ider.type = "ghost";
		ider.propagateMe = false;
		ider.interestWithGoat = ider.interestWithoutGoat = -1;

		if (transform.FindChild("Sphere"))
		{
			collider.enabled = false;
			transform.FindChild("Sphere").collider.enabled = true;
		}
		pup.WaitToDo(absoluteEndRumble, 20);
	}

	void die3() {
		if (currentAnim != "ghost")
		{
			currentAnim = "ghost";
			anim.Play("ghost");
		}
		GameRanker.instance.playerDied(this);
	}

	void die2()
	{
		interruptDashOnHit(false, false, false);
		stunned = false;

		
		turnIntoGhost();
		startDieBoucane();
		if (!isAI)
			pup.SetUpdate(ghostUpdate, "mainUpdate", 0, true);
		else
			physicsAffected = false;
		rigidbody.velocity = Vector3.zero;
		canControl = true;
		myDashLine.renderer.enabled = false;

		if (currentAnim != "ghost")
		{
			currentAnim = "ghost";
			anim.Play("ghost");
		}
	}

	void startDieBoucane() {
		GameObject deadBad = Pooled.instantiate("particles/particle_system/AfterBurn");
		deadBad.transform.parent = transform;
		deadBad.transform.localPosition = new Vector3(0, 0, 25);
	}

	void startShockBoucane() {
		GameObject deadBad = Pooled.instantiate("particles/particle_system/AfterShock");
		deadBad.transform.parent = transform;
		deadBad.transform.localPosition = new Vector3(0, 0, 25);
	}

	void startFrostBoucane() {
		GameObject deadBad = Pooled.instantiate("particles/particle_system/AfterFrost");
		deadBad.transform.parent = transform;
		deadBad.transform.localPosition = new Vector3(0, 0, 25);
	}

	void turnIntoGhost() {
		if (!isGhost) {
			currentAnim = "ghost";
			anim.Play ("ghost");
			spr.color = new Color(0, 0, 0, 1);
			isGhost = true;
		}
	}

	/// <summary>
	/// Free flight for a human ghost: input adds 22 per update and velocity then keeps 97%,
	/// settling near 711 per unit of tilt (0.97 * 22 / 0.03). Holding X after a slash returns
	/// early, so the slash cooldown does not tick while X stays held.
	/// </summary>
	void ghostUpdate()
	{
		if (canControl && !isAI) {
			float axisHor = Mathf.Clamp (mp.GetAxis (ControllerAxis.LeftStickX) + mp.GetAxis (ControllerAxis.RightStickX), - 1, 1);
			float axisVer = Mathf.Clamp (-mp.GetAxis (ControllerAxis.LeftStickY) - mp.GetAxis (ControllerAxis.RightStickY), - 1, 1);

			rigidbody.velocity += new Vector3 (axisHor, axisVer, 0) * 22;
			rigidbody.velocity *= 0.97f;

			if (mp.GetButton (ControllerButton.X)) {
				if (wasDashing)
					return;
				wasDashing = true;
				circularSlash (false);
			}
			else {
				wasDashing = false;
			}
			
			if (axisHor != 0) {
				looksStraight = axisHor > 0;
			}
		}
		slashDashCooldown--;
	}

	void onFinishGameNotThere()
	{
		GameMaster.caller.CancelListen("finishGame", onFinishGameNotThere);

        PuppetMaster.WaitToDo(finishGameNotThere2, UnityEngine.Random.Range(30, 90), ActiveState.Generic, 0, true);
	}

	void finishGameNotThere2() { 
        isHiEnough();
	}




	void spawnElectricCube(int p) {
		hitByCross = true;
		string cube = "ElectricCube";
		if (isAI) {
			cube += "_cpu";
		}
		GameObject go = Pooled.instantiate(cube);
		Vector3 pos = myTrans.position;
		pos.z-=20;
		go.transform.position = pos;
		go.GetComponent<FollowingEffect>().init2(myTrans, p);
	}
	
	/// <summary>
	/// Launches along the geyser's direction with collisions off while passing through; AI
	/// characters also stop their AI update.
	/// </summary>
	public void onGeyser(Propeller prop) {
		if (!dashingThrough)
		{
			dashingGeyser = true;
			dashingThroughFront = false;
		
			dashingThrough = true;
			dashThrough(prop.dir, prop.transform.position);

			if (isGhost) {
				sphereCol.enabled = false;
			}
			else {
				collider.enabled = false;
			}
			if (isAI) {
				collider.enabled = false;
				sphereCol.enabled = false;
				pup.SetUpdate(null, "aiUpdate", 0, true);
			}
			moveColliderBack();
			startDieBoucane();
        }
	}


	/// <summary>
	/// Shifts the collider center 180 units along world z (converted to local space for the box);
	/// unDashThroughreal moves it back.
	/// </summary>
	protected void moveColliderBack() {
		if (!superToto || myGoat != null) {
			if (isGhost || isAI) {
				sphereCol.center = sphereColliderCenter + new Vector3(0, 0, 180);
			}
			else {
				((BoxCollider)collider).center = origColPos + transform.InverseTransformDirection (new Vector3(0, 0, 180));
			}
		}
		else  {
			if (isGhost || isAI) {
				sphereCol.center = sphereColliderCenter + new Vector3(0, 0, 180);
			} else {
				((BoxCollider)collider).center = bigColPos + transform.InverseTransformDirection (new Vector3(0, 0, 180));
			}
		}
	}

	/// <summary>
	/// The ice cube follows the character for p steps, and while alive the path node interest is
	/// raised to 70.
	/// </summary>
	public void spawnIceCube(int p) {
		currentAnim = "frozen";
		anim.Play ("frozen");
		iceCube = Pooled.instantiate("IceCube");
		Vector3 pos = myTrans.position;
		pos.z++;
		iceCube.transform.position = pos;
		iceCube.GetComponent<FollowingEffect>().init2(myTrans, p);
		if (!isDead) {
			ider.interestWithGoat = 70;
			ider.interestWithoutGoat = 70;
		}
	}

	/// <summary>
	/// Freezes in place: the total stun is heavy plus normal time, physics stop now, and
	/// unStunHeavy restores them after the heavy part, leaving the rest as a normal stun.
	/// </summary>
	public void heavyStunFor(int stunHeavyTime, int stunNormalTime = 0, bool loseGoat = true) {
		if (!isDead) {
			ider.interestWithGoat = -50;
		}
		frozen = true;
		stunFor (stunHeavyTime + stunNormalTime, loseGoat);
		if (frozen) { currentAnim = "idle"; anim.Play ("idle"); }
		anim.Stop ();
		bombed = true;
		vX = vY = 0;
		pup.WaitToDo(unStunHeavy, stunHeavyTime, "heavyStun", 0, true);
		physicsAffected = false;
	}

	/// <summary>
	/// hitByCross stays set for 100 more steps, so coins scattered meanwhile still spawn with it.
	/// </summary>
	private void unStunHeavy() {
		frozen = false;
		physicsAffected = true;
		pup.WaitToDo(() => {hitByCross = false;}, 100);
		dashing = dashing2 = false;
		pup.SetUpdate(update, "mainUpdate", 0, true);
		if (! isDead) {
			if (theOneWithTheGoat != this) {
				ider.interestWithGoat = -300;
			}
			else {
				ider.interestWithGoat = 0;
			}
		}
		ider.interestWithoutGoat = -1;
		if (stunned) {
			currentAnim = "stunned";
			anim.Play("stunned");
		}
	}

	/// <summary>
	/// Splits a loss into coin values and schedules their release: 200 points become a 3, 50 a 2
	/// and 10 a 1, and integer division drops any rest. Example: 350 gives one 3, two 2s and five
	/// 1s; 275 gives five 2s and two 1s (270). Coins flow for time steps after delay, and the minus
	/// popup appears at delay + 0.8 * time.
	/// </summary>
	void distributeOverTime(int pointsLost, int delay, int time, MainChar target = null) {

		ptsLostTarget = target;


		int ptLost = pointsLost;

		List<int> arrayOutput = new List<int>();
			
		int thirdsnumPerClass = (pointsLost - 100) / 200;
		pointsLost -= thirdsnumPerClass * 200;
		
		int halvesnumPerClass = (pointsLost - 25) / 50;
		pointsLost -= halvesnumPerClass * 50;
		
		int peasnumPerClass = pointsLost / 10;
		
		while (thirdsnumPerClass-- > 0)
		{
			arrayOutput.Add(3);
		}
		
		while (halvesnumPerClass-- > 0)
		{
			arrayOutput.Add(2);
		}
		
		while (peasnumPerClass-- > 0)
		{
			arrayOutput.Add(1);
		}

		pointsLostList = arrayOutput;
		
		numToDistributeToDate = 0;
		numCoinsToDistributePerFrame = arrayOutput.Count / (float)time;

		pup.WaitToDo(() => {beginLoseCoins(time);}, delay, "distCoin1", 0, true);
		pup.WaitToDo(() => {showPointsLost(ptLost);}, (int)(delay + time * 0.8f), "distCoin2", 0, true);
	}

	void beginLoseCoins(int time) {
		blink.Blink(45, 2, 0);
		pup.SetUpdate (distributeCoinsOverTimeUpdate, "distCoin", 0, true);
		pup.WaitToDo (endLoseCoin, time, "distCoin1", 0, true);
	}

	/// <summary>
	/// Spreads coins evenly: count / time is accumulated per update and whole coins are released,
	/// so 8 coins over 20 steps release two every five updates.
	/// </summary>
	void distributeCoinsOverTimeUpdate() {
		numToDistributeToDate+= numCoinsToDistributePerFrame; 
		if (numToDistributeToDate >= 1) {
			distributeNumCoins((int)numToDistributeToDate, ptsLostTarget);
			numToDistributeToDate -= (int)numToDistributeToDate;
		}
	}

	/// <summary>
	/// Whatever remains is released at once when the time is up.
	/// </summary>
	void endLoseCoin() {
		pup.SetUpdate (null, "distCoin", 0, true);
		distributeNumCoins(pointsLostList.Count, ptsLostTarget);
	}
	
	/// <summary>
	/// Spawns up to p coins picked at random from the remaining list, each with a rising base speed
	/// and a new angle; coins with no receiver fly faster (base 1200 rather than 800) and use the
	/// higher multiplier.
	/// </summary>
	void distributeNumCoins(int p, MainChar target)
	{
		float angle = Random.value * 200;
		float mul = 0.967f;
		float speedMin = 800;
		if (target == null) {
			speedMin = 1200;
			mul = 0.99f;
		}
		while (p-- > 0 && pointsLostList.Count > 0)
		{
			int num = (int)(Random.value * pointsLostList.Count);
			int orb = pointsLostList[num];
			pointsLostList.RemoveAt(num);
			
			
			{
				GameObject pointsOrb = Pooled.instantiate("Coin");
				
				Vector3 posi = transform.position;
				posi.y+=10;
				posi.z = 140 - orb;
				pointsOrb.transform.position = posi;
				
				angle += UnityEngine.Random.Range(40, 15);
				speedMin += 15;
				
				float speed = UnityEngine.Random.Range(speedMin, speedMin + 600);
				
				float vx = Mathf.Cos(angle) * speed;
				float vy = Mathf.Sin(angle) * speed;
				float wait = mul + UnityEngine.Random.Range(-0.01f, 0.01f);
				pointsOrb.GetComponent<PointsOrb>().spawn(
					vx, vy, wait, orb, target, true, false, hitByCross, false, false);
			}
		}
	}
	
	/// <summary>
	/// Direction codes: 1 up, 2 left, 3 down, 4 right; the character is first snapped onto the
	/// geyser's axis.
	/// </summary>
	void dashThrough(int dir, Vector3 propPos)
	{
		Vector3 pos = transform.position;
		
		Vector3 dashedDir = Vector3.zero;
		switch (dir)
		{
		case 1:
			dashedDir = new Vector3(0, 1);

			pos.x = propPos.x;
			break;
		case 2:
			dashedDir = new Vector3(-1, 0);
			
			pos.y = propPos.y;
			break;
		case 3:
			dashedDir = new Vector3(0, -1);
			
			pos.x = propPos.x;
			break;
		case 4:
			dashedDir = new Vector3(1, 0);
			pos.y = propPos.y;
			break;
		}
		
		transform.position = pos;
		
		dashBeginJeyser(dashedDir);
	}

	/// <summary>
	/// Reflects the velocity, or the dash velocity with the sprite turned, off the hit collider's
	/// normal; overrideOnLand makes the next contact skip its landing.
	/// </summary>
	void bounceOff(Collider col) {
		Vector3 normal = GetNormalOfHit(col);
		if (!dashing) {
			Vector3 spds = new Vector3(vX, vY);
			if (wasJumping) normal *= 1.1f; 
			spds = Vector3.Reflect(spds, normal * 1.1f);
			vX = spds.x;
			vY = spds.y;
		}
		else {
			Vector3 spds = new Vector3(dashVX, dashVY);
			spds = Vector3.Reflect(spds, normal);
			dashVX = spds.x;
			dashVY = spds.y;
			Vector3 spdsChanged = new Vector3(dashVX, dashVY);
			Vector3 euler;
			if (looksStraight) {
				euler = Quaternion.FromToRotation(Vector3.up, spdsChanged).eulerAngles;
			} else {
				euler = -Quaternion.FromToRotation(Vector3.up, spdsChanged).eulerAngles;
			}
			euler.y = transform.rotation.eulerAngles.y;
			transform.rotation = Quaternion.Euler(euler);
			setPosOnRotation ();
			posList.Clear();
			myDashLine.transform.localScale = new Vector3(0, 0, 0);
		}
		overrideOnLand = true;
		forceUnground();
	}

	/// <summary>
	/// Enters a bubble: the bubble gains 60 times the character's speed, becomes its parent and
	/// drives it through updateBubble with physics off; powerup or goat follow the bubble.
	/// </summary>
	public void getTrapped(TrappingBubble bub) {
		bub.grab(this);
		bub.GetComponent<TrappingBubble>().rigidbody.velocity += new Vector3(vX * 60, vY * 60);
		myDashLine.renderer.enabled = false;

		myTrans.parent = bub.transform;
		pup.SetUpdate(updateBubble, "mainUpdate", 0, false);
		myBubble = bub;
		physicsAffected = false;
		if (myPowerup) {
			myPowerup.beginFollow(bub.transform, false);
		}
		if (hasTheGoat) {
			if (!myPowerup) {
				myGoat.beginFollow(bub.transform, false);
			}
			curSize = 1;
		}
	}

	void releaseFromBubble0() {
		canControl = false;
		myBubble.beginRelease ();
		pup.WaitToDo(releaseFromBubble, 20, "releaseBubble", 0, true);
        if (currentAnim != "idle")
        {
            currentAnim = "idle";
			anim.Play("idle");
        }
	}

	/// <summary>
	/// Leaves the bubble, unparents, restores the normal update and head followers, and stuns for
	/// 30 unless frozen or in explosive modes.
	/// </summary>
	public void releaseFromBubble() {
		if (myBubble == null) return;
		canControl = true;
		if (dashing) cancelDash();
		myBubble.release();
		myBubble = null;
		myTrans.parent = null;
		curSize = 1;
		pup.CancelWaitToDo("finishInBubble");
		pup.SetUpdate(update, "mainUpdate", 0, false);
		if (!frozen) physicsAffected = true;
		if (myPowerup) {
			myPowerup.beginFollow (topOfHead, false);
		}
		if (hasTheGoat) {
			if (!myPowerup) {
				myGoat.beginFollow (topOfHead, false);
			}
			curSize = 1;
		}
		Vector3 thing = myTrans.rotation.eulerAngles;
		thing.z = 0;
		myTrans.rotation = Quaternion.Euler(thing);
		if (!frozen && FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") stunFor(30, false);
	}
	
	/// <summary>
	/// Steering inside a bubble. Input pushes it with (0.05 * cSpeed + 0.95) * axis * 0.65 and a
	/// downward bias of 0.1; pressing A kicks it with (0.1 * cSpeed + 0.9) * axis * 0.65, at most
	/// once per 4 steps, pausing pushes for 10. Example with cSpeed 5 at full tilt: push 0.78, kick
	/// 0.91.
	/// </summary>
	protected virtual void updateBubble() {
		vX = vY = 0;

		Vector3 thing = myTrans.rotation.eulerAngles;
		thing.z = 0;
		myTrans.rotation = Quaternion.Euler(thing);
		if (!stunned && canControl && !isAI) {
			float axisHor = mp.GetAxis (ControllerAxis.LeftStickX) + mp.GetAxis (ControllerAxis.RightStickX);
			float axisVer = -mp.GetAxis (ControllerAxis.LeftStickY) - mp.GetAxis (ControllerAxis.RightStickY);
			
			if (axisHor != 0) {
				if (axisHor > 0) {
					looksStraight = true;
				}
				else {
					looksStraight = false;
				}
			}
			if (axisHor * axisHor + axisVer * axisVer > 0.4f) {
				if (currentAnim != "walk")
				{
					currentAnim = "walk";
					anim.Play("walk");
				}
			}
			else if (currentAnim != "idle")
			{
				currentAnim = "idle";
				anim.Play("idle");
			}
			if (myGoat != null && myMultiplierShower == null && axisHor != 0) {
				if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat" || myGoat.team)
				{
					if (axisHor > 0) {
						myGoat.transform.localScale = new Vector3 (- 1, 1, 1);
					} else {
						myGoat.transform.localScale = new Vector3 (1, 1, 1);
					}
				}
				else {
					if (axisHor > 0) {
						((Powerup)myGoat).goScale(new Vector3 (- 1, 1, 1));
					} else {
						((Powerup)myGoat).goScale(new Vector3 (1, 1, 1));
					}
				}
				
			}

			if (bleeding) {
				axisHor *= 0.5f + bleedingAdvantage * 0.05f;
				axisVer *= 0.5f + bleedingAdvantage * 0.05f;
			}
			
			if (mp.GetButton(ControllerButton.A) && !isAI) {
				if (!wasJumping && !dashInBubbleCooldown) {

					dashInBubbleCooldown = true;
					dashingInBubble = true;
					pup.WaitToDo(canRedash, 4);
					pup.WaitToDo(undashInBubble, 10);
					axisHor = (cSpeed * axisHor * 0.1f + axisHor * 0.9f) * 0.65f;
					axisVer = (cSpeed * axisVer * 0.1f + axisVer * 0.9f) * 0.65f;
					myBubble.getKickedFromInside(axisHor, axisVer);
					
					wasJumping = true;
				}
			} else 
			{
				if (!dashingInBubble) {
					axisHor = (cSpeed * axisHor * 0.05f + axisHor * 0.95f) * 0.65f;
					axisVer = (cSpeed * axisVer * 0.05f + axisVer * 0.95f) * 0.65f;
					axisVer -= 0.1f;
					myBubble.getPushed(axisHor, axisVer);
				}
				wasJumping = false;
			}
			dashControl();
		}
		
		if (hasTheGoat || (myGoat && myGoat.team))
		{
			slashDashCooldown--;
		}
	}

	protected void undashInBubble() {
		dashingInBubble = false;
	}
	void canRedash() {
		dashInBubbleCooldown = false;
	}

	/// <summary>
	/// Burning lasts 300 steps, tints the sprite red and blocks dash input in controls.
	/// </summary>
	void burn() {
		lSpdX = vX > 0 ? 1 : -1;
		burned = true;
		pup.WaitToDo(unburn, 300, "unburn", 0, true);
		spr.color = new Color(1f, 0.3f, 0.3f);
	}
	void unburn() {
		burned = false;
		spr.color = Color.black;
	}

	/// <summary>
	/// Knockback: speed drops to 40% now and the impulse plus 5 upward is added one step later,
	/// lifting the character 5 units. A bubble receives 60 times the impulse; a ghost's rigidbody
	/// gets it directly.
	/// </summary>
	void expedite(Vector2 diff) {
		if (frozen) return;
		vX *= 0.4f;
		vY *= 0.4f;
		forceUnground();
		if (!isUI && isCloneOf == null) {
			myTeam.playerStats.expeditionForce += diff.magnitude;
		}
		pup.WaitToDo (() => {
			vX += diff.x;
			vY += diff.y + 5;
			transform.Translate(new Vector3(0, 5, 0), myTrans.parent);
			if (!isGhost) {
				if (myBubble) {
					myBubble.rigidbody.velocity = new Vector3(diff.x * 60, diff.y * 60, 0);
				}
				forceUnground();
			}
			else {
				rigidbody.velocity = new Vector3(diff.x * 60, diff.y * 60, 0);
			}
		}, 0, null, 0, true);
	}

	void getBlownAway(MonoBehaviour toucher) {
		if (frozen) return;
		stunFor(30, true);
		Vector3 otherPos = toucher.transform.position;
		Vector3 pos = transform.position;
		
		Vector2 deg = ((Vector2)(pos - otherPos)).normalized * 44;
		vX = deg.x;
		vY = deg.y;
		forceUnground();
	}
	
	/// <summary>
	/// Hit by an opponent; invincibility or an active shielding aura ignores it. A carrier gives
	/// the goat to a non-ghost hitter and flies away with speed 25 and some upward part; others are
	/// pushed opposite the impact. Example: an offset of (30, -10) becomes (30, 3) after adding 8
	/// and the floor of 3, giving about (24.9, 2.5).
	/// </summary>
	void onHitByPlayer(Vector2 impactSpeeds, MainChar hitter)
	{
		if (isInvincible || (inAura && myAura && (myGoat == null || myGoat.team))) return;
		cancelDash();
		forceUnground();
		if (hasTheGoat)
		{
			if (hitter.isPowerGhost && hitter.dashingThroughFront) {
				hitter.transform.position = transform.position;
			}
			if (!isGhost) { hitter.hitTheOneWithTheGoat(); }
			Vector2 newSpds = (Vector2)(transform.position - hitter.transform.position);
			newSpds.y += 8;
			if (newSpds.y < 3) newSpds.y = 3;
			newSpds.Normalize();
			newSpds*=25;
			expedite(newSpds);
			if (!superToto) { stunFor(100, true); }
			else { stunFor(70, true); }
		}
		else
		{
			expedite(-impactSpeeds);
			if (!superToto) { stunFor(40, true); }
			else { stunFor(30, true); }
		}
		
		this.hitter = hitter;
	}

	void hitTheOneWithTheGoat() {
		AcquireGoat (FollowingGoat.instance);
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			FollowingGoat.instance.resetAll();
		}
	}

	void hitRetard(object[] obj)
	{
		onHitByPlayer((Vector2)obj[0], (MainChar)obj[2]);
	}
	
	void onTouchedTrap()
	{
		
	}
	
	/// <summary>
	/// Stun time is cut to 25% in Assassin Goat and 50% in explosive modes, so 100 becomes 25 or
	/// 50. A non-ghost carrier hit with loseGoat goes through loseTheGoat instead of the plain
	/// stun. While bombed no unstun is scheduled and air friction is left alone; isInvincible
	/// follows loseGoat.
	/// </summary>
	public virtual void stunFor(int time, bool loseGoat = true)
	{
		if (FPI.sessionStats.currentMode == "Assassin Goat") {
			time = (int) (time * 0.25f);
		}
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			time = (int) (time * 0.5f);
		}
		if (dashing || dashing2)
		{
			interruptDashOnHit(false, true, false);
		}

		if (dashingThrough) {
			if (!isAI || !isPowerGhost) {
				unDashThrough ();
				unDashThrough2 ();
			}
		}
		
		if (hasTheGoat &&  loseGoat && !isGhost)
		{
			justLostTheGoat = true;
			loseTheGoat();
		}
		else
		{
			stunned = true;
			if (!isGhost) {
				currentAnim = "stunned";
				anim.Play ("stunned");
			}
		}

		if (!bombed) {
			airFrict = frictY;
			
			pup.WaitToDo (unstun, time, "stun", 0, true);
		}
		if (!isDead) {
			ider.interestWithGoat = -100;
		}
		pup.CancelWaitToDo("startControllingClone");
		isInvincible = loseGoat;
	}

	/// <summary>
	/// Drops the goat: half the points earned with it scatter freely unless it is fake, speed and
	/// size return to normal, an Aura powerup gets activateAura3 as its landing callback, and
	/// bundled characters spawn clones.
	/// </summary>
	public void loseTheGoat()
	{
		affectPhysics();
		pup.CancelWaitToDo("afterSlash");
		gateCollider.enabled = false;
		onGround = false;
		if (!myGoat.fake) {
			stunned = true;
			currentAnim = "stunned";
			anim.Play ("stunned");
		}
		hasTheGoat = false;
		hitGoatCollider = false;
		cSpeed = normalSpeed;
		if (pup.GetTween("slowDown") != null) ((Holoville.HOTween.Core.ABSTweenComponent) pup.GetTween("slowDown")).Kill();
		int pointsLost = (int)(goatPoints2 * 0.5f);
		if (!myGoat.fake) {
			distribute(pointsLost, null, false, false);
		}
		myGoat = null;
		goatPoints2 = 0;
		
		
		if (myPowerup != null && myPowerup.type == "Aura") {
			myPowerup.onLand = activateAura3;
			myPowerup.diff = -20;
			myPowerup.beginFollow(topOfHead, false);
		}

		if (!isDead) {
			ider.interestWithoutGoat = -1;
			ider.interestWithGoat = -300;
		}

		if (myDrill != null) {
			myDrill.GetComponent<Drill>().activate();
		}

		// The bubble reference is cleared while curSize is set so the scale goes on the character,
		// then restored; in explosive modes the bubble is released and moved far away first.
		TrappingBubble rmyBubble = myBubble;

		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			isTheOneKnocking = false;
			if (rmyBubble) {
				releaseFromBubble();
				rmyBubble.transform.Translate(new Vector3(10000, 10000));
				rmyBubble = null;
			}
		}

		if (isBundled) {
			makeClones();
		}
		
		rumble (100, 100, 15);
		myBubble = null;
		curSize = 1;
		myBubble = rmyBubble;
	}

	/// <summary>
	/// Five clones, AI or human to match this character, are spread apart each update by
	/// disperseTotos.
	/// </summary>
	protected virtual void makeClones() {
		if (isAI) {
			int n = 5;
			myClonesAI = new List<MainCharAI>();
			while (n-- > 0) {
				
				createTotoAI ();
			}
			pup.SetUpdate(disperseTotosAI, "disperseTotos", 0, true);
		}
		else {
			int n = 5;
			myClones = new List<MainChar>();
			while (n-- > 0) {
				createToto ();
			}
			pup.SetUpdate(disperseTotos, "disperseTotos", 0, true);
		}
	}

	void activateAura3(){
		activeAura = true;
		inAura = true;
		pup.WaitToDo (activateAura2, 30, "activateAura", 0, true);
	}

	void activateAura2() {
		if (myAura) {
			myAura.collider.enabled = true;
		}
	}

	/// <summary>
	/// Scatters coins at once. Assassin and explosive modes scatter nothing. Non-direct amounts
	/// split like distributeOverTime; direct amounts are only 3 (one coin of value 0) or 10 (one
	/// coin of value 1), other values spawn nothing.
	/// </summary>
	void distribute(int pointsLost, MainChar target = null, bool direct = false, bool overTime = false)
	{
		if (FPI.sessionStats.currentMode == "Assassin Goat" || FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			return;
		}
		List<int> arrayOutput = new List<int>();
		if (!direct) {
			int thirdsnumPerClass = (pointsLost - 100) / 200;
			pointsLost -= thirdsnumPerClass * 200;

			
			int halvesnumPerClass = (pointsLost - 25) / 50;
			pointsLost -= halvesnumPerClass * 50;

			int peasnumPerClass = pointsLost / 10;
			
			while (thirdsnumPerClass-- > 0)
			{
				arrayOutput.Add(3);
			}
			
			while (halvesnumPerClass-- > 0)
			{
				arrayOutput.Add(2);
			}
			
			while (peasnumPerClass-- > 0)
			{
				arrayOutput.Add(1);
			}
		} else if (pointsLost == 3) {
			arrayOutput.Add(0);
		} else if (pointsLost == 10) {
			arrayOutput.Add(1);
		}
		
		float angle = Random.value * 200;
		float mul = 0.967f;
		float speedMin = 650;
		while (arrayOutput.Count > 0)
		{
			
			
			int num = (int)(Random.value * arrayOutput.Count);
			int orb = arrayOutput[num];
			arrayOutput.RemoveAt(num);
			
			
			{
				GameObject pointsOrb = Pooled.instantiate("Coin");
				
				Vector3 posi = transform.position;
				posi.y+=10;
				posi.z += 5 - orb;
				pointsOrb.transform.position = posi;
				
				angle += UnityEngine.Random.Range(40, 15);
				speedMin += 15;
				
				float speed = UnityEngine.Random.Range(speedMin, speedMin + 400);
				
				float vx = Mathf.Cos(angle) * speed;
				float vy = Mathf.Sin(angle) * speed;
				float wait = mul + UnityEngine.Random.Range(-0.01f, 0.01f);
				pointsOrb.GetComponent<tk2dSprite>().color =  new Color(0,0,0,1);
				pointsOrb.GetComponent<PointsOrb>().spawn(
					vx, vy, wait, orb, target, false, false, false, false, false);
			}
		}
	}

	/// <summary>
	/// Darker tone per info color; values other than 1 to 4 give the brown tone.
	/// </summary>
	public Color SaturatedColor
	{
		get {
			Color col = new Color();
			if (myInfo.color == 1) {
				col = new Color(0, 0.2f, 0.41f);
			}
			else if (myInfo.color == 2) {
				col = new Color(0.7f, 0, 0);
			}
			else if (myInfo.color == 3) {
				col = new Color(0.52f, 0.42f, 0);
			}
			else if (myInfo.color == 4) {
				col = new Color(0, 0.5f, 0);
			}
			else {
				col = new Color(0.5f, 0.39f, 0.14f);
			}
			
			return col;
		}
	}
	public Color SaturatedColor2(int colr)
	{
		Color col = new Color();
        if (colr == 1)
        {
            col = new Color(0, 0, 1);
        }
        else if (colr == 2)
        {
            col = new Color(1, 0, 0);
        }
        else if (colr == 3)
        {
            col = new Color(1, 1, 0);
        }
        else if (colr == 4)
        {
            col = new Color(0, 1, 0);
        }
        else
        {
            col = new Color(0.06f, 0.06f, 0.06f);
        }
			
		return col;
	}
	
	/// <summary>
	/// Hard stop of a dash: speed zeroed, collider restored or pass-through ended if a solid still
	/// overlaps, sprite upright, and mainUpdate back to update or ghostUpdate.
	/// </summary>
	protected void cancelDash()
	{
		pup.SetUpdate (null, "checkIfDashDiffDir", 0, true);
		if (dashingThrough) {
			if (!isAI || !isPowerGhost) {
				unDashThrough();
				unDashThrough2();
			}
		}
		if (dashing)
		{
			vX = vY = 0;
			canDash = false;
			if (!isPowerGhost && !inFrontOfCollision())
			{
				if (!superToto)
				{
					((BoxCollider)collider).size = origSize;
					((BoxCollider)collider).center = origColPos;
				}
				else {
					((BoxCollider)collider).size = bigSize;
					((BoxCollider)collider).center = bigColPos;
				}
			}
			else if (!isAI || !isPowerGhost) {
				unDashThrough();
			}
			wantToPreventCheapInter = true;
		}

		onGround = false;
		
		Quaternion q2 = transform.rotation;
		Vector3 ro2 = q2.eulerAngles;
		ro2.z = 0;
		transform.rotation = Quaternion.Euler(ro2);
		setPosOnRotation ();
		
		dashing = false;
		
		Vector3 localScale = transform.localScale;
		if (gravityInverted)
		{
			localScale.y = -Mathf.Abs(localScale.y);
		}
		else
		{
			localScale.y = Mathf.Abs(localScale.y);
		}
		transform.localScale = localScale;
		
		pup.CancelWaitToDo("dashing");
		
		if (!frozen) physicsAffected = true;
		if (!isGhost)
			pup.SetUpdate(update, "mainUpdate", 0, false);
		else  {
			currentAnim = "ghost";
			anim.Play("ghost");
			pup.SetUpdate(ghostUpdate, "mainUpdate", 0, false);
		}
		myDashLine.renderer.enabled = false;
		transform.FindChild("attackCollision").collider.enabled = false;
	}

	/// <summary>
	/// Clears the stun. A bombed character's coin collector is moved 100000 deep for one step and
	/// then back. Invincibility lasts 30 generic steps longer.
	/// </summary>
	public virtual void unstun()
	{
		airFrict = origAirFrict;
		if (bombed) {
			Vector3 pos = collectorCol.center;
			pos.z = 100000;
			collectorCol.center = pos;
			pup.WaitToDo (() => {pos = collectorCol.center; pos.z = 0; collectorCol.center = pos; }, 1, null, 0, true);
		}
		if (! isDead) {
			if (theOneWithTheGoat != this) {
				ider.interestWithGoat = -300;
			}
			else {
				ider.interestWithGoat = 0;
			}
		}
		justLostTheGoat = false;
		stunned = false;
		bombed = false;
		hitter = null;
		if (isInvincible)
		{
			PuppetMaster.WaitToDo(unInvincible, 30, ActiveState.Generic, 0, true);
			
			spr.color = new Color(0, 0, 0, 1);
		}
	}
	
	public void canPressNow()
	{
		canPress = true;
		if (lastPressedTime < 5 && !uiToto) {
			jump();
		}
	}
	
	public override void jump()
	{
		if (dashing)
		{
			cancelDash();
		}
		
		base.jump();
	}

	/// <summary>
	/// Jumps count toward the hyperactive stat like dashes and reset the dash count.
	/// </summary>
	protected override void beginJump() {
		if (!isUI) {
			myTeam.playerStats.hyperactive += myTeam.playerStats.hyperactiveCountDown;
			myTeam.playerStats.hyperactiveCountDown *= 0.75f;

			myTeam.playerStats.hyperactiveCountDown += 30;
		}
		AudioController.Play("Jump");
		numDashes = 0;
		base.beginJump();
	}
	
	
	void unInvincible()
	{
		isInvincible = false;
		slashInvincible = false;
	}
	
	void givePoints(int pointsLost, MainChar killer)
	{
		if (finalDash) return;
		killer.points += pointsLost;
	}
	
	internal void setPlayer(int player)
	{
		mp = GetComponent<MultiPlayerInterface>();
		mp.myPlayer = player;

		start();
	}

	/// <summary>
	/// Takes the goat. Clones forward to their owner. A real goat with a teammate also hands the
	/// teammate a team goat, placed at (640, 360) when it is off screen.
	/// </summary>
	internal virtual void AcquireGoat(FollowingGoat goat)
	{
		GameMaster.caller.Call("SmallCamShake");
		if (isCloneOf != null) {
			isCloneOf.AcquireGoat(goat);
			return;
		}

		if (myGoat != null) return;
		
		if (!goat.fake && !goat.team && !isCloneOf) {
			FollowingGoat.instance = goat;
			gateCollider.enabled = true;
			hasTheGoat = true;
			if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
				GoatPin.inst.show(myTeam.myAvatar.transform);
			}
			
			int numTotos = PlayerManager.allChars.Length;
			if (teammate != null) {
				bool init = FollowingGoatTeam.inst == null;

				FollowingGoat gt = FollowingGoatTeam.getGoat();
				if (init) {
					gt.transform.position = goat.transform.position;
				}
				
				if (
					gt.transform.position.y < -720 || gt.transform.position.y > 0 
				    ) { gt.transform.position = new Vector3(640, 360, goat.transform.position.z); }
				FollowingGoatTeam.switchGoat();
				gt.beginFollow(teammate.topOfHead);
				teammate.AcquireGoat(gt);
				pup.WaitToDo(() => 
				             { gt.setSpriteTeamOf(goat); }, 0, null, 0, true);
			}
			else {
				FollowingGoatTeam.deleteGoat();
			}
		}

		goat.myMaster = this;
		myGoat = goat;
		if (dashingThrough) {
			dashingThrough = false;

			unDashThrough();
			unDashThrough2();
			
		}
		// Followers chain: the goat sits on the powerup, on the bubble, or on the head.
		if (TrappingBubble.instance != null && !myGoat.team) {
			TrappingBubble.instance.trap (this);
			if (myPowerup) {
				myGoat.beginFollow(myPowerup.topOfHead, true);
				if (myPowerup.type == "Aura") {
					myPowerup.beginFollow(myTrans, false);
				}
				myGoat.diff = 0;
			}
			else {
				myGoat.beginFollow (TrappingBubble.instance.transform, true);
				curSize = curSize;
			}
		} else if (myPowerup) {
			myGoat.beginFollow(myPowerup.topOfHead, true);
			if (myPowerup.type == "Aura") {
				myPowerup.beginFollow(topOfHead, false);
			}
			myGoat.diff = 0;
		}
		else {
			myGoat.beginFollow (topOfHead, true);
			myGoat.diff = 0;
			curSize = curSize;
		}

		if (myDrill != null) {
			myDrill.GetComponent<Drill>().deactivate();
		}
		pup.CancelWaitToDo("unparalyze");
		slashDashCooldown = -1;
		if (!isUI) {
			myTeam.playerStats.goatTime += 4;
			myTeam.playerStats.goatTimeOneTime = 0;
		}
		
		canControl = true;
		physicsAffected = true;
		incrementPtsOverTime = 0;
		goatCountDown = 30;
		// The pickup reward is 50 + 50 * rank, so the leader gets 100 and the third 200; a pickup
		// with zero points gets 150, and while FPI.firstTimeGoat is set it gets 250 plus skills
		// and clears the flag. OrbEgg halves it.
		if (!goat.team) {
			goatPoints = 50 + (currentRanking + 1) * 50;
			if (!FPI.firstTimeGoat) {
				if (points == 0) {
					goatPoints = 150;
				}
			}
			else {
				FPI.firstTimeGoat = false;
				goatPoints = 250;
				addSkills(100);
			}
			if (OrbEgg.inst)
				goatPoints /= 2;
			string thingieSys = FPI.currentCameo.sysName;
			if (myGoat.isGoat) {
				AudioController.Play("Goat_Collect");
			}
			else {
				AudioController.Play("GoatSteal_cameo");
			}
			if (!myGoat.fake) {
				theOneWithTheGoat = this;
				if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
					ider.interestWithoutGoat = 120;
				}
				else {
					ider.interestWithoutGoat = 500;
				}
				
				ider.interestWithGoat = 0;
				
				if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
					GameMaster.caller.Call("nestTouched");
				}
				GameMaster.caller.Call("GoatCarrierChanged0");
				
				if (finalDash) return;
				if (FPI.sessionStats.currentMode != "Assassin Goat" && FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
					points += goatPoints;
					receiveGoatPoints(goatPoints);
				}
			}
			
		}
		else {
			ider.interestWithGoat = -1;
			ider.interestWithoutGoat = -1;
		}
		
		goatPoints2 = goatPoints;
		if (isBundled) {
			disappearMyClones();
		}
		
		if (dashing) cancelDash();
		onGround = false;
		// AI carriers run faster: goatSpeed + min(difficulty, 2.8) * 2 + 1, averaged with 11 above
		// 11. Example: goatSpeed 6 at difficulty 3 gives 12.6, reduced to 11.8.
		cSpeed = goatSpeed;
		if (isAI) {
			cSpeed += Mathf.Min (difficulty, 2.8f) * 2 + 1;
			if (cSpeed > 11) {
				cSpeed = (11 + cSpeed) * 0.5f;
			}
		}
		if (realEasy) {
			cSpeed = 7;
		}

		if (!goat.fake && !goat.team && !isCloneOf) {
			hitGoatCollider = true;
		}
		
		// Carrying tweens speed to 0.5 and size to 1.5 over 14 + 10 * advantage for humans, while
		// AI use a difficulty-based duration and speed; explosive modes size by the bomb handicap
		// instead.
		float av = calculateAdvantage();
		if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Assassin Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
			curSize = 1;
			if (!isAI) {
				pup.Tween (this, 14 + av * 10, new TweenParms ().Prop ("cSpeed", 0.5f).Prop ("curSize", 1.5f).Ease (EaseType.EaseInOutSine), "slowDown");
			}
			else {
				pup.Tween (this, 6 + av * 6 + difficulty * 4, new TweenParms ().Prop ("cSpeed", 1.4f + difficulty * 0.4f).Prop ("curSize", 1.5f).Ease (EaseType.EaseInOutSine), "slowDown");
			}
		} else {
			curSize = 1.5f - 0.5f * GameRanker.instance.getBombHandicap(myTeam);
		}

		
		if (myPowerup != null && myPowerup.type == "Aura" && myAura != null) {
			myPowerup.diff = 0;
			myAura.collider.enabled = false;
			activeAura = false;
			inAura = false;
			pup.CancelWaitToDo("activateAura");
		}
		if (bleeding && !isUI) {
			myTeam.playerStats.slowPoints += 200;
		}
		// Each pickup ends with an automatic short slash.
		circularSlash(true);
		GameMaster.camShaker.shock(20, 20, 20, 7, 0.5f, 0);
	}

	/// <summary>
	/// Setting the size rescales the character, sphere collider, bubble and follower offsets. The
	/// sphere radius is 15 / ((size + 1) / 2): 15 at 1, 12 at 1.5. Carrying the goat in a bubble
	/// scales the bubble to size / 1.2 and the character to 0.6 + 0.4 * size. While enlarged, the
	/// applied size is superTotoSize + 0.15 * advantage without the goat and 1 with it.
	/// </summary>
	public float curSize {
		get { return _curSize; }
		set {
			jumpSpeed = origJump;
			float diffCenter = 0;
			_curSize = value;
			if (superToto) {
				Vector3 pos = myTrans.position;
				if (hasTheGoat) { value = 1; pos.z = 136; ((BoxCollider)collider).size = origSize; 
					if (!dashingThrough && !isPowerGhost) {
						((BoxCollider)collider).center = origColPos; 
					}
				}
				else { value = superTotoSize +bonusAdvantage * 0.15f; pos.z = 135; jumpSpeed = origJump * 1.25f + bonusAdvantage * 0.05f;
					((BoxCollider)collider).size = bigSize; 
					if (!dashingThrough && !isPowerGhost) {
						((BoxCollider)collider).center = bigColPos; 
					}
				}
				myTrans.position = pos;
			}
			if (sphereCol != null) 
				sphereCol.radius = 15 / (((value + 1) * 0.5f));
			if (myBubble == null || !hasTheGoat || goatLost) {
				Vector3 vec = Vector3.one * value;
				vec.z = 1f;
				diffCenter = 20 * value;
				if (gravityInverted) {
					vec.y *= -1;
				}
				myTrans.localScale = vec;
			}
			else {
				Vector3 vec = Vector3.one * (0.6f + value * 0.4f);
				vec.z = 1f;
				if (gravityInverted) {
					vec.y *= -1;
				}
				myBubble.transform.localScale = Vector3.one * value / 1.2f;
				diffCenter = 2 + 32 * value;
				myTrans.localScale = vec;
			}

			if (myBubble == null) 
				diffCenter = 0;

			if (myPowerup) {
				myPowerup.diff2 = diffCenter;
			}
			else if (myGoat) {
				myGoat.diff = diffCenter;
			}

			diff = diffCenter;
		}
	}

	/// <summary>
	/// Skill gap to an opponent, or to the average, times 0.0012, weighted by the leader's
	/// progress: advantage * (0.8 + 0.2 * leader points / target). Example: 500 skill behind with
	/// the leader at half target gives 0.6 * 0.9 = 0.54. Beyond ±1 it also rescales this team's
	/// skills, doubling them at 2 and halving them at -2, before clamping to -1..1.
	/// </summary>
	public float calculateAdvantage(MainChar other = null) {
		float thing = other == null ? avgSkillz : other.myTeam.playerStats.skills;
		float advantage = (thing - myTeam.playerStats.skills) * 0.0012f;
		
		advantage = advantage * 0.8f + advantage * PlayerManager.bestScoreTeam.ingamePoints / GameRanker.instance.targetScore * 0.2f;
		if (advantage < -1) {
			myTeam.playerStats.skills /= -advantage;
		}
		else if (advantage > 1) myTeam.playerStats.skills *= advantage;
		return Mathf.Clamp(advantage, -1, 1);
	}

	void StopRightThere()
	{
		PuppetMaster.WaitToDo(() =>
		                      {GameMaster.playState = GameMaster.gameState = ActiveState.PlayAlternative;}, 0, ActiveState.Generic, 0, true);
		PuppetMaster.WaitToDo(unStop, 14, ActiveState.Generic, 0, true);

	}

	void unStop()
	{
		if (GameMaster.gameState == ActiveState.PlayAlternative)
		{
			GameMaster.playState = GameMaster.gameState = ActiveState.Play;
		}
		else
		{
			GameMaster.playState = ActiveState.Play;
		}
	}

	/// <summary>
	/// Pays the carrier on every 31st call: 10 + 10 * rank, doubled when x2 is set, 10 less on the
	/// breeding nest level. The leader gains an extra 0.5 per payout, so it earns 20, 20, 21, 21,
	/// 22 and so on; any other rank resets that bonus.
	/// </summary>
	void goatUpdate() {
		if (myGoat == null) return;
		
		if (goatCountDown-- <= 0 && !myGoat.team)
		{
			int rank = currentRanking + 1;
			if (rank != 1)
				incrementPtsOverTime = 0;
			int pts = 10 + rank * 10 + (int)incrementPtsOverTime;
			if (FPI.currentInfo.systemName == "level_13_BreedingNest") pts -= 10;
			addSkills(25);
			if (rank == 1) incrementPtsOverTime += 0.5f;
			
			if (x2)
			{
				pts *= 2;
			}
			
			goatPoints2 += pts;
			if (myGoat && !myGoat.fake) {
				
				if (finalDash) return;
				if (FPI.sessionStats.currentMode != "Assassin Goat" && FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
					receiveGoatPoints(pts);
					points += pts;
				}
			}
			
			if (!isUI) {
				myTeam.playerStats.goatTime += 1 + myTeam.playerStats.goatTimeOneTime * 0.25f;
				myTeam.playerStats.goatTimeOneTime++;
			}

			goatCountDown = 30;
		}
	}

	/// <summary>
	/// The popup grows with the amount: 0.9 + pts / 200, so 100 points show at 1.4.
	/// </summary>
	void receiveGoatPoints(int goatPoints) {
		GameObject copy = Pooled.instantiate("simplePts");
		copy.GetComponentInChildren<tk2dTextMesh>().font = whiteFont;
		copy.GetComponent<GamePopup>().show(goatPoints.ToString(), false);
		Vector3 pos = myTrans.position;                         
		pos.z += 150;
		pos.y += 100;
		copy.transform.position = pos;
		float scl = 0.9f + goatPoints / 200f;
		copy.transform.localScale = new Vector3(scl, scl, 1);
		if (bleeding) {
			myTeam.playerStats.slowPoints += 4 + myTeam.playerStats.goatTimeOneTime * 0.25f;
		}
	}

	
	/// <summary>
	/// Collecting a coin: free coins feed stats; the combo multiplier adds its value, or in solo
	/// Collector doubles the coin and adds twice the multiplier (3 at multiplier 4 becomes 14).
	/// Targeted coins pay out pending stolen points instead of their own value.
	/// </summary>
	internal void GetCoin(PointsOrb pointsOrb)
	{
		int i = pointsOrb.pts;
		bool small = pointsOrb.isSmallTarget;
		if (pointsOrb.target == null) {
			myTeam.playerStats.coinGet += i;
			if (theOneWithTheMagnet != null && theOneWithTheMagnet != this) {
				myTeam.playerStats.coinStolenFromMagnet += (int)((float)i * 0.5f + 10);
			}
			if (pointsOrb.isYoung) {
				myTeam.playerStats.coinGotYoung += i;
			}
			if (inverseMagnet) {
				myTeam.playerStats.badMagnetCoins += i;
			}
		}
		if (multiplier >= 1) {	
			if (teammate == null && FPI.sessionStats.currentMode == "Collector") {
				i*=2;
				i+= 2 * multiplier;
			}
			else {
				i+= multiplier;
			}
		}
		if (pointsOrb.target == this) {
			addSkills(i * 0.25f);
		}
		else if (theOneWithTheMagnet == this) {
			addSkills(i * 0.5f);
		}
		else {
			addSkills(i * 0.75f);
		}

		if ((pointsOrb.target == null || pointsOrb.directPts) && !pointsOrb.comesFromBat) {
			getPoints(i, small);
		}
		else if (pointsOrb.comesFromBat) {
			if (stolenPointsBat > 0) {
				getPoints(stolenPointsBat, false);
				stolenPointsBat = 0;
			}
		} else { 
			if (stolenPoints > 0) {
				getPoints(stolenPoints, false);
				stolenPoints = 0;
			}
		}


		AudioController.Play ("Coin_Get");
	}
	
	/// <summary>
	/// Starts a powerup; bonusAdvantage is fixed here and scales several effects.
	/// </summary>
	public void startEffect(string type)
	{
		bonusAdvantage = calculateAdvantage();
		switch (type)
		{
		case "Bleeding":
			myTeam.playerStats.receivedSlow++;
			onBleed();
			bleedingAdvantage = bonusAdvantage;
			break;
		case "Bomb":
			inBomb = true;
			break;
		case "ReverseMagnet":
			inverseMagnet = true;
			someoneHasInverseMagnet = true;
			myTeam.playerStats.receivedBadMagnet++;
			
			GameMaster.caller.Call("magnetCall");
			break;
			
		case "Magnet":
			magnetized = true;
			theOneWithTheMagnet = this;
			GameMaster.caller.Call("magnetCall");
			break;
		case "Thieving":
			beginThieving();
			break;
		case "x2" :
			x2 = true;
			break;
		case "Aura" :
			beginAura();
			break;
		case "SlashDash" :
			slashDashCooldown = 0;
			pup.SetUpdate(updateSlashDashCooldown, "slashDash", 0, true);
			break;
		case "SuperToto":
			if (hasTheGoat) curSize = 1; else curSize = superTotoSize + bonusAdvantage * 0.15f; superToto = true; cSpeed = cSpeed;
			flashWhite();
			break;
		case "Tomb":
			beginDrill();
			isPowerGhost = true;
			if (!hasTheGoat) {
				myDrill.GetComponent<Drill>().activate();
				if (dashing && !dashing2 && !dashingGeyser)
					dashBeginEffectiveGhost();
			}
			else {
				myDrill.GetComponent<Drill>().deactivate();
			}
			break;
		case "Bundle" :
			if (myGoat == null) makeClones();
			isBundled = true;
			break; 
		}
		// The goat moves onto the powerup unless it is a Mask, and curSize is reapplied to refresh
		// offsets.
		if (myPowerup == null) return;
		if (myGoat) {
			if (myPowerup.type != "Mask") {
				myGoat.beginFollow(myPowerup.topOfHead, false);
			}
			myGoat.diff = 0;
			curSize = curSize;
		}
		else
			curSize = curSize;
	}

	/// <summary>
	/// Pushes clones one unit apart per update while closer than 30 (squared distance 900), and
	/// away from the owner the same way.
	/// </summary>
	void disperseTotosAI() {
		int n = myClonesAI.Count;
		while (n-- > 0) {
			Transform myOwn = myClonesAI[n].transform;
			int j = myClonesAI.Count;
			while (j-- > 0) {
				Transform other = myClonesAI[j].transform;
				if (myOwn != other) {
					Vector3 dif = myOwn.position - other.position;
					if (dif.sqrMagnitude < 900) myOwn.position += dif.normalized;
				}
			}
			Vector3 difer = myOwn.position - transform.position;
			if (difer.sqrMagnitude < 900) myOwn.position += difer.normalized;
		}
	}

	void disperseTotos() {
		int n = myClones.Count;
		while (n-- > 0) {
			Transform myOwn = myClones[n].transform;
			int j = myClones.Count;
			while (j-- > 0) {
				Transform other = myClones[j].transform;
				if (myOwn != other) {
					Vector3 dif = myOwn.position - other.position;
					if (dif.sqrMagnitude < 900) myOwn.position += dif.normalized;
				}
			}
			Vector3 difer = myOwn.position - transform.position;
			if (difer.sqrMagnitude < 900) myOwn.position += difer.normalized;
		}
	}

	private void createToto() {
		GameObject totillo = (GameObject) Instantiate(Resources.Load ("MainChars/MainChar"));
		MainChar tot = totillo.GetComponent<MainChar>();
		myClones.Add(tot);
		tot.CloneOf (this);
	}


	private void createTotoAI() {
		GameObject totillo = (GameObject) Instantiate(Resources.Load ("MainChars/AI Char"));
		MainCharAI tot = totillo.GetComponent<MainCharAI>();
		tot.myTeam = myTeam;
		tot.myInfo = myInfo;
		myClonesAI.Add(tot);
		tot.CloneOf (this);
	}

	/// <summary>
	/// Turns a fresh character into a clone of mainChar: same player, team and info, flung
	/// randomly, started 5 steps later and controllable after 6, at 0.75 size.
	/// </summary>
	void CloneOf(MainChar mainChar) {
	    mp.myPlayer = mainChar.mp.myPlayer;

		myTeam = mainChar.myTeam;
		myInfo = mainChar.myInfo;
		isCloneOf = mainChar;
		start ();
		transform.position = mainChar.transform.position;
		expedite(new Vector2(Random.Range(-15, 15), Random.Range(-15, 15)));
		pup.WaitToDo(onGo, 5, null, 0, true);
		curSize = 0.75f;
		origAirFrict = mainChar.origAirFrict;
		pup.WaitToDo (() => {pup.SetUpdate(update, "mainUpdate", 0, true); canControl = physicsAffected = true;}, 6, "startControllingClone", 0, true);
	}

	public void receiveSeeker(Seeker seeker) {
		this.seeker = seeker;
	}

	void flashWhite() {
		spr.color = Color.white;
		pup.Tween (spr, 1, new TweenParms().Prop("color", Color.black), "flashWhite");
	}

	void updateSlashDashCooldown() {
	}



	

	void beginThieving(){
		stolenPoints = 0;

		GameObject aura = Pooled.instantiate("thievingAura");
		
		myAura = aura.transform;
		aura.transform.position = transform.position;
		
		aura.transform.Translate(0,0,1);
		
		aura.GetComponent<ThievingAura>().init2(this);
	}

	/// <summary>
	/// Spawns the aura ring scaling to 1 + 0.1 * advantage; when the goat is carried it shrinks to
	/// 0.5 and starts inactive.
	/// </summary>
	void beginAura() {
		activeAura = true;
		inAura = true;
		GameObject aura = Pooled.instantiate("aura");
		
		myAura = aura.transform;
		auraTeeth = myAura.FindChild("inside");
		rotSpeed = 0;
		aura.transform.position = transform.position;
		
		aura.transform.Translate(0,0,1);
		
		aura.GetComponent<ColliderContainer>().setMediator(this);

		tk2dSprite spr = (tk2dSprite)myAura.GetComponent<tk2dSprite>();
		spr.scale = new Vector3(0.3f, 0.3f, 1);
		spr.color = Color.white;
		float targetScale = 1 + calculateAdvantage() * 0.1f;
		myAura.localScale = new Vector3(targetScale, targetScale, 1);
		
		pup.Tween(spr, 0.13f, new TweenParms().Prop("scale", new Vector3(1f, 1f, 1)).Prop("color", new Color(0, 0, 0, 1)).Ease(EaseType.EaseOutBack), "aura");
		auraWasActive = true;
		auraTeeth.renderer.enabled = true;
		myAura.GetComponent<tk2dSprite> ().SetSprite ("powerAura_Active_Ring");
		if (myGoat != null) {
			pup.Tween(myAura, 0.13f, new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 1)).Ease(EaseType.EaseOutBack), "aura2");
			myAura.collider.enabled = false;
			activeAura = false;
			inAura = false;
			myPowerup.diff = 0;
			myPowerup.beginFollow(topOfHead, false);
		}

	}
	
	protected virtual void beginDrill() {
		GameObject aura = Pooled.instantiate("drill");
		
		myDrill = aura.transform;

		tk2dSprite spr = (tk2dSprite)myDrill.GetComponent<tk2dSprite>();
		spr.color = Color.white;

		
		pup.Tween(spr, 0.13f, new TweenParms().Prop("color", new Color(0, 0, 0, 1)).Ease(EaseType.EaseOutBack), "aura");

	}

	void quitDrillMode() {
	}

	void enterDrillMode() {
	}

	void updateDrillMode() {
		string orb = "particles/drillParticle_0";
		orb += Random.Range(1, 7);
		GameObject drilled = Pooled.instantiate(orb);

		drilled.GetComponent<NormalParticleExplosion>().explode(transform, new Vector3(0, 0, -10));
	}

	/// <summary>
	/// Keeps the drill on the head and, while a solid lies along the depth axis through the
	/// character, emits a random drill particle each frame.
	/// </summary>
	void updateDrill() {
		myDrill.position = topOfHead.position + new Vector3(0, 0, -0.0001f);
		myDrill.rotation = transform.rotation;
		Vector3 pos = ((BoxCollider)collider).bounds.center;
		bool test = Physics.Raycast(new Ray(new Vector3(pos.x, pos.y, -200), new Vector3(0, 0, 1)), 400, 32768);
		if (!wasDrilling && test) {
			enterDrillMode();
			updateDrillMode();
		}
		else if (wasDrilling && !test) {
			quitDrillMode();
		}
		else if (test) {
			updateDrillMode();
		}
		wasDrilling = test;
	}

	/// <summary>
	/// Stops a powerup. An active seeker is exploded instead of the type handling. With a type
	/// given, only a matching powerup stops. Followers then return to the head or bubble and the
	/// powerup is removed.
	/// </summary>
	public void stopEffect(string type2 = "")
	{
		if (seeker)
		{
			seeker.explode();
			seeker = null;
		}
		else
		{
			if (!myPowerup) return;
            if (myPowerup.type != type2 && type2 != string.Empty) return;

			string type = myPowerup.type;
				switch (type)
				{
				case "StealingCross":
					interruptDash();
					break;
				case "Bomb":
					pup.WaitToDo(() => {finishBomb();}, 10, null, 0, true);
					break;
				case "ReverseMagnet":
					inverseMagnet = false;
					int numTotos = PlayerManager.allChars.Length;
					int numToCheck = numTotos;
					while (numTotos-- > 0) {
						if (PlayerManager.allChars[numTotos].inverseMagnet)
						{
							numToCheck--;
						}
					}
					if (numToCheck <= 0) {someoneHasInverseMagnet = false; }
					break;
				case "Magnet":
					magnetized = false;
					theOneWithTheMagnet = null;
					
					break;
				case "Thieving":
					stopAuraThieving();
					break;
				case "x2":
					x2 = false;
					break;
				case "Aura" :
					stopAura();
					break;
				case "Bleeding":
					unBleed();
					break;
				case "SlashDash":
					pup.SetUpdate(null, "slashDash", 0, true);
					break;
				case "Bundle" :
					disappearMyClones();
					isBundled = false;
					break; 
				// Losing the ghost power during a dash turns it into a normal dash; the collider
				// returns once nothing overlaps.
				case "Tomb":
					if (myDrill != null) {
						myDrill.GetComponent<Drill>().getPooled();
						myDrill = null;
						isPowerGhost = false;
						if (dashing && !dashing2) {
							dashingThrough = false;
							dashingThroughFront = true;
						}
						pup.SetUpdate (checkIfInCollision, "checkIfInCollision", 0, true);
					}
					break;
				case "SuperToto":
					superToto = false;
					if (!hasTheGoat) { curSize = 1; cSpeed = normalSpeed; Vector3 bruh = myTrans.position; bruh.z = 136; myTrans.position = bruh; }
					else { 
						curSize = curSize; cSpeed = 0.5f; 
					}

					break;
				}
		}
		if (myGoat) 
		{ 
			if (myBubble) { myGoat.beginFollow(myBubble.transform, true); curSize = curSize; myGoat.diff = diff; }
			else { myGoat.beginFollow(topOfHead, true); myGoat.diff = 0; }
		}
		if (myPowerup != null) {
			myPowerup.getRemoved();
			myPowerup = null;
		}
	}

	void disappearMyClones() {
		if (myClones == null && myClonesAI == null) return;
		if (isAI) {
			int n = myClonesAI.Count;
			while (n-- > 0) {
				myClonesAI[n].disappearPoof();
			}
			myClonesAI = new List<MainCharAI>();
		}
		else {
			int n = myClones.Count;
			while (n-- > 0) {
				myClones[n].disappearPoof();
			}
			myClones = new List<MainChar>();
		}
		pup.SetUpdate(null, "disperseTotos", 0, true);
	}

	/// <summary>
	/// Banks the stolen points before pooling the aura.
	/// </summary>
	void stopAuraThieving() {
		getPoints(stolenPoints, false);
		stolenPoints = 0;

		inAura = false;
		myAura.parent = null;
		myAura.SendMessage("pool");
		myAura = null;
	}
	
	/// <summary>
	/// Adds points to the character, or to its owner for clones, and extends the shared combo timer
	/// by 40. The popup grows 5% per multiplier step above 1 and with the amount: multiplier 5 and
	/// 60 points give 1.2 * 1.15 = 1.38; Collector uses 1 for targeted and 2 otherwise.
	/// </summary>
	public void getPoints(int pts, bool isTarget = false) {
		if (finalDash) return;
		timer += 40;
		if (isCloneOf != null) {
			isCloneOf.points += pts;
		}
		else {
			points += pts;
		}
		GameObject goatPts = Pooled.instantiate("goatPts");
		goatPts.GetComponentInChildren<tk2dTextMesh>().font = myFont;
		goatPts.GetComponent<GamePopup>().show(pts.ToString(), false);
		Vector3 vec = myTrans.position;                         
		vec.z += 170 - pts * 0.01f;
		vec.y -= 20;
		goatPts.transform.position = vec;
		float size = 1 + (multiplier > 1 ? (multiplier - 1) * 0.05f : 0);
		if (FPI.sessionStats.currentMode == "Collector") {
			if (isTarget) {
				size = 1;
			}
			else {
				size = 2;
			}
		}
		else { 
			size *= 0.95f + pts / 300f;
		}
		goatPts.transform.localScale = new Vector3(size, size, 1);
		if (bleeding && !isUI) {
			myTeam.playerStats.slowPoints += pts * 0.5f;
		}
	}

	/// <summary>
	/// pts / 100 is integer division, so the size is 0.5 below 100, 1.5 from 100, and capped at 2
	/// from 200.
	/// </summary>
	void showPointsLost(int pts) {
		GameObject goatPts = Pooled.instantiate("goatPts");
		goatPts.GetComponentInChildren<tk2dTextMesh>().font = whiteFont;
		goatPts.GetComponent<GamePopup>().show("-" + pts.ToString(), false);
		Vector3 vec = myTrans.position;                         
		vec.z += 170;
		vec.y -= 20;
		goatPts.transform.position = vec;
		float size = 0.5f + pts / 100;
		if (size > 2) size = 2;
		goatPts.transform.localScale = new Vector3(size, size, 1);
	}

	/// <summary>
	/// Gains are scaled by 1 - advantage / 25, so at advantage 1 a gain of 50 becomes 48;
	/// calculateAdvantage may rescale skills first.
	/// </summary>
	public void addSkills(float pts) {
		myTeam.playerStats.skills += pts - calculateAdvantage() * (pts / 25f);
	}

	/// <summary>
	/// Ends a bomb: a goat lost to it is picked up again, and catches score n * n / (characters -
	/// 1) + n, so 3 catches with 4 characters add 6.
	/// </summary>
	void finishBomb() {
		inBomb = false;
		if (goatLost) {
			epicenter = new Vector3();
			AcquireGoat (FollowingGoat.instance);
			goatLost = false;
		}
		if (myTeam.playerStats.caughtWithBombThisExpl > 0) {
			myTeam.playerStats.caughtWithBomb += myTeam.playerStats.caughtWithBombThisExpl * myTeam.playerStats.caughtWithBombThisExpl / (PlayerManager.allChars.Length - 1) + myTeam.playerStats.caughtWithBombThisExpl;
		}
		else if (myTeam.playerStats.caughtWithCrossThisExpl > 0) {
			myTeam.playerStats.caughtWithCross += myTeam.playerStats.caughtWithCrossThisExpl * myTeam.playerStats.caughtWithCrossThisExpl / (PlayerManager.allChars.Length - 1) + myTeam.playerStats.caughtWithCrossThisExpl;
		}
		myTeam.playerStats.caughtWithBombThisExpl = 0;
		myTeam.playerStats.caughtWithCrossThisExpl = 0;
	}

	void stopAura() {
		myPowerup.onLand = null;
		if (myAura != null) {
			inAura = false;
			myAura.parent = null;
			myAura.GetComponent<ColliderContainer>().setMediator(null);
			myAura.SendMessage("pool");
			myAura = null;
		}
	}

	/// <summary>
	/// In explosive modes a powerup is carried like the goat.
	/// </summary>
	public void acquireAPowerup(Powerup power) {
		if (FPI.sessionStats.currentMode != "Explosive Goat" && FPI.sessionStats.currentMode != "Team Explosive Goat") {
			myPowerup = power;
		} else {
			AcquireGoat(power);
		}
	}

	public void losePowerup() {
		myPowerup = null;
	}

	/// <summary>
	/// A seeker touching a carrier stuns it and gives the goat to the seeker's master.
	/// </summary>
	internal bool touchSeeker(Seeker seek)
	{
		if (myGoat != null && !isBubbling && !myGoat.team) {
			if (!superToto) {stunFor(100, true);}
			else {stunFor(70, true);}
			seek.returnToMaster();
			seek.myMaster.AcquireGoat (FollowingGoat.instance);
			return true;}
		return false; 
	}

	/*** UI/debrief */
	public void wakeUp() { anim.Play("wakeUp"); }
	public void backToSleep() { anim.Play("backToSleep");}
	/// <summary>
	/// Scripted dashes for menus and the intro; getDashAxis returns dashAxis (or dashDirTo for AI)
	/// in those states instead of reading input.
	/// </summary>
	public virtual void DashUp(float target = -1000) { dashAxis = new Vector2(0, 1); DashFromAxis(target); }
	public void DashDown(float target = -1000) { anim.AnimationCompleted = null; dashDirTo = dashAxis = new Vector2(0, -1); DashFromAxis(target); }
	
	public void resetUI(bool toSleepyState = false)
	{
		if (!toSleepyState) {
			if (dashing) {
				interruptDashOnHit(false, true, false);
			}
			vX = vY = 0;
		}
		spr.color = new Color(0, 0, 0, 1);
	}

	/// <summary>
	/// Jumps toward a target x; if the jump started, jump is repeated for 4 steps to extend it.
	/// </summary>
	public void JumpUI(float target = -1000) {
		if (dashing) return;
		if (target == -1000) target = transform.position.x;
		jumpTarget = target;
		jump ();
		if (vY > 0) {
			pup.SetUpdate (jumpControlUI, "jumpControl", 0, false);
			pup.WaitToDo (unJump, 4);
		}
	}

	/// <summary>
	/// Input toward jumpTarget: 0.013 per unit of distance, zero below 0.2, a slow 0.2 below 0.6,
	/// clamped to ±1. Example: 10 units gives 0, 30 gives 0.2, 100 gives 1.
	/// </summary>
	private float checkTarget() {
		Vector3 pos = transform.position;
		float axis = (jumpTarget - pos.x) * 0.013f;

		if (jumpTarget == -1000) axis = 0;
		float absAxis = Mathf.Abs(axis);

		if (absAxis < 0.2f) {
			axis = 0;
		}
		else if (absAxis < 0.6f) {
			if (axis > 0) axis = 0.2f;
			else axis = -0.2f;
		}

		return Mathf.Clamp(axis, -1, 1);
	}

	void unJump() {
		pup.SetUpdate (null, "jumpControl", 0, true);
	}

	void jumpControlUI() {
		if (!dashing)
			jump ();
	}

	/// <summary>
	/// A target other than -1000 moves the character to that x before dashing.
	/// </summary>
	protected void DashFromAxis(float target = -1000)
	{
		if (target != -1000) {
			Vector3 pos2 = transform.position;
			transform.position = new Vector3(target, pos2.y, pos2.z);
		}

		dashBegin();
	}

	internal void hideDashLine() {
		myDashLine.renderer.enabled = false;
	}

	#region Multipliers

	/// <summary>
	/// A target hit raises the shared multiplier and pays (50 + multiplier) * 3 alone or * 1 with a
	/// teammate, so 153 or 51 on the first hit; the timer refills and the sound pitch rises 0.03
	/// per step up to 30.
	/// </summary>
	internal void receiveTarget(Target target) {
		if (myMultiplierShower == null) {
			beginCombo();
		}

		multiplier ++;
		getPoints((50 + multiplier) * (teammate == null ? 3 : 1), false);
		timer = maxTimer;
		myMultiplierShower.setMult(multiplier);
		myMultiplierShower.setTimer(timer / maxTimer);
		if (teammate != null) { 
			teammate.coordinateTarget();
		}

		AudioObject obj = AudioController.Play ("env_targetimpact_000");
		if (obj != null) {
			int num = Mathf.Min (30, multiplier);
			obj.pitch = 0.75f + num * 0.03f;
		}
	}

	public void coordinateTarget() {
		if (myMultiplierShower == null) {
			beginCombo();
		}
		myMultiplierShower.setMult(multiplier);
		myMultiplierShower.setTimer(timer / maxTimer);
	}

	/// <summary>
	/// The combo display takes the goat slot, so it follows the head or bubble like a goat.
	/// </summary>
	void beginCombo() {
		GameObject makeIt = Pooled.instantiate("MultiplierCombo");
		myGoat = myMultiplierShower = makeIt.GetComponent<MultiplierShower>();

		makeIt.transform.position = topOfHead.position;
		if (myBubble) {
			myGoat.diff = 21;
			myGoat.beginFollow (myBubble.transform, true);
		}
		else {
			myGoat.beginFollow (topOfHead, true);
		}
		pup.SetUpdate (comboUpdate, "comboUpdate", 0, false);
	}

	public int maxTimer = 100;

	/// <summary>
	/// The timer drains 0.72 per update, 0.46 for two-player teams, so a full 100 lasts about 139
	/// or 218 updates; at zero the combo ends and the shared multiplier resets.
	/// </summary>
	void comboUpdate() {
		if (timer > maxTimer) timer = maxTimer;
		if (myMultiplierShower)
			myMultiplierShower.setTimer(timer / maxTimer);
		

		if (myTeam.isTwo) {timer -= 0.46f;}
		else {timer -= 0.72f;}
		if (timer <= 0) {
			endCombo();
		}
	}

	void endCombo() {
		multiplier = 0;
		pup.SetUpdate (null, "comboUpdate", 0, true);
		myGoat.GetComponent<Pooled>().pool();
		myGoat = myMultiplierShower = null;
	}

	/// <summary>
	/// Removes the goat without coin scatter or stun.
	/// </summary>
	internal void loseTheGoat0() {
		hitGoatCollider = false;
		myGoat = null;
		hasTheGoat = false;
		gateCollider.enabled = false;
		ider.interestWithoutGoat = -1;
		ider.interestWithGoat = -300;
		theOneWithTheGoat = null;
		if (pup.GetTween("slowDown") != null) ((Holoville.HOTween.Core.ABSTweenComponent) pup.GetTween("slowDown")).Kill();
		cSpeed = normalSpeed;
		curSize = 1;
		if (myPowerup != null && myPowerup.type == "Aura") {
			myPowerup.onLand = activateAura3;
			myPowerup.diff = -20;
			myPowerup.beginFollow(topOfHead, false);
		}
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			isTheOneKnocking = false;
		}
		if (isBundled) {
			makeClones();
		}
	}

	internal float getDiff() {
		return diff;
	}

	/// <summary>
	/// Start of the cross explosion: this character freezes at z 115 and broadcasts crossExplosion
	/// after 6 steps.
	/// </summary>
	internal void stopAndComeInFront() {
		inBomb = true;
		vX = vY = 0;
		rigidbody.velocity = new Vector3();
		interruptDashOnHit (false, false, false);
		pup.SuspendWaitToDo (null);
		pup.SuspendUpdate (null);
		Vector3 pos = transform.position;
		explodingCross = true;
		pos.z = 115;
		transform.position = pos;
		pup.WaitToDo (() => {
				currentAnim = "fall";
				anim.Play ("fall");
			}, 1);
		forceUnground();
		pup.WaitToDo (() => {
			GameMaster.caller.Call("crossExplosion");
		}, 6 );
	}

	/// <summary>
	/// Index 0 and 1 use the goat slots; further tokens go to myOtherGoats, ticked by LateUpdate
	/// for menu characters.
	/// </summary>
	internal void AddFollow(FollowingToken followingToken, int ind) {
		if (ind == 0)
			myGoat = followingToken;
		else if (ind == 1)
			myGoat2 = followingToken;
		else 
			myOtherGoats.Add((FollowingGoat)followingToken);
	}
	#endregion

	internal void blinkMyClones() {
		if (myClones == null) return;
		int i = myClones.Count;
		while (i-- > 0) {
			myClones[i].blink.Blink(100, 2, 0);
		}
	}

	internal void addEgg() {
		if (FPI.sessionStats.currentMode == "Explosive Goat" || FPI.sessionStats.currentMode == "Team Explosive Goat") {
			numEggs++;
			if (myGoat != null) {
				((Powerup)myGoat).updateArea();
			}
		}
	}

	internal void removeMyBlock() {
		destructibleBlockTarget = null;
	}

	/// <summary>
	/// Parks the character and its followers far away and deactivates it; unTeleport brings the
	/// collider back after 3 steps and control after 10.
	/// </summary>
	internal virtual void getTeleported () {
		canControl = false;
		if (dashing)
			interruptDashOnHit(false, false, false);
		forceUnground();
		ider.disappear ();
		collider.enabled = false;
		gameObject.SetActive (false);
		transform.position = new Vector3 (0, 0, 100000);

		if (myGoat != null) {
			myGoat.transform.position = new Vector3(-10000, -10000);
		}
		if (myPowerup != null && myPowerup.effectStarted) {
			myPowerup.transform.position = new Vector3 (-10000, -10000);
			myPowerup.teleporting = true;
		}

		if (myAura != null) {
			myAura.transform.position = new Vector3 (-10000, -10000);
		}

		if (myDrill != null) {
			myDrill.transform.position = new Vector3 (-10000, -10000);
		}
	}

	internal virtual void unTeleport () {
		gameObject.SetActive (true);
		ider.appear ();
		pup.WaitToDo (() => {collider.enabled = true;}, 3);
		pup.WaitToDo (() => {canControl = true; }, 10);

		if (myPowerup != null) {
			pup.WaitToDo (myPowerup.unteleport, 1);
		}
	}

	public void gotTeleported() {
		spr.color = Color.white;
		pup.Tween (spr, 0.35f, new TweenParms().Prop("color", Color.black).Ease(EaseType.EaseOutQuad), "flashWhite");
	}

	/// <summary>
	/// Flashes white back to opaque black with a burst of rays; unconfirmMe does the same toward
	/// half transparency.
	/// </summary>
	internal void confirmMe() {
		spr.color = new Color(1, 1, 1, 1);
		pup.Tween (spr, 0.07f, new TweenParms().Prop("color", new Color(0, 0, 0, 1)).Ease(EaseType.EaseOutQuart), "totoChangeColor");

		myMiniRays = Pooled.instantiate ("raysMiniChangeColor").GetComponent<FollowingEffect>();
		Vector3 posi = myTrans.position;
		posi.z -= 10;
		posi.y += 5;
		myMiniRays.transform.position = posi;
		myMiniRays.init2 (myTrans, 0);
	}

	internal void unconfirmMe() {
		spr.color = new Color(1, 1, 1, 1);
		pup.Tween (spr, 0.07f, new TweenParms().Prop("color", new Color(0, 0, 0, 0.5f)).Ease(EaseType.EaseOutQuart), "totoChangeColor");
		myMiniRays = Pooled.instantiate ("raysMiniChangeColor").GetComponent<FollowingEffect>();
		Vector3 posi = myTrans.position;
		posi.z -= 10;
		posi.y += 5;
		myMiniRays.transform.position = posi;
		myMiniRays.init2 (myTrans, 0);
	}

	internal void infirmMe() {
	}
}
