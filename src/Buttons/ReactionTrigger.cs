//the UI messages a UIReaction can answer
public enum ReactionTrigger{
	Show,
	Hide,
	Select,
	Unselect,
	Highlight,
	Unhighlight
}
