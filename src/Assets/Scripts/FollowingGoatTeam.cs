/*
 * Keeps one lazily pooled team goat in `inst`. switchGoat only detaches it from its master.
 * deleteGoat also returns it to the pool and clears `inst`, so the next getGoat call pools a fresh
 * one.
 */
using UnityEngine;

public class FollowingGoatTeam : FollowingGoat {

	public static FollowingGoat inst;

	public static FollowingGoat getGoat(){
		if(inst==null){
			GameObject p = Pooled.instantiate("GoatFollowerTeam");
			
			inst = p.GetComponent<FollowingGoat>();
		}
		return inst;
	}

	public static void switchGoat(){
		if(inst!=null&&inst.myMaster!=null){
			inst.myMaster.loseTheGoat0();
		}
	}

	internal static void deleteGoat () {
		if(inst!=null){
			if(inst.myMaster!=null){
				inst.myMaster.loseTheGoat0();
			}
			inst.myMaster = null;
			inst.pool.pool();
			inst = null;
		}
	}
}
