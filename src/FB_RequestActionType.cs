/// <summary>
/// Request action kinds: send, ask for, turn, or undefined fallback.
/// </summary>
public enum FB_RequestActionType {
	Send,
	AskFor,
	Turn,
	Undefined
}
