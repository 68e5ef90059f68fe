public enum EffectShowType
{
    /// <summary>
    /// Numbering starts at 1, so a default zero matches no member.
    /// </summary>
    Normal = 1,
    FlyLine = 2,
    FlyParabola = 3,
    VerticalFall = 4,
}

/// <summary>
/// 目标落脚点位置
/// </summary>
public enum PlacePos
{
    Head = 1,
    Body = 2,
    HandLeft = 3,
    HandRight = 4,
    Foot = 5,
    Pelvis = 6,
    LeftFoot = 7,
    RightFoot = 8,

    WeaponPoint1 = 9,
    WeaponPoint2 = 10,
}

[SLua.CustomLuaClass]
public enum MapRoleActionType
{
    /// <summary>
    /// Values follow declaration order from zero and Lua scripts see them, so add new actions only
    /// at the end.
    /// </summary>
    Attack,      //普通攻击 
    Spec01,      //特殊动画1   
    Spec02,      //特殊动画2   
    Spec03,      //特殊动画3   
    Skill,       //技能     
    Die,         //死亡     
    Hit,         //被击     
    Run,         //跑步     
    Stand,       //站立     
    Stand2,      //站立2     
    Win,         //胜利     
    Show,        //展示动画     
    AwakeSkill,  //觉醒技能     
}
