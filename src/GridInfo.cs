/*
 * Stores two integers, Key and MapIdx, on a GameObject for Lua to read and set; the properties
 * only wrap private fields.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class GridInfo : MonoBehaviour
{
    int key_;
    public int Key
    {
        get
        {
            return key_;
        }

        set
        {
            key_ = value;
        }
    }

    int map_idx_;
    public int MapIdx
    {
        get
        {
            return map_idx_;
        }

        set
        {
            map_idx_ = value;
        }
    }
}
