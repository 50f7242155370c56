/*
 * Holds the snake animation on pauseOnFrame for roughly 45–145 Updates each time that frame comes
 * round.
 */
using UnityEngine;

public class BgAnimPrehistoricSnake : MonoBehaviour {

	[SerializeField] int pauseOnFrame;
	private int resumeIn;
	private bool amIAPausedSnake;
	private tk2dSprite spr;
	private tk2dSpriteAnimator anim;

	private void Awake() {
		spr = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();

	}
	
	private void Update () {
		if(anim.CurrentFrame != pauseOnFrame) {
			resumeIn = 0;
		}
		// After resuming, resumeIn ends at -2, so the still-shown pause frame is not paused again;
		// leaving the frame resets it to 0.
		if((anim.CurrentFrame == pauseOnFrame) && ! amIAPausedSnake && resumeIn >= 0) {
			pauseSnakeAnimation ();
		}
		if(amIAPausedSnake) {
			if(resumeIn-- < 0) {
				resumeSnakeAnimation();
			}
		}
	}
	private void pauseSnakeAnimation () {
		resumeIn = Random.Range(45, 145);
		anim.Pause();
		amIAPausedSnake = true;
	}
	private void resumeSnakeAnimation () {
		anim.Resume();
		amIAPausedSnake = false;
	}
}
