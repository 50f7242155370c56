/*
 * A join or quit button in a character-select room, pressed when a character dashes into it.
 * registerTo must run first. touch ignores presses while the room's canBePushed is false, and it
 * sends the press to the room's join or quit method based on joins and isCPU. It then locks the
 * room and bumps the button; comeBack returns the button and re-enables pushing after a wait. The
 * now* methods switch the mode and the icon.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class CharSelectButton : DashReacter
{
	CharSelectRoom myRoom;
	Puppet pup;
	Vector3 origPos;
	tk2dSprite joinLogo;



	[SerializeField]
	bool joins =true;

	public bool isCPU;

	internal void registerTo (CharSelectRoom charSelectRoom)
	{
		pup = GetComponent<Puppet>();
		myRoom = charSelectRoom;
		origPos = transform.localPosition;
		joinLogo = transform.FindChild("Manette").GetComponent<tk2dSprite>();
	}

	public override string touch (MainChar mChar, Vector3 normal)
	{
		if(!myRoom.canBePushed)
			return string.Empty;
		if(joins)
		{
			if(isCPU)
			{
				// A computer join is refused when another player owns the room; a myPlayer of 0
				// means the room is empty.
				if((mChar.mp.myPlayer != myRoom.myPlayer && myRoom.myPlayer!=0))
					return string.Empty;

				myRoom.joinComputer(mChar);
			}
			else
				myRoom.join(mChar);
		}
		else
		{
			if(!isCPU)
			{
				if(mChar.mp.myPlayer != myRoom.myPlayer)return string.Empty;
				myRoom.quit();
			}
			else
			{
				myRoom.quitComputer();
				
			}
		}
		myRoom.canBePushed = false;
		pup.Tween(transform,.05f,new TweenParms().Prop("localPosition",origPos+new Vector3(0,10,0)).Ease(EaseType.EaseOutQuad).OnComplete(new TweenDelegate.TweenCallback(comeBack)),"bump");
		return "button";
		
	}

	public void nowQuitButton()
	{
		joins = false;
		if(!isCPU)
			joinLogo.SetSprite("unjoin_"+myRoom.myIndex);
		else
			joinLogo.SetSprite("unjoin_brown");
	}

	public void nowJoinButton()
	{
		joins = true;
		joinLogo.SetSprite("join_manette");
	}


	void comeBack ()
	{
		pup.Tween(transform,.18f,new TweenParms().Prop("localPosition",origPos).Ease(EaseType.EaseInQuad).OnComplete(new TweenDelegate.TweenCallback(delegate() {
			pup.WaitToDo(delegate() {
				myRoom.canBePushed = true;
			},30,null);
		})),"bump");
		
	}

	internal void nowDisable ()
	{
		joinLogo.SetSprite("join_cpu_"+myRoom.color);
	}

	internal void nowJoinButtonCPU ()
	{
		joins = true;
		joinLogo.SetSprite("join_cpu");
	}
}
