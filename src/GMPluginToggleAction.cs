using UnityEngine;
using UnityEngine.UI;

public class GMPluginToggleAction : MonoBehaviour
{
    [TextArea(10, 50)]
    public string luaInit;
    [TextArea(10, 50)]
    public string lua;
    Toggle t;
    void Awake()
    {
        t = GetComponent<Toggle>();
        t.onValueChanged.AddListener((v) =>
        {
            GMPlugin.instance.DoString("value=" + (v ? "true" : "false"));
            SLua.LuaState.main.setObject("gm_plugin_toggle", t);
            GMPlugin.instance.DoString(lua);
        });
    }
    void OnEnable()
    {
        if (SLua.LuaState.main != null)
        {
            SLua.LuaState.main.setObject("gm_plugin_toggle", t);
            GMPlugin.instance.DoString(luaInit);
        }
    }
}
