/*
 * One colour slot on the character-select screen, held by a human, by a computer, or by nobody. It
 * keeps PlayerManager, the statue, the checkmark, FPI and its buttons in step. Awake registers the
 * three buttons, hides them according to event mode, and adds an empty PlayerInfo for its colour.
 * join and joinComputer first remove the other kind of occupant; quit and quitComputer undo a join
 * and set myPlayer back to 0, meaning empty. The compileComputers events give a free player slot
 * to computer rooms and re-add empty info for empty rooms.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class CharSelectRoom : UI
{
	CharSelectButton joinButton;
	CharSelectButton joinButtonDemo;
	CharSelectButton quitButton;
	[SerializeField]
	public int myIndex = 0;
	TotoStatue myStatue;
	JoinCheckmark myJoinCheckmark;
	Vector3 origPos;

	public int myPlayer;
	MainChar myChar;
	[NonSerialized]
	public bool canBePushed = true;
	CharSelectButton joinButtonCPU;
	bool computerJoined;





	/// <summary>
	/// myIndex 1 maps to blue, 2 to red, 3 to yellow, and any other value, including 0, to green.
	/// </summary>
	public string color
	{
		get{
			if(myIndex == 1)
				return "blue";
			if(myIndex == 2)
				return "red";
			if(myIndex == 3)
				return "yellow";
			return "green";
		}
	}

	protected override void Awake()
	{
		myStatue = transform.parent.FindChild("Statue").GetComponent<TotoStatue>();
		myJoinCheckmark = transform.parent.FindChild("JoinCheckMarkBox").GetComponent<JoinCheckmark>();
		joinButton = transform.FindChild("button_enter").GetComponent<CharSelectButton>();
		joinButtonDemo = transform.FindChild("button_enter_demo").GetComponent<CharSelectButton>();
		joinButtonCPU = transform.FindChild("button_enter_cpu").GetComponent<CharSelectButton>();

		joinButton.registerTo(this);
		joinButtonDemo.registerTo(this);
		joinButtonCPU.registerTo(this);

		joinButtonCPU.isCPU = true;
		origPos = transform.parent.localPosition;
		Master.caller.Listen("compileComputers",onCompileComputer);
		Master.caller.Listen("compileComputersReturn",onCompileComputerReturn);
		PlayerManager.addPlayer(new PlayerInfo(myIndex,-1));

		if(Master.eventMode)
		{
			transform.FindChild("button_enter").gameObject.SetActive(false);
			transform.FindChild("button_enter_cpu").gameObject.SetActive(false);

		}else
		{
			transform.FindChild("button_enter_demo").gameObject.SetActive(false);
		}
		base.Awake();
	}

	void onCompileComputerReturn ()
	{
		if(myPlayer == 0)
		{
			PlayerManager.addPlayer(new PlayerInfo(myIndex,-1));
		}

	}

	void onCompileComputer ()
	{

		if(PlayerManager.getPlayerInfoFromColor(myIndex).isAI && PlayerManager.availablePlayerSlots.Count>0)
		{
			PlayerManager.getPlayerInfoFromColor(myIndex).player = PlayerManager.availablePlayerSlots[0];
		}
	}

	public void join(MainChar mchar)
	{
		bool instant=false;
		// swapSame keeps the statue and checkmark up, because they are activated again right away.
		if(computerJoined)quitComputer(false,false,true);
		myPlayer = mchar.mp.myPlayer;
		PlayerManager.getPlayerInfoFromColor(myIndex).SetPlayerInfo(myPlayer,false);
		myChar = mchar;
		myStatue.isCPU = false;
		// The character leaves its previous room with isSwapping set; the new colour is then
		// applied below.
		if(mchar.myRoom != null)
		{
			mchar.myRoom.quit(false,true);
		}
		myStatue.activate(instant);
		myJoinCheckmark.sendJoined(false,color);
		FPI.instance.addPlayer(myPlayer,instant);

		mchar.myRoom = this;
		mchar.setColor(myIndex,true);
		if(!Master.eventMode)
			joinButton.nowQuitButton();
		else
			joinButtonDemo.nowQuitButton();
		joinButtonCPU.nowDisable();
	}

	public void joinComputer(MainChar mchar)
	{
		bool instant=false;
		// A human occupant is removed with swapSame so that the statue stays active.
		if(!computerJoined && myChar!=null)quit(false,false,true);
		// -1 marks a computer occupant, and quitComputer passes it to FPI.removePlayer.
		myPlayer = -1;
		PlayerManager.getPlayerInfoFromColor(myIndex).SetPlayerInfo(-1,true);
		myChar = null;
		myStatue.isCPU = true;
		myStatue.activate(instant);
		computerJoined = true;
		AudioController.Play("ui_select");
		myJoinCheckmark.sendJoined(true,color);
		joinButtonCPU.nowQuitButton();
	}
	public void quit(bool instant=false,bool isSwapping = false, bool swapSame = false)
	{
		if(myChar!=null)
		{
			if(!swapSame)
			{
				myStatue.deactivate(instant);
				myJoinCheckmark.sendUnJoined();
			}
			if(PlayerManager.getPlayerInfoFromColor(myIndex) != null)
			{
				PlayerManager.getPlayerInfoFromColor(myIndex).SetPlayerInfo(-1,false);

			}
			
			FPI.instance.removePlayer(myPlayer,instant);
			myChar.myInfo.color = 0;
			myChar.setColor(0,isSwapping);
			myChar.myRoom = null;
			myChar = null;

			if(!Master.eventMode)
				joinButton.nowJoinButton();
			else
				joinButtonDemo.nowJoinButton();
			joinButtonCPU.nowJoinButtonCPU();
			// 0 marks the room as empty, which onCompileComputerReturn checks.
			myPlayer = 0;
		}
	}
	
	public void quitComputer(bool instant=false,bool isSwapping = false, bool swapSame = false)
	{
		if(computerJoined)
		{
			computerJoined = false;
			if(!swapSame)
			{
				myStatue.deactivate(instant);
				myJoinCheckmark.sendUnJoined();
			}

			if(PlayerManager.getPlayerInfoFromColor(myIndex) != null)
			{
				PlayerManager.getPlayerInfoFromColor(myIndex).SetPlayerInfo(-1,false);
			}
			
			AudioController.Play("ui_deselect");
			FPI.instance.removePlayer(myPlayer,instant,true);
			myChar=null;
			joinButtonCPU.nowJoinButtonCPU();
			myPlayer = 0;
			
		}
	}
}
