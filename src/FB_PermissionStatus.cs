/// <summary>
/// Whether a requested permission was granted or declined by user.
/// </summary>
public enum FB_PermissionStatus {
	Granted,
	Declined
}
