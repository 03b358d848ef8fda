/// <summary>
/// State of an app request: still pending or already deleted.
/// </summary>
public enum FB_AppRequestState {
	Pending,
	Deleted
}
