/// <summary>
/// Outcomes of an Instagram post attempt, from success to internal exception.
/// </summary>
public enum InstagramPostResult {
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
