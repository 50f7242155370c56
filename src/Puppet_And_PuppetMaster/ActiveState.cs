/// <summary>
/// Game states; Tween.to runs its tween on the static puppet of the state given.
/// </summary>
public enum ActiveState {
	Generic,
	Play,
	PlayAlternative,
	Interface,
	InterfaceAlternative,
	Pause,
	PauseAlternative,
	Unset,
	Multi
}
