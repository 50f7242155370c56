/*
 * Sweeps the launcher round and fires firework rockets along the way. A global launchCoins event
 * tweens the public rot from 0 to 1080 over three seconds and plans five shots, each with an angle
 * and a coin share. updateRot applies rot as a z rotation on each tween step and fires the next
 * queued shot once rot reaches its angle. At most one shot fires per step.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class FireworkLauncher : MonoBehaviour {
	Puppet pup;

	int numProjectiles = 5;
	int numCoins = 80;
	public float rot;

	List<Vector2> anglesToShoot;

	void Start () {
		GameMaster.caller.Listen ("launchCoins", launchCoins);
		pup = GetComponent<Puppet> ();
	}
	
	void launchCoins(){
		float minRot = 100;
		float maxRot = 0;
		float transRot = 980;
		float rotPadding = 60;
		float coinPadding = 3;

		Holoville.HOTween.TweenParms parms = new TweenParms ();
		parms.Ease (EaseType.EaseInOutQuad);
		parms.OnUpdate (updateRot);
		// rot is tweened by name through HOTween. Planned angles are clamped to at most 980, below
		// the 1080 end value, so every queued shot fires before the sweep ends.
		rot = 0;
		parms.Prop ("rot", (transRot + 100));
		pup.Tween (this, 3f, parms, "tweenRot"); // must take the maxTime possible

		anglesToShoot = new List<Vector2> ();
		int remaining = numProjectiles;
		while (remaining-->0) {
			// Inside the loop remaining runs 4, 3, 2, 1, 0. Each angle becomes at least the
			// previous angle plus 60.
			float rotation = getRandomInField(remaining, numProjectiles, minRot, transRot, rotPadding, out minRot);
			float lastAmount = maxRot;
			// maxRot holds the running coin total. The share is the new total minus the old one
			// plus 3 of padding.
			float left = getRandomInField (remaining, numProjectiles, maxRot, numCoins, coinPadding, out maxRot) - lastAmount + coinPadding;
			anglesToShoot.Add (new Vector2(rotation, left));
		}
	}

	void updateRot(){
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, rot));
		if (anglesToShoot.Count > 0) {
			if (rot >= anglesToShoot[0].x) {
				shoot (anglesToShoot[0]);
				anglesToShoot.RemoveAt (0);
			}
		}
	}



	void shoot( Vector2 stats ){
		GameObject rocket = Pooled.instantiate("firework");
		Vector3 fireIndicator = Quaternion.Euler( new Vector3(0, 0, stats.x) ) * Vector3.up;

		Vector3 pos = transform.position;
		pos.z = 150;

		pos += fireIndicator * 20;

		rocket.transform.position = pos;
		rocket.GetComponent<Firework>().init2((int)stats.y);
		rocket.rigidbody.velocity = fireIndicator *1200;
	}

	float getRandomInField(int remainingIterations, int totalIterations, float curAmountIn, float totalAmountIn, float amountPadding, out float curAmountOut){
		float curAmount = curAmountIn;
		// Padding is reserved for the picks still to come. For the first angle, remaining is 4,
		// cur is 100 and total is 980. That gives a cap of 740, a center of 100 + 880 / 5 = 276
		// and a spread of 680, and the result is clamped to between 100 and 740.
		float totalAmount = totalAmountIn - (amountPadding * remainingIterations);
		float center = curAmountIn +  (totalAmountIn - curAmountIn)/(remainingIterations + 1);
		float random = aimFor (center, totalAmount - curAmount * 0.6f, 6, curAmountIn, totalAmount);
		curAmountOut = random + amountPadding;
		return random;
	}

	public float aimFor(float center, float randomness , float precision = 4, float min = -100000, float max = 100000)
	{
		float rand = UnityEngine.Random.value;
		while (precision-- > 0) {
			float preciseness = 0.6f + UnityEngine.Random.value * 0.4f;
			rand *= preciseness;
		}
		rand *= randomness;
		if (UnityEngine.Random.value > 0.5) {
			rand *= -1;
		}
		rand += center;
		rand = Mathf.Clamp (rand, min, max);
		return rand;
	}

}
