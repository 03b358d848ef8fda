// Stands in for the Unity engine's old immediate-mode GUI, GUIText and WWW: nothing is drawn (GUI keeps the texts of the last frame) and nothing goes over the network.
using System;
using System.IO;

namespace UnityEngine
{
    // Immediate-mode GUI: no screen; what OnGUI drew in the last frame is kept in Drawn, and a button is clicked
    // when the device (a test or the host) named its text in Press before the frame.
    public static class GUI
    {
        public static readonly System.Collections.Generic.List<string> Drawn = new System.Collections.Generic.List<string>();
        public static string Press;

        public static bool Button(Rect position, string text) { Drawn.Add(text); if (Press != text) return false; Press = null; return true; }
        public static string TextArea(Rect position, string text) { Drawn.Add(text); return text; }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    // Old web request: only local files (file:// or a path) load; anything else fails at once with an error, as with no network.
    public class WWW : IDisposable
    {
        readonly string m_Url;
        byte[] m_Bytes;
        string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            try
            {
                bool file = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
                if (file || !url.Contains("://")) m_Bytes = File.ReadAllBytes(file ? new Uri(url).LocalPath : url);
                else m_Error = "Cannot resolve destination host";
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }

        public bool isDone { get { return true; } }
        public string error { get { return m_Error; } }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && m_Bytes != null) tex.LoadImage(m_Bytes);
        }

        public void Dispose() { m_Bytes = null; }
    }
}
