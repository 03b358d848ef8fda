public class EnvironmentSettings
{
    public enum ClientEnvironment
    {
        LOCAL,
        DEVELOPMENT,
        STAGING,
        PRODUCTION
    }

    /// <summary>
    /// Read from the environment variable GAME_ENVIRONMENT (LOCAL, DEVELOPMENT, STAGING); production when unset.
    /// </summary>
    public static ClientEnvironment Environment => System.Enum.TryParse(System.Environment.GetEnvironmentVariable("GAME_ENVIRONMENT"), true, out ClientEnvironment e) ? e : ClientEnvironment.PRODUCTION;
}
