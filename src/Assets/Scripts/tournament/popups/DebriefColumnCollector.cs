using UnityEngine;

//the column of the collector debrief: a rocket that climbs the medal steps, then takes off
public class DebriefColumnCollector : DebriefColumn
{
	public static DebriefColumnCollector instance;
	ParticleSystem[] flames;

	protected override void Awake()
	{
		base.Awake();
		instance = this;
		flames = GetComponentsInChildren<ParticleSystem>();
	}

	public override void reset()
	{
		base.reset();
		foreach(ParticleSystem f in flames) f.enableEmission = false;
	}

	//lights the rocket; FPI raises it
	public void propel()
	{
		foreach(ParticleSystem f in flames) f.enableEmission = true;
	}
}
