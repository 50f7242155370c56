/*
 * Provides a left/right settings button that writes an integer from settingLookup into a
 * SessionStats field, named by attribute, via reflection. settingValue is an index into
 * settingLookup, not the stored value. The matching label comes from the same index of the lookup,
 * or of settingLookupDisplay when the field child has no text mesh. init caches the child parts,
 * and init2 runs later to bind the field and apply the default. Horizontal changes the index by
 * the axis, clamps it and dims the arrow at a limit, then update shows and stores the value.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

[RequireComponent(typeof(ControllerInterface))]
[RequireComponent(typeof(MultiPlayerInterface))]
public class SettingsItem : Button {
	private SessionStats sessionStats;
	[SerializeField]
	private string attribute;
	/// <summary>
	/// Null until init2 runs; update writes through it.
	/// </summary>
	private System.Reflection.FieldInfo field;
	[SerializeField]
	private int defaultValue;
	public int settingValue;
	[SerializeField]
	private int[] settingLookup;
	[SerializeField]
	private string[] settingLookupDisplay;

	private Transform leftArrow;
	private Transform rightArrow;
	private Transform valueField;
	private tk2dTextMesh valueText;
	private TranslatorImage valueImg;
	private tk2dSprite bg;
	private Vector3 leftArrowStart;
	private Vector3 rightArrowStart;
	private Vector3 fieldStart;

	private ControllerInterface controller;

	[SerializeField]
	bool accordingToPlayers;

	public override void init () {
		base.init();
		// The binding to FPI.normalSessionStats is deferred by 10 through init2, while the child
		// parts are cached right away below.
		PuppetMaster.WaitToDo(init2,10,ActiveState.Generic,0,false);
		
		leftArrow = transform.FindChild("arrow_left");
		rightArrow = transform.FindChild("arrow_right");
		valueField = transform.FindChild("field");
		bg = transform.FindChild("bg").GetComponent<tk2dSprite>();
		leftArrowStart = leftArrow.localPosition;
		rightArrowStart = rightArrow.localPosition;
		fieldStart = valueField.localPosition;
		valueText = valueField.GetComponent<tk2dTextMesh>();

		controller = GetComponent<ControllerInterface>();

		if (accordingToPlayers){
			Master.caller.Listen("gotoLevelSelect",updateWithPlayers);
		}

		if (valueText == null) {
			valueImg = valueField.GetComponent<TranslatorImage>();
		}
	}
	

	private void init2 () {
		sessionStats = FPI.normalSessionStats;
		field = sessionStats.GetType().GetField(attribute);
		settingValue = defaultValue;
		update(0);

		rightArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,1f);
		leftArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,1f);
		int offset = 1;
		// The top index is normally Length-1. For aiDifficulty, while "ai" is not unlocked and not
		// early, the last entry is held back: with 4 entries and offset 2, the highest index
		// reachable is 2.
		if (attribute == "aiDifficulty" && !Master.stats.progressionStats.unlockKeys.Contains("ai") && !Master.early)
			offset = 2;
		if (settingValue+1 > settingLookup.Length-offset)
			rightArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,.5f);
		else if (settingValue-1 < 0)
			leftArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,.5f);

		// Input stays off until the item is highlighted.
		controller.enabled = false;
	}

	private void update (int direction = 0, bool clamped = false) {
		if (valueText) {
			// The index selects the display entry, and the same index selects the value written to
			// the field.
			valueText.text = UI.spacify(settingLookup[settingValue]);
		}
		else {
			valueImg.SetSprite(settingLookupDisplay[settingValue]);
		}

		field.SetValue(sessionStats, settingLookup[settingValue]);

		if (direction != 0){
			// A clamped press skips the sound and the value hop, but the arrow in the pressed
			// direction still nudges. A direction of 0 animates nothing.
			if (!clamped){
				AudioController.Play("Jump");
				valueField.localPosition = fieldStart + new Vector3(0,15,0);
				// Tween ids carry the item's name, so items do not share tween ids.
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(valueField,0.2f, new TweenParms().Prop("localPosition",
				                                                                                                fieldStart).Ease(EaseType.EaseOutQuad),name + "field");
			}

			if (direction > 0) {
				rightArrow.localPosition = rightArrowStart + new Vector3(10,0,0);
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(rightArrow,0.2f, new TweenParms().Prop("localPosition",
				                                                                                                rightArrowStart).Ease(EaseType.EaseOutQuad),name + "arrowRight");
			}
			else {
				leftArrow.localPosition = leftArrowStart - new Vector3(10,0,0);
				PuppetMaster.getStaticPuppet(ActiveState.Generic).Tween(leftArrow,0.2f, new TweenParms().Prop("localPosition",
				                                                                                                leftArrowStart).Ease(EaseType.EaseOutQuad),name + "arrowLeft");
			}
		}

	}

	/// <summary>
	/// Left empty, so selecting this item does nothing beyond what highlighting does.
	/// </summary>
	public override void select (bool instant = false) {
	}


	public void updateWithPlayers () {
		// The index moves only if it was still at the old default. With 3 teams, both the index
		// and the default become 2, and with none both become 0.
		if (settingValue == defaultValue)
			settingValue = Mathf.Max(0,PlayerManager.teams.Count-1);
		defaultValue = Mathf.Max(0,PlayerManager.teams.Count-1);
		update();
	}

	void Horizontal (int axis) {
		bool clamped = false;
		settingValue += axis;
		int offset = 1;
		if (attribute == "aiDifficulty" && !Master.stats.progressionStats.unlockKeys.Contains("ai") && !Master.early)
			offset = 2;
		if (settingValue < 0){
			settingValue = 0;
			clamped = true;
		}
		else if (settingValue > settingLookup.Length-offset){
			settingValue = settingLookup.Length-offset;
			clamped = true;
		}
		// Until init has run there are no arrows, so this returns after clamping without
		// displaying or storing the value.
		if (rightArrow == null)
			return;
		rightArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,1f);
		leftArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,1f);
		// Uses >= and <= so that an index already at a limit shows that arrow dimmed.
		if (settingValue >= settingLookup.Length-offset)
			rightArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,.5f);
		else if (settingValue <= 0)
			leftArrow.GetComponent<tk2dSprite>().color = new Color(0,0,0,.5f);
		update(axis, clamped);
	}

	void onHighlight () {
		controller.enabled = true;
		AudioController.Play("UI_Click_3");
		string spriteName = bg.GetCurrentSpriteDef().name;
		// A name that already ends in 'l', as "_sel" does, is left unchanged, so repeated
		// highlights do not stack suffixes.
		if (spriteName[spriteName.Length-1] != 'l')
			bg.SetSprite(spriteName+"_sel");
	}

	public void set (int value) {
		// IndexOf gives -1 for a value not in the lookup, and Horizontal(0) then clamps it to
		// index 0 without any animation.
		settingValue = Array.IndexOf<int>(settingLookup,value);
		Horizontal(0);
	}
	public bool isAtDefault(){
		return settingValue == defaultValue;
	}

	void onUnhighlight () {
		controller.enabled = false;
		string spriteName = bg.GetCurrentSpriteDef().name;
		// Strips the part from the last underscore on, undoing the "_sel" that onHighlight added.
		if (spriteName[spriteName.Length-1] == 'l')
			bg.SetSprite(spriteName.Substring(0,spriteName.LastIndexOf('_')));
		
		
	}
}
