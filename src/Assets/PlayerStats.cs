// What a team did during the session's games; the debrief medals are computed from it.
public class PlayerStats {
	/// <summary>
	/// These three are static, so they belong to the class and not to a team: every PlayerStats
	/// instance reads and writes the same totalTime, numGames and maxGoatTime, and creating a new
	/// instance leaves them unchanged.
	/// </summary>
	public static int totalTime;
	public static int numGames;
	public static int maxGoatTime;

	/// <summary>
	/// The class declares no constructor or initializers, so each new instance starts with this
	/// flag false and every counter below at zero.
	/// </summary>
	public bool hasWon;

	/// <summary>
	/// The per-team counters are all floats, so they can hold fractional amounts.
	/// </summary>
	public float skills;
	public float luck;
	public float comeback;
	public float comebackFinal;
	public float pointsTotal;
	public float timeBeignFirst;

	public float hyperactive;
	public float hyperactiveCountDown;
	public float timeOnGround;
	public float dashingTime;
	public float hitOnWall;
	public float hitOnWallCountdown;

	public float firstGoatGet;
	public float goatGet;
	public float goatTime;
	public float goatTimeOneTime;

	public float shieldAttempt;
	public float effectiveRepel;
	public float repelledOnGoat;
	public float repelledNotOnGoat;
	public float touchedSomeoneWithShield;
	public float gotTouchedBySomeoneWithShield;
	public float expeditionForce;
	public float bullyStats;

	public float coinGet;
	public float coinGotYoung;
	public float coinStolenFromMagnet;
	public float badMagnetCoins;
	public float receivedBadMagnet;
	public float receivedSlow;
	public float slowPoints;
	public float powerupsTaken;
	public float SeekerRepelled;

	public float bombs;
	public float crosses;
	public float explosives;
	public float caughtByBomb;
	public float caughtByCross;
	public float caughtByExplosive;
	public float caughtWithBomb;
	public float caughtWithCross;
	public float caughtWithExplosive;
	public float caughtWithBombThisExpl;
	public float caughtWithCrossThisExpl;
}
