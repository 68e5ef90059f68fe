/*
 * Each frame, also in edit mode, writes the reverse of this transform's forward into the material
 * vector named by key, so rotating the object steers the light direction.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightEditor : MonoBehaviour
{
    public Material mat;
    public string key = "_LightDir";
    void Update()
    {
        if (mat != null)
        {
            mat.SetVector(key, transform.forward * -1);
        }
    }
}
