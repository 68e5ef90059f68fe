/*
 * Drives a one-axis scroll offset, currentPos, from drags, tweens and inertia, and hands each
 * change to the virtual UpdateCurrentPos so a subclass can place its content. The normal range
 * runs from 0 at the start down to -(totalSize - maskSize). Drags past either end are damped and
 * tween back on release, while inside the range the offset coasts with decaying speed in Update.
 * The helper methods map lengths and positions onto x or y according to isVertical. An optional
 * top loading object appears when the list is pulled far enough and triggers dealDragTopHandler,
 * and scrolling stays blocked until FinishDragTop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using SLua;

/// <summary>
/// 可实现横向和纵向的滚动
/// 可增加下拉动画
/// 可自动到两端
/// </summary>
[CustomLuaClass]
[RequireComponent (typeof (TPixelMask))]
public class TScroller : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    public bool isVertical = true;
    [HideInInspector]
    public bool isLock;
    protected float totalSize = 100f;
    protected float tweenSize = 20f;
    protected float dragSpeed = 1;
    [HideInInspector]
    public float currentPos;
    [HideInInspector]
    public float maskSize;
    /// <summary>
    /// Content length beyond the viewport; when the content is shorter it is negative, and
    /// Mathf.Min(0, -addMaskSize) then shrinks the range to just 0.
    /// </summary>
    protected float addMaskSize;
    private float prevMaskSize = -1;
    private Vector2 dragStartPos = Vector2.zero;
    private float dir = 1;
    public GameObject topLoading;
    public System.Action dealDragTopHandler;
    private bool isTopLoading = false;
    public System.Action endDragHandler;
    private bool isStartDrag = false;
    public void FinishDragTop () {
        isTopLoading = false;
    }
    /// <summary>
    /// The sign is 1 for vertical and -1 for horizontal because content runs toward negative y but
    /// positive x.
    /// </summary>
    public int GetFlag () {
        if (isVertical) {
            return 1;
        }
        return -1;
    }
    public float GetRectSize (Rect r) {
        if (isVertical) {
            return Mathf.Abs(r.height);
        }
        return Mathf.Abs(r.width);
    }
    public float InverseGetRectSize (Rect r) {
        if (isVertical) {
            return Mathf.Abs(r.width);
        }
        return Mathf.Abs(r.height);
    }
    public float GetVectorSize (Vector2 v) {
        if (isVertical) {
            return v.y;
        }
        return v.x;
    }

    public Vector2 SetVectorSize (Vector2 v, float h) {
        if (isVertical) {
            v.y = h;
        } else {
            v.x = h;
        }
        return v;
    }   
    /// <summary>
    /// A horizontal list negates the offset so columns stack downward from the top pivot.
    /// </summary>
    public Vector2 InverseSetVectorSize (Vector2 v, float h) {
        if (isVertical) {
            v.x = h;
        } else {
            v.y = -h;
        }
        return v;
    }

    private float speed;
    bool _isInit = false;
    /// <summary>
    /// Recomputes the viewport metrics after a size change. currentPos is shifted by the viewport's
    /// growth and clamped into range, while an offset of exactly 0 is left at the start; for
    /// example, growing from 500 to 600 at -300 gives -200 before clamping. tweenSize, a fifth of
    /// the viewport, is the maximum overscroll.
    /// </summary>
    protected virtual void LateUpdate () {
        if (!_isInit) {
            RectTransform rt = this.transform as RectTransform;
            maskSize = GetRectSize(rt.rect);
            if (prevMaskSize < 0) {
                prevMaskSize = maskSize;
            }
            tweenSize = maskSize * 0.2f;
            addMaskSize = totalSize - maskSize;

            float deltaMaskSize = maskSize - prevMaskSize;
            if (currentPos != 0) {
                currentPos = Mathf.Clamp( currentPos + deltaMaskSize, Mathf.Min(0, -addMaskSize), 0);
            }
            prevMaskSize = maskSize;
            this.UpdateCurrentPos();
            this._isInit = true;
        }
    }
    protected override void OnRectTransformDimensionsChange () {
        base.OnRectTransformDimensionsChange();
        _isInit = false;
    }
    /// <summary>
    /// Marks the metrics dirty so the next LateUpdate re-clamps the offset and calls
    /// UpdateCurrentPos.
    /// </summary>
    public virtual void SetContentSize (float size ) {
        totalSize = size ;
        RectTransform rt = this.transform as RectTransform;
        maskSize = GetRectSize(rt.rect);
        tweenSize = maskSize * 0.2f;
        addMaskSize = totalSize - maskSize;
        _isInit = false;
    }
    private Vector2 ScreenToLocal (PointerEventData eventData) {
        Vector2 ret;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.transform as RectTransform, eventData.position, 
            eventData.pressEventCamera, out ret);
        return ret;
    }
    /// <summary>
    /// Stops any tween or coasting so the finger takes over.
    /// </summary>
    public virtual void OnBeginDrag (PointerEventData eventData){
        if (isLock) {
            return;
        }
        isTween = false;
        isAcc = false;
        isStartDrag = true;

        dragStartPos = ScreenToLocal(eventData);
    }
    public virtual void OnDrag (PointerEventData eventData){
        if (!isStartDrag) {
            return;
        }
        if (isLock) {
            return;
        }
        if (isTopLoading) {
            return;
        }
        float scrollDelta;
        Vector2 pointerPos = ScreenToLocal(eventData);
        Vector2 dis = pointerPos - dragStartPos;
        // Speed is smoothed by moving 30% toward this frame's speed and is later used for
        // coasting; dir keeps the sign of the last movement.
        float curSpeed = GetVectorSize(dis) / Time.deltaTime;  
        curSpeed = Mathf.Abs(curSpeed);                    
        speed = Mathf.Lerp(speed, curSpeed, 0.3f);
        dragStartPos = pointerPos;

        scrollDelta = -GetVectorSize(dis) * GetFlag() ;
        if (scrollDelta == 0) {
            dir = 0;
        } else {
            dir = scrollDelta / Mathf.Abs(scrollDelta);
        }

        // Overscroll m counts only when the drag pushes further out and is capped at tweenSize;
        // the factor (1 - m / tweenSize)^2 is 0.25 at half of tweenSize and 0 at the cap, so the
        // offset cannot pass it.
        float m = 0;
        if (currentPos > 0 && scrollDelta > 0) {
            m = Mathf.Abs(currentPos);
        } else if (-currentPos > addMaskSize && scrollDelta < 0) {
            m = -currentPos - addMaskSize;
        }
        m = Mathf.Min(m, tweenSize);
        
        float per = Mathf.Pow(1 - m / tweenSize, 2);
        
        if (topLoading != null) {
            topLoading.gameObject.SetActive(false);
        }
        if (currentPos >= tweenSize * 0.5f && topLoading != null) {
            topLoading.gameObject.SetActive(true);
        }
        currentPos = currentPos + scrollDelta * dragSpeed * per;
        this.UpdateCurrentPos();
    }
    /// <summary>
    /// Releasing while the loading object is shown hides it and, when a handler is set, enters the
    /// loading state and calls the handler, which skips the snap. Otherwise an overscrolled offset
    /// tweens back to the nearest end in 0.4 s and an offset in range starts coasting.
    /// </summary>
    public virtual void OnEndDrag (PointerEventData eventData){
        if (!isStartDrag) {
            return;
        }
        if (isLock) {
            return;
        }
        if (topLoading != null && topLoading.gameObject.activeSelf) {
            topLoading.gameObject.SetActive(false);
            if (dealDragTopHandler != null) {
                isTopLoading = true;

                dealDragTopHandler();
            }
        }
        if (isTopLoading) {
            return;
        }
        float to = 0;
        if (currentPos > 0) {
            to = 0;
            Tween(to, 0.4f);
        } else if (-currentPos > addMaskSize) {
            to = Mathf.Min(0, -addMaskSize);
            Tween( to, 0.4f);
        } else {
            if (eventData is PointerEventData) {
                Acc();
            }
        }
        if (endDragHandler != null) {
            Debug.Log(to);
            endDragHandler();
        }
    }
    /// <summary>
    /// The target is clamped into the scrollable range, and a time of zero or less jumps at once;
    /// the call is ignored while top loading.
    /// </summary>
    public void ScrollToPos (float pos, float time = 0.5f) {
        if (isTopLoading) {
            return;
        }
        isAcc = false;
        isTween = false;
        pos = Mathf.Clamp(pos, Mathf.Min(0, -addMaskSize) , 0);
        if (time > 0) {
            Tween(pos, time);
        }  else {
            currentPos = pos;
            this.UpdateCurrentPos();
        }
    }

    protected virtual void UpdateCurrentPos () {
    }
    
    bool isAcc;
    void Acc () {
        isAcc = true;
    }
    float toPos;
    bool isTween;
    float tweenStartTime, tweenTotalTime;
    void Tween (float to, float t) {
        isTween = true; toPos = to; tweenStartTime = Time.time;
        tweenTotalTime = t;
    }
    /// <summary>
    /// Each tween frame lerps from the already moved position by the elapsed fraction, so the
    /// approach speeds up and lands exactly on toPos when the fraction reaches 1. Coasting loses
    /// 4000 units/s of speed per second, so a speed of 2000 stops after 0.5 s, and reaching either
    /// end clamps the offset and stops coasting.
    /// </summary>
    protected virtual void Update () {
        if (isTween) {
            float p = Time.time - tweenStartTime;
            p /= tweenTotalTime;
            if (p >= 1) {
                isTween = false;
                p = 1;
            }
            currentPos = Mathf.Lerp(currentPos, toPos, p);
            this.UpdateCurrentPos();
        } else {
            if (isAcc ) {
                speed -= Time.deltaTime * 4000;
                if (speed <= 0) {
                    speed = 0;
                    isAcc = false;
                }
                currentPos = currentPos + speed * Time.deltaTime * dir;
                float clamped = Mathf.Clamp(currentPos, Mathf.Min(0, -addMaskSize), 0);
                if (currentPos != clamped) {
                    currentPos = clamped;
                    isAcc = false;
                }
                this.UpdateCurrentPos();
            }
        }
    }
}
