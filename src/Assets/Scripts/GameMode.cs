/*
 * One entry in the mode menu. isAvailable checks player counts, computer players, demo mode and an
 * unlock key, and showing or hiding the lock icons is a side effect of reading it. showAvailable
 * picks the on, lock or off images, and select/unselect swap the background using a digit read in
 * Awake.
 */
using UnityEngine;

public class GameMode : MonoBehaviour {

	/// <summary>
	/// Reading this property toggles the lock1/lock2 renderers. A missing unlock key returns false
	/// before any player-count check.
	/// </summary>
	public bool isAvailable{
		get{
			int num = PlayerManager.numPlayers;
			
			int humansP = PlayerManager.numHumanPlayers;
			int compP = num-humansP;
			// A single ghost computer player is not counted, so modes with cpuAllowed false stay
			// available.
			if(compP==1 && PlayerManager.theCompPlayer.isGhost){
				compP=0;
			}
			   
			// Master.early skips the key check. In that case, or with an empty key, the locks are
			// hidden when lock2 exists.
			if(key!=string.Empty && !Master.early) {
					if(!Master.stats.progressionStats.unlockKeys.Contains(key)) {

					transform.FindChild("lock2").renderer.enabled = true;
					transform.FindChild("lock1").renderer.enabled = true;
					return false;
				} else {
					transform.FindChild("lock2").renderer.enabled = false;
					transform.FindChild("lock1").renderer.enabled = false;
				}
			} else if( transform.FindChild("lock2") ) {
					transform.FindChild("lock2").renderer.enabled = false;
					transform.FindChild("lock1").renderer.enabled = false;
			}

			// With min 2, max 4, three players and one non-ghost computer player, a mode with
			// cpuAllowed false is unavailable.
			return num>=minimumPlayers && num<=maximumPlayers 
				&&(compP==0||cpuAllowed)
					&&(demoEnabled || !FPI.sessionStats.demoMode);
		}
	}

	public int minimumPlayers;
	public int maximumPlayers;
	tk2dBaseSprite spr;
	tk2dBaseSprite icon1;
	string icon1Name;
	tk2dBaseSprite icon2;
	string icon2Name;
	TranslatorImage img;

	int num;
	public bool demoEnabled;

	public bool cpuAllowed = true;
	public string key = "";

	// Use this for initialization
	void Awake () {
		img = GetComponentInChildren<TranslatorImage>();
		spr = transform.FindChild("background").GetComponent<tk2dBaseSprite>();
		icon1 = transform.FindChild("icon1").GetComponent<tk2dBaseSprite>();
		icon1Name = icon1.GetCurrentSpriteDef().name;
		icon2 = transform.FindChild("icon2").GetComponent<tk2dBaseSprite>();
		icon2Name = icon2.GetCurrentSpriteDef().name;
		// Last character of the background sprite name, for example "mode_bg_03" gives 3, which
		// select turns back into "mode_bg_03_sel". A non-digit ending throws FormatException.
		num = int.Parse(spr.GetCurrentSpriteDef().name.Substring(spr.GetCurrentSpriteDef().name.Length-1));
	}

	public void showAvailable(){
		if(isAvailable){
			img.SetSprite("modes_"+name+"_on");
			icon1.SetSprite(icon1Name);
			icon2.SetSprite(icon2Name);
		}else{
			// A missing key shows the _lock image and stops. Every other unavailable mode ends on
			// the _off image, and the icons end dimmed in both cases.
			if(key!=string.Empty) {
					if(!Master.stats.progressionStats.unlockKeys.Contains(key)) {
					img.SetSprite("modes_"+name+"_lock");
					icon1.SetSprite(icon1Name+"_off");
					icon2.SetSprite(icon2Name+"_off");
					return;
				}
				icon1.SetSprite(icon1Name);
				icon2.SetSprite(icon2Name);
			}
			img.SetSprite("modes_"+name+"_off");
			icon1.SetSprite(icon1Name+"_off");
			icon2.SetSprite(icon2Name+"_off");
		
		}
	}
	
	public void select(){
		spr.SetSprite("mode_bg_0"+num+"_sel");
	}


	public void unselect(){
		spr.SetSprite("mode_bg_0"+num);
	}
}
