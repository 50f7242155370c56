/*
 * Drives a tk2dAnimatedSprite and the Timeline on the same object together, playing a sprite clip
 * along with the timeline label of the same name. When the clip completes, it runs a one-shot
 * callback and stops the timeline.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(tk2dAnimatedSprite))]
public class Syncher : MonoBehaviour
{
    #region Fields

    public Timeline puppeteer;
    public tk2dAnimatedSprite sprite;

    private Action _onAnimationComplete;
    #endregion


    public Action onAnimationComplete{
		set{

            this._onAnimationComplete = value;
            sprite.animationCompleteDelegate = onAnimComplete;
		}
	}


    void Awake()
    {
        puppeteer = GetComponent<Timeline>();
        sprite = GetComponent<tk2dAnimatedSprite>();
    }

    private void Start()
    {
        // Keeps the timeline still until Play is called.
        puppeteer.Stop();
    }

    public void Play()
    {
        sprite.Play();
        puppeteer.Play();
    }

    public void Play(string name)
    {
        sprite.Play(name);
        sprite.animationCompleteDelegate = onAnimComplete;

        // For a clip in Single mode the timeline is posed on the label's frame and held there;
        // other clips play the timeline from that label. The label must exist.
        if (sprite.CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
            puppeteer.Stop(name);
        else
            puppeteer.Play(name);
    }

    public void Stop()
    {
        sprite.Stop();
    }

    public bool overrideEnabled
    {
        set
        {
            enabled = value;
            sprite.enabled = value;
            puppeteer.enabled = value;

        }
    }

    private void onAnimComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (_onAnimationComplete != null)
        {
            _onAnimationComplete();
            _onAnimationComplete = null;
        }

		sprite.animationCompleteDelegate = null;

		puppeteer.Stop();
    }
}
