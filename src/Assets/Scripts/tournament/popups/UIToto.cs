/*
 * Runs one player's character on the tournament debrief screen, registering it in the static totos
 * slot for its player. show places the character and its score column, realShowForDebrief dashes
 * it in, and each "switchLevel" event starts a random-delay jump sequence. Win adds a token,
 * waits, then sends the star to the column; the column updates when the star arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class UIToto : MonoBehaviour
{
	/// <summary>
	/// Indexed by player number minus one, so players 1 to 4 fill slots 0 to 3.
	/// </summary>
	public static UIToto[] totos = new UIToto[4];
	public static int numPointsToWin = 2;
	
	public int myIndex;
	Puppet pup;
	public Vector3 startPos;
	float dashUpTreshold;
	public MainChar mainChar;
	public DebriefColumn column; 
	bool jumped;
	bool shown;

	void Start()
	{
		startPos = transform.localPosition;
		pup = GetComponent<Puppet>();
		mainChar = GetComponent<MainChar>();
		myIndex = GetComponent<MultiPlayerInterface>().myPlayer - 1;
		totos[myIndex] = this;

		pup.WaitToDo(() => {
			pup.Pool();
		}, 1);
	}

	void jumpOnSwitch()
	{
		jumped = false;
		pup.WaitToDo(jumpOnSwitch2, Random.Range(3, 12), "juju");
	}

	void jumpOnSwitch2()
	{
		if(transform.position.y > -400f)
		{
			if(mainChar.onGround || transform.position.y < -240)
			{
				if(!mainChar.dashing)
					mainChar.JumpUI(startPos.x);
			}

			pup.WaitToDo(jumpOnSwitch3, 1, "juju");
			pup.SetUpdate(checkIfUnderScreen, "underScreen");
            dashUpTreshold = Random.Range(-660, -500);
		}
	}

	void checkIfUnderScreen()
	{
		// Reads as (airborne and above -240) or at/below -500; either case moves z and scale
		// halfway back toward their rest values each update.
		if(mainChar.onGround == false && transform.position.y > -240 || transform.position.y <= -500)
		{
			Vector3 p = transform.localPosition;
			// Example: p.z 10 with startPos.z 0 becomes 5, then 2.5 on the next update.
			p.z = (p.z + startPos.z) * 0.5f;
			transform.localPosition = p;

			transform.localScale = (transform.localScale + Vector3.one) * 0.5f;
		}
		
		if(mainChar.onGround == true)
		{
			if(transform.position.z > -20)
				mainChar.JumpUI(startPos.x);
		}

		// dashUpTreshold is a fresh random value from -660 to -500 per jump, so falling below it
		// forces a dash back up.
		if(transform.position.y < dashUpTreshold)
		{
			if(!mainChar.dashing)
			{
				dashUp();
				jumpOnSwitch3();
			}
		}
		else if(transform.position.y < -240 && !mainChar.onGround && !jumped)
		{
			jumped = true;
			mainChar.JumpUI(startPos.x);
		}
	}

	void jumpOnSwitch3()
	{
		if(mainChar.onGround == false)
		{
			Vector3 p = transform.localPosition;
			// Weighted blend keeping four fifths of the current z: z 10 with startPos.z 0 becomes
			// 8.
			p.z = (p.z * 4 + startPos.z) * 0.2f;
			transform.localPosition = p;

			transform.localScale = Vector3.one;
		}
	}

	public void show(float distribute = 0)
	{
		shown = false;

		transform.localPosition = startPos;

		myInfo = PlayerManager.getPlayerInfoFromPlayer(mainChar.mp.myPlayer);

		if(myInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}

		myTeam = PlayerManager.getTeamFromColor(myInfo.color);

		mainChar.myInfo = myInfo;
		mainChar.myTeam = myTeam;

		mainChar.jumpTarget = startPos.x;

		// This may be this instance itself, since Start registered it; hide clears the slot and
		// listener, and both are restored below when a team exists.
		if(totos[myIndex] != null)
			totos[myIndex].hide();
		
		var px = 0f;

		if(myTeam != null)
		{
			Master.caller.Listen("switchLevel", jumpOnSwitch);
			
			gameObject.SetActive(true);
			
			totos[myIndex] = this;
			
			pup.similiInit();
			pup.SetUpdate(((PlatformingEntity)mainChar).update, "mainUpdate");
			
			mainChar.setSkin(myInfo);
			
			// Teams are spaced d apart and centred on UI.midX: d 200 with 3 teams gives
			// totalLength 600 and subtractMiddle 200, so team 0 sits at midX-200, team 1 at midX,
			// team 2 at midX+200.
			if(distribute > 0f)
			{
				Vector3 p = transform.position;
				float d = distribute;
				float totalLength = d * PlayerManager.teams.Count;
				float subtractMiddle = (totalLength - d) * 0.5f;
				
				float indexMTeam = UI.midX - subtractMiddle + d * PlayerManager.teams.IndexOf(myTeam);
				px = indexMTeam;
				
				if(myTeam.isTwo)
				{
					float distanceBetweenTwoPlayersInDuo = 100;

					float indexMyColor = myTeam.indexOfMyColor(myInfo.color);

					// In a duo, color index 0 shifts 50 left and index 1 shifts 50 right, with a
					// small z offset so they do not overlap.
					indexMTeam += (indexMyColor - 0.5f) * distanceBetweenTwoPlayersInDuo;
					p.z += (indexMyColor - 0.5f) * 0.1f;
				}

				mainChar.jumpTarget = p.x = indexMTeam; 
				
				transform.position = p;
				startPos = transform.localPosition;
			}
			
			mainChar.resetUI(PlayerManager.isHumanPlayer(mainChar.mp.myPlayer));

			if(column)
			{
				Vector3 p = column.transform.position;
				p.x = px;
				p.y = -1021f;
				column.transform.position = p;
				
				column.setNumMatchsWon(myTeam.tokens, false);
			}
		}

		// The object always ends inactive here; realShowForDebrief is what makes it visible.
		gameObject.SetActive(false);
	}

	public void realShowForDebrief()
	{
		// The shown flag, reset by show, stops a second call from repeating the dash and column
		// tween.
		if(shown) return;

		shown = true;

		gameObject.SetActive(true);
		pup.Resume();

		if(column)
		{
			Vector3 p = column.transform.position;
			p.y = -790;

			// Raises the column target by 46 for longer sessions outside Collector mode.
			if(FPI.sessionStats.numMatchesToWin > 3 && FPI.sessionStats.currentMode != "Collector")
				p.y += 46;

			pup.Tween(column.transform, 0.88f, new TweenParms().Prop("position", p).Ease(EaseType.EaseOutCubic), "column");
		}

		mainChar.DashDown(-1000f);
	}

	public void hide()
	{
		mainChar.onGround = false;
		mainChar.hideDashLine();
		
		totos[myIndex] = null;
		pup.Pool();

		Master.caller.CancelListen("switchLevel", jumpOnSwitch);
	}
	
	public bool hasColumn = false;

	public void select(bool instant = false)
	{

	}

	public void unselect(bool instant = false)
	{

	}

	public void dashUp()
	{
		mainChar.DashUp(-1000f);
	}

	public Team myTeam;
	public PlayerInfo myInfo;

	internal void Win()
	{ 
		// Collector mode adds no token, so the column's count and star target stay unchanged.
		if(FPI.sessionStats.currentMode != "Collector")
			myTeam.tokens.Add(FPI.currentInfo.systemName);

		// The listener removes itself on first call, so each Win handles one star arrival.
		Master.caller.Listen("starOnTarget", onTarget);

        pup.WaitToDo(Win2, 90);
	}

	void onTarget()
	{
		Master.caller.CancelListen("starOnTarget", onTarget);

		column.setNumMatchsWon(myTeam.tokens, true);

		if(FPI.last)
			FPI.OnBigWinner(myIndex);
	}

	void Win2()
	{
		// Aims at the column slot for the current token count, which includes the token just added
		// in Win.
		FPI.star.gotoTarget(column.getTarget(myTeam.tokens.Count), mainChar.color);
	}

	static List<int>[] teams;
	static float[] teamPos;
}
