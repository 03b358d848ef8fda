/// <summary>
/// Profile picture size names, declared in lowercase in this order.
/// </summary>
public enum FB_ProfileImageSize {
	large,
	normal,
	small,
	square
}
