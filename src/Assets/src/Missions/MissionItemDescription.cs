/*
 * Writes one string field of the stripe's MissionInfos into a text mesh, choosing the field by its
 * name.
 */
using UnityEngine;


public class MissionItemDescription : MonoBehaviour, IMission_Component {
	MissionStripe myMaster;	
	tk2dTextMesh text;
	System.Type infoType;
	[SerializeField] string fieldToRepresent = "description";

	public void init (MissionStripe item) {
		myMaster = item;
		text = GetComponent<tk2dTextMesh>();
		infoType = typeof(MissionInfos);
	}


	public void update () {
		if(text != null) {
			// fieldToRepresent must name a public string field of MissionInfos, and init must run
			// first so myMaster and infoType are set.
			text.text = (string) infoType.GetField(fieldToRepresent).GetValue(myMaster.infos);
			text.Commit();
		}
	} 

	public void newMission () {
		update ();
	}

	public void highlight () {
	}


}
