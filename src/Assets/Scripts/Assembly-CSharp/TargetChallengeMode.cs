using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Runs the target challenge. It keeps free spawn positions and spawns a target per touch; near the
/// end it switches to a timed burst before finishing.
/// </summary>
public class TargetChallengeMode : MonoBehaviour
{
	// Token: 0x040002CE RID: 718
	public static TargetChallengeMode instance;

	// Token: 0x040002CF RID: 719
	private Vector3[] rankPts;

	// Token: 0x040002D0 RID: 720
	public List<Transform> targetSpawnPoints0;

	// Token: 0x040002D1 RID: 721
	private Queue<Transform> lastPoints;

	// Token: 0x040002D2 RID: 722
	private tk2dClippedSprite timeline;

	// Token: 0x040002D3 RID: 723
	private Flasher timelineFlasher;

	// Token: 0x040002D4 RID: 724
	private Transform edge;

	// Token: 0x040002D5 RID: 725
	private tk2dTextMesh time;

	// Token: 0x040002D6 RID: 726
	private Puppet pup;

	// Token: 0x040002D7 RID: 727
	private tk2dTextMesh pts;

	// Token: 0x040002D8 RID: 728
	private int maxTime;

	// Token: 0x040002D9 RID: 729
	private int currentTime;

	// Token: 0x040002DA RID: 730
	public int bestScore;

	// Token: 0x040002DB RID: 731
	private int burst = 4;

	// Token: 0x040002DC RID: 732
	private bool nearDeath;

	// Token: 0x040002DD RID: 733
	private int tim1;

	// Token: 0x040002DE RID: 734
	private int tim2;

	// Token: 0x040002DF RID: 735
	private bool gameFinished;

	// Token: 0x040002E0 RID: 736
	private int currentTimeBetweenTarget;

	// Token: 0x040002E1 RID: 737
	private Team team;

	// Token: 0x040002E2 RID: 738
	private int timeTillNearDeath;

	// Token: 0x060001C9 RID: 457 RVA: 0x0001FB83 File Offset: 0x0001DF83
	private void Awake()
	{
		TargetChallengeMode.instance = this;
		// Holds the last five used positions, which new spawns avoid.
		this.lastPoints = new Queue<Transform>(5);
		this.targetSpawnPoints0 = new List<Transform>();
		this.pup = base.GetComponent<Puppet>();
		this.timeline = base.transform.FindChild("leader/timeline2").GetComponent<tk2dClippedSprite>();
		this.pts = base.transform.FindChild("leader/points").GetComponent<tk2dTextMesh>();
		this.timelineFlasher = this.timeline.GetComponent<Flasher>();
		this.edge = base.transform.FindChild("leader/edge");
	}

	// Token: 0x060001CA RID: 458 RVA: 0x0001FBC1 File Offset: 0x0001DFC1
	public void reset()
	{
		this.lastPoints = new Queue<Transform>(5);
		this.targetSpawnPoints0 = new List<Transform>();
		this.nearDeath = (this.gameFinished = false);
		// Clearing the update stops the timer until start runs again.
		this.pup.SetUpdate(null, "targetChallengeUpdate", 0, true);
	}

	// Token: 0x060001CB RID: 459 RVA: 0x0001FBF8 File Offset: 0x0001DFF8
	internal void start()
	{
		this.team = PlayerManager.teams[0];
		GameRanker.begun = false;
		this.currentTime = 0;
		this.maxTime = 3600;
		if (this.team.isTwo)
		{
			// nearDeath begins 60 * timeTillNearDeath ticks before the end: tick 2940 of 3600 for
			// a team of two, 2700 for one player.
			this.timeTillNearDeath = 11;
			this.burst = 12;
		}
		else
		{
			this.timeTillNearDeath = 15;
			this.burst = 8;
		}
		// The instant pass draws the UI without advancing time.
		this.update(true);
		this.pup.SetUpdate(new System.Action(this.update), "targetChallengeUpdate", 0, true);
		this.spawnNewTargetSingle(null);
		this.spawnNewTargetSingle(null);
		// Three opening targets. Each call returns without spawning if no positions are registered
		// yet.
		this.spawnNewTargetSingle(null);
	}

	// Token: 0x060001CC RID: 460 RVA: 0x0001FC93 File Offset: 0x0001E093
	private int compareChars(MainChar firstChar, MainChar nextChar)
	{
		// Higher points first; ties are ordered by player index.
		int num = nextChar.points - firstChar.points;
		if (num == 0)
		{
			num = firstChar.mp.myPlayer - nextChar.mp.myPlayer;
		}
		return num;
	}

	// Token: 0x060001CD RID: 461 RVA: 0x0001FCBA File Offset: 0x0001E0BA
	private void update()
	{
		this.update(false);
	}

	// Token: 0x060001CE RID: 462 RVA: 0x0001FCC4 File Offset: 0x0001E0C4
	private void update(bool instant)
	{
		if (!instant && GameRanker.begun)
		{
			this.currentTime++;
		}
		if (this.nearDeath)
		{
			// Post-decrement: a counter at 0 fires this tick and is left at -1.
			if (this.currentTimeBetweenTarget-- <= 0)
			{
				this.burst--;
				// Burst drops by one per spawn, and at 1 the wait is pushed out of reach. Burst 8
				// gives 7 timed spawns plus the one when nearDeath starts.
				if (this.burst <= 1)
				{
					this.currentTimeBetweenTarget = 9999999;
				}
				else
				{
					// Integer range, so the wait is 2 to 5 ticks.
					this.currentTimeBetweenTarget = Random.Range(2, 6);
				}
				this.spawnNewTargetSingle(null);
			}
		}
		this.bestScore = this.team.ingamePoints;
		this.pts.text = UI.spacify(this.bestScore);
		if (this.currentTime == 0)
		{
			this.edge.renderer.enabled = false;
		}
		else if (!this.edge.renderer.enabled)
		{
			this.edge.renderer.enabled = true;
		}
		// gameFinished makes finishGame fire once while time stays at max.
		if (this.currentTime >= this.maxTime && !this.gameFinished)
		{
			this.gameFinished = true;
			GameMaster.helper.finishGame(false);
		}
		else if (this.currentTime >= this.maxTime - 60 * this.timeTillNearDeath && !this.nearDeath)
		{
			// Runs once, when nearDeath flips: one extra target, then the timed burst.
			this.spawnNewTargetSingle(null);
			this.nearDeath = true;
			this.currentTimeBetweenTarget = 5;
			// Music position is kept as a fraction of clip length, so the fast track resumes at
			// the same relative point.
			float curTime = AudioController.GetCurrentMusic().audio.time / AudioController.GetCurrentMusic().audio.clip.length;
			AudioController.StopMusic();
			PuppetMaster.WaitToDo(delegate
			{
				AudioController.Play("ending_chime");
			}, 1, ActiveState.Generic, 0, true);
			PuppetMaster.WaitToDo(delegate
			{
				AudioController.PlayMusic("gameplay FAST").audio.time = curTime * AudioController.GetCurrentMusic().audio.clip.length;
			}, 110, ActiveState.Generic, 0, true);
			this.tim2 = (this.tim1 = 0);
			this.timelineFlasher.defaultColor = this.timeline.color;
			this.pup.SetUpdate(new System.Action(this.flashForaWhile), "flashForaWhile", 0, true);
		}
		// The clip shrinks from full to empty as time runs; Min holds it at empty past maxTime.
		this.timeline.clipTopRight = new Vector2(1f - (float)Mathf.Min(this.currentTime, this.maxTime) / (float)this.maxTime, 1f);
		Vector3 position = this.edge.position;
		// The edge tracks the bar's clipped right bound, 1.5 units inside.
		position.x = this.timeline.renderer.bounds.max.x - 1.5f;
		this.edge.position = position;
	}

	// Token: 0x060001CF RID: 463 RVA: 0x0001FF43 File Offset: 0x0001E343
	internal void targetTouched(Target target)
	{
		if (!this.nearDeath)
		{
			// During the burst, touches spawn nothing; only the timer does.
			this.spawnNewTargetSingle(target);
		}
	}

	// Token: 0x060001D0 RID: 464 RVA: 0x0001FF6C File Offset: 0x0001E36C
	private void flashForaWhile()
	{
		// Flashes every 5 ticks while tim1 counts 4 down to 0. It stops after the 22nd flash, when
		// tim2 passes 20.
		int num = this.tim1--;
		if (num <= 0)
		{
			this.tim1 = 4;
			this.timelineFlasher.flash(Color.white, 0.04f);
			int num2 = this.tim2;
			this.tim2 = num2 + 1;
			if (num2 > 20)
			{
				this.pup.SetUpdate(null, "flashForaWhile", 0, true);
			}
		}
	}

	// Token: 0x060001D1 RID: 465 RVA: 0x0001FFD0 File Offset: 0x0001E3D0
	private void spawnNewTargetSingle(Target target = null)
	{
		// Filters a copy, so the free list changes only by the final pick.
		List<Transform> list = new List<Transform>(this.targetSpawnPoints0.ToArray());
		if (list.Count < 1)
		{
			return;
		}
		using (Queue<Transform>.Enumerator enumerator = this.lastPoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Transform transform = enumerator.Current;
				list.Remove(transform);
			}
		}
		// After a touch, the next target lands within a random distance band from the touched one,
		// if any point fits.
		if (target != null)
		{
			list = this.getAllowedTargets(list, target.transform.position, false);
		}
		if (list.Count < 1)
		{
			return;
		}
		int index = (int)(Random.value * (float)list.Count);
		Transform transform2 = list[index];
		// The position is taken until Target.disappear adds it back.
		this.targetSpawnPoints0.Remove(transform2);
		this.lastPoints.Enqueue(transform2);
		// Capped at five; the oldest recent point becomes eligible again.
		if (this.lastPoints.Count > 5)
		{
			this.lastPoints.Dequeue();
		}
		this.spawnTargetWithCoords(transform2);
	}

	// Token: 0x060001D2 RID: 466 RVA: 0x000200B4 File Offset: 0x0001E4B4
	private void spawnTargetWithCoords(Transform pos)
	{
		GameObject gameObject = Pooled.instantiate("Target");
		gameObject.transform.parent = pos.parent;
		gameObject.transform.localPosition = pos.localPosition;
		gameObject.GetComponent<Target>().init2(pos);
	}

	// Token: 0x060001D3 RID: 467 RVA: 0x000200F8 File Offset: 0x0001E4F8
	private List<Transform> getAllowedTargets(List<Transform> allowed, Vector3 pos, bool multi = false)
	{
		// Integer ranges: minimum 200–399, maximum 600–1199, or 10000 for multi.
		float num = (float)Random.Range(200, 400);
		float num2;
		if (multi)
		{
			num2 = 10000f;
		}
		else
		{
			num2 = (float)Random.Range(600, 1200);
		}
		List<Transform> list = new List<Transform>();
		foreach (Transform transform in allowed)
		{
			Vector3 position = transform.position;
			float magnitude = (pos - position).magnitude;
			if (magnitude >= num && magnitude <= num2)
			{
				list.Add(transform);
			}
		}
		if (list.Count < 1)
		{
			// With no point in the band, the input list comes back unfiltered.
			return allowed;
		}
		return list;
	}

	// Token: 0x060001D4 RID: 468 RVA: 0x000201AC File Offset: 0x0001E5AC
	public void addPosition(Transform pos)
	{
		this.targetSpawnPoints0.Add(pos);
	}

	// Token: 0x060001D5 RID: 469 RVA: 0x000201BA File Offset: 0x0001E5BA
	internal void clearTargets()
	{
		this.targetSpawnPoints0.Clear();
	}
}
