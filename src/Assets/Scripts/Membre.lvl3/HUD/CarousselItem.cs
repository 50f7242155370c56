/*
 * One level thumbnail in a carousel. update chooses the image and name sprites from the level's
 * secret state, its unlock key and the current game mode. It shows an unlock-progress meter for
 * two locked levels and a best-score row only in Collector mode. Movement is done with Puppet
 * tweens: goTo slides along x to a slot position, reset jumps and keeps the slide's progress,
 * sizeUp and sizeDown scale the item, and goUp and goDown move it 600 units vertically. Awake
 * finds children by path, so the hierarchy names must match.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;



public class CarousselItem : MonoBehaviour
{
	public string levelName;
	public string variant;
	tk2dTextMesh text;
	tk2dSprite spr;
	public float ang;
	ColorUnifier unColorUnifier;
	Tweener twe;
	Puppet pup;
	public LevelInfo myInfo;
	TranslatorImage nam;
	GameObject meterContainer;
	Meter meter;
	tk2dBaseSprite spr2;
	void Awake()
	{
		pup = GetComponent<Puppet>();
		unColorUnifier = GetComponent<ColorUnifier>();
		meterContainer = transform.FindChild("carousselMeter").gameObject;
		meter = meterContainer.transform.FindChild("holdBMeter1").GetComponent<Meter>();
		spr = transform.FindChild("levelImg").GetComponent<tk2dSprite>();
		nam = transform.FindChild("levelName").GetComponent<TranslatorImage>();
		text = transform.FindChild("levelHiScore/myHiScore").GetComponent<tk2dTextMesh>();
		spr2 = transform.FindChild("carousselMeter/holdBMeter1").GetComponent<tk2dBaseSprite>();
	}

	/// <summary>
	/// -10 means "keep the current level", so levelName and myInfo must already be set before the
	/// first call that uses the default.
	/// </summary>
	internal void update(int i=-10)
	{
		if(i!=-10)
		{
			levelName = FPI.levelsShown[i];
			myInfo = Caroussel2.inf(levelName);
		}
		meterContainer.SetActive(false);
		string n = myInfo.shownName;

		// A levelState of 1 shows the secret placeholder and the "unavailable" name unless
		// FPI.unlockLocked is set.
		if(myInfo.myStat().levelState==1 && !FPI.unlockLocked)
		{
			spr.SetSprite("sc_ls_thumb_secret");
			nam.SetSprite("name_unavailable");              
		}             
		else
		{
			if(levelName!="random")
			{
				// Only three named levels get a lock image here; any other locked level keeps
				// whatever image sprite it already had.
				if(myInfo.key != string.Empty && !Master.stats.progressionStats.unlockKeys.Contains(myInfo.key)  && !Master.early)
				{
					if(levelName=="level_13_BreedingNest")
					{
						spr.SetSprite("level_lock_modes_"+((Translator.language==Language.french)?"french":"english"));
					}else if(levelName=="level_06_volcano")
					{
						meterContainer.SetActive(true);
						// The meter is filled from the progress percent of the achievement that
						// unlocks this level.
						meter.update(MissionMaster.getAchievement("DEFENSIVE STANCE").percent);
						spr2.color = new Color(0.5529412f,0.48235294f,0.14901961f,1);
						spr.SetSprite("level_lock_shields_"+((Translator.language==Language.french)?"french":"english"));
					}else if(levelName=="level_10_teleport")
					{
						meterContainer.SetActive(true);
						meter.update(MissionMaster.getAchievement("TARGET INITIATE").percent);
						spr.SetSprite("level_lock_tokens_"+((Translator.language==Language.french)?"french":"english"));
					
						spr2.color = new Color(0.5529412f,0.48235294f,0.14901961f,1);
					
					}

				}else
				{
				if(FPI.sessionStats.currentMode=="Collector")
				{
					spr.SetSprite(levelName+"_training");              
				}
				else if(FPI.sessionStats.currentMode=="Explosive Goat" || FPI.sessionStats.currentMode=="Team Explosive Goat")
				{
					spr.SetSprite(levelName+"_bomb");
				}
				else
				{
					spr.SetSprite(levelName+"_classic");              
				}
				}
			}
			else
			{
				spr.SetSprite(levelName);
			}

			nam.SetSprite("name_"+n);
		}
		// The best-score row appears only in Collector mode, for real levels (not "random" or
		// "comingSoon"), below levelState 1, and only when the level is unlocked.
		if( FPI.sessionStats.currentMode=="Collector" && levelName!="random" && levelName!="comingSoon" && myInfo.myStat().levelState<1)
		{
			if( myInfo.key == string.Empty || Master.stats.progressionStats.unlockKeys.Contains(myInfo.key)  || Master.early)
			{
				text.transform.parent.gameObject.SetActive(true);
				text.text = UI.spacify(myInfo.myStat().bestScore);
			}else text.transform.parent.gameObject.SetActive(false);
		}else text.transform.parent.gameObject.SetActive(false);

	}

	public void goTo(int i)
	{
		twe = pup.Tween(transform,.35f,new TweenParms().Prop("localPosition",new PlugVector3X(Caroussel2.positions[i])).Ease(EaseType.EaseOutBack),"go1");
	}
	public void flashMyThumb()
	{
		unColorUnifier.color = Color.white;
		pup.Tween(unColorUnifier,.1f,new TweenParms().Prop("color",Color.black),"flashMyThumb");
		// Flashes a second time after the WaitToDo delay of 4.
		pup.WaitToDo(
			delegate(){
			unColorUnifier.color = Color.white;
			pup.Tween(unColorUnifier,.15f,new TweenParms().Prop("color",Color.black),"flashMyThumb");
			},4,"flash2"

		);
	}
	/// <summary>
	/// Jumps to newX and restarts the slide toward newIndex, then copies back the old tween's
	/// elapsed time so the motion keeps its timing. twe must exist, so goTo must have been called
	/// before.
	/// </summary>
	internal void reset(int newIndex, float newX)
	{
		transform.localPosition = new Vector3(newX,0,0);
		float t = twe.position;
		goTo(newIndex);
		twe.position = t;
	}

	internal void sizeDown ()
	{
		pup.Tween(transform,.28f,new TweenParms().Prop("localScale",new Vector3(.5f,.5f,1)).Ease(EaseType.EaseOutQuad),"go2");
	}

	internal void sizeUp ()
	{
		pup.Tween(transform,.28f,new TweenParms().Prop("localScale",new Vector3(1,1,1)).Ease(EaseType.EaseInQuad),"go2");
	}
	
	public void goUp(float delay)
	{
		pup.Tween(transform,.8f,new TweenParms().Prop("localPosition",new PlugVector3Y(600)).Ease(EaseType.EaseInOutBack,1).Delay(delay), "go3");
	}

	/// <summary>
	/// With instant set, y snaps to 0. Otherwise the item is first placed at y 600 and then tweened
	/// down after the delay, the reverse of goUp.
	/// </summary>
	public void goDown(bool instant,float delay)
	{
		Vector3 p = transform.localPosition;
		if(instant)
		{
			p.y = 0;
			transform.localPosition = p;        
		}
		else
		{
			p.y = 600;
			transform.localPosition = p;     
			pup.Tween(transform,.8f,new TweenParms().Prop("localPosition",new PlugVector3Y(0)).Ease(EaseType.EaseInOutBack,1).Delay(delay), "go3");
		}
	}
}
