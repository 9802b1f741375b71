using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    // Provides a shader property that is set in the inspector
    // and a material instantiated from the shader
    public Shader shader;
    private Material m_Material;

    /// <summary>
    /// The effect turns itself off when the hardware or the shader cannot run it.
    /// </summary>
    protected virtual void Start()
    {
        // Disable the image effect if the shader can't
        // run on the users graphics card
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
        // If the shader doesn't exist, disable the
        // image effect
        if (!shader || !shader.isSupported)
            enabled = false;
    }

    protected Material material
    {
        get
        {
            // The material is built on first use and hidden, so it is never saved with the scene.
            if (m_Material == null)
            {
                m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    protected virtual void OnDisable()
    {
        if (m_Material)
        {
            // It is freed on disable, and the getter rebuilds it on next use.
            DestroyImmediate(m_Material);
        }
    }
}
