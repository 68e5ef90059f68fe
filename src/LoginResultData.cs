/*
 * Exposes to Lua, through SLua, one flag recording whether a login succeeded.
 */
using UnityEngine;

[SLua.CustomLuaClass]
    public class LoginResultData
{
    public bool isSuc;
}
