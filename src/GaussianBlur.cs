/*
 * Blurs its camera's image with the Custom/GaussianBlur shader, also in edit mode. The source is
 * shrunk by a power of two and then blurred by alternating vertical and horizontal passes. Shader
 * pass 1 then combines the blurred result with the original, passed as _OrgTex, using fade.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GaussianBlur : MonoBehaviour {

    public float BlurRadius = 1;
    /// <summary>
    /// Bit shift applied to the size: 3 divides width and height by 8, so a 1080x1920 source is
    /// blurred at 135x240.
    /// </summary>
    public int downSample = 3;
    public int iteration = 3;

    private Material _mat;
    private float fade = 1;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (null != mat)
        {

            RenderTexture rt = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            RenderTexture rt2 = RenderTexture.GetTemporary(source.width >> downSample, source.height >> downSample, 0, source.format);
            Graphics.Blit(source, rt);
            // Each iteration is one vertical pass into rt2 and one horizontal pass back, so the
            // result always ends in rt.
            for (int i = 0;i<iteration;i++)
            {
                mat.SetVector("_offsets", new Vector4(0, BlurRadius, 0, 0));
                Graphics.Blit(rt, rt2, mat, 0);
                mat.SetVector("_offsets", new Vector4(BlurRadius, 0, 0, 0));
                Graphics.Blit(rt2, rt, mat, 0);
            }
           
            mat.SetTexture("_OrgTex", source);
            mat.SetFloat("fade", fade);
            Graphics.Blit(rt, destination, mat, 1);
            // Both temporaries go back to the pool after the final blit so later frames can reuse
            // them.
            RenderTexture.ReleaseTemporary(rt);
            RenderTexture.ReleaseTemporary(rt2);
        }
    }

    Material mat
    {
        get
        {
            if (_mat == null)
            {
                _mat = new Material(Shader.Find("Custom/GaussianBlur"));
            }
            return _mat;
        }
    }
}
