// Stand-in for the Android Native plug-in's Google Play games connection: connects when asked (one frame later) and raises its event; no UI.
using System;
using System.Collections;

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; private set; }

    public GooglePlayConnectionResult(bool isSuccess)
    {
        IsSuccess = isSuccess;
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

    // Test hook: false makes the next sign-ins fail (as a player who cancels the sign-in dialog).
    public static bool SignInSucceeds = true;

    private bool isConnected;

    public bool IsConnected
    {
        get { return isConnected; }
    }

    public void Connect()
    {
        if (isConnected)
        {
            return;
        }
        StartCoroutine(SignIn());
    }

    public void Disconnect()
    {
        isConnected = false;
    }

    private IEnumerator SignIn()
    {
        yield return null;
        isConnected = SignInSucceeds;
        ActionConnectionResultReceived(new GooglePlayConnectionResult(isConnected));
    }
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
    // Clearing the default account signs the player out of the games service.
    public void ClearDefaultAccount()
    {
        GooglePlayConnection.Instance.Disconnect();
    }
}
