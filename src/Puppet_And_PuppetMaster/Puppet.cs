/*
 * Puppet is a MonoBehaviour that lets a game object schedule delayed actions, per-tick updates and
 * HOTween tweens through one shared PuppetMaster, and have them all pause and resume together with
 * the object. Each puppet belongs to one ActiveState, to several (Multi) or to all (Generic). On
 * each "changeGameState" call it compares that with PuppetMaster.gameState and runs HardPause or
 * HardResume when the result flips. Delays and updates are kept both in the puppet's own tag-keyed
 * dictionaries and in the master's tick lists, so suspending means taking an entry off the master
 * lists while keeping the record. Pool and similiInit tear down and restore that state when the
 * object is reused.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Holoville.HOTween;
using Holoville.HOTween.Core;

	public class Puppet : MonoBehaviour
	{
		/// <summary>
		/// Shared by all puppets; the first puppet to init creates the PuppetMaster object if none
		/// is set yet.
		/// </summary>
		static internal PuppetMaster puppetMaster;

		/// <summary>
		/// States this puppet runs in; read only when activeState is Multi.
		/// </summary>
		public ActiveState[] activeStates; 
		
		/// <summary>
		/// One Caller per ActiveState, filled through SetCaller; Listen and CancelListen go through
		/// the Caller of this puppet's activeState and do nothing when none is registered.
		/// </summary>
		static Dictionary<ActiveState,Caller> callers = new Dictionary<ActiveState, Caller>();
		
		public ActiveState activeState = ActiveState.Play; 

		/// <summary>
		/// Tweens by tag, each with the paused flag that SuspendTweens records so ResumeTweens
		/// knows which ones to play again.
		/// </summary>
		Dictionary<string,TweenPausedCouple> tweens;

		/// <summary>
		/// Local copies of every listener added, so SuspendListens, ResumeListens and DeleteListens
		/// can unhook and rehook them on the Caller.
		/// </summary>
		Dictionary<string,List<Action>>	  listens;
		Dictionary<string,List<Action<string>>> listenStrings;
		
		internal Dictionary<string,Delay> myDelays = new Dictionary<string, Delay>();
		internal Dictionary<string,PuppetAction> myUpdates = new Dictionary<string, PuppetAction>();		//delays and updates that the puppets has, to control them
		/// <summary>
		/// Delays suspended on purpose through SuspendWaitToDo; ResumeWaitToDoOnPause skips these,
		/// so a game-state resume does not restart them.
		/// </summary>
		internal List<Delay> inactiveDelays = new List<Delay>();

		bool _visible = true;
		Renderer[] renders;
		
		[NonSerialized]
		public bool pooled;
		
		/// <summary>
		/// Prefix for generated tags: each untagged WaitToDo appends "0", giving "_auto_0", then
		/// "_auto_00" and so on, so every generated tag differs from the earlier ones on this
		/// puppet.
		/// </summary>
		private string ids="_auto_";		//static puppet DelayID start
		
		public bool isActive = true;
		
		private bool inited;
		
		private Rigidbody rig;
		/// <summary>
		/// Velocity saved when the puppet pauses, restored on resume.
		/// </summary>
		private Vector3 vel;

		void Awake ()
		{
			init();
		}
		/// <summary>
		/// Can be called more than once: later calls only resume the puppet if it is inactive and
		/// active under the current state. getStaticPuppet relies on this, because AddComponent
		/// runs Awake, and so this method, before activeState is assigned, and the second call then
		/// corrects the state.
		/// </summary>
		internal virtual void init()
		{
			if(inited)
			{
				if(!isActive && checkIfActive(PuppetMaster.gameState))HardResume();
				return;
			}
			inited = true;
			rig = rigidbody;
			if(puppetMaster == null)
			{
				puppetMaster = new GameObject("PuppetMaster",typeof(PuppetMaster)).GetComponent<PuppetMaster>();
			}
			// Subscribes before the first check so every later gameState change reaches
			// onChangeGameState.
			PuppetMaster.caller.Listen("changeGameState", onChangeGameState);
			if(!checkIfActive(PuppetMaster.gameState))HardPause();
		}
		/// <summary>
		/// Acts only on a change: checkIfActive overwrites isActive, so the previous value is read
		/// first, and a puppet that stays active or inactive is left alone. Pooled puppets ignore
		/// state changes.
		/// </summary>
		void onChangeGameState()
		{
			if(pooled) return;
			bool prev = isActive;
			bool now =  checkIfActive(PuppetMaster.gameState);
			if(!now){
				if(prev)HardPause();
			}
			else
			{
				if(!prev)HardResume();
			}
		}

		/// <summary>
		/// Schedules action after time ticks of FixedUpdate (fix true) or Update (fix false). A tag
		/// already in use is replaced: the old delay is flagged off and taken off its master list
		/// first, so only the newest fires; a null action does only that and returns. order indexes
		/// order+1 into four lists, so it must be -1 to 2.
		/// </summary>
		[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
		public void WaitToDo(Action action, int time, string tag = null,int order = 0,bool fix=true)
		{
			if(tag == null) {ids += "0";tag = ids;}
			if(myDelays==null)myDelays = new Dictionary<string, Delay>();
			if(myDelays.ContainsKey(tag)){
				myDelays[tag].act.act = false;
				if(myDelays[tag].act.fix)puppetMaster.tasksFix.Remove(myDelays[tag]);
				else puppetMaster.tasks.Remove(myDelays[tag]);
			}
			if(action == null)return;
			Delay del = new Delay(time,action,this,tag,order,fix);
			// When the puppet is inactive or pooled the delay is stored disabled;
			// ResumeWaitToDoOnPause puts it on the master list once the puppet resumes.
			if(isActive && !pooled){
				if(fix)puppetMaster.tasksFix.Add(del);
				else puppetMaster.tasks.Add(del);
			}
			else del.act.act=del.enabled=false;
			myDelays[tag] = del;
		}
	
	/// <summary>
	/// Same scheduling for an action taking an object array; p_funcParms is handed to the Delay
	/// together with the action.
	/// </summary>
	public void WaitToDo(Action<object[]> action, int time, string tag = null,int order = 0,bool fix=true, params object[] p_funcParms)
		{
			if(tag == null) {ids += "0";tag = ids;}
			if(myDelays.ContainsKey(tag)){
				myDelays[tag].act.act = false;
				puppetMaster.tasksFix.Remove(myDelays[tag]);
			}
			if(action == null)return;
			Delay del = new Delay(time,action,this,tag,p_funcParms,order,fix);
			if(isActive && !pooled){
				if(fix)puppetMaster.tasksFix.Add(del);
				else puppetMaster.tasks.Add(del);
			}
			else del.act.act=del.enabled=false;
			myDelays[tag] = del;
		}

		/// <summary>
		/// Registers with the Caller of this puppet's activeState and records the pair locally;
		/// with no Caller for that state nothing is registered or recorded.
		/// </summary>
		public void Listen(string toListen, Action action)
		{
			if(callers.ContainsKey(activeState))
			{
				callers[activeState].Listen(toListen,action);
				if(listens==null) listens = new Dictionary<string, List<Action>>();
				if(!listens.ContainsKey(toListen))listens.Add(toListen,new List<Action>());
				listens[toListen].Add(action);
			}
		}
		public void Listen(string toListen, Action<string> action)
		{
			if(callers.ContainsKey(activeState))
			{
				callers[activeState].Listen(toListen,action);
				if(listenStrings==null) listenStrings = new Dictionary<string, List<Action<string>>>();
				if(!listenStrings.ContainsKey(toListen))listenStrings.Add(toListen,new List<Action<string>>());
				listenStrings[toListen].Add(action);
			}
		}
		/// <summary>
		/// Removes from both the Caller and the local record; activeState must be the same as at
		/// Listen time to reach the same Caller.
		/// </summary>
		public void CancelListen(string toListen,Action action)
		{
			if(callers.ContainsKey(activeState))
			{
				callers[activeState].CancelListen(toListen,action);
				if(listens!=null && listens.ContainsKey(toListen))listens[toListen].Remove(action);
			}
		}
		public void CancelListen(string toListen,Action<string> action)
		{
			if(callers.ContainsKey(activeState))
			{
				callers[activeState].CancelListen(toListen,action);
				if(listenStrings!=null && listenStrings.ContainsKey(toListen))listenStrings[toListen].Remove(action);
			}
		}
		
		/// <summary>
		/// Adds or replaces the Caller used by every puppet whose activeState is state; listeners
		/// already added stay on the Caller they were added to.
		/// </summary>
		static public void SetCaller(ActiveState state,Caller caller)
		{
			if(callers.ContainsKey(state))
				callers[state] = caller;
			else
				callers.Add(state,caller);
		}
		
		/// <summary>
		/// Change the time that the given WaitToDo will wait
		/// </summary>
		/// <param name="tag">Tag of the wait.</param>
		/// <param name="time">Time that will be added to the given WaitToDo.</param>
		public void changeWait(string tag,int time)
		{
			if(!myDelays.ContainsKey(tag))return;
			Delay d = myDelays[tag];
			// The Delay object is the one in the master's list, so this changes the running
			// countdown; a negative time shortens it, e.g. 10 ticks left plus -4 leaves 6.
			d.time+=time;
		}
		
		/// <summary>
		/// Tween the specified parameters.
		/// It adds the tween to the list so it can later be paused/resumed.
		/// this tween will also respect the state of the puppet, so it will pause if it becomes unactive and resume after (or 
		/// won't resume if the tween was paused before this).
		/// </summary>
		/// <returns>The tweener.</returns>
		/// <param name="p_target">P_target.</param>
		/// <param name="p_duration">P_duration.</param>
		/// <param name="p_parms">P_parms.</param>
		public Tweener Tween(object p_target, float p_duration, TweenParms p_parms,string tag)
		{
			if(tweens==null)tweens=new Dictionary<string, TweenPausedCouple>();
			// Forced to FixedUpdate so tweens advance on the same fixed tick as the default delays
			// and updates.
			p_parms.UpdateType(UpdateType.FixedUpdate);
			Tweener tw = HOTween.To(p_target, p_duration, p_parms);
			// enabled is false while the puppet is paused, because HardPause and Pause disable
			// every Behaviour in the hierarchy, this component included.
			if(!enabled)
			{
				tw.Pause();
			}
			// A tween already under this tag is killed and replaced.
			if(tweens.ContainsKey(tag))
			{
				tweens[tag].tween.Kill();
				tweens.Remove(tag);
			}
			// This flag is what ResumeTweens reads: a tween made while the puppet is disabled gets
			// false, so it plays on the next resume.
			TweenPausedCouple c = new TweenPausedCouple(tw,enabled && tw.isPaused);
			tweens.Add(tag,c);
			return tw;
		}
		/// <summary>
		/// Creates the table on first use; returns null for an unknown tag.
		/// </summary>
		public Tweener GetTween(string tag)
		{
			if(tweens==null)tweens = new Dictionary<string, TweenPausedCouple>();
			if(tweens.ContainsKey(tag))return tweens[tag].tween;else return null;
		}
		public bool HasWaitToDo(string tag)
		{
			return myDelays.ContainsKey(tag);
		}
		/// <summary>
		/// Remaining ticks of the tagged delay, or -1 when no delay has that tag.
		/// </summary>
		public int GetWaitToDoTime(string tag)
		{
			if(myDelays.ContainsKey(tag))
			{
				return myDelays[tag].time;
			}
			return -1;
		}
		
		/// <summary>
		/// Cancels the wait to do for curreent puppet and tag. Doesn't matter the scenario (callers instance). If tag is null all waits to do will be canceled
		/// </summary>
		/// <param name="tag">Tag of the wait</param>
		public void CancelWaitToDo(string tag=null)
		{
			if(tag == null)
			{
				DeleteDelays();
			}
			else
			{
				if(myDelays==null)return;
				if(myDelays.ContainsKey(tag))
				{
					// The delay is flagged off, taken off its master list and then dropped from
					// myDelays, so it cannot be resumed later.
					myDelays[tag].act.act = false;
					if(myDelays[tag].act.fix)puppetMaster.tasksFix.Remove(myDelays[tag]);
					else puppetMaster.tasks.Remove(myDelays[tag]);
					myDelays.Remove(tag);
				}
			}
		}
		/// <summary>
		/// Takes delays off the master lists but keeps them in myDelays with their remaining time,
		/// and lists them in inactiveDelays so only ResumeWaitToDo or Resume, not a game-state
		/// resume, restarts them.
		/// </summary>
		public void SuspendWaitToDo(string tag=null)
		{
			if(tag == null)
			{
				
				foreach(Delay d in myDelays.Values)
				{
					if(d.act.fix)puppetMaster.tasksFix.Remove(d);
					else puppetMaster.tasks.Remove(d);
					inactiveDelays.Add(d);
					d.act.act=d.enabled=false;
				}
			}
			else
			{
				if(myDelays.ContainsKey(tag))
				{
					Delay d = myDelays[tag];
					if(d.act.fix)puppetMaster.tasksFix.Remove(d);
					else puppetMaster.tasks.Remove(d);
					inactiveDelays.Add(d);
					d.act.act=d.enabled=false;
				}
			}
		}
		/// <summary>
		/// Re-adds only delays whose enabled flag is false, so a second call adds nothing twice; it
		/// also restarts delays paused by a game-state change.
		/// </summary>
		public void ResumeWaitToDo(string tag=null)
		{
			if(tag == null)
			{
				foreach(Delay d in myDelays.Values)if(!d.enabled)
					{
						if(d.act.fix)puppetMaster.tasksFix.Add(d);
						else puppetMaster.tasks.Add(d);
						inactiveDelays.Remove(d);
						d.act.act=d.enabled=true;
					}
			}
			else
			{
				if(myDelays.ContainsKey(tag)){
					Delay d = myDelays[tag];
					if(!d.enabled)
					{
						d.act.act=d.enabled=true;
						inactiveDelays.Remove(d);
						if(d.act.fix)puppetMaster.tasksFix.Add(d);
						else puppetMaster.tasks.Add(d);
					}
				}
			}
		}
		
		/// <summary>
		/// add an update method that will be respected by it's state
		/// </summary>
		/// <param name="action">action to add</param>
		/// <param name="tag">tag to set to that action</param>
		/// <param name="order">the order that it will happen with respect to the others</param>
		public void SetUpdate(Action action, string tag = "",int order = 0,bool fix=true)
		{
			// Each tag holds one PuppetAction run every tick; the default tag "" means untagged
			// calls replace each other. Reusing a tag swaps the action in place and only moves the
			// entry between master lists when order or fix changed. order indexes order+1 into
			// four lists, so it must be -1 to 2. A null action cancels the tag.
			if(action!=null)
			{
				PuppetAction act;
				if(myUpdates.TryGetValue(tag,out act))
				{
					act.action=action;
					if(order!=act.order || act.fix!=fix)
					{
						if(act.fix)
						{
							if(puppetMaster.updatesFix[act.order+1].Contains(act))
							puppetMaster.updatesFix[act.order+1].Remove(act);
						}
						else
						{
							if(puppetMaster.updates[act.order+1].Contains(act))puppetMaster.updates[act.order+1].Remove(act);
						}
						// An inactive or pooled puppet keeps the entry only in myUpdates;
						// ResumeUpdates adds it to the master lists later.
						if(isActive && !pooled){
							if(fix)puppetMaster.updatesFix[order+1].Add(act);
							else puppetMaster.updates[order+1].Add(act);
						}
						act.fix = fix;
						act.order=order;
					}
				}
				else
				{
					act = new PuppetAction(action,order);
					act.fix = fix;
					if(isActive && !pooled){
						if(fix)puppetMaster.updatesFix[order+1].Add(act);
						else puppetMaster.updates[order+1].Add(act);
					}
					myUpdates.Add(tag,act);
				}
			}
			else
			{
				CancelUpdate(tag);
			}
		}
		

		
		/// <summary>
		/// Suspend one or all the updates
		/// </summary>
		/// <param name="tag">tag of the update, if is null suspends all</param>
		public void SuspendUpdate(string tag = null)
		{
			if(tag == null) SuspendUpdates();
			else
			{
				PuppetAction val;
				if(myUpdates.TryGetValue(tag,out val))
				{
					// Sets act false and keeps the entry in myUpdates so ResumeUpdate can put it
					// back.
					val.act=false;
					if(val.fix)puppetMaster.updatesFix[val.order+1].Remove(val);
					else puppetMaster.updates[val.order+1].Remove(val);
				}
			}
		}
		/// <summary>
		/// Resumes one or all updates
		/// </summary>
		/// <param name="tag">Tag of the update, null is all</param>
		public void ResumeUpdate(string tag = null)
		{
			if(tag == null){
				Dictionary<string, PuppetAction>.ValueCollection sd = myUpdates.Values;
				foreach( PuppetAction d in sd)
				{
					d.act=true;
					if(d.fix){
						// Membership checks keep an update from being listed twice, so resuming
						// one that already runs changes nothing.
						if(!puppetMaster.updatesFix[d.order+1].Contains(d))
							puppetMaster.updatesFix[d.order+1].Add(d);
					}
					else if(!puppetMaster.updates[d.order+1].Contains(d))
						puppetMaster.updates[d.order+1].Add(d);
				}
			}
			else
			{
				PuppetAction val;
				if(myUpdates.TryGetValue(tag,out val))
				{
					val.act=true;
					if(val.fix)
					{
						if(!puppetMaster.updatesFix[val.order+1].Contains(val))
							puppetMaster.updatesFix[val.order+1].Add(val);
					}
					else
					{
						if(!puppetMaster.updates[val.order+1].Contains(val))
							puppetMaster.updates[val.order+1].Add(val);
					}
				}
			}
		}

		void SuspendUpdates()
		{
			Dictionary<string, PuppetAction>.ValueCollection sd = myUpdates.Values;

			foreach(PuppetAction d in sd)
				{
					d.act=false;
					if(d.fix){
						if(puppetMaster.updatesFix[d.order+1].Contains(d))
							puppetMaster.updatesFix[d.order+1].Remove(d);
					}
					else if(puppetMaster.updates[d.order+1].Contains(d))
						puppetMaster.updates[d.order+1].Remove(d);
				} 
		}

		/// <summary>
		/// Cancels one or all updates.
		/// </summary>
		/// <param name="tag">Tag of the update, null is all.</param>
		public void CancelUpdate(string tag = null)
		{
			if(tag == null) DeleteUpdates();
			else
			{
				PuppetAction val;
				if(myUpdates.TryGetValue(tag,out val))
				{
					val.act=false;
					if(val.fix){
						if(puppetMaster.updatesFix[val.order+1].Contains(val))
							puppetMaster.updatesFix[val.order+1].Remove(val);
					}
					else if(puppetMaster.updates[val.order+1].Contains(val))
						puppetMaster.updates[val.order+1].Remove(val);
					// Unlike SuspendUpdate, the record is dropped, so the tag can no longer be
					// resumed.
					myUpdates.Remove(tag);
				}
			}
		}
		
		//when puppet is destroyed to respawn (or something)
		internal void Pool()
		{	
			// A second Pool call does nothing until similiInit clears the flag.
			if(pooled)return;
			pooled=true;
			// Delays, updates and tweens are destroyed, while listeners are only unhooked and kept
			// in the records so similiInit can rehook them.
			DeleteDelays();
			DeleteUpdates();
			DeleteTweens();
			SuspendListens();
		}
		void PoolMe()
		{
			Pool();
		}
		/// <summary>
		/// Brings a pooled puppet back: checkIfActive refreshes isActive for the current gameState,
		/// then updates and delays added while pooled, which were stored only locally, go onto the
		/// master lists and listeners are rehooked; pooled is cleared last.
		/// </summary>
		internal void similiInit()
		{
			if(pooled)
			{
				checkIfActive(PuppetMaster.gameState);
				
				ResumeUpdates();
				ResumeWaitToDoOnPause();
				ResumeListens();
				pooled = false;
			}
		}
		
		/// <summary>
		/// Drops the tag from myDelays only; the master lists are not touched.
		/// </summary>
		internal void DiscardDelay(string tag)
		{
			myDelays.Remove(tag);
		}
		
		/// <summary>
		/// Unlike SuspendUpdates it removes without membership checks; both leave myUpdates intact.
		/// </summary>
		protected void RemoveUpdates()
		{		Dictionary<string, PuppetAction>.ValueCollection sd = myUpdates.Values;
				foreach( PuppetAction d in sd)
				{
					d.act=false;
					if(d.fix)puppetMaster.updatesFix[d.order+1].Remove(d);
					else puppetMaster.updates[d.order+1].Remove(d);
				}
		}
		/// <summary>
		/// Adds every update without checking membership, so it is meant to follow a removal such
		/// as RemoveUpdates; otherwise an update would be listed, and run, twice per tick.
		/// </summary>
		protected void ResumeUpdates()
		{
				Dictionary<string, PuppetAction>.ValueCollection sd = myUpdates.Values;
				foreach( PuppetAction d in sd)
				{
					d.act=true;
					if(d.fix)puppetMaster.updatesFix[d.order+1].Add(d);
					else puppetMaster.updates[d.order+1].Add(d);
				}	
		}
		
		void DeleteDelays()
		{
			Dictionary<string, Delay>.ValueCollection sd = myDelays.Values;
			foreach(Delay d in sd)
			{
				if(d.act.fix)puppetMaster.tasksFix.Remove(d);
				else puppetMaster.tasks.Remove(d);
				d.destroy();
			}
			myDelays.Clear();
		}
		/// <summary>
		/// Entries leave the master lists with act left as it is, then the dictionary is emptied.
		/// </summary>
		void DeleteUpdates()
		{
			Dictionary<string, PuppetAction>.ValueCollection sd = myUpdates.Values;
			foreach(PuppetAction d in sd)
			{
				if(d.fix)
					puppetMaster.updatesFix[d.order+1].Remove(d);
				else
					puppetMaster.updates[d.order+1].Remove(d);
			}
			myUpdates.Clear();
		}
		
		//what to do when gameState changes
		void OnChangeGameState(object sender ,EventArgs e)
		{
			// Same transition logic as onChangeGameState, but the new state comes from an
			// ActiveEvent argument instead of PuppetMaster.gameState; e must be an ActiveEvent or
			// the cast throws.
			if(pooled) return;
			ActiveEvent et = (ActiveEvent) e;
			ActiveState stat = et.str;
			bool prev = isActive;
			bool now = checkIfActive(stat);
			
			if(!now){
				if(prev)HardPause();
			}
			else
			{
				if(!prev)HardResume();
			}
		}
		/// <summary>
		/// Decides whether the puppet runs under stat and stores the answer in isActive as a side
		/// effect. Generic is active under every state; Multi searches activeStates, e.g. with
		/// activeStates holding Play and one other state it returns true for stat Play; any other
		/// activeState must equal stat.
		/// </summary>
		bool checkIfActive(ActiveState stat)
		{
			bool ret = false;
			if(activeState == ActiveState.Generic)ret = true;
			else if(activeState!=ActiveState.Multi)
				ret = (stat == activeState);
			else
			{
				int i = activeStates.Length;
				while(i-->0)
				{
					if(activeStates[i] == stat)
					{
						ret = true;
						break;
					}
				}
			}
			isActive = ret;
			return ret;
		}
		

		//when puppet becomes inactive
		protected virtual void HardPause()
		{
			// Used on game-state changes: disables every Behaviour in this object and its
			// children, this Puppet included. Delays are paused without entering inactiveDelays,
			// so HardResume restarts them.
			Behaviour[] bs = GetComponentsInChildren<Behaviour>();
			int i = bs.Length;
			while(i-->0)
			{
				if(bs[i]!=null)bs[i].enabled = false;
			}
			isActive = false;
			
				{SuspendWaitToDoOnPause();}
				
				RemoveUpdates();
				
				SuspendTweens();
				
				// Velocity is saved before sleeping so HardResume or Resume can restore it.
				if(rig){vel = rig.velocity;rig.Sleep();}
		}
		/// <summary>
		/// Public counterpart of HardPause; it differs only in using SuspendWaitToDo, which records
		/// delays in inactiveDelays, so a later game-state HardResume leaves them paused until
		/// Resume or ResumeWaitToDo.
		/// </summary>
		public virtual void Pause()
		{
			Behaviour[] bs = GetComponentsInChildren<Behaviour>();
			int i = bs.Length;
			while(i-->0)
			{
				if(bs[i]!=null)bs[i].enabled = false;
			}
			isActive = false;
			
				{SuspendWaitToDo();}
				
				RemoveUpdates();
				
				SuspendTweens();

				if(rig){vel = rig.velocity;rig.Sleep();}
		}
		/// <summary>
		/// Variant used by HardPause: clears enabled but leaves delays out of inactiveDelays, which
		/// is how ResumeWaitToDoOnPause tells them apart from explicit suspends.
		/// </summary>
		public void SuspendWaitToDoOnPause(string tag=null)
		{
			if(tag == null)
			{
				Dictionary<string, Delay>.ValueCollection sd = myDelays.Values;
				foreach(Delay d in sd)
				{
					if(d.act.fix)puppetMaster.tasksFix.Remove(d);
					else puppetMaster.tasks.Remove(d);
					d.enabled=false;
				}
			}
			else
			{
				if(myDelays.ContainsKey(tag))
				{
					Delay d = myDelays[tag];
					if(d.act.fix)puppetMaster.tasksFix.Remove(d);
					else puppetMaster.tasks.Remove(d);
					puppetMaster.tasksFix.Remove(d);
					d.enabled=d.act.act=false;
				}
			}
		}
		//when puppet becomes active
		protected virtual void HardResume()
		{
			Behaviour[] bs = GetComponentsInChildren<Behaviour>();
			int i = bs.Length;
			while(i-->0)
			{
				if(bs[i]!=null)bs[i].enabled = true;
			}
			isActive = true;
			
				// Restarts only delays paused by a state change, not those in inactiveDelays.
				ResumeWaitToDoOnPause();


			ResumeUpdates();


			ResumeTweens();

			// A kinematic body is not woken and its saved velocity is not applied.
			if(rig && !rig.isKinematic){rig.velocity = vel;vel=Vector3.zero;rig.WakeUp();}
		}
		/// <summary>
		/// Unlike HardResume, restarts every disabled delay through ResumeWaitToDo, explicitly
		/// suspended ones included.
		/// </summary>
		public virtual void Resume()
		{
			Behaviour[] bs = GetComponentsInChildren<Behaviour>();
			int i = bs.Length;
			while(i-->0) 
			{
				if(bs[i]!=null){bs[i].enabled = true;}
			}
			isActive = true;
			
				ResumeWaitToDo();


			ResumeUpdates();

			ResumeTweens();

			if(rig && !rig.isKinematic){rig.velocity = vel;vel=Vector3.zero;rig.WakeUp();}
		}
		/// <summary>
		/// Skips delays that are enabled or in inactiveDelays; the rest go back on their master
		/// list with enabled and act set.
		/// </summary>
		private void ResumeWaitToDoOnPause()
		{
			Dictionary<string, Delay>.ValueCollection sd = myDelays.Values;
			foreach(Delay d in sd)
			{
				if(!d.enabled && !inactiveDelays.Contains(d))
				{
					if(d.act.fix) puppetMaster.tasksFix.Add(d);
					else puppetMaster.tasks.Add(d);
					d.enabled=d.act.act=true;
				}
			}
		}
		
		/// <summary>
		/// Unhooks from the game-state broadcast first so the destroyed puppet is no longer called;
		/// myDelays and myUpdates are nulled only after their entries leave the master lists.
		/// </summary>
		private void OnDestroy()
		{
			PuppetMaster.caller.CancelListen("changeGameState",onChangeGameState);
			DeleteUpdates();
			DeleteDelays();
			myDelays=null;
			myUpdates=null;
			isActive = false;
			DeleteTweens();
			DeleteListens();
		}
		
		/// <summary>
		/// A pooled puppet reports false and ignores assignments. Renderers are collected once, on
		/// the first real change, so renderers added later are not toggled.
		/// </summary>
		public bool visible
		{
			get{if(!pooled)return _visible;else return false;}
			set{
				if(!pooled)
				{
					if(_visible != value)
					{
						if(renders == null)renders = GetComponentsInChildren<Renderer>();
						foreach(Renderer r in renders)
						{
							r.enabled = value;
						}
					}
					_visible = value;
				}
			}
		}
		
		
		/// <summary>
		/// Unhooks every recorded listener from the Caller of activeState but keeps the records for
		/// ResumeListens.
		/// </summary>
		void SuspendListens()
		{
			if(listens!=null)
			{
				Caller ca = callers[activeState];
				foreach(KeyValuePair<string, List<Action>> a in listens)
				{
					List<Action> l = a.Value;
					string str = a.Key;
					foreach(Action act in l)
					{
						ca.CancelListen(str,act);
					}
				}
			}
			if(listenStrings!=null)
			{
				Caller ca = callers[activeState];
				foreach(KeyValuePair<string, List<Action<string>>> a in listenStrings)
				{
					List<Action<string>> l = a.Value;
					string str = a.Key;
					foreach(Action<string> act in l)
					{
						ca.CancelListen(str,act);
					}
				}
			}
			
		}
		/// <summary>
		/// Registers every recorded listener again on the Caller of activeState.
		/// </summary>
		void ResumeListens()
		{
			if(listens!=null)
			{
				Caller ca = callers[activeState];
				foreach(KeyValuePair<string, List<Action>> a in listens)
				{
					List<Action> l = a.Value;
					string str = a.Key;
					foreach(Action act in l)
					{
						ca.Listen(str,act);
					}
				}
			}
			if(listenStrings!=null)
			{
				Caller ca = callers[activeState];
				foreach(KeyValuePair<string, List<Action<string>>> a in listenStrings)
				{
					List<Action<string>> l = a.Value;
					string str = a.Key;
					foreach(Action<string> act in l)
					{
						ca.Listen(str,act);
					}
				}
			}
		}
		/// <summary>
		/// TryGetValue means a missing Caller skips the unhooking; the records are discarded either
		/// way.
		/// </summary>
		void DeleteListens()
		{
			Caller ca;
			if(listens!=null && callers.TryGetValue(activeState,out ca))
			{
				foreach(KeyValuePair<string, List<Action>> a in listens)
				{
					List<Action> l = a.Value;
					string str = a.Key;
					foreach(Action act in l)
					{
						ca.CancelListen(str,act);
					}
				}
			}
			if(listenStrings!=null && callers.TryGetValue(activeState,out ca))
			{
				foreach(KeyValuePair<string, List<Action<string>>> a in listenStrings)
				{
					List<Action<string>> l = a.Value;
					string str = a.Key;
					foreach(Action<string> act in l)
					{
						ca.CancelListen(str,act);
					}
				}
			}
			listenStrings = null;
			listens = null;
		}
		
		/// <summary>
		/// Destroys the whole game object, not just this component.
		/// </summary>
		void DestroyMe()
		{
			Destroy(gameObject);
		}
		
		//pauses all tweens of this puppet, remembering which ones were already paused
		public void SuspendTweens()
		{
			if(tweens!=null)
			{
				foreach(KeyValuePair<string,TweenPausedCouple> k in tweens)
				{
					TweenPausedCouple t = k.Value;
					// Read before pausing, so a tween that was already paused stays paused after
					// ResumeTweens.
					t.paused = t.tween.isPaused;
					t.tween.Pause();
				}
			}
		}
		//plays again the tweens that weren't paused before suspending
		public void ResumeTweens()
		{
			if(tweens!=null){
				foreach(KeyValuePair<string,TweenPausedCouple> k in tweens)
				{
					TweenPausedCouple t = k.Value;
					if(!t.paused)t.tween.Play();
				}
			}
		}
		//kills all tweens of this puppet
		public void DeleteTweens()
		{
			if(tweens!=null)
			{
				foreach(KeyValuePair<string,TweenPausedCouple> k in tweens)
				{
					k.Value.tween.Kill();
				}
				// A new empty table replaces the old one; a null table stays null.
				tweens = new Dictionary<string, TweenPausedCouple>();
			}
		}
	}
	class Listens
	{
	}
	/// <summary>
	/// Pairs a tween with whether it should stay paused when the puppet resumes.
	/// </summary>
	class TweenPausedCouple
	{
		public Tweener tween;
		public bool paused;
		public TweenPausedCouple(Tweener tween, bool paused)
		{
			this.tween = tween;
			this.paused = paused;
		}
	}
