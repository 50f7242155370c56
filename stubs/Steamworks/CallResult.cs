// Stand-in for Steamworks.NET: CallResult<T> hands the result of an API call to its callback on the next
// frame of the engine, dispatched from a hidden MonoBehaviour made on first use.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public abstract class CallResult
	{
		internal SteamAPICall_t call;
		internal int frame;

		internal abstract void dispatch();
	}

	public sealed class CallResult<T> : CallResult
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		APIDispatchDelegate func;

		public CallResult(APIDispatchDelegate func = null)
		{
			this.func = func;
		}

		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
				this.func = func;
			call = hAPICall;
			CallResultRunner.add(this);
		}

		internal override void dispatch()
		{
			object result;
			bool found = SteamUserStats.takeResult(call, out result) && result is T;
			if (func != null)
				func(found ? (T)result : default(T), !found);
		}
	}

	internal class CallResultRunner : MonoBehaviour
	{
		static CallResultRunner instance;
		readonly List<CallResult> pending = new List<CallResult>();

		internal static void add(CallResult r)
		{
			if (instance == null)
			{
				var go = new GameObject("Steamworks CallResults");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<CallResultRunner>();
			}
			r.frame = Time.frameCount;
			if (!instance.pending.Contains(r))
				instance.pending.Add(r);
		}

		void Update()
		{
			foreach (CallResult r in pending.ToArray())
				if (r.frame != Time.frameCount)
				{
					pending.Remove(r);
					r.dispatch();
				}
		}
	}
}
