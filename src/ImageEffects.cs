using UnityEngine;

/// <summary>
/// The pass that the twirl and vortex effects share: it hands the distortion's settings to the
/// effect's material and renders the source through it.
/// </summary>
public class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        // The shader reads the centre and the radius together as one vector.
        material.SetFloat("_Angle", angle);
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        Graphics.Blit(source, destination, material);
    }
}
