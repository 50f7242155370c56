using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	// Token: 0x04000224 RID: 548
	public static SpawnPoint[] spawnPoints = new SpawnPoint[0];

	// Token: 0x04000225 RID: 549
	private static int[] spawnChances = new int[0];

	// Token: 0x04000226 RID: 550
	private static List<SpawnPoint> pointsForStart = new List<SpawnPoint>();

	// Token: 0x04000227 RID: 551
	private bool busy;

	// Token: 0x06000099 RID: 153 RVA: 0x00011EE0 File Offset: 0x000102E0
	private void Awake()
	{
		SpawnPoint.pointsForStart.Add(this);
	}

	// Token: 0x0600009A RID: 154 RVA: 0x00011EF0 File Offset: 0x000102F0
	public static SpawnPoint spawnPointStart()
	{
		// Removes the chosen point, so two calls never return the same one. An empty list throws.
		int index = (int)(Random.value * (float)SpawnPoint.pointsForStart.Count);
		SpawnPoint result = SpawnPoint.pointsForStart[index];
		SpawnPoint.pointsForStart.RemoveAt(index);
		return result;
	}

	// Token: 0x0600009B RID: 155 RVA: 0x00011F24 File Offset: 0x00010324
	public static SpawnPoint getSpawnPoint()
	{
		// Weighted pick over free points. Weights are summed before every chance grows by 1, and
		// the chosen one is halved, so long-unused points grow likelier. Weights 2 and 6 give a
		// total of 8.
		int num = 0;
		int num2 = SpawnPoint.spawnChances.Length;
		while (num2-- > 0)
		{
			if (!SpawnPoint.spawnPoints[num2].busy)
			{
				num += SpawnPoint.spawnChances[num2];
			}
			int[] array = SpawnPoint.spawnChances;
			int num3 = num2;
			array[num3]++;
		}
		int num4 = (int)(Random.value * (float)num);
		num2 = SpawnPoint.spawnPoints.Length;
		int num5 = 0;
		num = 0;
		while (num2-- > 0)
		{
			if (!SpawnPoint.spawnPoints[num2].busy)
			{
				num += SpawnPoint.spawnChances[num2];
				if (num >= num4)
				{
					num5 = num2;
					SpawnPoint.spawnChances[num2] /= 2;
					break;
				}
			}
		}
		// Falls back to index 0 when nothing matched, for example when every point is busy.
		return SpawnPoint.spawnPoints[num5];
	}

	// Token: 0x0600009C RID: 156 RVA: 0x00011FFF File Offset: 0x000103FF
	public void spawn(MainChar charToSpawn)
	{
		charToSpawn.transform.position = base.transform.position;
		this.busy = true;
		// The point is skipped by getSpawnPoint until the 60-count wait ends.
		PuppetMaster.WaitToDo(new System.Action(this.unbusy), 60, ActiveState.Play, 0, true);
	}

	// Token: 0x0600009D RID: 157 RVA: 0x00012036 File Offset: 0x00010436
	private void unbusy()
	{
		this.busy = false;
	}

	// Token: 0x0600009E RID: 158 RVA: 0x0001203F File Offset: 0x0001043F
	private void OnDestroy()
	{
		// The lists are static, so destroying any one point clears them for all.
		SpawnPoint.spawnPoints = new SpawnPoint[0];
		SpawnPoint.spawnChances = new int[0];
		SpawnPoint.pointsForStart = new List<SpawnPoint>();
	}

	// Token: 0x0600009F RID: 159 RVA: 0x0001205F File Offset: 0x0001045F
	public void spawnForStart(MainChar charToSpawn)
	{
		charToSpawn.transform.position = base.transform.position;
		charToSpawn.transform.Translate(new Vector3(0f, 1000f, 0f));
	}
}
