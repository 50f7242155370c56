/*
 * Removes its object at Start when its number equals the session's gameObjectNumToDelete, so all
 * objects sharing that number go together.
 */
using UnityEngine;

public class DeleteMeIfRandom : MonoBehaviour {

	public int DeleteMeIfMyNumIs;
	private int choosenNumToDelete;

	// Use this for initialization
	void Start () {
		choosenNumToDelete = FPI.sessionStats.gameObjectNumToDelete;
		if(choosenNumToDelete == DeleteMeIfMyNumIs) {
			Destroy (gameObject);
		}
	}
	

}
