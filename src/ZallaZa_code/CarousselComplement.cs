/*
 * Builds a row of markers, 98 units apart, for shown levels whose state is below 2 in "Collector"
 * mode and below 1 otherwise. populate centres the row around the original position, and select
 * moves the highlight to the marker keyed by a level's systemName.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarousselComplement : MonoBehaviour {
	public string[] levels;
	Dictionary<string, CarousselComplementItem> items = new Dictionary<string, CarousselComplementItem>();
	Vector3 origPos;
	CarousselComplementItem currentSelected;
	public static CarousselComplement inst;

	void Awake(){
		inst = this;
		origPos = transform.localPosition;
	}

	public void populate(){
		items.Clear();
		currentSelected = null;
		Master.caller.Call("deleteAllComplements");
		// Resetting to origPos first keeps the centring shift from adding up over repeated calls.
		transform.localPosition = origPos;
		List<string> levs = new List<string>();
		LevelInfo[] founds = FPI.levels;
		string[] shown = FPI.levelsShown;
		int i = -1;
		float p = 0;
		while(++i < shown.Length){
			LevelInfo inf = Caroussel2.inf(shown[i]);
			if(FPI.sessionStats.currentMode == "Collector" ? inf.myStat().levelState < 2 : inf.myStat().levelState <1){
				levs.Add(inf.systemName);
				GameObject newItm = Pooled.instantiate("CarousselComplementItem");
				newItm.transform.parent = transform;
				newItm.transform.localPosition = new Vector3(p, 0, 0);
				p += 98;
				CarousselComplementItem itm = newItm.GetComponent<CarousselComplementItem>();
				itm.set(inf);
				items.Add(inf.systemName, itm);
			}
		}
		p -= 98;
		// p ends at the last marker's x, so the shift is half the row width: e.g. 3 markers at 0,
		// 98 and 196 move left by 98.
		transform.localPosition -= new Vector3(p*.5f, 0, 0);
		levels = levs.ToArray();
	}

	public void select(LevelInfo inf, bool goingRight){
		if(currentSelected != null) currentSelected.unselect();
		// TryGetValue leaves currentSelected null for a level without a marker, so nothing stays
		// highlighted.
		items.TryGetValue(inf.systemName, out currentSelected);
		if(currentSelected != null) currentSelected.select(goingRight);
	}

	public void update(){
		Master.caller.Call("updateAllComplements");
	}
}
