/*
 * A Puck is one gauge segment that holds val, clamped from 0 to total. It shows val by choosing a
 * frame of its tk2dAnimatedSprite clip in proportion to it.
 */
using UnityEngine;

public class Puck : UI {
	
	public float total;	//the most a puck can have
	private float _val;	
	public GameObject puckPack;

	private Transform mask;

	Vector3 zeroTransformPos;
	Vector3 zeroTransformScale;
	Vector3 fullTransformPos;
	Vector3 fullTransformScale;

	private bool full;
	private tk2dAnimatedSprite anim;
	private int totalFrames;
	
	public override void init()
	{
		// inited is set directly instead of calling base.init.
		inited = true;
		anim = GetComponent<tk2dAnimatedSprite>();
		if(puckPack)
		{
		}
		else if(anim)
		{
			anim.SetFrame(0);
			// The frame count is read only when no puckPack is set.
			totalFrames = anim.CurrentClip.frames.Length;
		}
	}
	
	public float val{
		get{
			return _val;
		}
		set{
			value = value > total ? total : value;
			value = value < 0 ? 0 : value;
			_val = value;
			float percent = value / total;
			//calculate linear
			if(anim)
			{
				// For example, with 5 frames and val 30 of 100, ceil(4 × 0.3) gives frame 2, so
				// any nonzero value shows at least frame 1.
				anim.SetFrame(Mathf.CeilToInt((totalFrames - 1) * percent));
			}
		}
	}

	private void showFull()
	{
	}
}
