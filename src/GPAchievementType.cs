/// <summary>
/// Achievement kinds: standard unlock or incremental progress toward unlock.
/// </summary>
public enum GPAchievementType {
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}
