/// <summary>
/// Leaderboard collection scope: global players or friends only.
/// </summary>
public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
