/*
 * Holds one cameo's settings. The constructor upper-cases the shown name, taking sysName when it
 * is given "SameAsSysName", lower-cases the key, negates bombMechePos.y, e.g. (3,5,0) is stored as
 * (3,-5,0), and adds every instance it builds to CameoCollection.inst.
 */
using UnityEngine;

public class CameoInfo {
	public string sysName;
	public string key;
	public int noKeyBehaviour;
	public bool unlocked;
	public bool randomUnlockable;
	public bool fullyAnimated;
	public bool imABomb;
	public Vector3 bombMechePos;
	public string shownName;
	public bool wannabeHidden;
	public bool notice;

	public CameoInfo(string sysName, string shownName, string key = "", bool randomUnlockable = false, bool fullyAnimated = false, Vector3 bombMechePos = new Vector3(), bool wannabeHidden = false, bool notice = false){
		this.sysName = sysName;
		if(shownName == "SameAsSysName")this.shownName = sysName.ToUpper();
		else this.shownName = shownName.ToUpper();
		this.notice = notice;
		this.key = key.ToLower();
		this.randomUnlockable = randomUnlockable;
		this.fullyAnimated = fullyAnimated;
		bombMechePos.y *= -1;
		this.bombMechePos = bombMechePos;
		this.wannabeHidden = wannabeHidden;
		CameoCollection.inst.add(this);
	}

	public void startUnlock(){
		unlocked = true;
	}
}
