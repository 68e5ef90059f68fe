/*
 * Turns the _GRAY shader keyword on or off on the mesh renderer's material, using the MeshRenderer
 * on the same object when none is assigned.
 */
using UnityEngine;

using SLua;

[CustomLuaClass]
public class U3DGray : MonoBehaviour {
    public MeshRenderer mr;

    void Awake () {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }
	}
	
    public void SetGray(bool is_gray)
    {
        Material m = mr.material;
        if (m)
        {
            if (is_gray)
            {
                m.EnableKeyword("_GRAY");
            }
            else
            {
                m.DisableKeyword("_GRAY");
            }
        }
    }
}
