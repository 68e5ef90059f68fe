/*
 * Scrolls a texture on this object's material by offsetting the named property by speed times the
 * seconds since Awake. With uSpeed 0.01, after 50 seconds the U offset is 0.5.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class UVAnimation : MonoBehaviour
{
    public float uSpeed = 0.01f;
    public float vSpeed = 0.01f;
    public string property = "_MainTex";
    float startTime;
    Renderer rend;
    Material mat;

    void Awake()
    {
        startTime = Time.time;
        rend = GetComponent<Renderer>();
        mat = rend.material;
    }

    void Update()
    {
        if (mat != null)
        {
            var elapsedTime = Time.time - startTime;
            mat.SetTextureOffset(property, new Vector2(uSpeed * elapsedTime, vSpeed * elapsedTime));
        }
    }
}
