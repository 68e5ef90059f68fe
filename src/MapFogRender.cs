/*
 * Picks a fog preset by index and writes its color and range as global shader values, so every
 * shader reading them changes at once.
 */
using SLua;
using UnityEngine;

[CustomLuaClass]
public class MapFogRender : MonoBehaviour
{
    [System.Serializable]
    public class FogEntity
    {
        public float start;
        public float end;
        public Color color = Color.white;
    }

    public FogEntity[] entitys;

    public void ResetFog(int index)
    {
        // Indices at or past the array length are ignored.
        if(entitys.Length <= index)
        {
            return;
        }
        
        FogEntity entity = entitys[index];
        
        Shader.SetGlobalColor("wx_FogColor", entity.color);
        // The second component is the range length, not the end. For example, start 10 and end 50
        // give (10, 40).
        Shader.SetGlobalVector("wx_FogParams", new Vector4(entity.start, entity.end - entity.start, 0, 0));
    }
}
