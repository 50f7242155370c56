/*
 * Emits pooled particles from the rotating parent of this emitter, at a rate that grows with how
 * fast it turns. startEmit stores the rates and registers update on the parent's Puppet under a
 * name-specific key. stopEmit clears that key. Each update adds a fractional amount to
 * numEmissions and emits one particle per whole unit collected.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class SpinnerEmitter : MonoBehaviour {
	Puppet pup;
	[SerializeField]
	string particleName;
	float numEmissions;
	public Color col;
	float baseEmission;
	float rotationEmission;
	float baseSpeed;
	float rotationSpeed;
	float randomness;
	float lastRot;

	void Awake () {
		pup = transform.parent.GetComponent<Puppet>();
	}

	public void startEmit (float baseEmission = 0, float rotationEmission = 0, float baseSpeed = 0, float rotationSpeed = 0, float randomness = 0) {
		// Seeding lastRot here keeps the first update from reading a huge turn.
		lastRot = transform.rotation.eulerAngles.z;
		pup.SetUpdate(update,"update" + name);
		this.baseEmission = baseEmission;
		this.rotationEmission = rotationEmission;
		this.baseSpeed = baseSpeed;
		this.rotationSpeed = rotationSpeed;
		this.randomness = randomness;

	}

	public void stopEmit () {
		pup.SetUpdate(null,"update" + name);
	}

	void update () {
		float rotSpd = Mathf.Abs(transform.rotation.eulerAngles.z - lastRot);
		// Handles the wrap at 360: lastRot 350 and now 10 give 340, so lastRot becomes -10 and the
		// turn becomes 20.
		if (rotSpd > 180) {
			lastRot -= 360;
			rotSpd = Mathf.Abs(transform.rotation.eulerAngles.z - lastRot);
		}
		// 90 degrees of turn per update counts as 1.
		rotSpd /= 90;
		numEmissions += baseEmission/60;
		numEmissions += rotationEmission* Mathf.Abs( rotSpd );
		numEmissions += UnityEngine.Random.Range(0,randomness * 0.008f);
		// The remainder carries over, and exactly 1.0 waits for the next update.
		while (numEmissions > 1.00f) {
			emit(rotSpd);
			numEmissions -= 1;
		}
		lastRot = transform.rotation.eulerAngles.z;
	}

	void emit (float rotSpd) {
		BaseParticle bp = Pooled.instantiate(particleName).GetComponent<BaseParticle>();
		bp.transform.position = transform.position;
		// Particles move opposite the emitter's up axis, so the velocity is negated below; a
		// downward vY is then cut to 40%.
		Vector3 dir = transform.up * (baseSpeed + rotSpd*rotationSpeed*0.5f) * UnityEngine.Random.Range(1 - randomness/100,1 + randomness/90);
		bp.vX = - dir.x + UnityEngine.Random.Range(-randomness * 0.15f, + randomness * 0.15f) * 0.33f;
		bp.vY = - dir.y + UnityEngine.Random.Range(-randomness * 0.15f, + randomness * 0.15f) * 1.2f;
		if (bp.vY < 0) bp.vY *= 0.4f;
		// Each color channel is jittered by up to 0.3 either way.
		bp.GetComponent<tk2dSprite>().color = col + new Color(UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.3f,0.3f));
		bp.begin();
	}
}
