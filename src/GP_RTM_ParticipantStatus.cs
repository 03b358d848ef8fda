/// <summary>
/// Real-time participant status codes numbered 0 through 6 in order.
/// </summary>
public enum GP_RTM_ParticipantStatus {
		STATUS_NOT_INVITED_YET 	= 0,
		STATUS_INVITED		  	= 1,
		STATUS_JOINED			= 2,
		STATUS_DECLINED   		= 3,
		STATUS_LEFT				= 4,
		STATUS_FINISHED			= 5,
		STATUS_UNRESPONSIVE		= 6,
}
