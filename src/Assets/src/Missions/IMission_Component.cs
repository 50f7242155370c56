/// <summary>
/// A MissionStripe finds these among its children and inits each one with itself.
/// </summary>
public interface IMission_Component {
	void init (MissionStripe item);
	void update ();
	void newMission ();
	void highlight ();
}
