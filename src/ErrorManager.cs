/*
 * Shows the latest logged error or exception, or a message set through SetErrorMessage, in an
 * on-screen text box with a Close button that clears it. Logs are watched only while the component
 * is enabled, and the message is static, so every instance shares it.
 */
using UnityEngine;

public class ErrorManager : MonoBehaviour
{
    private static string formattedError;

    public ErrorManager()
    {
    }

    private void OnEnable()
    {
        Application.logMessageReceived += ErrorHandler;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= ErrorHandler;
    }

    private void OnGUI()
    {
        if(!string.IsNullOrEmpty(formattedError))
        {
            if(GUI.Button(new Rect(0, Screen.height*0.5f, Screen.width, Screen.height*0.1f), "Close"))
            {
                formattedError = string.Empty;
            }

            GUI.TextArea(new Rect(0, 0, Screen.width, Screen.height*0.5f), formattedError);
        }
    }

    /// <summary>
    /// Each call replaces any earlier message, so only the newest one is shown.
    /// </summary>
    public static void SetErrorMessage(string message, string optionalInfo = "No info")
    {
        formattedError = "Error:\n" + message + "\n\nInfo:\n" + optionalInfo;
    }

    /// <summary>
    /// The stack trace becomes the Info part of the message.
    /// </summary>
    private void ErrorHandler(string logString, string stackTrace, LogType logType)
    {
        if(logType == LogType.Error || logType == LogType.Exception)
        {
            SetErrorMessage(logString, stackTrace);
        }
    }
}
