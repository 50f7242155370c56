/*
 * Spawns ceiling dust along its width when the camera shakes. Small and big shake events each pass
 * a random chance and a per-burst cap, then schedule a dustCreation that emits one to three puff
 * particles at a random x. The static counter and timer are shared by all generators, so that
 * generators answering the same shake stagger their dust and stop after a handful of puffs. On the
 * volcano level outside Collector mode, dust stays off until "explodeLevel".
 */
using UnityEngine;
using Holoville.HOTween;

public class SmokeFromCeilingGenerator : MonoBehaviour {
	Puppet pup;
	int spanX;
	Vector3 makeDustAroundThisPos;
	bool canMakeDust;
	bool passedVolcanoStartingCut;
	
	public static int globalGeneratorTimer = 0;
	public static int globalMaxPoofPerBang = 0;


	void Awake() {
		pup = GetComponent<Puppet>();
		globalGeneratorTimer = 0;
		
		// The object's x scale sets how wide the dust can spawn; the renderer is hidden so only
		// the dust shows.
		spanX = (int) transform.localScale.x;

		canMakeDust = true;
		renderer.enabled = false;

		passedVolcanoStartingCut = true;

		GameMaster.caller.Listen("SmallCamShake", makeDustFromCeiling);
		GameMaster.caller.Listen("BigCamShake", makeMoreDustFromCeiling);
		if (FPI.currentInfo.systemName == "level_06_volcano" && FPI.sessionStats.currentMode != "Collector")
		{
			GameMaster.caller.Listen("explodeLevel", switchDustSpawners);
			passedVolcanoStartingCut = false;
		}
	}

	void switchDustSpawners() {
		passedVolcanoStartingCut = true;
		
		makeMoreDustFromCeiling();
	}
	
  	void makeDustFromCeiling() {
		
		// Returns when this generator is still cooling down, when more than 6 puffs have already
		// been queued for this burst, or before the volcano cut. After that, 60% of calls are
		// skipped at random.
		if (!canMakeDust || globalMaxPoofPerBang > 6 || !passedVolcanoStartingCut)
			return;
		if (UnityEngine.Random.value < 0.6f)
			return;
      
		
		// Delaying by the shared timer puts each generator's puff 4 to 6 later than the previous
		// one in the same burst.
		pup.WaitToDo(() => {dustCreation(1, 3.33f);},globalGeneratorTimer);
		
		manageSpawnerAndMore();
	
	}

	void makeMoreDustFromCeiling() {
		if (!canMakeDust || globalMaxPoofPerBang > 15 || !passedVolcanoStartingCut)
			return;
		if (UnityEngine.Random.value < 0.4f)
			return;
			
		pup.WaitToDo(() => {dustCreation(2f, 4.66f);},globalGeneratorTimer);
		
	
		
		manageSpawnerAndMore();

	}

	void manageSpawnerAndMore() {
		globalMaxPoofPerBang++;
		globalGeneratorTimer += UnityEngine.Random.Range(4, 7);
		
		// The cooldown is set in dustCreation but cleared 120 after scheduling, so one generator
		// answers at most one shake in that window.
		pup.WaitToDo(() => { canMakeDust = true;},120);//one listeners every 2seconds
		// Tagged so the shared counter and timer go back to zero shortly after the burst ends.
		pup.WaitToDo(() => { globalGeneratorTimer = 0; globalMaxPoofPerBang = 0;},2,"resetGeneratorMagifier");
	}

	void dustCreation(float minNbSmokePart, float maxNbSmokePart) {
		canMakeDust = false;
		setPosToGenerate();
		// The truncated range gives 1, 2 or 3 particles for a small shake and 2 to 4 for a big
		// one. The first comes 0 to 4 later, the rest 2 to 7 later.
		int nbSmokeParticle = (int)UnityEngine.Random.Range(minNbSmokePart, maxNbSmokePart);
		pup.WaitToDo(generateAParticle, UnityEngine.Random.Range(0, 5));

		nbSmokeParticle--;
		while (nbSmokeParticle-- > 0) {
			pup.WaitToDo(generateAParticle, UnityEngine.Random.Range(2, 8));
		}
	}

	void setPosToGenerate(){
		makeDustAroundThisPos = transform.position;
		makeDustAroundThisPos.x +=UnityEngine.Random.Range(-spanX*0.5f,spanX*0.5f);
	}

	void generateAParticle() {
		GameObject go = Pooled.instantiate("particles/dustFromCeiling/dustCeilingParticle");
		Vector3 posC = makeDustAroundThisPos;
		// Each particle lands within 20 units either side of the x chosen for this burst.
		posC.x += UnityEngine.Random.Range(-20, 20);
		go.transform.position = posC;
	}
	

}
