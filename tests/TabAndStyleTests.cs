// Tabs and text styles: a TabGroup over TButton/TabBtn children, a TTextStyleManager with styles and colours.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TabAndStyleTests : World
{
    /// <summary>
    /// Gold goes with colour id 1 and Grey with colour id 2.
    /// </summary>
    static readonly Color Gold = new Color(1, 0.8f, 0, 1), Grey = new Color(0.5f, 0.5f, 0.5f, 1);
    readonly List<int> fired = new List<int>();
    readonly GameObject[] pages = new GameObject[3];
    readonly TabBtn[] tabs = new TabBtn[3];

    /// <summary>
    /// Index 0 of both lists, and colour index 3, are null, so only ids 1 and 2 are real. Style 1
    /// is size 40 "title", style 2 is size 20 "body".
    /// </summary>
    public TabAndStyleTests()
    {
        var m = new GameObject("styles").AddComponent<TTextStyleManager>();
        m.styles = new List<TTextStyle> { null, Style(40, "title"), Style(20, "body") };
        m.colors = new List<TTextStyleColor> { null, Colour(Gold), Colour(Grey), null };
    }

    static TTextStyle Style(int size, string font)
    {
        var s = new GameObject(font).AddComponent<TTextStyle>();
        s.fontSize = size;
        s.font = new Font(font);
        // Only styles larger than 30 get an outline, so only style 1 is outlined.
        s.isOutLine = size > 30;
        s.fontStyle = FontStyle.Bold;
        return s;
    }

    static TTextStyleColor Colour(Color c)
    {
        var s = new GameObject("colour").AddComponent<TTextStyleColor>();
        s.color = c;
        s.colorType = TTextColorType.Gradient;
        s.gradientTopColor = c;
        return s;
    }

    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The root stays inactive while the tabs, pages and callbacks are attached, so the group sees
    /// all of them when it is activated.
    /// </summary>
    TabGroup MakeTabs()
    {
        var root = new GameObject("tabs");
        root.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            var tab = Child("tab" + i, root.transform);
            tab.AddComponent<TButton>();
            var b = tabs[i] = tab.AddComponent<TabBtn>();
            b.selectState = Child("on", tab.transform);
            b.unSelectState = Child("off", tab.transform);
            b.targetText = Child("label", tab.transform).AddComponent<TText>();
            // A selected tab uses style and colour 1 (40, Gold); an unselected one uses 2 (20,
            // Grey).
            b.selectStyle = b.selectColor = 1;
            b.unSelectStyle = b.unSelectColor = 2;
            pages[i] = new GameObject("page" + i);
        }
        var group = root.AddComponent<TabGroup>();
        group.pages = pages;
        group.ctrlPage = true;
        group.onTabBtn = fired.Add;
        root.SetActive(true);
        return group;
    }

    void Click(int tab) => tabs[tab].GetComponent<TButton>().OnPointerClick(new PointerEventData(EventSystem.current));

    [Fact]
    public void Tabs_ClickedTabIsSelectedDisabledStyledAndShowsItsPage()
    {
        var group = MakeTabs();
        Click(2);

        // Clicking array index 2 gives curIdx 3, so curIdx counts from 1. fired holds 1 from the
        // first selection, then 3.
        Assert.Equal(3, group.curIdx);
        Assert.Equal(new[] { 1, 3 }, fired);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(pages, p => p.activeSelf));
        Assert.True(tabs[2].selectState.activeSelf && !tabs[2].unSelectState.activeSelf);
        // The selected tab's TButton is disabled while the others stay enabled.
        Assert.False(tabs[2].GetComponent<TButton>().enabled);
        Assert.True(tabs[0].GetComponent<TButton>().enabled);
        Assert.Equal(40, tabs[2].targetText.fontSize);
        Assert.Equal(Gold, tabs[2].targetText.color);
        Assert.Equal(20, tabs[0].targetText.fontSize);
        Assert.Equal(Grey, tabs[0].targetText.color);
    }

    [Fact]
    public void Tabs_VetoSelectedTabAndOutOfRangeIndexKeepSelection()
    {
        var group = MakeTabs();
        // The veto rejects curIdx 2, so clicking array index 1 changes nothing. Clicking index 0
        // reselects the current tab, which fires nothing. Setting 4, out of range, and 0 are both
        // ignored.
        group.preCheckEvent = i => i != 2;
        Click(1);
        Click(0);
        group.curIdx = 4;
        group.curIdx = 0;

        Assert.Equal(1, group.curIdx);
        Assert.Equal(new[] { 1 }, fired);
        Assert.True(pages[0].activeSelf && !pages[1].activeSelf);
        // With the third tab hidden, ReInit leaves two tabs, so curIdx 3 is now out of range and
        // ignored.
        tabs[2].gameObject.SetActive(false);
        group.ReInit();
        group.curIdx = 3;
        Assert.Equal(1, group.curIdx);
    }

    [Fact]
    public void TextStyles_CopyOntoTheTextAndBadIdsLeaveItAsItIs()
    {
        var text = new GameObject("t").AddComponent<TText>();
        text.fontSize = 30;
        text.color = Grey;
        // Ids 0, 3 and -1 hit null or missing entries and leave the text as it is; GetColor gives
        // white for such an id.
        foreach (int id in new[] { 0, 3, -1 })
        {
            TTextStyleManager.SetStyle(id, text);
            TTextStyleManager.SetColor(id, text);
        }
        Assert.Equal(30, text.fontSize);
        Assert.Equal(0, text.fontStyleID);
        Assert.Equal(Grey, text.color);
        Assert.Equal(Color.white, TTextStyleManager.GetColor(3));

        // Style id 1 copies size, font, font style and outline and records fontStyleID 1. Colour
        // id 1 copies type, colour and gradient top.
        TTextStyleManager.SetStyle(1, text);
        TTextStyleManager.SetColor(1, text);
        Assert.Equal((40, "title", FontStyle.Bold, true, 1), (text.fontSize, text.font.name, text.fontStyle, text.isOutLine, text.fontStyleID));
        Assert.Equal((TTextColorType.Gradient, Gold, Gold), (text.colorType, text.color, text.gradientTopColor));
    }
}
