/*
 * Keeps its GameObject across scene loads and activates the assigned SteamManager object.
 */
using UnityEngine;

public class SteamEnabled : MonoBehaviour {
    public GameObject SteamManager;
	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(this.gameObject);
        
        SteamManager.SetActive(true);
	}
	
}
