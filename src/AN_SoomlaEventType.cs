/// <summary>
/// Event lifecycle codes numbered from 1 through 4 in declared order.
/// </summary>
public enum AN_SoomlaEventType {
	SOOMLA_EVENT_STARTED	= 1,
	SOOMLA_EVENT_FINISHED,
	SOOMLA_EVENT_CNACELED,
	SOOMLA_EVENT_FAILED,
}
