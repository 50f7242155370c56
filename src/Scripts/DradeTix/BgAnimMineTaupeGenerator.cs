/*
 * Spawns mole animations at spawn points listed in the inspector: the first after 60–90 Puppet
 * units, then every 240–390, with occasional extra moles 10–30 units after a regular one. Each
 * point offsets the mole randomly within its own X and Y spans and passes on its rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgAnimMineTaupeGenerator : MonoBehaviour {
	private Puppet pup;
	[SerializeField] public List<GameObject> taupesSpawnsPoints;
	private GameObject lastSpawnPtsChosen;
	private int wontHappenAgain;
	private float extraTaupeChance;

	private void Awake() {
		pup = GetComponent<Puppet>();
		lastSpawnPtsChosen = null;
		wontHappenAgain = 0;
		extraTaupeChance = 0.33f;
	}

	private void Start() {
		pup.WaitToDo(delegate () {timeForATaupeToSpawn();}, Random.Range(60, 90));
	}
	private void timeForATaupeToSpawn(bool extraTaupe = false) {

		// After a successful roll, the next three calls skip rolling; failed rolls raise the
		// chance by 0.15 from 0.33. Extra calls count toward both.
		if((wontHappenAgain-=1) < 0) {
			if(Random.value < extraTaupeChance) {
				pup.WaitToDo(delegate () {timeForATaupeToSpawn(true);}, Random.Range(10, 30));
				extraTaupeChance = 0.33f;
				wontHappenAgain = 3;
			}
			else {
				extraTaupeChance += 0.15f;
			}
		}

		GameObject oneTaupe = Pooled.instantiate("BgAnimations/MineTaupe");

		// The int upper bound Count-1 is excluded, so the spot at the end of the list, used two
		// picks ago, is not chosen. The current spot stays out of the list until the next pick. At
		// least two points are needed, since a single point leaves the list empty.
		GameObject oneSpot = taupesSpawnsPoints[Random.Range(0, taupesSpawnsPoints.Count-1)];
		taupesSpawnsPoints.Remove(oneSpot);
		if(lastSpawnPtsChosen != null) {
			taupesSpawnsPoints.Add(lastSpawnPtsChosen);
		}
		lastSpawnPtsChosen = oneSpot;
		
		Vector3 positionGen = oneSpot.transform.position;
		int spawningRangeOnX = oneSpot.GetComponent<BgAnimMineTaupeSpawnPoint>().spanXSpawning;
		int spawningRangeOnY = oneSpot.GetComponent<BgAnimMineTaupeSpawnPoint>().spanYSpawning;
		// The int upper bound is excluded, so offsets run from -span to span-1.
		positionGen.x += Random.Range(-spawningRangeOnX, spawningRangeOnX);
		positionGen.y += Random.Range(-spawningRangeOnY, spawningRangeOnY);
		
		oneTaupe.transform.position = positionGen;
		oneTaupe.transform.rotation = oneSpot.transform.rotation;

		if(! extraTaupe ) {
			pup.WaitToDo(delegate () {timeForATaupeToSpawn();}, Random.Range(240, 390));
		}
	}
}
