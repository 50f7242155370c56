/*
 * A dashable button that steps the level selection left or right, or opens the game parameters
 * when goUp is set. After a touch it ignores further touches for a cooldown, and it bumps itself
 * 10 units along its axis before easing back to origPos.
 */
using Holoville.HOTween;
using UnityEngine;

using Holoville.HOTween.Core;

public class LevelSelectButton : DashReacter {

	Puppet pup;

    bool cooldowning;

    void Awake()
    {
        pup = GetComponent<Puppet>();
        origPos = transform.localPosition;
    }

    Vector3 origPos;

    [SerializeField]
    private bool goLeft;

    [SerializeField]
    private bool goUp;

    public override string touch(MainChar mChar, Vector3 normal) {

        if(cooldowning) return string.Empty;

        if(!goUp){

            Master.caller.Call(goLeft?"levelGoLeft":"levelGoRight");
        }else{
			FPI.instance.showGameParameters0();
			PuppetMaster.WaitToDo(FPI.instance.showGameParameters,3);
        }


        cooldowning = true;
		pup.WaitToDo(stopCoolDown,12);

		// goUp takes priority over goLeft: up moves along transform.up, left along -right and
		// right along +right.
		Vector3 aim = origPos + transform.right * -10f;
		if(goUp) aim = origPos + transform.up * 10;
		else
			if(!goLeft) aim = origPos + transform.right * 10;

		pup.Tween(transform,0.05f,new TweenParms().Prop("localPosition",aim).Ease(EaseType.EaseOutQuad).OnComplete(comeBack),"bump");

        return string.Empty;
    }

    void comeBack(TweenEvent p_callbackData) {
		pup.Tween(transform,0.18f,new TweenParms().Prop("localPosition",origPos).Ease(EaseType.EaseInQuad),"bump");
    }

    void stopCoolDown()
    {
        cooldowning = false;
    }

}
