/// <summary>
/// Real-time package delivery codes: reliable 0, unreliable 1.
/// </summary>
public enum GP_RTM_PackageType {
		RELIABLE 	= 0,
		UNRELIABLE 	= 1,
}
