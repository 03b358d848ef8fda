/// <summary>
/// HTTP verbs usable for a request: GET, POST or DELETE.
/// </summary>
public enum FB_HttpMethod {
	GET,
	POST,
	DELETE
}
