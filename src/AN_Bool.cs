/// <summary>
/// Two-valued yes/no flag stored as enum values rather than bool.
/// </summary>
public enum AN_Bool {
	Yes,
	No
}
