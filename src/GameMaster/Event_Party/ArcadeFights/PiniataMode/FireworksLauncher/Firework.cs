/*
 * Implements a pooled firework rocket that flies until it slows, then bursts into coins. init must
 * run first because disappear needs the pool it fetches.
 */
using UnityEngine;


public class Firework : CoinsDistributor, IPoolable {

	int amountInside;
	Pooled pool;

	
	public void init2(int amountInside){
		Color[] col = new Color[]{ new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 1), new Color(0, 1, 1)};
		color = col [Random.Range (0, col.Length)];
		// The shot count is scaled up, so a launcher value of 3 becomes 30 inside.
		amountInside *= 10;
		this.amountInside = amountInside;
		pup.SetUpdate (update, "mainUpdate");
	}

	void update(){
		// A squared speed below 1400, about 37 units per second, counts as the peak of the flight.
		if (rigidbody.velocity.sqrMagnitude < 1400) {
			explode();
		}
	}

	void explode()
	{	
		myBaseStr = 200;
		GameObject tmpObj = Pooled.instantiate("FireworkExplosion");
		tmpObj.transform.position = transform.position;
		tmpObj.GetComponent<tk2dSprite>().color = color;
		// Coins are distributed before the rocket is returned to its pool.
		distribute(amountInside, null, false, false);
		disappear();
	}

	void disappear()
	{
		pool.pool ();
	}
	public void init(){
		pool = GetComponent<Pooled> ();
	}
	public void similiInit(){
	}
}
