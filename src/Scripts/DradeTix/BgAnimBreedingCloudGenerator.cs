/*
 * Spawns background clouds that drift across the screen, keeping consecutive clouds apart. Each
 * createCloud takes a pooled cloud and gives it a travel duration, a sprite and a lane. It then
 * schedules the next regular cloud 720–1020 Puppet units later. An extra cloud may also be queued;
 * its call schedules no regular follow-up, so only one main cycle runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgAnimBreedingCloudGenerator : MonoBehaviour {

	private Puppet pup;
	private int spanY;
	private int lastCouloirChosen;
	private int lastCloudChosen;
	private int lastSpdChosen;
	private List<int> couloirList;
	private List<int> cloudsList;
	private Vector3 genPos;
	private int wontHappenAgain;
	private float extraCloudChance;
	int minCloudSpawnPos;
	int maxCloudSpawnPos;
	bool needToGenerate;
	bool firstCloud;
	bool firstSprChange;

	private void Awake()
	{
		pup = GetComponent<Puppet>();
		// Lanes: 1 is upper, 2 middle, 3 lower.
		couloirList = new List<int>(new int[] {1, 2, 3});
		cloudsList = new List<int>(new int[] {0, 1, 2, 3, 4, 5});
		firstCloud = firstSprChange = true;
		wontHappenAgain = 0;
		lastCouloirChosen = lastCloudChosen = lastSpdChosen = -1;
		extraCloudChance = 0.33f;
		genPos = transform.localPosition;
		minCloudSpawnPos = -130;
		maxCloudSpawnPos = 130;
	}
	
	private void Start ()
	{
		createCloud();
	}

	private void createCloud(bool extraCloud = false) {
		GameObject oneCloud = Pooled.instantiate("BgAnimations/BreedingCloud");
		int rand = Random.Range(100, 200);
		
		// A duration within 25 of the last one is pushed 25 further away. For example, with a last
		// value of 150, a roll of 140 becomes 115 and a roll of 160 becomes 185.
		if(lastSpdChosen != -1 && rand > lastSpdChosen - 25 && rand < lastSpdChosen + 25) {
			int shifting = 25;
			if(rand < lastSpdChosen) {
				shifting *= -1;
			}
			rand += shifting;
		}

		oneCloud.GetComponent<BgAnimBreedingCloudSelfHandler>().spd = rand;
		lastSpdChosen = rand;
		oneCloud.GetComponent<tk2dSprite>().SetSprite(setCloudSpr());
		oneCloud.transform.parent = transform;
		oneCloud.transform.position = spawnLocation();

		// After a successful extra roll, the cooldown of 3 blocks rolling for the next three
		// calls. Each failed roll raises the chance by 0.15 from 0.33.
		if((wontHappenAgain-=1) < 0) {
			if(Random.value < extraCloudChance) {
				pup.WaitToDo(delegate () {createCloud(true);}, Random.Range(90, 180));
				extraCloudChance = 0.33f;
				wontHappenAgain = 3;
			}
			else {
				extraCloudChance += 0.15f;
			}
		}
		if(! extraCloud) {
			pup.WaitToDo(delegate () {createCloud();}, Random.Range(720, 1020));
		}
	}

	private string setCloudSpr() {
		// The last chosen sprite is out of the list, so two clouds in a row never share one. It
		// returns to the list when the next pick replaces it.
		int intChosen = (int)cloudsList[Random.Range(0, cloudsList.Count)];

		cloudsList.Remove(intChosen);
		if(lastCloudChosen != -1) {
			cloudsList.Add(lastCloudChosen);
		}
		lastCloudChosen = intChosen;
		return "level_back_breeding_clouds_00" + intChosen;
	}

	private Vector3 spawnLocation() {
		int intChosen = (int)couloirList[Random.Range(0, couloirList.Count)];
		couloirList.Remove(intChosen);
		if(lastCouloirChosen != -1) {
			couloirList.Add(lastCouloirChosen);
		}
		lastCouloirChosen = intChosen;
		Vector3 newPos = genPos;

		switch(intChosen) {
			case 1:
				newPos.y += Random.Range(maxCloudSpawnPos * 0.25f, maxCloudSpawnPos);
				break;
			case 2:
				newPos.y += Random.Range(minCloudSpawnPos * 0.50f, maxCloudSpawnPos * 0.50f);
				break;
			case 3:
				newPos.y += Random.Range(minCloudSpawnPos * 0.25f, minCloudSpawnPos);
				break;
		}
		// z follows y, so higher clouds sit at a larger z.
		newPos.z += newPos.y * 0.01f;
		return newPos;
	}
}
