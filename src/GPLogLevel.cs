/// <summary>
/// Log verbosity levels ordered from verbose up to error.
/// </summary>
public enum GPLogLevel {
	VERBOSE,
	INFO,
	WARNING,
	ERROR
}
