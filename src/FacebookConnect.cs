/*
 * Shows a Facebook connect toggle whose image reflects the current login state and whose click
 * logs in or out. While enabled it listens to FacebookUtil's static login, logout and failure
 * events. The button is disabled while a request is in flight and re-enabled when a callback
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Bellaria.Facebook;

public class FacebookConnect : MonoBehaviour 
{
	public Button Button;
	public Image ImageEnabled;
	public Image ImageDisabled;

	/// <summary>
	/// Holds the FacebookUtil.Connected value last read by ToggleState, and decides whether a click
	/// logs out or logs in.
	/// </summary>
	private bool isConnected;
	private TranslatableItem translateItem;
    
    private void OnEnable()
	{
		if(FacebookUtil.instance != null && GameManager.FacebookEnabled)
		{
			FacebookUtil.OnLogin += OnFacebookLogin;
			FacebookUtil.OnLogout += OnFacebookLogout;
			FacebookUtil.OnLoginFail += OnFacebookLoginFailed;
		    ToggleState();
		} else {
		    // With no Facebook instance, or with Facebook turned off, the button is hidden instead
		    // of subscribing.
		    gameObject.SetActive(false);
		}
	}
    
    private void OnDisable()
	{
		if(FacebookUtil.instance != null) 
		{
			FacebookUtil.OnLogin -= OnFacebookLogin;
			FacebookUtil.OnLogout -= OnFacebookLogout;
			FacebookUtil.OnLoginFail -= OnFacebookLoginFailed;
			// Restores the button so that a request still pending when this closes does not leave
			// it non-interactive the next time it is shown.
			Button.interactable = true;
		}
	}
    
	public void btnFacebookConnectClick()
	{
		Button.interactable = false;
		if(isConnected)
		{
			FacebookUtil.Logout();
		} else {
			FacebookUtil.Login();
		}
	}

	private void OnFacebookLogin(string facebookId)
	{
		Button.interactable = true;
		ToggleState();
	}

    private void OnFacebookLoginFailed(string message)
    {
        // Only the flag is cleared here; the images are not switched.
        isConnected = false;
        Button.interactable = true;
    }
    
    private void OnFacebookLogout()
	{ 
		Button.interactable = true;
		ToggleState();
	}
    
    private void ToggleState()
	{
        if (FacebookUtil.Connected)
		{
            isConnected = true;
			ImageEnabled.gameObject.SetActive(true);
			ImageDisabled.gameObject.SetActive(false);
		} else {
		    isConnected = false;
            ImageEnabled.gameObject.SetActive(false);
            ImageDisabled.gameObject.SetActive(true);
		}
	}
}
