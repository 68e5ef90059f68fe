/*
 * Connects an InputField to GM Lua scripts. On enable it publishes the field under the Lua name
 * gm_plugin_input_herolv and runs luaInit; on every edit it publishes the field again and runs
 * lua.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMPluginInputAction : MonoBehaviour
{
    [TextArea(10, 50)]
    public string luaInit;
    [TextArea(10, 50)]
    public string lua;
    InputField inputField;
    void Awake()
    {
        inputField = GetComponent<InputField>();
        inputField.onValueChanged.AddListener((v) =>
        {
            SLua.LuaState.main.setObject("gm_plugin_input_herolv", inputField);
            GMPlugin.instance.DoString(lua);
        });
    }

    void OnEnable()
    {
        // luaInit runs only once a main Lua state exists, and it runs again on every later enable.
        if (SLua.LuaState.main != null)
        {
            SLua.LuaState.main.setObject("gm_plugin_input_herolv", inputField);
            GMPlugin.instance.DoString(luaInit);
        }
    }
}
