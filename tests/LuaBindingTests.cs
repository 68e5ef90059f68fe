// Lua bindings: LuaSvr registers the Lua_* wrappers; Lua calls, reads and sets through them.
using SLua;
using UnityEngine;
using Xunit;

public class LuaBindingTests : World
{
    readonly LuaState lua;
    readonly BattleManager bm;
    readonly BattleRole role;

    public LuaBindingTests()
    {
        var svr = new LuaSvr();
        // BlockInit finishes registering the wrappers before any script runs, and bm and role are
        // then exposed to Lua as globals.
        svr.BlockInit();
        lua = svr.luaState;
        lua["bm"] = bm = new GameObject("bm").AddComponent<BattleManager>();
        lua["role"] = role = new GameObject("role").AddComponent<BattleRole>();
    }

    [Fact]
    public void LuaBindings_LuaCallsSetsAndCallsBack()
    {
        // The script replaces the static EmojiDecoder.instance, so the original is saved here and
        // restored in finally for later tests.
        var decoder = EmojiDecoder.instance;
        lua["hit"] = new GameObject("hit").AddComponent<EffectInfo>();
        // The script covers a delegate argument, float arguments, a number getter, a table turned
        // into a Vector3, a static setter, and a list argument with a completion callback.
        lua.doString(@"
            total = 0
            bm:AddUpdateAction(function(dt) total = total + dt end)
            role:SetPosition(1, 2, 3)
            x = role:GetPositionX()
            role.dir = { x = -1, y = 0, z = 0 }
            EmojiDecoder.instance = EmojiDecoder()
            EffectManager.Instance:PlayEffects({ hit }, role, nil, function() finished = true end)");
        Frames(3);
        try
        {
            // The update action adds dt on each of the three frames.
            Assert.Equal(3 * Dt, (double)lua["total"], 5);
            Assert.Equal(new Vector3(1, 2, 3), role.transform.localPosition);
            Assert.Equal(1.0, lua["x"]);
            Assert.Equal(Vector3.left, role.dir);
            Assert.NotSame(decoder, EmojiDecoder.instance);
            Assert.Equal(true, lua["finished"]);
        }
        finally
        {
            EmojiDecoder.instance = decoder;
        }
    }

    [Theory]
    [InlineData("role:SetPosition(1, 'x', 3)", "arg 3: Single expected, got string")]
    [InlineData("BattleRole.SetPosition(1, 2, 3)", "arg 1: self expected")]
    [InlineData("role:Pause()", "Object reference")]
    [InlineData("bm:AddUpdateAction(5)", "arg 2: Action`1 expected, got number")]
    [InlineData("EffectManager.Instance:PlayEffects({ 1 }, role, role)", "arg 2[1]: EffectInfo expected")]
    [InlineData("EffectManager.Instance = 5", "cannot set Instance on EffectManager")]
    public void LuaBindings_WrongArgumentsAndExceptionsArePcallErrors(string call, string message)
    {
        // pcall turns each binding error into the message in msg; role's position staying zero
        // shows the call had no effect before failing.
        lua.doString("ok, msg = pcall(function() " + call + " end)");
        Assert.Equal(false, lua["ok"]);
        Assert.Contains(message, (string)lua["msg"]);
        Assert.Equal(Vector3.zero, role.transform.localPosition);
    }

    [Fact]
    public void LuaBindings_DelegatePropertyAssignsAddsAndRemoves()
    {
        // Frame 1 logs "a", frame 2 "ab" after +=, frame 3 "b" after -= a, and frame 4 nothing,
        // which makes "aabb".
        lua.doString(@"
            log = ''
            function a() log = log .. 'a' end
            function b() log = log .. 'b' end
            bm.OnUpdate = a");
        Frames(1);
        lua.doString("bm.OnUpdate = { '+=', b }");
        Frames(1);
        lua.doString("bm.OnUpdate = { '-=', a }");
        Frames(1);
        lua.doString("bm:RemoveUpdateAction(b)");
        Frames(1);
        Assert.Equal("aabb", lua["log"]);
    }
}
