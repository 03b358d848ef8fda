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
    /// Fixed at compile time; every build reports production.
    /// </summary>
    public static ClientEnvironment Environment => ClientEnvironment.PRODUCTION;
}
