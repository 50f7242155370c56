/*
 * A per-frame timeline command: Timeline binds the "event", "loop" and "sound" types to action or
 * simpleAction. Clone copies only the type and arg, not the bound delegates.
 */
using System;

public class Instruction
{
    public string instType;
    public Action<string> action;
    public Action simpleAction;
	public string arg;

    public Instruction(string instType = null, string arg = null)
    {
        this.instType = instType;
        this.arg = arg;
    }

    public Instruction Clone()
    {
		return new Instruction(){instType = this.instType, arg = this.arg};
    }
}
