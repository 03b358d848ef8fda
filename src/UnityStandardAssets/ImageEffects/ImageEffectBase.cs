using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour
	{
		// Provides a shader property that is set in the inspector
		// and a material instance these shaders can run with.
		public Shader shader;
		Material m_Material;
	
		/// <summary>
		/// Turns the effect off when the platform lacks image effects, or when the shader is
		/// missing or unsupported.
		/// </summary>
		protected virtual void Start()
		{
			// Disable if we don't support image effects
			if (!SystemInfo.supportsImageEffects)
			{
				enabled = false;
				return;
			}
		
			// Disable the image effect if the shader can't
			// run on the users graphics card
			if (!shader || !shader.isSupported)
				enabled = false;
		}
	
	
		/// <summary>
		/// The material is created from the shader on first access. HideAndDontSave keeps it out of
		/// the scene and saved assets, which is why OnDisable destroys it.
		/// </summary>
		protected Material material {
			get {
				if (m_Material == null)
				{
					m_Material = new Material(shader);
					m_Material.hideFlags = HideFlags.HideAndDontSave;
				}
				return m_Material;
			}
		}
	
		protected virtual void OnDisable() {
			if( m_Material ) {
				DestroyImmediate( m_Material );
			}
		}
	}
}
