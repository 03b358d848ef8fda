/// <summary>
/// Social provider identifiers with explicit codes 1 to 4.
/// </summary>
public enum AN_SoomlaSocialProvider {
	FACEBOOK 	= 1,
	TWITTER 	= 2,
	GOOGLE 		= 3,
	INSTAGRAM 	= 4
}
