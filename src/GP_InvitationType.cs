/// <summary>
/// Invitation kind codes: real-time 0 and turn-based 1.
/// </summary>
public enum GP_InvitationType {
		INVITATION_TYPE_REAL_TIME = 0,
		INVITATION_TYPE_TURN_BASED = 1
}
