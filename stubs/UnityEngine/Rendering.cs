// Stands in for the Unity engine's rendering side (renderers, camera, materials, shaders, textures, sprites, text mesh) as plain holders; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        // The size of what is drawn, in the object's own space, before scale and rotation.
        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
        internal virtual Vector2 LocalCenter { get { return Vector2.zero; } }

        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                Vector2 e = LocalSize * 0.5f;
                Vector3 center = t.TransformPoint(LocalCenter);
                Quaternion q = t.rotation;
                Vector3 ax = q * new Vector3(e.x * s.x, 0f, 0f);
                Vector3 ay = q * new Vector3(0f, e.y * s.y, 0f);
                return new Bounds(center, new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x), Math.Abs(ax.y) + Math.Abs(ay.y), 0f) * 2f);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override Vector2 LocalSize { get { return sprite != null ? (Vector2)sprite.bounds.size : Vector2.zero; } }
        internal override Vector2 LocalCenter { get { return sprite != null ? (Vector2)sprite.bounds.center : Vector2.zero; } }
    }

    /// <summary>
    /// Its bounds here always have zero size and are centred on the object's position, because it
    /// keeps the base LocalSize and LocalCenter. Unity takes a mesh renderer's bounds from the mesh
    /// it draws.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        float m_Aspect = -1f;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled || (c.enabled && c.gameObject.activeInHierarchy)) list.Add(c);
                return list.ToArray();
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (Screen.height > 0 ? (float)Screen.width / Screen.height : 1f); }
            set { m_Aspect = value; }
        }

        // Orthographic projection: viewport (0..1, 0..1) spans 2*size*aspect by 2*size world units around the camera; z is the distance in front.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // The mapping here is orthographic for every camera. Unity uses the field of view
            // instead for a perspective camera.
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }
    }

    public class Shader : Object
    {
        public bool isSupported = true;

        internal Shader() { }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
    }

    public class Texture : Object
    {
        internal int m_Width = 2;
        internal int m_Height = 2;
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        // Takes the size from a PNG header (the pixels themselves are not decoded); other data is refused.
        public bool LoadImage(byte[] data)
        {
            // JPG data, which Unity decodes, gives false here. A PNG leaves no pixels behind, only
            // its width and height.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
        Vector2 m_Pivot = new Vector2(50f, 50f);
        float m_PixelsPerUnit = 100f;

        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        // pivot is given normalised (0..1) as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.name = texture != null ? texture.name : "";
            return s;
        }

        public Bounds bounds
        {
            get
            {
                Vector2 size = m_Rect.size / m_PixelsPerUnit;
                Vector2 center = (m_Rect.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
                return new Bounds(center, size);
            }
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing here; Unity draws source into dest through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }
}
