/*
 * Sets a sprite to the picture name held in the stripe's MissionInfos, using a child named "pic"
 * when one exists and otherwise this object's own sprite.
 */
using UnityEngine;


public class MissionItemPicture : MonoBehaviour, IMission_Component {
	MissionStripe myMaster;
	tk2dSprite pic;

	public void init (MissionStripe item) {
		myMaster = item;
		Transform tmpPic = transform.FindChild("pic");
		if(tmpPic != null) {
			pic = tmpPic.GetComponent<tk2dSprite>();
		} else {
			pic = GetComponent<tk2dSprite>();
		}
	}
	
	
	public void update () {
		if(pic != null) {
			pic.spriteId = pic.GetSpriteIdByName (myMaster.infos.pic);
		}
	} 
	
	public void newMission () {
		update ();
	}
	
	public void highlight () {
	}
	
	
}
