/*
 * PuppetMaster drives every puppet: each Update and FixedUpdate it counts down the delays in tasks
 * or tasksFix, runs the due ones grouped by order, then runs every registered update, again by
 * order. It owns the global gameState, broadcasting changes through the static caller and
 * deferring them to the end of a tick when set during one. It also keeps one hidden static puppet
 * per ActiveState for code without its own object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

	public class PuppetMaster : MonoBehaviour
	{
		static PuppetMaster instance;
		/// <summary>
		/// True while Update or FixedUpdate runs its lists; the gameState setter and CleanMode
		/// defer their work while it is set.
		/// </summary>
		static bool updating;
		
		internal List<Delay> tasksFix = new List<Delay>();
		/// <summary>
		/// Four order levels: an entry with order o sits at index o+1, so orders run from -1 to 2
		/// and execute in that sequence.
		/// </summary>
		internal List<PuppetAction>[] updatesFix = new List<PuppetAction>[] {new List<PuppetAction>(),new List<PuppetAction>(),new List<PuppetAction>(),new List<PuppetAction>()};
		
		internal List<Delay> tasks = new List<Delay>();
		internal List<PuppetAction>[] updates = new List<PuppetAction>[] {new List<PuppetAction>(),new List<PuppetAction>(),new List<PuppetAction>(),new List<PuppetAction>()};
		
		/// <summary>
		/// Scratch buckets, one per order level, filled with due delays and cleared after each
		/// pass.
		/// </summary>
		List<Delay>[] toDoDels = new List<Delay>[] {new List<Delay>(),new List<Delay>(),new List<Delay>(),new List<Delay>()};
		
		List<PuppetAction> toDo = new List<PuppetAction>();
		List<Delay> toDoDel = new List<Delay>();
		
		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		
		void Update () 
		{
			updating = true;
			int i = 0;
			int k = 0;
			Delay d;
			// Counts down from the end; time is tested before it is decremented, so a delay set to
			// 2 is due on the third tick (it reads 2, 1, then 0).
			i = tasks.Count;
			while(i-->0)
			{
				Delay de = tasks[i];
				if(de.time--<=0)
				{
					toDoDels[de.act.order+1].Add(de);
				}
			}
			{i=-1;while((i=i+1)<toDoDels.Length)
			{
				// Buckets run from order -1 upward; inside one, the last delay found due runs
				// first, and each leaves tasks after running.
				toDoDel = toDoDels[i];
				if(toDoDel.Count>0)
				{
					k=toDoDel.Count;
					while(k-->0)
					{
						d = toDoDel[k];
	            	    d.doIt();
						tasks.Remove(d);
					}
				}
				if(toDoDel.Count>0)toDoDel.Clear();
			}
			}

			{
				i=-1;

				while((i=i+1)<updates.Length) if(updates[i].Count>0)
				{
					// Copies the list so updates that add or remove updates while running do not
					// disturb the loop; entries run last-added first.
					toDo = new List<PuppetAction>(updates[i]);
					k = toDo.Count;
					while(k-->0)
					{
						toDo[k].exec();
					}
				}
			}
			if(toDo.Count>0)toDo.Clear();
			updating = false;
			// A gameState set during the tick waited in newState and is applied here, after
			// updating is cleared, so the setter broadcasts it.
			if(newState!=ActiveState.Unset)
			{
				gameState = newState;
				newState = ActiveState.Unset;
			}
			// Runs a CleanMode that was deferred during the tick.
			if(toClean!=ActiveState.Unset)CleanMode(toClean);
		}
		void FixedUpdate()
		{
			updating = true;
			int i = 0;
			int k = 0;
			Delay d;
			i = tasksFix.Count;
			while(i-->0)
			{
				Delay de = tasksFix[i];
				if(de.time--<=0)
				{
					toDoDels[de.act.order+1].Add(de);
				}
			}
			{i=-1;while((i=i+1)<toDoDels.Length)
				{
					toDoDel = toDoDels[i];
					if(toDoDel.Count>0)
					{
						k=toDoDel.Count;
						while(k-->0)
						{
							d = toDoDel[k];
	            	    d.doIt();
							tasksFix.Remove(d);
						}
					}
					if(toDoDel.Count>0)toDoDel.Clear();
				}
			}
			
			{
				i=-1;
				
				while((i=i+1)<updatesFix.Length) if(updatesFix[i].Count>0)
					{
						toDo = new List<PuppetAction>(updatesFix[i]);
						k = toDo.Count;
						while(k-->0)
						{
							toDo[k].exec();
						}
					}
			}
			if(toDo.Count>0)toDo.Clear();
			updating = false;
			if(newState!=ActiveState.Unset)
			{
				gameState = newState;
				newState = ActiveState.Unset;
			}
			if(toClean!=ActiveState.Unset)CleanMode(toClean);
		}
		
		/// <summary>
		/// A null tag cancels every delay of the static puppet for that state.
		/// </summary>
		public static void StopWaitToDo(string tag, ActiveState activeState = ActiveState.Generic)
		{
			Puppet pup = getStaticPuppet(activeState);
			pup.CancelWaitToDo(tag);
		}
		public static void WaitToDo(Action action, int time, string tag, ActiveState activeState = ActiveState.Generic,int order = 0,bool fix=true)
		{
			Puppet pup = getStaticPuppet(activeState);
			pup.WaitToDo(action,time,tag,order,fix);
		}
		/// <summary>
		/// Untagged form: the static puppet generates the tag, so this delay can only be stopped by
		/// a null tag, which stops all of them.
		/// </summary>
		public static void WaitToDo(Action action, int time, ActiveState activeState = ActiveState.Generic,int order = 0,bool fix=true)
		{
			Puppet pup = getStaticPuppet(activeState);
			pup.WaitToDo(action,time,null,order,fix);
		}
		/// <summary>
		/// returns the gameobject with the given active state.
		/// if it's not created, creates one
		/// </summary>
		/// <returns>The static puppet.</returns>
		/// <param name="activeState">Active state.</param>
		public static Puppet getStaticPuppet(ActiveState activeState)
		{
			Puppet pup;
			if(staticPuppets.ContainsKey(activeState))
				pup = staticPuppets[activeState];
			else	
			{
				// New static puppets survive scene loads and sit under the object named
				// "PuppetMaster"; init runs again after activeState is set, since AddComponent
				// already ran Awake with the default state.
				GameObject go = new GameObject(activeState+" static puppet");
				go.AddComponent<Puppet>();
				pup = go.GetComponent<Puppet>();
				staticPuppets[activeState]=pup;
				pup.activeState = activeState;
				pup.init();
				DontDestroyOnLoad(go);
				go.transform.parent = GameObject.Find("PuppetMaster").transform;
			}
			return pup;
		}
		
		public static void SetUpdate(Action action, string tag, ActiveState activeState = ActiveState.Generic,int order = 0,bool fix=true)
		{
			Puppet pup = getStaticPuppet(activeState);
			pup.SetUpdate(action,tag,order,fix);
		}
		
		
		
		public static event EventHandler OnChangeGameState;
		static public Caller caller = new Caller();
		
		//below is static puppets
		static Dictionary<ActiveState,Puppet> staticPuppets = new Dictionary<ActiveState, Puppet>();
		
		static ActiveState newState = ActiveState.Unset;
		
		static ActiveState toClean = ActiveState.Unset;
		
		static ActiveState _gameState = ActiveState.Play;
		static public ActiveState gameState
		{ 
			get{return _gameState;}
			set{
				// Setting the current value does nothing; during a tick the change waits in
				// newState.
				if(_gameState!=value)
				{
					if(!updating){
						_gameState = value;
						caller.Call("changeGameState");
					}
					else
						newState = value;
				}
			}
		}

		
		static ActiveState _playState = ActiveState.Play;
		static public ActiveState playState
		{ 
			get{return _playState;}
			set{
				_playState = value;
			}
		}
		
		//used when game is paused to clean all the async things that should be paused at this state
		internal static void CleanMode(ActiveState mode)
		{
			// Cleans at once unless a tick is running and mode is the current gameState, in which
			// case toClean holds it until the tick ends. Cleaning cancels every delay and update
			// of that state's static puppet.
			if(!updating || mode!=gameState)
			{
				Puppet pup = getStaticPuppet(mode);
				pup.CancelWaitToDo();
				pup.CancelUpdate();
				toClean=ActiveState.Unset;
			}
			else toClean = mode;
		}
	}
