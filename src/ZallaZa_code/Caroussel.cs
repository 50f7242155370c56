/*
 * Places one item per entry of FPI.levels on a circle of radius span and turns the whole ring so
 * the selected item is brought to a fixed angle. onControl steps the selection; while the rotate
 * and scale tweens run, canTurn blocks further steps until a completion callback or the fallback
 * wait clears it.
 */
using UnityEngine;
using HOTween = Holoville.HOTween;
	
public class Caroussel : MonoBehaviour {
	CarousselItem[] items;
	[SerializeField]
	float span = 100f;
	[SerializeField]
	GameObject originalSymbol;
	Puppet pup;
	int curSelect;
	public static CarousselItem currentlySelected;
	void Start () {
		items = new CarousselItem[FPI.levels.Length];
		int i = -1;
		float ang = 0;
		// Angles step by 2π/n and go negative, e.g. with 4 levels item 1 has ang -π/2, sits at
		// (-span, 0, 0) and stores -90 degrees.
		float add = (6.2831855f) / items.Length;
		while(++i < items.Length){
			GameObject inst = (GameObject)GameObject.Instantiate(originalSymbol);
			inst.transform.parent = transform;
			inst.transform.localPosition = new Vector3(Mathf.Sin(ang) * span, 0, Mathf.Cos(ang) * span);
			inst.transform.rotation = Quaternion.Euler(new Vector3());
			CarousselItem ite = inst.GetComponent<CarousselItem>();
			items[i] = ite;
			string name = FPI.levels[i].systemName;
			// A "1P" suffix is cut from the name and marks the item's variant as "1Player".
			int indexOf = name.LastIndexOf("1P");
			if(indexOf!=-1){
				name = name.Substring(0, indexOf);
				ite.variant = "1Player";
			}
			ite.ang = ang * 180 / 3.1415927f;
			ite.levelName = name;
			ang -= add;
		}
		pup = GetComponent<Puppet>();
		SelectNew(0, true);
	}
	
	bool canTurn = true;
	public void onControl(int dir){
		if(canTurn)SelectNew(curSelect + dir);
	}

	void SelectNew(int sel, bool inst = false){
		Master.caller.Call("switchLevel");
		// Indices past either end wrap, to the last item or to the first.
		if(sel<0){
			transform.Rotate(new Vector3(0, 0, -360));
			sel = items.Length - 1;
		}else if(sel>= items.Length){
			transform.Rotate(new Vector3(0, 0, 360));
			sel = 0;
		}
		CarousselItem oldSel = currentlySelected;
		curSelect = sel;
		currentlySelected = items[curSelect];
		Vector3 cur = Quaternion.ToEulerAngles(transform.localRotation);
		// Target yaw is 180 minus the item's angle, e.g. an item at -90 degrees gives 270.
		Quaternion des = Quaternion.Euler(new Vector3(0, -items[sel].ang+180, 0));
		if(!inst){
			pup.Tween(transform, 0.8f, new HOTween.TweenParms().Prop("localRotation", des).Ease(HOTween.EaseType.EaseOutQuad).OnUpdate(updateRotate).OnComplete(confirmSelect), "rotate");
			if(oldSel != null){
				pup.Tween(oldSel.transform, 0.8f, new HOTween.TweenParms().Prop("localScale", new Vector3(0.7f, 0.7f, 1)).Ease(HOTween.EaseType.EaseOutQuad).OnComplete(confirmSelect), "scaleDown");
			}
			pup.Tween(currentlySelected.transform, 0.8f, new HOTween.TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(HOTween.EaseType.EaseOutQuad).OnComplete(confirmSelect), "scaleUp");
			// Fallback that frees turning even when no tween completes.
			pup.WaitToDo(confirmSelect,18);
			canTurn = false;
		}else{
			transform.localRotation = des;
			updateRotate();
			canTurn = true;
			foreach(CarousselItem c in items)c.transform.localScale =new Vector3(0.7f, 0.7f, 1);
			currentlySelected.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	void confirmSelect(){
		canTurn = true;
	}

	void updateRotate(){
		// Called on every rotate update, so items keep an identity world rotation while their
		// parent turns.
		foreach(CarousselItem c in items)c.transform.rotation = Quaternion.Euler(new Vector3());
	}
}
