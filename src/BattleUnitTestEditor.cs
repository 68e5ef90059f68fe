using UnityEngine;
using SLua;

//用于测试怪物的战斗动作
[CustomLuaClass]
public class BattleUnitTestEditor : MonoBehaviour {

}
