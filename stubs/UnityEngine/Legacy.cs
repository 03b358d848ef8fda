// Stands in for the Unity engine's old immediate-mode GUI, GUIText and WWW: nothing is drawn (GUI keeps the texts of the last frame) and nothing goes over the network.
using System;
using System.IO;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public Texture image;
        public string tooltip;

        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; }
    }

    // Immediate-mode GUI: no screen; what OnGUI drew in the last frame is kept in Drawn, and a button is clicked
    // when the device (a test or the host) named its text in Press before the frame.
    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;
        public static int depth;
        public static readonly System.Collections.Generic.List<string> Drawn = new System.Collections.Generic.List<string>();
        public static string Press;

        public static bool Button(Rect position, string text) { Drawn.Add(text); if (Press != text) return false; Press = null; return true; }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
        public static void Label(Rect position, string text) { Drawn.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add(text); }
        public static string TextArea(Rect position, string text) { Drawn.Add(text); return text; }
        public static string TextField(Rect position, string text) { Drawn.Add(text); return text; }
        public static void Box(Rect position, string text) { Drawn.Add(text); }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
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

        public string url { get { return m_Url; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }
        public string text { get { return m_Bytes != null ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && m_Bytes != null) tex.LoadImage(m_Bytes);
        }

        public void Dispose() { m_Bytes = null; }
    }
}
