/*
 * Keeps one TListDataItem per id, in a list sorted by score and a map keyed by id.
 * HandleChangeData lays rows out into lines of col columns and sets the content size. Each scroll
 * update lets every row work out its place in the viewport, borrow a pooled TListItem when it
 * comes into view and return it when it leaves, and onRenderFunc fires when a row gets a view.
 * Callers run Init, add the starting rows with AddData, then call InitDone, which sorts and lays
 * them out once; AddData after that inserts each row in sorted place. Selection, click and recycle
 * events reach the caller through the callback fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SLua;

[CustomLuaClass]
/// <summary>
/// TList 可实现横向和纵向滚动, 可实现多列滚动
/// 滚动时回调最后一项相对可视区域的位置
/// 实现一个list的开场动画：每个item依次调起动画
/// </summary>
public class TList : TScroller {
    public TListItem itemPrefab ;
    public bool isAutoScrollBottom = true;
    public bool isAutoScrollTop = true;
    [Tooltip("自动到上下的时间")]
    public float autoTime = 0.5f;
    public bool sortClock = true;
    public float gap = 15;
    [HideInInspector]
    public int selectId = -1;
    /// <summary>
    /// onRenderFunc receives the view and the row id whenever a row gets a view or is refreshed;
    /// several paths call it without a null check, so it has to be assigned before rows become
    /// visible.
    /// </summary>
    public System.Action<TListItem, int> onRenderFunc;
    public System.Action<TListItem, int> onClickFunc;
    public System.Action<TListItem, int> onRecycleFunc;
    public System.Action<int> onSelectFunc;
    public System.Action<int> onDeSelectFunc;
    public System.Action<float> onPositionUpdateFunc;
    public System.Func<int, bool> preCheckSelectEvent;
    public System.Action<int> onMainShow;
    [Range(1, 10)][Tooltip("横向个数")]
    public int col = 1;
    public float colGap = 15;
    public float colSize = 300;
    [Tooltip("是否在更新data时发生缓动")]
    public bool isUpdateTween = false;
    [HideInInspector]
    public bool isSelectable = false;
    /// <summary>
    /// Sorted by score, ascending when sortClock is true and descending otherwise, with equal
    /// scores in ascending id order; each entry's index matches its slot once HandleChangeData has
    /// run over it.
    /// </summary>
    private List<TListDataItem> datas = new List<TListDataItem>();
    /// <summary>
    /// Holds the same entries as datas, keyed by id; AddData never creates a second entry for an
    /// id.
    /// </summary>
    private Dictionary<int, TListDataItem> datasMap = new Dictionary<int, TListDataItem>();
    /// <summary>
    /// False between Init and InitDone; during that time AddData only appends rows, leaving sorting
    /// and layout to InitDone.
    /// </summary>
    private bool isInit=false;
    private float tweenItemStartTime;
    internal EasyObjectPool<TListItem> prefabPool;

    /// <summary>
    /// While false, rendering callbacks are suppressed and newly attached views stay inactive;
    /// FinishStartAnimation or the end of the start animation sets it back to true.
    /// </summary>
    internal bool shouldRender = true;
    /// <summary>
    /// Pool factory: clones the prefab under this list, keeping its local layout
    /// (worldPositionStays false), and binds the clone to this list so its clicks reach the
    /// callbacks.
    /// </summary>
    private TListItem CreateFunc () {
        GameObject item = Instantiate(itemPrefab.gameObject);
        item.SetActive(true);
        item.transform.SetParent(transform, false);
        TListItem litem = item.GetComponent<TListItem>();
        litem.Init(this);
        return litem;
    }
    private void ClearFunc (TListItem item) {
        if (item ) {
            GameObject.Destroy(item.gameObject);
        }
    }

    public void Start () {
        // The template stays hidden so only pooled clones show.
        itemPrefab.gameObject.SetActive(false);
    }
    /// <summary>
    /// Destroys the views of all rows rather than pooling them, then empties both collections and
    /// the pool and drops the callbacks.
    /// </summary>
    protected override void OnDestroy () {
        base.OnDestroy();
        for (int i = 0; i < datas.Count; i++) {
            datas[i].Destroy();
        }
        datas.Clear();
        datasMap.Clear();
        if (prefabPool != null) {
            prefabPool.Clear();
        }
        onRenderFunc = null;
        onClickFunc = null;
        onSelectFunc = null;
        onDeSelectFunc = null;
    }
    protected override void Awake () {
        base.Awake ();
    }
    /// <summary>
    /// UpdatePos returns true only when a row has just taken a view from the pool, which is the
    /// moment it needs rendering.
    /// </summary>
    protected override void UpdateCurrentPos () {
        base.UpdateCurrentPos();
        int idx = -1;
        float dis = float.MaxValue;
        for (int i = 0; i < datas.Count; i++) {
            bool isCreate = datas[i].UpdatePos();
            if (isCreate && shouldRender) {
                onRenderFunc(datas[i].item, datas[i].id);
            }
            // Distance from the row's centre to the viewport centre; for example maskSize 600 and
            // a row at shouldPos 200 with size 100 gives abs(250 - 300) = 50. The strict
            // comparison keeps the earlier row on a tie.
            float tmpDis = Mathf.Abs(datas[i].shouldPos + datas[i].size / 2 - maskSize / 2);
            if (tmpDis < dis) {
                idx = i;
                dis = tmpDis;
            }
        }
        if (onMainShow != null && idx >= 0) {
            onMainShow(datas[idx].id);
        }
        // Reports the last row's leading edge measured from the viewport's far end, or 0 when the
        // list is empty.
        if (onPositionUpdateFunc != null) {
            if (datas.Count > 0) {
                TListDataItem last = datas[datas.Count - 1];
                onPositionUpdateFunc(last.shouldPos - maskSize);
            } else {
                onPositionUpdateFunc(0);
            }
        }
    }
  
    /// <summary>
    /// Row tweens are only advanced within 0.5 s of tweenItemStartTime; a row that moved and just
    /// got a view is rendered.
    /// </summary>
    protected override void Update () {
        base.Update();
        if (Time.time - tweenItemStartTime > 0.5f) {
            return;
        }
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].Update() && datas[i].UpdatePos() && shouldRender) {
                onRenderFunc(datas[i].item, datas[i].id);
            }
        }
    }
    public void ClearPool () {
        if (prefabPool != null) {
            prefabPool.Clear();
        }
    }
    /// <summary>
    /// The (0, 1) pivot on both the list and the prefab makes positions count from the top-left
    /// corner. The pool is created only once, and the selectable flag follows the prefab's type so
    /// later casts to TListItemSelectable hold. A positive totalDuration on the prefab pauses
    /// rendering until the start animation ends.
    /// </summary>
    public void Init () {
        RectTransform rttf = transform as RectTransform;
        rttf.pivot = new Vector2 ( 0f, 1f);
        RectTransform rtif = ( itemPrefab.transform as RectTransform);
        rtif.pivot = new Vector2 ( 0f, 1f);

        if (prefabPool == null) {
            prefabPool =  new EasyObjectPool<TListItem> (CreateFunc, ClearFunc);
            isSelectable = itemPrefab is TListItemSelectable;
        }

        this.Clear();
        isInit = false;

        if (itemPrefab.totalDuration > 0) {
            shouldRender = false;
        }
    }
    /// <summary>
    /// Sorts once, lays out every row without tweening, and selects the first row when nothing was
    /// chosen. selectId is reset to -1 before ChildSelect because ChildSelect ignores a request for
    /// the id that is already selected.
    /// </summary>
    public void InitDone () {
        isInit = true;
        if (datas.Count == 0) {
            return;
        }

        // Equal scores go in ascending id order, as incremental inserts do.
        datas.Sort((TListDataItem a, TListDataItem b) => {
            if (a.score > b.score) {
                return sortClock ? 1 : -1;
            } else if (a.score == b.score) {
                return a.id.CompareTo(b.id);
            } else {
                return sortClock ? -1 : 1;
            }   
        });
        this.HandleChangeData(0, datas.Count, false);
        if (selectId == -1 && datas.Count > 0) {
            selectId = datas[0].id;
        }
        int id = selectId;
        this.selectId = -1;
        this.ChildSelect(id);
    }
    /// <summary>
    /// Reactivates every attached view and calls ResetAnim on it.
    /// </summary>
    protected override void OnEnable () {
        base.OnEnable();
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].item != null) {
                datas[i].item.gameObject.SetActive(true);
                datas[i].item.ResetAnim();
            }
        }
    }
    public void FinishStartAnimation () {
        isLock = false;
        shouldRender = true ;
    }
    public void PlayStartAnimation (System.Action callback) {
        StartCoroutine(YieldPlayStartAnimation(callback));
    }
    /// <summary>
    /// Locks scrolling and hides the attached views, which are only the rows currently in view.
    /// When the prefab has start animations it waits two frame ends. It then plays, shows and
    /// renders each view, pausing delayWithIndex seconds between them, and waits totalDuration.
    /// Finally it unlocks, turns rendering back on, refreshes every visible row and invokes the
    /// callback.
    /// </summary>
    IEnumerator YieldPlayStartAnimation (System.Action callback) {
        isLock = true;

        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].item != null) {
                datas[i].item.gameObject.SetActive(false);
            }
        }
        if (itemPrefab.startAnimations.Length != 0) {
            yield return new WaitForEndOfFrame ();
            yield return new WaitForEndOfFrame ();
        }
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].item != null) {
                datas[i].item.PlayStartAnim();
                datas[i].item.gameObject.SetActive(true);
                onRenderFunc( datas[i].item, datas[i].id);
                if (itemPrefab.delayWithIndex > 0) {
                    yield return new WaitForSeconds(itemPrefab.delayWithIndex);
                }
            }
        }
        if (itemPrefab.totalDuration > 0) {
            yield return new WaitForSeconds(itemPrefab.totalDuration);
        }
        
        isLock = false;
        shouldRender = true ;
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].item != null) {
                datas[i].item.gameObject.SetActive(true);
            }
        }
        UpdateAllData();
        if (callback != null) {
            callback();
        }
    }
    /// <summary>
    /// Virtual, so a subclass can return its own TListDataItem type.
    /// </summary>
    protected virtual TListDataItem CreateItem (int id, int score, float size) {
        return new TListDataItem(id, score, size, this);
    }
    public void AddData (int id, int score) {
        AddData(id, score, -1);
    }
    /// <summary>
    /// A size of -1 means the prefab's extent along the scroll axis. Before InitDone a new id is
    /// appended and a known id is ignored. After InitDone a known id only has its score updated,
    /// while a new id is inserted in sorted place and the rows from there on are laid out again.
    /// </summary>
    public void AddData (int id, int score, float size) {
        if (size == -1) {
            RectTransform rtif = ( itemPrefab.transform as RectTransform);
            size = GetRectSize(rtif.rect);
        }
        if (!isInit) {
            if (!datasMap.ContainsKey(id)) {
                TListDataItem data = this.CreateItem(id, score, size);
                data.index = datas.Count;
                datas.Add(data);
                datasMap.Add(id, data);
            }
        } else {
            if (datasMap.ContainsKey(id)) {
                if (datasMap[id].score != score) {
                    this.UpdateScore(id, score);
                }
            } else {
                TListDataItem data = this.CreateItem(id, score, size);
                datasMap.Add(id, data);

                int insertIndex = this.InsertDataToList(data);
                this.HandleChangeData(insertIndex, datas.Count, true);
                // When a list holds a single row, index 0 is also the last index, so this branch
                // takes precedence when bottom auto-scroll is on.
                if (isAutoScrollBottom == true && insertIndex == datas.Count - 1) {
                    ScrollToBottom(true, autoTime);
                } else if (insertIndex == 0) {
                    // Moves currentPos back by the new row's size to counter the push-down of the
                    // rows below it.
                    currentPos = currentPos - size;
                    if (isAutoScrollTop == true) {
                        ScrollToTop(true, autoTime);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the row's view to the pool. If the row was selected, the selection moves to the row
    /// that now holds its index, then to the previous row, else to -1. Layout is redone from the
    /// removed index.
    /// </summary>
    public void RemoveData (int id) {
        if (datasMap.ContainsKey(id)) {
            TListDataItem data = datasMap[id];
            int index = data.index;
            data.Clear();
            datas.Remove(data);
            datasMap.Remove(id);
            if (selectId == id) {
                if (index < datas.Count) {
                    ChildSelect(datas[index].id);
                } else if (index - 1 >= 0) {
                    ChildSelect(datas[index - 1].id);
                } else {
                    ChildSelect(-1);
                }
            }
            this.HandleChangeData(index, datas.Count, true);
        }
    }
    /// <summary>
    /// Resets selection and scroll offset and returns every view to the pool; content size stays as
    /// it was until the next layout.
    /// </summary>
    public void Clear () {
        selectId = -1;
        currentPos = 0;

        for (int i = 0; i < datas.Count; i++) {
            datas[i].Clear();
        }
        datasMap.Clear();
        datas.Clear();
    }
    /// <summary>
    /// Refreshes each row that has a view and is within the viewport at its last computed
    /// shouldPos, in map order rather than list order.
    /// </summary>
    public void UpdateAllData () {
        foreach (KeyValuePair<int, TListDataItem> entry in this.datasMap) {
            TListDataItem data = entry.Value;
            if (data.item != null && data.JudgeShouldShow(data.shouldPos) && shouldRender) {
                onRenderFunc(data.item, data.id);
            }
        }
    }
    public void UpdateData (int id) {
        if (datasMap.ContainsKey(id)) {
            TListDataItem data = datasMap[id];
            if (data.item != null && data.JudgeShouldShow(data.shouldPos) && shouldRender) {
                onRenderFunc(data.item, data.id);
            }
        }
    }
    /// <summary>
    /// Updates the row's extent and resizes its view if it is visible, then re-lays out from this
    /// row down because every following line shifts.
    /// </summary>
    public void UpdateSize (int id, int size) {
        if (datasMap.ContainsKey(id)) {
            TListDataItem data = datasMap[id];
            data.size = size;
            if (data.item != null && data.JudgeShouldShow(data.shouldPos)) {
                data.UpdateSize();
                if (shouldRender) {
                    onRenderFunc(data.item, data.id);
                }
            }
            this.HandleChangeData(data.index, datas.Count, true);
        }
    }
    /// <summary>
    /// Takes the row out and reinserts it at its sorted place, then re-lays out from the smaller of
    /// the old and new index, since every row in between moved; a row going from slot 5 to slot 2
    /// re-lays out from 2.
    /// </summary>
    public void UpdateScore (int id, int score) {
        if (datasMap.ContainsKey(id)) {
            TListDataItem data = datasMap[id];
            if (data.score != score) {
                int preIndex = data.index;
                datas.Remove(data);
                data.score = score;
                this.InsertDataToList(data);

                preIndex = Mathf.Min(preIndex, data.index);
                this.HandleChangeData(preIndex, datas.Count, true);
            }
        }
    }
    /// <summary>
    /// Scans linearly and inserts before the first row that should follow the new one: a later
    /// score in sort direction, or an equal score with a higher id. With rows (score 1, id 2), (3,
    /// 5), (3, 9), inserting (3, 7) lands at index 2. Only the inserted row's index is set here;
    /// later rows are renumbered by HandleChangeData.
    /// </summary>
    protected int InsertDataToList (TListDataItem data ) {
        int idx = -1;
        for (int i = 0; i < datas.Count; i ++) {
            if (sortClock ? datas[i].score > data.score : datas[i].score < data.score) {
                datas.Insert(i, data);
                idx = i; break;
            } else if (datas[i].score == data.score && datas[i].id > data.id) {
                datas.Insert(i, data);
                idx = i; break;
            }
        }
        if (idx == -1) {
            datas.Add(data);
            idx = datas.Count - 1;
        }
        data.index = idx;  
        return idx;
    }

    /// <summary>
    /// Recomputes rows from `from` up to `end`, relying on earlier rows already being laid out. Row
    /// i sits in line i / col and column i % col. A line's height comes from its first row. For
    /// example, with col 2, gap 15 and size 100, rows 0 and 1 get pos 7.5 and rows 2 and 3 get
    /// 122.5, and row 3's inversePos is 1 * (300 + 15) + 7.5 = 322.5.
    /// </summary>
    protected void HandleChangeData (int from = 0, int end = 0, bool tween = true ) {
        if (datas.Count == 0) {
            return;
        }
        tween = tween & isUpdateTween;
        tween = false;
        for (int i = from; i < end; i++) {
            datas[i].index = i;
            int itemX =  i / col; 
            int itemY = i % col;
            if (itemX == 0) {
                datas[i].pos = gap / 2;
            } else {
                int prevRowFirst = (itemX - 1) * col;
                datas[i].pos = datas[prevRowFirst].pos + datas[prevRowFirst].size + gap;
            }
            datas[i].inversePos = itemY * (colSize + colGap ) + colGap / 2;
            if (tween ) {
                datas[i].TweenToPos(datas[i].pos);
            } else {
                datas[i].showPos = datas[i].pos;
            }
        }
        if (tween) {
            tweenItemStartTime = Time.time;
        }
        // Content ends half a gap after the last row.
        SetContentSize(datas[datas.Count - 1].pos + datas[datas.Count - 1].size + gap / 2);
        UpdateCurrentPos();
    }
    /// <summary>
    /// The index is clamped before the empty check. The target -pos + gap / 2 brings the row's
    /// leading edge to the viewport start, which is 0 for row 0. ScrollToPos clamps the target to
    /// the scrollable range.
    /// </summary>
    public void ScrollToIndex (int index, float time = .5f) {
        index = Mathf.Clamp(index, 0, datas.Count - 1);
        if (datas.Count == 0) {
            return;
        }
        TListDataItem data = datas[index];
        ScrollToPos(-data.pos   + gap / 2, time);
    }
    /// <summary>
    /// With autoCheck, it only scrolls when the last row's leading edge lies less than one row size
    /// past the viewport end; otherwise the view stays put.
    /// </summary>
    public void ScrollToBottom (bool autoCheck, float time = .5f) {
        if (datas.Count == 0) {
            return;
        }
        TListDataItem data = datas[datas.Count - 1];
        if (autoCheck) {
            if ( data.shouldPos  - maskSize < data.size) {
                ScrollToIndex(datas.Count - 1, time);
                return;
            }
        } else {
            ScrollToIndex(datas.Count - 1, time);
        }
    }

    /// <summary>
    /// With autoCheck, it only scrolls when the first row is within twice its size above the
    /// viewport start.
    /// </summary>
    public void ScrollToTop (bool autoCheck, float time = .5f) {
        if (datas.Count == 0) {
            return;
        }
        TListDataItem data = datas[0];
        if (autoCheck) {
            if (data.shouldPos + data.size * 2 > 0) {
                ScrollToIndex(0, time);
                return;
            }
        } else {
            ScrollToIndex(0, time);
        }
    }

    /// <summary>
    /// The veto callback runs first, even for the current id; then a repeat id or a list that
    /// cannot be selected is ignored. The old row is cleared, reported and re-rendered, then the
    /// new one is marked. selectId takes the new id even when no row has it, so -1 clears the
    /// selection.
    /// </summary>
    public void ChildSelect (int id) {
        if (preCheckSelectEvent != null && preCheckSelectEvent(id) == false) {
            return;
        }
        if (id == selectId) {
            return;
        }
        if (!isSelectable) {
            return;
        }

        if (datasMap.ContainsKey(selectId)) {
            TListDataItem predata = datasMap[selectId];
            predata.isSelected = false;
            if (predata.item != null) {
                (predata.item as TListItemSelectable).isSelected = false;
            }
            if (this.onDeSelectFunc != null) { 
                this.onDeSelectFunc(this.selectId);
            }
            this.UpdateData(this.selectId);
        }

        if (datasMap.ContainsKey(id)) {
            TListDataItem data = datasMap[id];
            data.isSelected = true;
            if (data.item != null) {
                (data.item as TListItemSelectable).isSelected = true;
            }
            if (this.onSelectFunc != null) {
                this.onSelectFunc(id);
            }
            this.UpdateData(id);
        }
        this.selectId = id;
    }

    /// <summary>
    /// Returns the scroll offset that puts the clamped row's leading edge at the viewport start,
    /// without the half-gap offset that ScrollToIndex adds.
    /// </summary>
    public float GetPosWithIndex(int index) {
        index = Mathf.Clamp(index, 0, datas.Count - 1);
        return -datas[index].pos;
    }
    /// <summary>
    /// Returns 0 for an unknown id, which cannot be told apart from the first row.
    /// </summary>
    public int GetIndex (int id) {
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].id == id) {
                return datas[i].index;
            }
        }
        return 0;
    }
    /// <summary>
    /// Maps a position in sorted order to its id, or -1 past the end.
    /// </summary>
    public int GetIdx (int index) {
        if (index < datas.Count) {
            return datas[index].id;
        }
        return -1;
    }
    /// <summary>
    /// True only while the row exists and holds a pooled view, which happens while it is in view.
    /// </summary>
    public bool ItemIsActive(int id) {
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].id == id) {
                if (datas[i].item != null) return true;
                else    break;
            }
        }
        return false;
    }
    public TListItem GetItemWithId (int id ) {
        for (int i = 0; i < datas.Count; i ++) {
            if (datas[i].id == id) {
                return datas[i].item;
            }
        }
        return null;
    }
    /// <summary>
    /// Includes inactive children, so idle pooled views are returned as well.
    /// </summary>
    public TListItem[] GetAllItem () {
        return this.transform.GetComponentsInChildren<TListItem>(true);
    }
    protected TListDataItem GetDataItemWithId(int id) {
        for (int i = 0; i < datas.Count; i ++) {
            if (datas[i].id == id) {
                return datas[i];
            }
        }
        return null;
    }
}

/// <summary>
/// Per-row layout state: pos is the laid-out target along the scroll axis, showPos is where the row
/// is drawn, shouldPos is showPos shifted by the list's currentPos into viewport coordinates, and
/// inversePos is the cross-axis offset.
/// </summary>
public class TListDataItem {
    public int index;
    public int id;
    public int score;
    public float size;
    public TList parent;
    public float _pos;
    /// <summary>
    /// The first assignment also sets showPos, so a new row appears at its place instead of
    /// tweening in from zero.
    /// </summary>
    public float pos {
        get {
            return _pos;
        }
        set {
            if (!showPosInit) {
                showPos = value;
                showPosInit = true;
            }
            _pos = value;
        }
    }
    public float inversePos;
    public float shouldPos;
    private bool showPosInit = false;
    public float showPos;
    public bool isSelected;
    public TListItem item;
    protected RectTransform rt;

    private float startPos;
    private float endPos;
    private float itemTweenStartTime;
    private bool isTween;

    public TListDataItem (int id, int score, float size, TList parent) {
        this.id = id;
        this.score = score;
        this.size = size;
        this.parent = parent;
    }
    public void TweenToPos (float pos) {
        this.startPos = showPos;
        this.endPos = pos;
        this.itemTweenStartTime = Time.time;
        this.isTween = true;
    }
    /// <summary>
    /// Moves showPos from startPos toward endPos over one third of a second (elapsed time times 3,
    /// capped at 1), so 0.2 s in gives 0.6 of the way. It returns true on every tweening frame,
    /// including the final one.
    /// </summary>
    public bool Update () {
        if (isTween) {
            float percent = Time.time - itemTweenStartTime;
            percent = percent * 3;
            if ( percent > 1) {
                percent = 1;
            }
            showPos = Mathf.Lerp(startPos, endPos, percent);
            if (percent == 1) {
                isTween = false;
            }
            return true;
        }
        return false;
    }
    // 返回值表示true 为创建
    public virtual bool UpdatePos () {
        if (parent == null) {
            return false;
        }

        shouldPos = parent.currentPos + showPos;
        bool shouldShow = JudgeShouldShow(shouldPos);

        bool isCreate = false;
        // A row coming into view takes a pooled view, activates it (or keeps it hidden while
        // rendering is paused), stamps it with the id and copies the selection state onto it; a
        // row leaving view deactivates its view, returns it to the pool and reports the recycle.
        if (item == null && shouldShow) {
            item = parent.prefabPool.Get();
            if ( null != item) {
                item.gameObject.SetActive(true);
                if (!parent.shouldRender) {
                    item.gameObject.SetActive(false);
                }
                item.id = id;
                if (parent.isSelectable) {
                    (item as TListItemSelectable).isSelected = this.isSelected;
                }
                rt = item.transform as RectTransform;
                isCreate = true;
            }
        } else if (item != null && !shouldShow) {
            item.gameObject.SetActive(false);
            parent.prefabPool.PushBack(item);
            if (parent.onRecycleFunc != null) { 
                parent.onRecycleFunc(item, id);
            }
            item = null;
        }
        if (shouldShow) {
            UpdateAnchoredPosition();
        } 
        return isCreate;
    }
    /// <summary>
    /// Along the scroll axis the view goes to -shouldPos * GetFlag(), which is downward for
    /// vertical lists and rightward for horizontal ones; the cross axis takes inversePos through
    /// InverseSetVectorSize.
    /// </summary>
    protected virtual void UpdateAnchoredPosition () {
        Vector2 pos = rt.anchoredPosition;
        pos = parent.SetVectorSize(pos, -shouldPos * parent.GetFlag());
        pos = parent.InverseSetVectorSize(pos, inversePos);
        rt.anchoredPosition = pos;

        UpdateSize();
    }
    public virtual void UpdateSize () {
        Vector2 size = rt.sizeDelta;
        size = parent.SetVectorSize(size, this.size);
        rt.sizeDelta = size;
    }
    public void Clear () {
        if (item != null) {
            item.gameObject.SetActive(false);
            parent.prefabPool.PushBack(item);
            item = null;
        }
    }
    /// <summary>
    /// A row is visible while it overlaps [0, maskSize]. With maskSize 600 and size 100, shouldPos
    /// -100 still counts as visible (trailing edge at 0), while 601 does not.
    /// </summary>
    public virtual bool JudgeShouldShow (float shouldPos) {
        if (shouldPos + size < 0) {
            return false;
        }
        else if (shouldPos > parent.maskSize) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Destroys the view outright instead of pooling it, for teardown in OnDestroy.
    /// </summary>
    public void Destroy () {
        if (item != null) {
            item.Destroy();
            UnityEngine.Object.DestroyImmediate(item.gameObject);
            item = null;
        }
        rt = null;
    }    
}
