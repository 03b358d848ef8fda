/// <summary>
/// Real-time message delivery: reliable 0 or unreliable 1.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}
