/*
 * Builds a static registry of UIReaction components, keyed first by each child's name as a UI
 * class and then by trigger. onReaction runs every reaction registered for a given class and
 * trigger on a target object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassReactions : MonoBehaviour{
	private static Dictionary<string, Dictionary<ReactionTrigger, UIReaction[]>> reactions =
		new Dictionary<string, Dictionary<ReactionTrigger, UIReaction[]>>();
	public static bool onReaction(string uiClass, ReactionTrigger trigger, GameObject go, bool instant)
	{
		Dictionary<ReactionTrigger, UIReaction[]> dict;
		UIReaction[] triggers;
		// Returns true if reactions ran. It also returns true for Show or Hide on an object with a
		// Timeline, even when nothing is registered, and false otherwise.
		if(reactions.TryGetValue(uiClass, out dict) && dict.TryGetValue(trigger, out triggers))
		{
			foreach(UIReaction r in triggers)
			{
				r.onCalled(go, instant);
			}
			return true;
		}
		else
		{
			if(go.GetComponent<Timeline>() != null && (trigger == ReactionTrigger.Show || trigger == ReactionTrigger.Hide))
				return true;
		}
		return false;
	}
	
	void Awake()
	{
		int count = transform.childCount;
		while(count-->0)
		{
			Transform t = transform.GetChild(count);
			Dictionary<ReactionTrigger, UIReaction[]> newDict = new Dictionary<ReactionTrigger, UIReaction[]>();
			// The registry is static, so a duplicate child name, including one from a second
			// ClassReactions, makes Add throw.
			reactions.Add(t.name, newDict);
			// Children and the holder persist across scene loads, so registered reactions stay
			// valid.
			DontDestroyOnLoad(t);
			foreach(UIReaction r in t.GetComponents<UIReaction>())
			{
				UIReaction[] triggers;
				// Several reactions with the same trigger on one child are gathered into one
				// array, in GetComponents order.
				if(newDict.TryGetValue(r.trigger, out triggers))
				{
					List<UIReaction> list = new List<UIReaction>(triggers);
					list.Add(r);
					triggers = list.ToArray();
					newDict[r.trigger] = triggers;
				}
				else newDict.Add(r.trigger, new UIReaction[]{r});
			}
		}
		DontDestroyOnLoad(gameObject);
	}
}
