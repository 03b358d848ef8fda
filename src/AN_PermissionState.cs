/// <summary>
/// Permission check outcome, with granted stored as 0, denied as -1.
/// </summary>
public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
