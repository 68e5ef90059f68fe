/*
 * Connects a Toggle to GM Lua scripts. On enable it publishes the toggle as gm_plugin_toggle and
 * runs luaInit. On each change it first runs a chunk that assigns the new state to value, then
 * publishes the toggle and runs lua.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMPluginToggleAction : MonoBehaviour
{
    [TextArea(10, 50)]
    public string luaInit;
    [TextArea(10, 50)]
    public string lua;
    Toggle toggle;
    void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener((v) =>
        {
            // value is assigned in its own chunk before lua runs, so it already holds the new
            // state when lua starts.
            GMPlugin.instance.DoString("value=" + (v ? "true" : "false"));
            SLua.LuaState.main.setObject("gm_plugin_toggle", toggle);
            GMPlugin.instance.DoString(lua);
        });
    }
    void OnEnable()
    {
        if (SLua.LuaState.main != null)
        {
            SLua.LuaState.main.setObject("gm_plugin_toggle", toggle);
            GMPlugin.instance.DoString(luaInit);
        }
    }
}
