/*
 * Connects a Dropdown to GM Lua scripts. On enable it publishes the dropdown under the Lua name
 * gm_plugin_dropdown and runs luaInit; on each change of selection it publishes it again and runs
 * lua.
 */
using UnityEngine;
using UnityEngine.UI;

public class GMPluginDropdown : MonoBehaviour
{
    [TextArea(10, 50)]
    public string luaInit;
    [TextArea(10, 50)]
    public string lua;
    Dropdown dropdown;
    void Start()
    {
        // dropdown is assigned in OnEnable, which Unity calls before Start on an enabled object,
        // so it is set by the time this listener is added.
        dropdown.onValueChanged.AddListener((v) =>
        {
            SLua.LuaState.main.setObject("gm_plugin_dropdown", dropdown);
            GMPlugin.instance.DoString(lua);
        });
    }

    void OnEnable()
    {
        dropdown = GetComponent<Dropdown>();
        if (SLua.LuaState.main != null)
        {
            SLua.LuaState.main.setObject("gm_plugin_dropdown", dropdown);
            GMPlugin.instance.DoString(luaInit);
        }
    }
}
