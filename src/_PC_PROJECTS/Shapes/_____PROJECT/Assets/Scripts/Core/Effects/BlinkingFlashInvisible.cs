using UnityEngine;

// Blinks the renderer of its object: after `delay` ticks it is hidden and shown in turn every `rate` ticks,
// for `frames` ticks in all, then it stays shown. The ticks are those of its Puppet, or of externalPuppet when
// one is given, so the blinking pauses with it.
public class BlinkingFlashInvisible : MonoBehaviour {
	public Puppet externalPuppet;
	Puppet running;
	int timeLeft;
	int rate;
	int count;
	bool hid;

	public void Blink(int frames, int rate, int delay){
		stop();
		timeLeft = frames;
		this.rate = Mathf.Max(rate, 1);
		count = -delay;
		running = externalPuppet != null ? externalPuppet : GetComponent<Puppet>();
		running.SetUpdate(step, "blink" + GetInstanceID());
	}

	void step(){
		if(count >= 0){
			hid = (count / rate) % 2 == 0;
			renderer.enabled = !hid;
		}
		count++;
		if(--timeLeft <= 0)
			stop();
	}

	public void stop(){
		if(running != null){
			running.SetUpdate(null, "blink" + GetInstanceID());
			running = null;
		}
		if(hid){
			renderer.enabled = true;
			hid = false;
		}
	}
}
