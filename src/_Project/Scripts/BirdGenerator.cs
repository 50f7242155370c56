/*
 * Spawns birds that fly across the main interface's middle parallax layer while the interface is
 * shown. A "transitBeginExit" broadcast starts a repeating schedule and
 * "flashMyAwesomeSelectedThumb" cancels it. The needToGenerate flag keeps a second start from
 * scheduling the loop twice. The object persists across scene loads.
 */
using Holoville.HOTween;
using UnityEngine;

public class BirdGenerator : MonoBehaviour
{
	private Puppet pup;

	private int spanY;

	private bool needToGenerate;

	private void Awake()
	{
		Object.DontDestroyOnLoad(base.gameObject);
		pup = GetComponent<Puppet>();
		spanY = 175;
		Master.caller.Listen("transitBeginExit", startGenerating);
		Master.caller.Listen("flashMyAwesomeSelectedThumb", stopGenerating);
	}

	private void Start()
	{
		startGenerating();
	}

	private void howManyBird()
	{
		// At least one bird is always queued. Each further bird needs the running total, reduced
		// by a random amount each time, to stay above 0.75, so a second bird has a 25% chance.
		for (float num = 1f; num > 0.75f; num -= Random.value)
		{
			pup.WaitToDo(createBird, Random.Range(30, 300));
		}
		// Reschedules itself under the tag that stopGenerating cancels.
		pup.WaitToDo(howManyBird, Random.Range(800, 1600), "BirdGeneratorActive");
	}

	private void createBird()
	{
		GameObject newBird = Pooled.instantiate("Bird_ui");
		newBird.transform.position = base.transform.position;
		newBird.transform.parent = UI.getItem("MainInterfaceParallax").transform.FindChild("parallax_middleground_2").transform;
		// Random vertical offset within ±175 of the generator.
		newBird.transform.Translate(new Vector3(0f, Random.Range(-spanY, spanY)), null);
		float time = Random.Range(22, 32);
		// Flies left to x -1120 at constant speed over 22 to 31, then returns the bird to its
		// pool.
		newBird.GetComponent<Puppet>().Tween(newBird.transform, time, new TweenParms().Prop("localPosition", new Vector3(-1120f, newBird.transform.localPosition.y, newBird.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(delegate
		{
			newBird.GetComponent<Birds_ui>().poolMe();
		}), "travelingBird");
	}

	private void startGenerating()
	{
		if (!needToGenerate)
		{
			needToGenerate = true;
			pup.WaitToDo(howManyBird, 30, "BirdGeneratorActive");
		}
	}

	private void stopGenerating()
	{
		pup.CancelWaitToDo("BirdGeneratorActive");
		needToGenerate = false;
	}
}
