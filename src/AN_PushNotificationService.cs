/// <summary>
/// Push notification backends selectable: Google, OneSignal or Parse.
/// </summary>
public enum AN_PushNotificationService {
	Google,
	OneSignal,
	Parse
}
