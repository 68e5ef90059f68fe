// GM console: a long press in the top-right corner opens it; its buttons and controls run Lua.
using SLua;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GMConsoleTests : World
{
    /// <summary>
    /// canvas is the console's child, and its activeSelf tells whether the console is open.
    /// </summary>
    readonly GMPlugin gm;
    readonly GameObject canvas;

    public GMConsoleTests()
    {
        // The LuaSvr is created first so LuaState.main, which Lua() reads, exists before the
        // plugin is added.
        new LuaSvr();
        var go = new GameObject("GMPlugin");
        canvas = new GameObject("Canvas");
        canvas.transform.SetParent(go.transform);
        gm = go.AddComponent<GMPlugin>();
        // alg is the Lua expected to run when the console opens; it counts openings, and the count
        // is read back as gm_plugin.opened.
        gm.alg = new TextAsset("opened = (opened or 0) + 1");
        gm.input = Control<InputField>("Input", canvas);
    }

    static T Control<T>(string name, GameObject parent) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Reads a value by dotted path from the main Lua state; Lua numbers come back as double, hence
    /// the 1.0, 2.0 and 5.0 in the asserts.
    /// </summary>
    static object Lua(string path)
    {
        return LuaState.main[path];
    }

    /// <summary>
    /// Holds the mouse down at (x, y) for the given seconds in Dt-sized frames, releases it, then
    /// runs two more frames so the release is handled.
    /// </summary>
    void Press(float x, float y, float seconds)
    {
        Input.SetMouse(new Vector3(x, y), true);
        EngineHost.Run(seconds, Dt);
        Input.SetMouse(new Vector3(x, y), false);
        Frames(2);
    }

    [Fact]
    public void GMConsole_LongPressOpensAndButtonsRunLua()
    {
        Frames(1);
        Assert.False(canvas.activeSelf);
        // A 1.2 s hold at (1000, 1800) must open the console, while the 0.5 s hold in the theory
        // below must not.
        Press(1000, 1800, 1.2f);
        Assert.True(canvas.activeSelf);
        Assert.Equal(1.0, Lua("gm_plugin.opened"));

        gm.input.text = "sum = 2 + 3";
        gm.Btn_DoLua();
        Assert.Equal(5.0, Lua("gm_plugin.sum"));

        // Btn_DoChat is expected to hand the input text to Rpc:GM; this Rpc table stores it in the
        // plain global said.
        LuaState.main.doString("Rpc = { GM = function(self, s) said = s end }");
        gm.input.text = "add gold 100";
        gm.Btn_DoChat();
        Assert.Equal("add gold 100", Lua("said"));
    }

    [Theory]
    [InlineData(1000, 1800, 0.5f)]
    public void GMConsole_ShortCornerPressStaysClosed(float x, float y, float seconds)
    {
        Press(x, y, seconds);
        // Forty extra frames after the short press check that the console does not open late.
        Frames(40);
        Assert.False(canvas.activeSelf);
        Assert.Null(Lua("gm_plugin.opened"));
    }

    [Fact]
    public void GMConsole_ControlsSetThemselvesAsGlobalsAndRunLua()
    {
        var panel = new GameObject("Panel");
        // The panel stays inactive while its controls and their action components are added, and
        // is only activated at the end.
        panel.SetActive(false);
        panel.transform.SetParent(canvas.transform);
        var btn = Control<Button>("Btn", panel);
        btn.gameObject.AddComponent<GMPluginBtnAction>().lua = "clicked = true";
        var inputAction = gm.input.gameObject.AddComponent<GMPluginInputAction>();
        // typed records whether gm_plugin_input_herolv exists as a global at the moment the
        // input's Lua runs.
        inputAction.lua = "typed = gm_plugin_input_herolv ~= nil";
        var toggle = Control<Toggle>("Toggle", panel);
        toggle.gameObject.AddComponent<GMPluginToggleAction>().lua = "toggled = value";
        var drop = Control<Dropdown>("Drop", panel);
        drop.AddOptions(new System.Collections.Generic.List<string> { "a", "b" });
        var dropAction = drop.gameObject.AddComponent<GMPluginDropdown>();
        dropAction.luaInit = "inits = (inits or 0) + 1";
        dropAction.lua = "picked = true";
        panel.SetActive(true);
        Frames(1);
        gm.Show();
        Frames(1);

        // The dropdown's luaInit is expected to have run twice across activating the panel and
        // calling gm.Show().
        Assert.Equal(2.0, Lua("gm_plugin.inits"));
        btn.OnPointerClick(new PointerEventData(EventSystem.current));
        gm.input.text = "9";
        toggle.isOn = true;
        drop.value = 1;
        Assert.Equal(true, Lua("gm_plugin.clicked"));
        Assert.Equal(true, Lua("gm_plugin.typed"));
        Assert.Equal(true, Lua("gm_plugin.toggled"));
        Assert.Equal(true, Lua("gm_plugin.picked"));
        // The controls are expected to publish themselves as the globals gm_plugin_toggle and
        // gm_plugin_dropdown, and Assert.Same checks that the same objects come back.
        Assert.Same(toggle, Lua("gm_plugin_toggle"));
        Assert.Same(drop, Lua("gm_plugin_dropdown"));
    }
}
