/*
 * Marked for Lua export; its three static methods have empty bodies.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class ConsoleBattle
{
	public static void Reload(){
	}
    public static void AddSingleData(string msg){
    }

    public static void Clear(){
    }
}
