/*
 * Shows one row of the bomb-mode debrief: a band slides up while being unclipped, and star slots
 * light up as they rise past the row's origin. Only the last n of the ten slots count, where n is
 * the number of matches needed to win (head-hunt or normal). myScore is cleared on "reset" and
 * counts the medals added by addMedal.
 */
using Holoville.HOTween;
using UnityEngine;

public class BombDebriefLine : MonoBehaviour
{
	private tk2dClippedSprite band;

	private GameObject[] myMedals = new GameObject[10];

	public int myScore;

	/// <summary>
	/// Target band y for each required match count: index n-1 is used for n matches.
	/// </summary>
	private float[] heights = new float[]
	{
		-39.5f,
		-20f,
		-1f,
		18f,
		37.5f,
		56f,
		75f,
		94.5f,
		114f,
		133f
	};

	private void Awake()
	{
		band = base.transform.FindChild("band").GetComponent<tk2dClippedSprite>();
		// Fills myMedals[9] down to myMedals[0] from children "star10" down to "star1".
		for (int num = 10; num-- > 0;)
		{
			myMedals[num] = band.transform.FindChild("star" + (num + 1)).gameObject;
		}
		Master.caller.Listen("reset", reset);
	}

	public void reset()
	{
		myScore = 0;
	}

	internal void hideAll()
	{
		base.transform.FindChild("dead").renderer.enabled = false;
		base.transform.FindChild("dead1").renderer.enabled = false;
		base.transform.FindChild("dead2").renderer.enabled = false;
		base.transform.FindChild("player").renderer.enabled = false;
		base.transform.FindChild("player1").renderer.enabled = false;
		base.transform.FindChild("player2").renderer.enabled = false;
		renderer.enabled = false;
		band.renderer.enabled = false;
		int num = 10;
		while (num-- > 0)
		{
			myMedals[num].renderer.enabled = false;
		}
	}

	public void unroll()
	{
		base.gameObject.SetActive(value: true);
		Vector3 localPosition = band.transform.localPosition;
		Vector3 endValue = localPosition;
		float num;
		if (FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat")
		{
			num = heights[FPI.sessionStats.numMatchesToWinBombHeadHunt - 1] - 1f;
		}
		else
		{
			num = heights[FPI.sessionStats.numMatchesToWinBomb - 1] - 1f;
		}
		endValue.y = num;
		// Fraction of the 206-unit band that is revealed. For n=3, num=-1-1=-2, so (−2+73)/206 ≈
		// 0.345, and the clip tweens from 1 to about 0.655.
		float num2 = (num + 73f) / 206f;
		// The band starts at -73 fully clipped. Its position and clip are then tweened together
		// over 0.25, and checkMedals runs on each update.
		localPosition.y = -73f;
		band.transform.localPosition = localPosition;
		band.clipBottomLeft = new Vector2(0f, 1f);
		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(band.transform, 0.25f, new TweenParms().Prop("localPosition", endValue).Ease(EaseType.EaseOutQuad).OnUpdate(checkMedals), "unroll1" + base.name);
		PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(band, 0.25f, new TweenParms().Prop("clipBottomLeft", new Vector2(0f, 1f - num2)).Ease(EaseType.EaseOutQuad), "unroll2" + base.name);
		renderer.enabled = true;
		band.renderer.enabled = true;
	}

	private void checkMedals()
	{
		int num = myScore;
		if (FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat")
		{
			num += 10 - FPI.sessionStats.numMatchesToWinBombHeadHunt;
		}
		else
		{
			num += 10 - FPI.sessionStats.numMatchesToWinBomb;
		}
		// Checks slots myScore+10-n-1 down to 0 and shows each one once it is above local y 0.
		while (num-- > 0)
		{
			GameObject gameObject = myMedals[num];
			if (!gameObject.renderer.enabled && base.transform.InverseTransformPoint(gameObject.transform.position).y > 0f)
			{
				gameObject.renderer.enabled = true;
			}
		}
	}

	public void addMedal(string level)
	{
		int num = myScore;
		if (FPI.sessionStats.headHunter && FPI.sessionStats.currentMode != "Team Explosive Goat")
		{
			num += 10 - FPI.sessionStats.numMatchesToWinBombHeadHunt;
		}
		else
		{
			num += 10 - FPI.sessionStats.numMatchesToWinBomb;
		}
		// The next slot is myScore+10-n. For n=3 with no score yet, that is myMedals[7].
		GameObject gameObject = myMedals[num];
		myScore++;
		gameObject.GetComponent<tk2dSprite>().SetSprite("tokenFol_" + level);
		gameObject.renderer.enabled = true;
		Pooled.instantiate("particles/fireworkExpl2").GetComponent<FireworkExplosion>().explode(gameObject.transform.position + new Vector3(0f, 0f, -20f));
		Pooled.instantiate("ticercle", gameObject.transform.position + new Vector3(0f, 0f, 0.0001f));
	}
}
