/*
 * A pooled carousel token shows a level's lock state. In Collector mode it also picks a sprite
 * from how many medal thresholds the best score reaches. init caches the child transforms and
 * components, then similiInit subscribes update and onDelete to broadcast events; set assigns the
 * level and refreshes. select starts a goat animation where moveBackDown and moveBackUp restart
 * each other through tween callbacks, and unselect kills it. onDelete unsubscribes both events
 * before pooling, so the item hears events again only after similiInit runs.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class CarousselComplementItem : MonoBehaviour, IPoolable
{
	private Pooled pool;
	private LevelInfo inf;
	private Puppet pup;
	private tk2dSprite spr;
	private int hiScore;
	private Transform floatingGoat;
	Transform theToken;

	/// <summary>
	/// Needs init to have run, because it uses the cached goat and token. The goat is hidden here
	/// and update shows it again only in Collector mode once four or more medal thresholds are
	/// reached.
	/// </summary>
	internal void set(LevelInfo lvl)
	{
		floatingGoat.renderer.enabled = false;
		floatingGoat.transform.localPosition = new Vector3(0,25,1);
		theToken.transform.localScale = new Vector3(0.65f,0.65f,1);
		inf = lvl;
		update();
	}

	public void init()
	{
		floatingGoat = transform.FindChild("goat");
		theToken = transform.FindChild("token");
		pool = GetComponent<Pooled>();
		spr = theToken.GetComponent<tk2dSprite>();
		pup = GetComponent<Puppet>();
		similiInit();
	}

	public void similiInit()
	{
		Master.caller.Listen("updateAllComplements",update);
		Master.caller.Listen("deleteAllComplements",onDelete);
	}
	void onDelete ()
	{
		// The goat drop is started before the item is returned to the pool.
		pup.Tween(floatingGoat.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,25,1)).Ease(EaseType.EaseOutBounce),"floatingGoat");
		Master.caller.CancelListen("updateAllComplements",update);
		Master.caller.CancelListen("deleteAllComplements",onDelete);
		pool.pool();
	}
	public void select(bool fromRight)
	{
		theToken.transform.localScale = new Vector3(0.65f,0.65f,1);
		if(fromRight)
			theToken.transform.rotation = Quaternion.Euler(new Vector3(0,0,-30));
		else
			theToken.transform.rotation = Quaternion.Euler(new Vector3(0,0,30));
		floatingGoat.transform.localPosition = new Vector3(0,25,1);
		// The goat rises to y 82, and its OnComplete hands over to moveBackDown, which begins the
		// bobbing loop.
		pup.Tween(floatingGoat.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,82,1)).Ease(EaseType.EaseOutQuart).OnComplete(new TweenDelegate.TweenCallback(moveBackDown)),"floatingGoat");

		pup.Tween(theToken.transform,0.25f,new TweenParms().Prop("localScale",new Vector3(0.9f,0.9f,1)).Prop("rotation",new Vector3(0,0,0)).Ease(EaseType.EaseOutBounce),"sel");
	}
	/// <summary>
	/// moveBackDown and moveBackUp each start the other on completion, so the goat bobs between y
	/// 60 and 72 until the "floatingGoat" tween is killed.
	/// </summary>
	void moveBackDown()
	{
		pup.Tween(floatingGoat.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,60,1)).Ease(EaseType.EaseInOutQuad).OnComplete(new TweenDelegate.TweenCallback(moveBackUp)),"floatingGoat");
	}
	void moveBackUp()
	{
		pup.Tween(floatingGoat.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,72,1)).Ease(EaseType.EaseInOutQuad).OnComplete(new TweenDelegate.TweenCallback(moveBackDown)),"floatingGoat");
	}


	public void unselect()
	{
		pup.Tween(theToken.transform,0.5f,new TweenParms().Prop("localScale",new Vector3(0.65f,0.65f,1)).Prop("rotation",new Vector3(0,0,0)).Ease(EaseType.EaseOutQuad),"sel");
		// The current bob step is killed first so that its completion callback cannot start the
		// loop again over the drop tween below.
		if(pup.GetTween("floatingGoat")!=null)
			pup.GetTween("floatingGoat").Kill();
		pup.Tween(floatingGoat.transform,0.5f,new TweenParms().Prop("localPosition",new Vector3(0,25,1)).Ease(EaseType.EaseOutBounce),"floatingGoat");
	}

	void update ()
	{
		// The lock is hidden when the level has no key, when its key is already unlocked, or when
		// Master.early is set.
		if(inf.key == string.Empty || Master.stats.progressionStats.unlockKeys.Contains(inf.key) || Master.early)
		{
			transform.FindChild("token/lock").gameObject.SetActive(false);
		}
		else
		{
			transform.FindChild("token/lock").gameObject.SetActive(true);
		}

		if(inf.systemName=="random")
		{
			spr.SetSprite("carToken_"+inf.systemName);
		}
		else if(FPI.sessionStats.currentMode!="Collector")
		{
			spr.SetSprite("carToken_"+inf.systemName+"_003");
		}else
		{
			// k counts the medal thresholds the best score reaches, stopping at the first one it
			// misses. With medalScores {100,200,300,400} and a best of 250, k is 2 and the sprite
			// is "carToken_<name>_002".
			int k = 0;
			hiScore = inf.myStat().bestScore;
			foreach(int i in inf.medalScores)
			{
				if(hiScore<i)break;k++;
			}
			spr.SetSprite("carToken_"+inf.systemName+"_00"+k);


			if(k>=4)floatingGoat.renderer.enabled = true;
		}
	}
}
