using UnityEngine;
using UnityEngine.UI;

public class GMPluginInputAction : MonoBehaviour
{
    [TextArea(10, 50)]
    public string luaInit;
    [TextArea(10, 50)]
    public string lua;
    InputField t;
    void Awake()
    {
        t = GetComponent<InputField>();
        t.onValueChanged.AddListener((v) =>
        {
            SLua.LuaState.main.setObject("gm_plugin_input_herolv", t);
            GMPlugin.instance.DoString(lua);
        });
    }

    void OnEnable()
    {
        if (SLua.LuaState.main != null)
        {
            SLua.LuaState.main.setObject("gm_plugin_input_herolv", t);
            GMPlugin.instance.DoString(luaInit);
        }
    }
}
