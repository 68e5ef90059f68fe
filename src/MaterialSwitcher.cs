using UnityEngine;

/// <summary>
/// Swaps the renderers of a role between prepared materials.
/// </summary>
public class MaterialSwitcher : MonoBehaviour
{
    public Material[] materials = new Material[0];

    /// <summary>
    /// Empty means every renderer under this object, inactive ones included.
    /// </summary>
    public Renderer[] renderers = new Renderer[0];

    /// <summary>
    /// Puts materials[index] on the renderers and returns it; an index out of range changes
    /// nothing and returns null.
    /// </summary>
    public Material SwitchMat(int index)
    {
        if (materials == null || index < 0 || index >= materials.Length)
        {
            return null;
        }
        if (renderers == null || renderers.Length == 0)
        {
            renderers = GetComponentsInChildren<Renderer>(true);
        }
        Material mat = materials[index];
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].sharedMaterial = mat;
            }
        }
        return mat;
    }
}
