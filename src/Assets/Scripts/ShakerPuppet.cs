// A Shaker for a piece of the interface, which can also be held still and let go again.
public class ShakerPuppet : Shaker {
	bool paused;

	public void pause(){
		paused = true;
	}

	public void resume(){
		paused = false;
	}

	protected override void FixedUpdate(){
		if(!paused)
			base.FixedUpdate();
	}
}
