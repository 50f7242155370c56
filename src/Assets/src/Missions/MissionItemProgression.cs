/*
 * Shows a mission's progress as a clipped sprite whose height follows advancement over goal, or,
 * when no clipped sprite exists, as a plain sprite that is visible only once the mission is
 * finished.
 */
using UnityEngine;

public class MissionItemProgression : MonoBehaviour, IMission_Component {
	MissionStripe myMaster;
	tk2dClippedSprite pic;
	tk2dSprite pic2;
	public string rewardSpriteName;
	int normalSpriteId;
	
	public void init (MissionStripe item) {
		myMaster = item;
		Transform tmpPic = transform.FindChild("pic");
		
		if(tmpPic != null)
			pic = tmpPic.GetComponent<tk2dClippedSprite>();
		else
			pic = GetComponent<tk2dClippedSprite>();
		
		if(pic == null)  {
			if(tmpPic != null)
				pic2 = tmpPic.GetComponent<tk2dSprite>();
			else
				pic2 = GetComponent<tk2dSprite>();
		}else {
			// Remembered so update can switch back from the reward sprite when the mission is not
			// finished.
			normalSpriteId = pic.spriteId;
		}
	}
	
	
	public void update () {
		if(pic != null) {
			if(myMaster.infos.finished)
				pic.spriteId = pic.GetSpriteIdByName (rewardSpriteName);
			else
				pic.spriteId = normalSpriteId;
			
			// Vertical clip from advancement/goal: 3 of 4 gives 0.75 of the height.
			pic.clipTopRight = new Vector2(1, ((float)myMaster.infos.mission.advancement/(float)myMaster.infos.mission.goal));
		} else if(pic2 != null) {
			if(myMaster.infos.finished)
				pic2.renderer.enabled = true;
			else
				pic2.renderer.enabled = false;
		}
	} 
	
	public void newMission () {
		update ();
	}
	
	/// <summary>
	/// Forces the finished look whatever the progress: the reward sprite at full size, or the plain
	/// sprite made visible.
	/// </summary>
	public void highlight () {
		if(pic != null) {
			pic.spriteId = pic.GetSpriteIdByName (rewardSpriteName);
			pic.clipTopRight = Vector2.one;
		}else if(pic2 != null) {
			pic2.renderer.enabled = true;
		}
	}
}
