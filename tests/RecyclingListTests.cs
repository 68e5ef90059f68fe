// Recycling list: a TList (or TCircleList) with a row prefab under it, data added and laid out, pointer events.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class RecyclingListTests : World
{
    /// <summary>
    /// Collects every id passed to onRenderFunc during a test, in call order.
    /// </summary>
    readonly List<int> rendered = new List<int>();

    /// <summary>
    /// Builds a list 300 high with one row prefab under it; the default 100 row plus 15 gap gives a
    /// 115 stride, so three rows fit in view (at 0, 115 and 230).
    /// </summary>
    T MakeList<T>(float gap = 15, float rowSize = 100, float width = 400) where T : TList
    {
        var go = new GameObject("list");
        var list = go.AddComponent<T>();
        (go.transform as RectTransform).sizeDelta = new Vector2(width, 300);
        var row = new GameObject("row", typeof(RectTransform));
        row.transform.SetParent(go.transform, false);
        (row.transform as RectTransform).sizeDelta = new Vector2(width, rowSize);
        list.itemPrefab = row.AddComponent<TListItemSelectable>();
        list.gap = gap;
        list.onRenderFunc = (item, id) => rendered.Add(id);
        list.Init();
        return list;
    }

    /// <summary>
    /// Adds ids 0 to count - 1, all with score 0, closes the batch with InitDone, and runs one
    /// Frames step so layout and rendering take place.
    /// </summary>
    static TList Filled(TList list, int count)
    {
        for (int i = 0; i < count; i++)
        {
            list.AddData(i, 0);
        }
        list.InitDone();
        Frames(1);
        return list;
    }

    /// <summary>
    /// Only the y coordinate matters to the drags and clicks here.
    /// </summary>
    static PointerEventData At(float y) => new PointerEventData(EventSystem.current) { position = new Vector2(0, y) };

    /// <summary>
    /// Sends begin at the first y, one drag for each later y, and end at the last y.
    /// </summary>
    static void Drag(TScroller s, params float[] ys)
    {
        s.OnBeginDrag(At(ys[0]));
        for (int i = 1; i < ys.Length; i++)
        {
            s.OnDrag(At(ys[i]));
        }
        s.OnEndDrag(At(ys[ys.Length - 1]));
    }

    /// <summary>
    /// Reads the id shown at each position, which exposes the sort order.
    /// </summary>
    static int[] Order(TList list, int count)
    {
        var ids = new int[count];
        for (int i = 0; i < count; i++)
        {
            ids[i] = list.GetIdx(i);
        }
        return ids;
    }

    [Fact]
    public void RecyclingList_OnlyRowsInViewGetPooledItemsAndClicksSelect()
    {
        var list = Filled(MakeList<TList>(), 10);
        var selected = new List<int>();
        list.onSelectFunc = selected.Add;
        // With a 115 stride in a 300 view, only ids 0, 1 and 2 are rendered.
        Assert.Equal(new[] { 0, 1, 2 }, new SortedSet<int>(rendered));
        // The items shown for the first three rows, kept to check that scrolling reuses them.
        var first = new HashSet<TListItem> { list.GetItemWithId(0), list.GetItemWithId(1), list.GetItemWithId(2) };

        ((TListItemSelectable)list.GetItemWithId(1)).OnPointerClick(At(0));
        // The click on row 1 calls onSelectFunc with 1 and marks that row selected.
        Assert.Equal(new[] { 1 }, selected);
        Assert.True(((TListItemSelectable)list.GetItemWithId(1)).isSelected);

        rendered.Clear();
        // After scrolling to index 5, only 5, 6 and 7 render and row 1 goes inactive. The same
        // three items now show 5 to 7, so none were created.
        list.ScrollToIndex(5, 0);
        Assert.Equal(new[] { 5, 6, 7 }, rendered);
        Assert.False(list.ItemIsActive(1));
        Assert.Equal(first, new HashSet<TListItem> { list.GetItemWithId(5), list.GetItemWithId(6), list.GetItemWithId(7) });
    }

    [Fact]
    public void Sorting_ByScoreThenIdInBatchAndInserts()
    {
        var list = MakeList<TList>();
        // With scores 3:5, 1:5, 2:1 and 4:5 the order is 2, 1, 3, 4: lower score first, then
        // ascending id among equal scores.
        list.AddData(3, 5);
        list.AddData(1, 5);
        list.AddData(2, 1);
        list.AddData(4, 5);
        list.InitDone();
        Assert.Equal(new[] { 2, 1, 3, 4 }, Order(list, 4));

        // Inserting after InitDone keeps the order: 0 with score 5 goes before 1, and raising 2 to
        // 9 moves it to the end.
        list.AddData(0, 5);
        list.UpdateScore(2, 9);
        Assert.Equal(new[] { 0, 1, 3, 4, 2 }, Order(list, 5));
    }

    [Fact]
    public void Selection_MovesToNextThenPreviousOnRemovalAndCanBeVetoed()
    {
        var list = Filled(MakeList<TList>(), 3);
        Assert.Equal(0, list.selectId);
        // A preCheckSelectEvent that returns false for 2 vetoes that selection, so 0 stays
        // selected.
        list.preCheckSelectEvent = id => id != 2;
        list.ChildSelect(2);
        Assert.Equal(0, list.selectId);

        list.preCheckSelectEvent = null;
        // Removing the selected row moves the selection to the next row (0 to 1). With no next row
        // it moves to the previous one (2 to 1), and removing the last row leaves -1.
        list.RemoveData(0);
        Assert.Equal(1, list.selectId);
        list.ChildSelect(2);
        list.RemoveData(2);
        Assert.Equal(1, list.selectId);
        list.RemoveData(1);
        Assert.Equal(-1, list.selectId);
    }

    [Fact]
    public void Scroller_DragPastTopResistsAndBouncesFlingStopsAtBottom()
    {
        var list = Filled(MakeList<TList>(), 10);
        // Pulling 60 past the top moves the list only 37.5, because overscroll is resisted; 14
        // frames then bounce it back to 0.
        Drag(list, 0, -30, -60);
        Assert.Equal(37.5f, list.currentPos, 3);
        Frames(14);
        Assert.Equal(0f, list.currentPos);

        // Dragging 600 up inside the content moves it the full -600. The fling then stops at the
        // bottom: 10 rows × 115 = 1150, minus the 300 view, gives -850.
        Drag(list, 0, 300, 600);
        Assert.Equal(-600f, list.currentPos);
        Frames(30);
        Assert.Equal(-(10 * 115f - 300), list.currentPos);
    }

    [Fact]
    public void PullToRefresh_ShowsLoadingCallsHandlerAndHoldsUntilFinished()
    {
        var list = Filled(MakeList<TList>(), 10);
        list.topLoading = new GameObject("loading");
        int refreshes = 0;
        list.dealDragTopHandler = () => refreshes++;
        // A 60 pull past the top calls the handler once, and topLoading is inactive right after
        // the drag ends.
        Drag(list, 0, -40, -60);
        Assert.Equal(1, refreshes);
        Assert.False(list.topLoading.activeSelf);

        // While the refresh is pending, ScrollToPos(-100) does not take the list down, and a
        // further pull neither calls the handler again nor ends below the top.
        list.ScrollToPos(-100, 0);
        Drag(list, 0, 50);
        Assert.Equal(1, refreshes);
        Assert.True(list.currentPos > 0);

        // Once FinishDragTop is called, ScrollToPos reaches -100 again.
        list.FinishDragTop();
        list.ScrollToPos(-100, 0);
        Assert.Equal(-100f, list.currentPos);
    }

    [Fact]
    public void StagedIntro_HoldsRenderingThenShowsRowsOneByOne()
    {
        var list = MakeList<TList>();
        // Each row's intro lasts 0.5 plus 0.1 per index; Init runs again after the prefab changes.
        // Until PlayStartAnimation is called nothing renders and rows stay inactive.
        list.itemPrefab.totalDuration = 0.5f;
        list.itemPrefab.delayWithIndex = 0.1f;
        list.Init();
        Filled(list, 10);
        Assert.Empty(rendered);
        Assert.False(list.GetItemWithId(0).gameObject.activeSelf);

        bool done = false;
        // Row 0 shows at once, and rows 1 and 2 follow within 7 frames. A click on row 1 during
        // the intro leaves the selection on 0. After 20 more frames the callback runs and the same
        // click selects 1.
        list.PlayStartAnimation(() => done = true);
        Assert.Equal(new[] { 0 }, rendered);
        Assert.True(list.GetItemWithId(0).gameObject.activeSelf);
        Assert.False(list.GetItemWithId(1).gameObject.activeSelf);
        Frames(7);
        Assert.Equal(new[] { 0, 1, 2 }, rendered);
        var row = (TListItemSelectable)list.GetItemWithId(1);
        row.OnPointerClick(At(0));
        Assert.Equal(0, list.selectId);
        Assert.False(done);
        Frames(20);
        Assert.True(done);
        row.OnPointerClick(At(0));
        Assert.Equal(1, list.selectId);
    }

    [Fact]
    public void CircleList_LaysRowsOnAnArcAroundTheMiddle()
    {
        // Gap 0, row 100, width 100. Row 1 sits at x 0, and rows 0 and 2 mirror each other. Row 0
        // lies on a 200-radius arc centred 200 out, one row away: x = 200 - √(40000 - 10000) ≈
        // 26.79. Row 3 is at 200; with width 50 it moves to 150.
        var list = (TCircleList)Filled(MakeList<TCircleList>(0, 100, 100), 4);
        float X(int id) => ((RectTransform)list.GetItemWithId(id).transform).anchoredPosition.x;
        Assert.Equal(0f, X(1), 3);
        Assert.Equal(X(0), X(2), 3);
        Assert.Equal(200f * 200f, (200 - X(0)) * (200 - X(0)) + 100 * 100, 0);
        Assert.Equal(200f, X(3), 3);
        list = (TCircleList)Filled(MakeList<TCircleList>(0, 100, 50), 4);
        Assert.Equal(150f, X(3), 3);
    }
}
