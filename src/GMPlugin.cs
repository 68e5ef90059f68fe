/*
 * Runs a hidden Lua console. Holding a press for more than a second in the top-right corner of the
 * screen shows the Canvas child and runs the alg text asset. Text typed into the input field runs
 * either as raw Lua or as the argument of an Rpc:GM call. Every chunk gets a module header before
 * it goes to the main Lua state.
 */
using UnityEngine;
using SLua;
using UnityEngine.UI;


[SLua.CustomLuaClass]
public class GMPlugin : MonoBehaviour
{
    public static GMPlugin instance;
    GameObject root;
    public TextAsset alg;

    public InputField input;
    public Text outPut;

    /// <summary>
    /// -1 means no press is being timed.
    /// </summary>
    float downTime = -1;
    Vector3 downPos;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        root = transform.Find("Canvas").gameObject;
        root.gameObject.SetActive(false);
    }
    void Update()
    {
        HandleOpen();
    }
    public void Show()
    {
        root.gameObject.SetActive(true);
        DoString(alg.text);
    }
    public void Hide()
    {
        root.gameObject.SetActive(false);
    }

    public void OutputCallBackHandler(string s)
    {
        outPut.text = s;
    }

    public void Btn_DoLua()
    {
        DoString(input.text);
    }

    public void Btn_DoChat()
    {
        DoString(string.Format("Rpc:GM('{0}')", input.text));
    }

    public void DoString(string s)
    {
        // The header puts every chunk into the same gm_plugin module.
        s = "module('gm_plugin',package.seeall)\r\n" + s;
        // With no main Lua state, the chunk is dropped without running.
        if (LuaState.main != null)
        {
            LuaState.main.doString(s);
        }
    }

    void HandleOpen()
    {
        // Presses are only watched while the console exists and is hidden.
        if (!root || root.activeSelf)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            downTime = Time.time;
            downPos = Input.mousePosition;
        }

        if (downTime > 0 && Time.time - downTime > 1.0f)
        {
            float width = Screen.width;
            float height = Screen.height;
            // The check uses the position where the press began. Example: on 1920x1080, a press at
            // (1600, 900) gives about 0.83 on both axes, so it opens the console.
            if (downPos.x / width >= 0.8f && downPos.y / height >= 0.8f)
            {
                downTime = -1;
                Show();
            };
        }

        if (Input.GetMouseButtonUp(0))
        {
            downTime = -1;
        }

    }
}
