/*
 * Keeps all mission state in statics: missions grouped by group name, a fixed set of slots that
 * each show one current mission, and achievement slots. Gameplay reports progress through
 * incrementMission, testMissionWithValue and reset; getNewMissions fills slots with ready missions
 * of the lowest difficulty and saves. save writes slots, mission statuses, achievements and
 * counters into one PlayerPrefs string that load parses back. Missions and achievements are
 * registered first, startStatic creates the slots, then startMissions loads or draws missions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MissionMaster : MonoBehaviour {

	/// <summary>
	/// Keyed by group; getAMission skips any group that a slot holds as chosen or disabled.
	/// </summary>
	private static Dictionary<string, List<MissionVO>> missions = new Dictionary<string, List<MissionVO>>();
	public static MissionSlot[] slots = new MissionSlot[0];
	/// <summary>
	/// Raised by getNewMissions at each level and set back to 40 by resetAll.
	/// </summary>
	public static int currentGoal = 40;
	public static int slotsCount = 0;
	public static int currentLevel = 0;
	public static int difficultyLevel = 1;
	/// <summary>
	/// While true, slot progress, events sent through call and mission renewal stop; achievements
	/// still update.
	/// </summary>
	public static bool progressLocked = false;
	public static AchievementSlot[] achievements = new AchievementSlot[0];
	public static Dictionary<string, AchievementVO> achievementVOs = new Dictionary<string, AchievementVO>();

	/// <summary>
	/// Set to checkMission by startStatic when nothing else was installed.
	/// </summary>
	public static Func<MissionSlot, bool> defaultMissionCheck;
	public static Func<MissionInfos, MissionInfos> defaultMissionInfo;

	/// <summary>
	/// Id lookup table rebuilt by load before parsing; Dictionary.Add throws if two missions share
	/// an id.
	/// </summary>
	private static Dictionary<string, MissionVO> missionArray;
	private static Caller _caller;
	private static MissionVO _missionNull;
	private static bool started;

	public static bool initialized;

	public static bool resetting;
	
	public static Caller caller {
		get {
			if(_caller == null)
				_caller = new Caller();
			return _caller;
		}
	}

	/// <summary>
	/// Shared sentinel handed to slots that have no mission, created lazily with status noMission.
	/// </summary>
	static MissionVO missionNull {
		get {
			if(_missionNull == null) {
				_missionNull = new MissionVO("null", "null", 0, "null", 1, 0);
				_missionNull.missionStatus = MissionStatus.noMission;
			}
			
			return _missionNull;
		}
	}
	
	void Start () {
		DontDestroyOnLoad(gameObject);
	}


	public static void registerAchievement(AchievementSlot slot) {
		// Copies into a list and back, so the array grows by one entry per call.
		List<AchievementSlot> tmp = new List<AchievementSlot>(achievements);
		tmp.Add (slot);
		achievements = tmp.ToArray();
	}

	/// <summary>
	/// A saved state is restored when one exists, otherwise fresh missions are drawn;
	/// MissionPage.init waits for the Initialized event sent here.
	/// </summary>
	public static void startMissions () {
		if(!load ()) {
			getNewMissions();
		}
		initialized = true;
		caller.Call("Initialized");
	}
	
	/// <summary>
	/// Inserts a comma before every group of three digits counted from the right: 1234567 gives
	/// "1,234,567", 1234 gives "1,234", 123 stays as is.
	/// </summary>
	public static string spacify (int val) {
		string tmp = val.ToString();
		List<char> mychars = new List<char>(tmp.ToCharArray());
		
		int maxCount = mychars.Count;
		if(tmp.IndexOf("-") == 0)// contains negative
			maxCount--;
		while((maxCount-3) > 0 ) {
			maxCount -= 3;
			mychars.Insert(maxCount, ',');
		}
		return new string(mychars.ToArray());
	}

	public static bool aMissionHasFinished () {
		bool  ret = false;
		foreach(MissionSlot slot in slots) {
			if (slot.mission != null && slot.mission.missionStatus == MissionStatus.finishedThisRun) {
				return true;
			}
		}
		return ret;
	}

	public static bool checkMission (MissionSlot mission) {
		// lowerIsBetter missions pass once advancement is at or below goal, so a goal of 5 passes
		// at 5 or 3; the others need at least the goal.
		if(mission.mission.lowerIsBetter) {
			return (mission.mission.advancement <= mission.mission.goal);
		} else {
			return (mission.mission.advancement >= mission.mission.goal);
		}
	}
	
	public static MissionSlot getMissionSlot (string id) {
		foreach(MissionSlot slot in slots) {
			if(slot.mission.id == id) {
				return slot;
			}
		}
		return null;
	}

	public static MissionVO getMissionByGroup (string group) {
		foreach(MissionSlot slot in slots) {
			if(slot.mission.group == group) {
				return slot.mission;
			}
		}
		return null;
	}	
	
	public static MissionSlot getMissionSlotFromTrigger (string trigger) {
		foreach(MissionSlot slot in slots) {
			if(slot.mission.trigger == trigger) {
				return slot;
			}
		}
		return null;
	}
	
	public static MissionSlot getMissionSlot (int index) {
		return slots[index];
	}

	/// <summary>
	/// Sets advancement to an absolute value and refreshes the slot; with resetTo0After the value
	/// reaches simpleUpdate but is not kept.
	/// </summary>
	public static void testMissionWithValue (string name, int value, bool resetTo0After = false) {
		if(!progressLocked) {
			MissionSlot slot = getMissionSlotFromTrigger(name);
			
			if(slot != null) {
				slot.mission.advancement = value;
				slot.simpleUpdate ();
				if(resetTo0After) {
					slot.mission.advancement = 0;
				}
			}
		}

		// Matching achievements are updated even while progress is locked.
		if(achievements.Length > 0) {
			
			foreach(AchievementSlot slot in achievements) {
				if(slot.mission.trigger == name) {
					slot.mission.advancement = value;
					slot.simpleUpdate ();
					if(resetTo0After) {
						slot.mission.advancement = 0;
					}
				}
			}
		}
	}
	
	public static void incrementMission (string name, int inc = 1) {
		if(!progressLocked) {
			
			// A step of 1 is sent as an event named after the trigger rather than changing a slot
			// here; larger steps are added directly and capped at goal, so 8 plus 5 with a goal of
			// 10 gives 10.
			if(inc == 1) {
				call (name);
			}else {
					
				
				MissionSlot slot = getMissionSlotFromTrigger(name);
				if(slot != null) {
					slot.mission.advancement += inc;
					slot.mission.advancement = Mathf.Min(slot.mission.goal, slot.mission.advancement);
					slot.simpleUpdate ();
				}
			}
		}
		
		if(achievements.Length > 0) {
						
			foreach(AchievementSlot slot in achievements) {
				// Only achievements still in achievement status advance.
				if(slot.mission.missionStatus == MissionStatus.achievement) {
					if(slot.mission.trigger == name) {
						slot.mission.advancement += inc;
						slot.mission.advancement = Mathf.Min(slot.mission.goal, slot.mission.advancement);
						slot.simpleUpdate ();
					}
				}
			}
		}
	}

	public static void beginGameplay () {
		if(!progressLocked) {
			foreach(MissionSlot slot in slots) {
				slot.beginGameplay ();
			}
		}
		foreach(AchievementSlot slot in achievements) {
			slot.beginGameplay ();
		} 
	}
	
	/// <summary>
	/// Creates the group's list on first use; adding the same mission twice lists it twice.
	/// </summary>
	public static void addMission (MissionVO mission) {
		if(!missions.ContainsKey (mission.group)) {
			missions.Add (mission.group, new List<MissionVO>());
		}
		
		missions[mission.group].Add (mission);
	}

	/// <summary>
	/// Every mission with this key becomes ready, whatever its current status.
	/// </summary>
	public static void unlock (string key) {
		foreach(KeyValuePair<string , List<MissionVO>> pair in missions) {
			foreach(MissionVO mission in pair.Value) {
				if(mission.key == key) {
					mission.missionStatus = MissionStatus.ready;
				}
			}
		}
	}
	
	public static void getNewMissions () {
		// Raised even when progress is locked, before the early return.
		difficultyLevel++;
		if(progressLocked) {
			return;
		}
		
		bool isFirst = (currentLevel == 0);
		// With 3 slots the goal rises by 6 per level: 40, 46, 52.
		currentGoal += (slots.Length-1)*3;
		currentLevel ++;
		
		List<MissionSlot> missionToRenew = new List<MissionSlot>();
		List<MissionSlot> stillMissionToRenew = new List<MissionSlot>();
		
		// Slots with a chosen mission keep it with advancement cleared; on the first level every
		// other slot is refilled, later only slots whose mission is not finished are released and
		// refilled.
		foreach(MissionSlot slot in slots) {
			if(slot.mission.missionStatus == MissionStatus.chosen) {
				MissionVO currentMission = slot.mission;
				currentMission.advancement = 0;
				if(currentMission.advancement < currentGoal)
					stillMissionToRenew.Add(slot);
				else
					currentMission.missionStatus = MissionStatus.finishedThisRun;
			} else {
				if(!isFirst && slot.mission.missionStatus != MissionStatus.finished) {
					slot.releaseLastMission();
					missionToRenew.Add(slot);
				} else if(isFirst) {
					missionToRenew.Add(slot);
				}
			}
		}
		
		while(missionToRenew.Count > 0) {
			giveMission(missionToRenew[0]);
			missionToRenew.RemoveAt(0);
		}
		
		foreach(MissionSlot slot in stillMissionToRenew) {
			if(slot.mission.missionStatus == MissionStatus.finishedThisRun)
				slot.mission.missionStatus = MissionStatus.chosen;
			slot.mission.difficulty = slot.mission.advancement;
		}
		
		// Listeners refresh first, then the new state is saved.
		caller.Call("gotNewMissions");
		save();
	} 
	
	public static int getCompletedMissionCount () {
		int count = 0;
		foreach(KeyValuePair<string , List<MissionVO>> pair in missions) {
			foreach(MissionVO mission in pair.Value) {
				if(mission.missionStatus == MissionStatus.finished) {
					count++;
				}
			}
		}
		return count;
	}
	
	public static void giveNewMissionToSlot (MissionSlot slot) {
		MissionVO mission = getAMission();
		slot.receiveMission(mission);
	}
	
	public static void call (string name) {
		if(!progressLocked) {
			caller.Call(name);
		}
	}

	/// <summary>
	/// Collects ready missions from groups not already taken, lowering maxDif to each added
	/// mission's difficulty, then keeps those at the final maxDif, the lowest difficulty found, and
	/// picks one at random. Difficulties 3, 1, 1, 2 in that order add 3, 1 and 1, skip 2, and
	/// choose between the two at 1. Missions above 1000 are never picked; with none available the
	/// shared missionNull is returned.
	/// </summary>
	static MissionVO getAMission () {
		List<MissionVO> availableMissions = new List<MissionVO>();
		int maxDif = 1000;
		foreach(KeyValuePair<string , List<MissionVO>> pair in missions) {
			if(pair.Value.Count > 0 && !groupAlreadyTaken(pair.Key)) {
				foreach(MissionVO mission in pair.Value) {
					if(mission.missionStatus == MissionStatus.ready && mission.difficulty <= maxDif ) {
						availableMissions.Add(mission);
						maxDif = mission.difficulty;
					}
				}
				
			}
		}
		
		if(availableMissions.Count > 0) {
			List<MissionVO> myMissions = new List<MissionVO>();
			foreach(MissionVO missionS in availableMissions) {
				if(missionS.difficulty <= maxDif) {
					myMissions.Add(missionS);
				}
			}
			return (myMissions[(int)(myMissions.Count*UnityEngine.Random.value)]);
		}
		
		return missionNull;
	}

	/// <summary>
	/// A group counts as taken only when a slot holds one of its missions as chosen or disabled.
	/// </summary>
	static bool groupAlreadyTaken (string p) {
		foreach(MissionSlot slot in slots) {
			if(slot.mission != null && slot.mission.group == p) {
				if(slot.mission.missionStatus == MissionStatus.chosen || slot.mission.missionStatus == MissionStatus.disabled) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Layout is [slots],[mission
	/// VOs],[achievements],[difficultyLevel=…,currentLevel=…,currentGoal=…]; load reads each of the
	/// first three sections as a table of tables, so each serialize result must be a bracketed
	/// key=value group.
	/// </summary>
	public static void save () {
		string saveString ="[";
		bool at = false;
		foreach(MissionSlot slot in slots) {
			at = true;
			saveString += slot.serialize()+",";
		}
		// Drops the trailing comma only when something was written.
		if(at) {
			saveString = saveString.Substring(0, saveString.Length-1);
		}
		saveString += "]," ;
		
		saveString += "[";
		at = false;
		foreach(KeyValuePair<string, List<MissionVO>> pairVO in missions) {
			foreach(MissionVO vo in pairVO.Value) {
				at = true;
				saveString += vo.serialize()+",";
			}
		}
		if(at) {
			saveString = saveString.Substring(0, saveString.Length-1);
		}
		saveString += "]" ;

		saveString += ",[";
		foreach(AchievementSlot slot in achievements) {
			// The trailing comma left here is ignored by parse, which only reads pairs inside an
			// open bracket.
			saveString += slot.mission.serialize()+",";
		}
		saveString += "]" ;

		saveString += ",[difficultyLevel="+difficultyLevel+",currentLevel="+currentLevel+",currentGoal="+currentGoal+"]";
		
		PlayerPrefs.SetString ("missions", saveString);
	}
	
	/// <summary>
	/// Builds the id table, restores mission statuses, then fills slots from their saved ids, so
	/// the slots must already exist. A save with only three sections has no achievements part and
	/// reads the counters from section 2.
	/// </summary>
	public static bool load () {
		if(PlayerPrefs.HasKey("missions")) {
			// Replaced by the saved value at the end of load.
			difficultyLevel = 5;
			getMissionList ();
			Hashtable res = parse(PlayerPrefs.GetString ("missions"));
			parseVOs((Hashtable) res[1]);
			parseSlots((Hashtable) res[0]);
			Hashtable resCur;
			if(res.Count >= 4) {
				parseAchievements((Hashtable) res[2]);
				resCur = (Hashtable) res[3];
			} else {
				resCur = (Hashtable) res[2];
			}

			difficultyLevel = int.Parse((string) resCur["difficultyLevel"]);
			currentLevel = int.Parse((string) resCur["currentLevel"]);
			currentGoal = int.Parse((string) resCur["currentGoal"]);
			return true;
		}else {
			return false;
		}
	}

	static void parseAchievements (Hashtable res) {
		foreach(DictionaryEntry pair in res) {
			AchievementVO tmpVo = null;
			Hashtable entries = (Hashtable) pair.Value;
			// Entries with no matching registered achievement are skipped.
			achievementVOs.TryGetValue((string) entries["id"], out tmpVo);
			if(tmpVo != null) {
				tmpVo.missionStatus = (MissionStatus) int.Parse((string) entries["missionStatus"]);
				tmpVo.advancement = int.Parse((string) entries["advancement"]);
			}
		}

	}

	static void getMissionList () {
		missionArray = new Dictionary<string, MissionVO>();
		foreach(KeyValuePair<string, List<MissionVO>> pairVO in missions) {
			foreach(MissionVO vo in pairVO.Value) {
				missionArray.Add(vo.id, vo);
			}
		}
	}
	
	static void parseVOs (Hashtable res) {
		foreach(DictionaryEntry pair in res) {
			MissionVO tmpVo = null;
			Hashtable entries = (Hashtable) pair.Value;
			missionArray.TryGetValue((string) entries["id"], out tmpVo);
			if(tmpVo != null) {
				tmpVo.missionStatus = (MissionStatus) int.Parse((string) entries["missionStatus"]);
			}
		}
	}
	
	static void parseSlots (Hashtable res) {
		foreach(DictionaryEntry pair in res) {
			Hashtable entries = (Hashtable) pair.Value;
			// The saved index must fall inside slots, which startStatic sized from slotsCount.
			MissionSlot slot = slots[int.Parse((string) entries["index"])];
			string id = (string) entries["id"];
			// The id "null_0_null" and ids with no registered mission both leave the slot on
			// missionNull.
			if(id != "null_0_null") {
				MissionVO tmpVo = null;
				missionArray.TryGetValue(id, out tmpVo);

				if(tmpVo != null) {
					slot.receiveMission(tmpVo);
					slot.mission.advancement =int.Parse((string) entries["advancement"]);
				}else {
					slot.receiveMission(missionNull);
				}
			}else {
					slot.receiveMission(missionNull);
			}
		}
	}
	
	/// <summary>
	/// Turns the bracketed save text into nested Hashtables: each '[' opens a table, each ']' adds
	/// the finished table to its parent under the parent's count 0, 1, 2…, and "key=value" pieces
	/// between commas inside the innermost brackets become entries. "[[a=1,b=2],[c=3]]" gives
	/// res[0][0] = {a:"1", b:"2"} and res[0][1] = {c:"3"}; values stay strings, so callers
	/// int.Parse them.
	/// </summary>
	static Hashtable parse(string str) {
		Hashtable res = new Hashtable();
		int level = 0;
		int lastEqual = 0;
		char[] chars = str.ToCharArray();
		int cur = -1;
		int max = chars.Length;
		List<Hashtable> parents = new List<Hashtable>();
		Hashtable curTable = res;
		parents.Add(res);
		bool began = false;
		while((++cur) < max) {
			char curChar = chars[cur];
			
			if(curChar == '[') {
				curTable = new Hashtable();
				parents.Add(curTable);
				level++;
				lastEqual = cur;
				began = true;
			}else if(curChar == ']') {
				level--;
				if(began) {
					string[] spl = str.Substring(lastEqual+1, cur-lastEqual-1).Split(new char[]{'='});
					// Pieces without '=' are dropped, and only the text between the first and
					// second '=' is kept as the value.
					if(spl.Length > 1)
						curTable.Add(spl[0], spl[1]);
					lastEqual = cur;
				}
				if(parents.Count > 0) {
					curTable = parents[parents.Count-1];
					parents.Remove(curTable);
					
					Hashtable newTable = parents[parents.Count-1];
					newTable.Add(newTable.Count, curTable);
				}
				began = false;
				
			}else if(curChar == ',' && began) {
				string[] spl = str.Substring(lastEqual+1, cur-lastEqual-1).Split(new char[]{'='});
				if(spl.Length > 1)
					curTable.Add(spl[0], spl[1]);
				lastEqual = cur;
			}
		}
		return res;
	}
	
	/// <summary>
	/// Sends the reset name as an event, skipped while locked, and zeroes every achievement whose
	/// resetTrigger matches.
	/// </summary>
	internal static void reset (string reset) {
		call (reset);
		if(achievements.Length > 0) {
			foreach(AchievementSlot slot in achievements) {
				if(slot.mission.resetTrigger == reset) {
					slot.mission.advancement = 0;
					slot.simpleUpdate ();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once: creates slotsCount empty slots and installs checkMission unless a check was
	/// already set.
	/// </summary>
	internal static void startStatic () {
		if(!started) {
			if(defaultMissionCheck == null) {
				defaultMissionCheck = checkMission;
			}
			slots = new MissionSlot[slotsCount];
			int a = slots.Length;
			while(a-- > 0) {
				slots[a] = new MissionSlot();
			}
			started = true;
		}
	}
	
	internal static void giveMission (MissionSlot missionSlot) {
		giveNewMissionToSlot(missionSlot);
	}
	
	/// <summary>
	/// Missions with a key go back to locked and the rest to ready, all at advancement 0;
	/// achievements are zeroed with resetting set while their slots refresh. difficultyLevel is set
	/// to 0 so getNewMissions raises it to 1.
	/// </summary>
	internal static void resetAll () {
		foreach(KeyValuePair<string, List<MissionVO>> pair in missions) {
			foreach(MissionVO mission in pair.Value) {
				if(mission.key != string.Empty) {
					mission.missionStatus = MissionStatus.locked;
				} else {
					mission.missionStatus = MissionStatus.ready;
				}
				mission.advancement = 0;
			}
		}

		
		foreach(MissionSlot slot in slots) {
			slot.releaseLastMission();
		}

		
		resetting = true;
		foreach(AchievementSlot slot in achievements) {
			slot.mission.advancement = 0;
			slot.mission.missionStatus = MissionStatus.achievement;
			slot.simpleUpdate();
		} 
		resetting = false;


		currentGoal = 40;
		difficultyLevel = 0;
		getNewMissions();
	}
	
	/// <summary>
	/// Also true when there are no slots.
	/// </summary>
	public static bool noMissionEnabled {
		get {
			foreach(MissionSlot slot in slots) {
				if(slot.mission.missionStatus != MissionStatus.noMission) {
					return false;
				}
			}
			return true;
		}
	}
	
	/// <summary>
	/// True when any registered mission is ready to be drawn; false while progress is locked.
	/// </summary>
	public static bool newMissionsAvailable {
		get {
			if(progressLocked)
				return false;
			foreach(KeyValuePair<string, List<MissionVO>> pair in missions) {
				foreach(MissionVO mission in pair.Value) {
					if(mission.missionStatus == MissionStatus.ready) {
						return true;
					}
				}
			}
			
			return false;
		}
	}

	internal static MissionVO getAchievement(string title) {
		// The indexer throws for a title that was never registered.
		return achievementVOs[title];
	}

	internal static void registerAchievementVO(AchievementVO val) {
		// Keyed by title, so registering the same title twice throws.
		achievementVOs.Add (val.title, val);
	}

	internal static void verifyMissions() {
		if(newMissionsAvailable) {
			getNewMissions();
		}
	}
}
