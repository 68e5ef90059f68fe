/*
 * Draws a full-screen Image through its own mask material and places maskBtn at a chosen point.
 * Show moves the button there and passes the point's screen position and the scaled width to the
 * material. Pressing the button runs the stored finish action and hides the mask. Clicking
 * elsewhere on the mask plays an animation that narrows the shader width from 2000 to perfectWidth
 * through ShaderAnimation and then fades the background out, with isPlaying blocking overlapping
 * runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SLua;

/// <summary>
/// 屏蔽整个屏幕成为背景，突出上方镂空的按钮。用于新手引导等情形。
/// </summary>
[CustomLuaClass]
public class ScreenMask : Image, IPointerClickHandler, IPointerDownHandler {
    public TButton maskBtn;
    GameObject shadow;


    /// <summary>
    /// One material instance shared with ShaderAnimation, so both the animation and Show write to
    /// the same shader properties.
    /// </summary>
    Material mat;
    private ShaderAnimation shaderAnimation;

    private float perfectWidth = 100f;   // 遮罩宽度

    private float asp = 1f;

    /// <summary>
    /// Always returns the mask material; assigned values are ignored, so the Image keeps rendering
    /// with it.
    /// </summary>
    public override Material material {
        get {
            return mat;
        }

        set {

        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Scales sizes laid out for 750x1344 by the tighter screen ratio. On 1080x1920 the ratios
        // are 1.44 and about 1.43, so asp is about 1.43 and the default width 100 becomes about
        // 143.
        float widthScale = Screen.width / 750f;
        float heightScale = Screen.height / 1344f;
        asp = Mathf.Min(widthScale, heightScale);
        perfectWidth = perfectWidth * asp;

        // Requires a ShaderAnimation on the same GameObject and maskBtn set in the inspector, or
        // Awake throws.
        shaderAnimation = GetComponent<ShaderAnimation>();
        mat = new Material(Shader.Find("Unlit/ScreenMask"));
        mat.SetFloat("blur", 3f);
        mat.SetFloat("width", perfectWidth);
        shaderAnimation.mat = mat;
        // Remembers the inspector colour so Show can restore it after a transparent showing.
        normalColor = color;

        maskBtn.onClick.AddListener(BtnHandlerMaskBtn);
    }

    /// <summary>
    /// Runs the finish action before hiding, so the action runs while the mask is still active.
    /// </summary>
    void BtnHandlerMaskBtn()
    {
        if (finishAction != null)
        {
            finishAction();
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置遮罩点，并将对应位置的UI设置为可点击，防止一个UI上有多个新手遮罩造成无法点击的bug。
    /// </summary>
    /// <param name="worldPos">点击位置的世界坐标信息</param>
    /// <param name="width">按钮宽度，除了背景外唯一会被镂空对方按钮的尺寸</param>
    /// <param name="clearColor">背景色是否透明，默认不透明（补充空白的背景色）</param>
    /// <param name="finish">点击确认时回调的Lua函数</param>
    public void Show(Vector3 worldPos, float width, bool clearColor, Action finish)
    {
        // A width of zero or less keeps the previous scaled width.
        if (width > 0)
            perfectWidth = width * asp;
        // Reset here because deactivating the object mid-animation stops the coroutine before it
        // can clear the flag.
        isPlaying = false;
        raycastTarget = true;
        gameObject.SetActive(true);
        Vector3 localPos = transform.InverseTransformPoint(worldPos);
        if (clearColor)
        {
            color = Color.clear;
        }
        else
        {
            color = normalColor;
        }

        finishAction = finish;

        // The button needs a local position, while the shader below needs screen pixels from the
        // canvas camera.
        maskBtn.transform.localPosition = localPos;

        Vector2 pos = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, worldPos);
        mat.SetFloat("posX", pos.x);
        mat.SetFloat("posY", pos.y);
        mat.SetFloat("width", perfectWidth);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isPlaying)
        {
            StartCoroutine(YieldClick());
        }
    }
    bool isPlaying;
    IEnumerator YieldClick() {
        isPlaying = true;

        this.color = new Color(1f, 1f, 1f, 0.7f);

        shaderAnimation.fromF = 2000;
        shaderAnimation.toF = perfectWidth;
        shaderAnimation.isClock = true;
        yield return StartCoroutine(shaderAnimation.YieldPlay());

        // 背景透明度从0.7f淡化到0f
        float startTime = Time.time;
        while (true) {
            // Doubling the elapsed time makes the fade last 0.5 s: after 0.25 s progress is 0.5
            // and alpha is 0.35.
            float progress = (Time.time - startTime)*2 ;
            if (progress > 1f)
            {
                // Clamping to exactly 1 lets the equality check below end the loop.
                progress = 1f;
            }
            this.color = new Color(1f, 1f, 1f, Mathf.Lerp(0.7f, 0, progress));
            if (progress == 1f)
                break;
            yield return new WaitForEndOfFrame();
        }

        // 设置背景透明
        this.color = Color.clear;
        isPlaying = false;
    }

    Action finishAction;
    Color normalColor;

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
