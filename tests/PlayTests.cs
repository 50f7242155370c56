/*
 * Tests that input reaches the right player, that the player registry counts and ranks players and
 * teams, and that a spawned character walks, jumps, dashes and lands. Each test starts by
 * resetting the stub host and the static registries, through Host.Clear or Players.Level. This
 * matters because PlayerManager, MultiPlayerInterface and the stub Input keep their state across
 * tests. Keys, axes and acceleration set during a test are released before it ends so that later
 * assertions and tests start from rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// P1-P7: input, player registry, and the character of the "MainChars/MainChar" prefab in a level.
public class PlayTests
{
	// P1: pads and the keyboard per player, dead zones, which player pressed; touch buttons; accelerometer
	[Fact]
	public void PadsKeyboardTouchAndTiltReachThePlayers()
	{
		Host.Clear();
		PlayerManager.everyoneCanInteract = false;
		PlayerManager.playerInfos = new List<PlayerInfo> { new PlayerInfo(1, 1), new PlayerInfo(2, 2, true), new PlayerInfo(3, 3) };
		// This pad is bound to player 3 only, while "any" keeps no fixed player and reads every
		// player.
		MultiPlayerInterface p3 = World.Make("pad3", null, typeof(MultiPlayerInterface)).GetComponent<MultiPlayerInterface>();
		p3.myPlayer = 3;
		MultiPlayerInterface any = World.Make("any", null, typeof(MultiPlayerInterface)).GetComponent<MultiPlayerInterface>();

		Input.SetKey(KeyCode.Joystick3Button2, true);       // player 3 presses x
		Input.SetAxis("Joy3X", 0.2f);                       // inside the dead zone
		Input.SetAxis("Joy2Y", 0.9f);                       // player 2 is the computer
		Input.SetKey(KeyCode.Space, true);                  // keyboard a plays as player 1
		Assert.True(p3.GetButton(ControllerButton.x));
		Assert.False(p3.GetButton(ControllerButton.a));
		// A stick value of 0.2 is inside the dead zone, so the axis reads exactly 0.
		Assert.Equal(0f, p3.GetAxis(ControllerAxis.LeftStickX));
		Assert.True(any.GetButton(ControllerButton.a));
		// Answering "any" through the keyboard also records that player 1 pressed the button.
		Assert.Equal(1, MultiPlayerInterface.whichPlayerPressed);
		// The instance read for any player ignores player 2's 0.9, but the static read below still
		// returns it.
		Assert.Equal(0f, any.GetAxis(ControllerAxis.LeftStickY));
		Assert.Equal(0.9f, MultiPlayerInterface.GetAxisStatic(ControllerAxis.LeftStickY));
		int who;
		Assert.True(MultiPlayerInterface.GetButtonStatic(ControllerButton.x, out who));
		Assert.Equal(3, who);
		Input.SetKey(KeyCode.Joystick3Button2, false);
		Input.SetKey(KeyCode.Space, false);
		Input.SetAxis("Joy3X", 0); Input.SetAxis("Joy2Y", 0);
		Input.SetKey(KeyCode.LeftArrow, true);              // second keyboard half: player 6, also player 2
		// The left arrow drives player 2's stick X to -1, and reading it switches the keyboard
		// flag on.
		Assert.Equal(-1f, OuyaKeys.GetAxis(ControllerAxis.LeftStickX, 2));
		Assert.True(OuyaKeys.useKeyboard);
		Input.SetKey(KeyCode.LeftArrow, false);

		GameObject button = World.Make("jumpButton", null, typeof(SurfaceController));
		// One frame is run before the mouse messages are sent to the touch button.
		World.Frames(1);
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseDrag");
		Assert.True(SurfaceControls.GetButtonDown("jumpButton") && SurfaceControls.GetButton("jumpButton"));
		World.Frames(1);
		// A button counts as down only in the frame it was pressed, while the ongoing drag keeps
		// it held.
		Assert.False(SurfaceControls.GetButtonDown("jumpButton"));
		Assert.True(SurfaceControls.GetButton("jumpButton"));

		Input.SetAcceleration(new Vector3(0.5f, -0.1f, 0.9f));
		// These asserted values fix the tilt mapping: the reported z is 0.
		Assert.Equal(new Vector3(1f, -0.14f, 0f), AccelControls.value);
		Input.SetAcceleration(new Vector3(0.02f, 0.02f, 1f));
		// A tilt of 0.02 on both axes is small enough to report zero.
		Assert.Equal(Vector3.zero, AccelControls.value);
		Input.SetAcceleration(Vector3.zero);
	}

	// P2: who plays (human or computer), in which team, and the teams ranked by points and by tokens
	[Fact]
	public void RegistersPlayersAndRanksTeams()
	{
		Host.Clear();
		// Gives Master a new Caller bus, because the listeners of earlier tests went away with
		// their objects.
		Players.MasterRunning();
		PlayerManager.everyoneCanInteract = false;
		PlayerManager.playerInfos = new List<PlayerInfo>();
		PlayerManager.wipeTeams();
		// All four colours get slots with player -1, so they count as unassigned until
		// SetPlayerInfo runs.
		for (int c = 1; c <= 4; c++) PlayerManager.addPlayer(new PlayerInfo(c, -1));
		PlayerInfo blue = PlayerManager.getPlayerInfoFromColor(1), red = PlayerManager.getPlayerInfoFromColor(2);
		blue.SetPlayerInfo(1, false);
		red.SetPlayerInfo(2, true);
		// Only the two slots given a player are counted, which leaves colours 3 and 4 free.
		Assert.Equal(2, PlayerManager.numPlayers);
		Assert.Equal(1, PlayerManager.numHumanPlayers);
		Assert.Equal(new List<int> { 3, 4 }, PlayerManager.availablePlayerSlots);
		Assert.Same(red, PlayerManager.theCompPlayer);
		Team t1 = new Team(), t2 = new Team();
		// Team indexes 0 and 1 resolve to t1 and t2 in the order they were created, as the next
		// asserts check.
		PlayerManager.addPlayerToTeam(0, blue);
		PlayerManager.addPlayerToTeam(1, red);
		Assert.Same(t2, PlayerManager.getTeamFromPlayer(2));
		Assert.Same(t1, PlayerManager.getTeamFromColor(1));
		blue.mChar = Host.Asset("blue", g => g.AddComponent<MainChar>()).GetComponent<MainChar>();
		red.mChar = Host.Asset("red", g => g.AddComponent<MainChar>()).GetComponent<MainChar>();
		blue.mChar.points = 100;
		red.mChar.points = 300;
		bool change;
		// With 300 points against 100, red's team t2 ranks first.
		Assert.Equal(new[] { t2, t1 }, PlayerManager.ScorePointsRanks(out change));
		Assert.Same(t2, PlayerManager.bestScoreTeam);
		t1.tokens.Add("level_01");
		// A single token puts t1 ahead of t2's 300 points, so tokens outweigh points in the
		// overall rank.
		Assert.Same(t1, PlayerManager.OverallPointsRanks(out change)[0]);
		t2.tokens.AddRange(new[] { "level_02", "level_03" });
		// With two tokens against one, t2 leads again, and change is asserted true.
		Assert.Equal(new[] { t2, t1 }, PlayerManager.OverallPointsRanks(out change));
		Assert.True(change);
	}

	// P3: the stick walks, A jumps, the character lands where the ground is and stays in the arena
	[Fact]
	public void WalksJumpsAndLandsOnTheGround()
	{
		Players.Level();
		GameObject ground = Players.Box("ground", 15, new Vector3(640, -600, 136), new Vector3(1200, 40, 40));
		// Spawn runs "set", lands the character on the ground's top plus 15, then runs "go".
		MainChar mc = Players.Spawn(1, new Vector3(1180, -565, 136), ground);
		Assert.True(mc.onGround);
		Input.SetAxis("Joy1X", 1f);
		World.Frames(20);
		Assert.Equal("walk", Players.Anim(mc));
		Assert.True(mc.looksStraight);
		// Starting from x 1180, the character moves 60 units in 20 frames, which is 3 units per
		// frame.
		Assert.Equal(1240f, mc.transform.position.x);
		Input.SetAxis("Joy1X", 0f);
		float y = mc.transform.position.y;
		Input.SetKey(KeyCode.Joystick1Button0, true);
		World.Frames(10);
		Input.SetKey(KeyCode.Joystick1Button0, false);
		Assert.False(mc.onGround);
		Assert.True(mc.transform.position.y > y + 20);
		Assert.Equal("jump", Players.Anim(mc));
		// Land steps frames until the character is close to the top, then snaps it there and sends
		// the contact.
		Players.Land(mc, ground);
		Assert.True(mc.onGround);
		// The idle clip needs one more frame after landing.
		World.Frames(1);
		Assert.Equal("idle", Players.Anim(mc));
		Assert.Empty(Host.errors);
	}

	// P4: X dashes the way the stick points (snapped to an axis), a Bouncer sends the dash back, a wall ends it
	[Fact]
	public void DashesBouncesAndStopsOnAWall()
	{
		Players.Level();
		GameObject ground = Players.Box("ground", 15, new Vector3(640, -600, 136), new Vector3(1200, 40, 40));
		// The bouncer sits to the right of the spawn point at 300, and the wall sits to the left
		// at 150.
		GameObject bouncer = Players.Box("bouncer", 15, new Vector3(420, -560, 136), new Vector3(20, 100, 40));
		bouncer.AddComponent<Bouncer>();
		GameObject wall = Players.Box("wall", 15, new Vector3(150, -560, 136), new Vector3(20, 100, 40));
		MainChar mc = Players.Spawn(1, new Vector3(300, -565, 136), ground);
		Input.SetAxis("Joy1X", 0.8f);
		Input.SetAxis("Joy1Y", -0.4f);
		Input.SetKey(KeyCode.Joystick1Button2, true);
		World.Frames(7);
		Input.SetKey(KeyCode.Joystick1Button2, false);
		Input.SetAxis("Joy1X", 0f);
		Input.SetAxis("Joy1Y", 0f);
		Assert.True(mc.dashing);
		// The stick reading (0.8, -0.4) snaps to its dominant X axis, so the dash goes right with
		// no vertical speed.
		Assert.Equal(new Vector3(950, 0, 0), mc.rigidbody.velocity);
		Assert.Equal("dash", Players.Anim(mc));
		Assert.True(mc.myDashLine.renderer.enabled);
		Assert.True(mc.transform.FindChild("attackCollision").collider.enabled);
		// Steps frames until the character's bounds meet the bouncer, then sends the collision.
		Players.Hit(mc, bouncer);
		World.Frames(2);
		Assert.True(mc.dashing);
		Assert.True(mc.rigidbody.velocity.x < -900);
		Players.Hit(mc, wall);
		Assert.False(mc.dashing);
		Assert.False(mc.myDashLine.renderer.enabled);
		Assert.False(mc.transform.FindChild("attackCollision").collider.enabled);
		World.Frames(5);
		// Physics takes over again a few frames after the dash ends.
		Assert.True(mc.physicsAffected);
		Assert.Empty(Host.errors);
	}
}
