/*
 * Invisible marker whose X and Y spans bound where a mole may appear around it.
 */
using UnityEngine;

public class BgAnimMineTaupeSpawnPoint : MonoBehaviour {

	[SerializeField] public int spanXSpawning;
	[SerializeField] public int spanYSpawning;
	
	void Awake () {
		renderer.enabled = false;
	}
}
