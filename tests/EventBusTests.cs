/*
 * Checks the Caller bus: listeners on one name run newest first, a call with a string reaches only
 * string listeners, and CancelListen removes one listener.
 */
using System.Collections.Generic;
using Xunit;

// C3: the string event bus, as Master and GameMaster use it.
public class EventBusTests
{
	[Fact]
	public void CallsNewestListenerFirstWithAndWithoutAString()
	{
		Caller caller = new Caller();
		List<string> heard = new List<string>();
		System.Action first = () => heard.Add("first");
		caller.Listen("go", first);
		caller.Listen("go", () => heard.Add("second"));
		caller.Listen("go", (string s) => heard.Add("string " + s));

		caller.Call("go");
		caller.Call("go", "x");
		// The plain call runs only the two Action listeners, newest first; the call with "x" runs
		// only the string listener.
		Assert.Equal(new[] { "second", "first", "string x" }, heard);

		heard.Clear();
		caller.CancelListen("go", first);
		caller.Call("go");
		// A name with no listeners adds nothing.
		caller.Call("other");
		Assert.Equal(new[] { "second" }, heard);
	}
}
