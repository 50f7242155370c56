/*
 * Plays a short spark burst on a pooled sprite. It fades in and grows to 3.4 scale over 0.1 s
 * while turning from 90 to -20 degrees, then sparkScaleBack shrinks and fades it over 0.2 s and
 * finish pools it.
 */
using UnityEngine;
using Holoville.HOTween;

public class AppearSpaerkle : MonoBehaviour, IPoolable{
	
	tk2dSprite spark;
	Puppet pup;
	Pooled pool;
	
	public void init(){
		spark = GetComponent<tk2dSprite>();
		pup = GetComponent<Puppet>();
		pool = GetComponent<Pooled>();
		
		// similiInit reads these cached fields, so it can replay the effect only after init has
		// run once.
		similiInit();
	}
	
	public void similiInit(){
		
		spark.color = new Color(0,0,0,0);
			
		spark.transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
		
		pup.Tween(spark, 0.1f, new TweenParms().Prop("color", new Color(1,1,1,1)).Ease(EaseType.EaseOutQuart), "SparkColor");
		pup.Tween(spark.transform, 0.1f, new TweenParms().
		          Prop("localScale", new Vector3(3.4f,3.4f,1)).
		              Ease(EaseType.EaseInQuart).
		              OnComplete(sparkScaleBack), "Spark"
		          );
		
		pup.Tween(spark.transform, 0.3f, new TweenParms().
		              Prop("rotation", new Vector3(0,0,-20)).
		              Ease(EaseType.EaseOutExpo), "Spark2"
		          );
	}
	
	/// <summary>
	/// Runs from the scale-up's OnComplete at 0.1 s, and its own OnComplete ends the effect at 0.3
	/// s.
	/// </summary>
	private void sparkScaleBack(TweenEvent p_callbackData)
	{
		pup.Tween(spark.transform, 0.2f, new TweenParms().
		          Prop("localScale", new Vector3(1f,1f,1)).
		          Ease(EaseType.EaseOutQuart).
		          OnComplete(finish), "Spark"
		          );
		
		pup.Tween(spark, 0.2f, new TweenParms().
		              Prop("color", new Color(0f,0,0,0)).
		              Ease(EaseType.EaseInQuart), "SparkColor");


	}
	
	void finish (TweenEvent p_callbackData)
	{
		pool.pool();
	}
}
