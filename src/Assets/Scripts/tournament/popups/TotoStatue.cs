/*
 * Drives a statue's sprite, rays, beam and particles from named events that its Timeline fires,
 * and exposes activate and deactivate, which either play the "add"/"remove" animations or jump
 * straight to their end labels.
 */
using UnityEngine;

public class TotoStatue : MonoBehaviour
{
	[SerializeField]
	string idlePose, activePose;

	tk2dSprite spr;
	Timeline tim;
	Renderer raysRender, beamRender;
	ParticleSystem parts;

	public bool isCPU;

	bool isActive;

	void Awake()
	{
		spr = transform.FindChild("inside").GetComponent<tk2dSprite>();
		tim = GetComponent<Timeline>();

		raysRender = transform.FindChild("rays").renderer;
		beamRender = transform.FindChild("beam").renderer;
		parts = transform.FindChild("particles").GetComponent<ParticleSystem>();
		parts.enableEmission = false;

		// Each listener runs when the timeline reaches that event; the active pose gets a "_cpu"
		// suffix when isCPU is set.
		tim.caller.Listen("setSpriteActive", () => {
			spr.SetSprite(activePose + (isCPU ? "_cpu" : string.Empty));
		});
		tim.caller.Listen("setSpriteIdle", () => {
			spr.SetSprite(idlePose);
		});
		tim.caller.Listen("deactivateRays", () => {
			raysRender.enabled = false;
		});
		tim.caller.Listen("activateRaynSpotlight", () => {
			parts.enableEmission = raysRender.enabled = beamRender.enabled = true;
		});
		tim.caller.Listen("deactivateSpotlight", () => {
			beamRender.enabled = parts.enableEmission = false;
		});
	}

	void Start()
	{
		tim.Stop(0);
	}

	public void activate(bool instant)
	{
		if(!instant)
		{
			// If the statue is already active, playback resumes two frames past the "add" label
			// instead of restarting at it.
			if(isActive)
				tim.Play(tim.frameOfLabel("add") + 2);
			else
				tim.Play("add");
		}
		else
			tim.Stop("addEnd");

		isActive = true;
	}

	public void deactivate(bool instant)
	{
		isActive = false;

		if(!instant)
			tim.Play("remove");
		else
			tim.Stop("removeEnd");
	}
}
