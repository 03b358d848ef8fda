/// <summary>
/// Game request kinds with explicit codes: gift 1, wish 2.
/// </summary>
public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
