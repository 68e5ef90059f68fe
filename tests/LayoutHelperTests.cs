// Layout helpers: counted clones, the circle layout, the guide slides, card sides, followers and references.
using UnityEngine;
using Xunit;

public class LayoutHelperTests : World
{
    static GameObject Child(Transform parent, string name = "c")
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static T Inactive<T>(out GameObject go) where T : Component
    {
        // The object starts inactive so fields can be set before it becomes active.
        go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static GuideImagePlayer Player(bool auto)
    {
        var p = Inactive<GuideImagePlayer>(out var go);
        // Two slides with a one-second delay; AutoPlay decides whether playing starts on
        // activation.
        p.playList = new[] { Child(null), Child(null) };
        p.delayTime = 1;
        p.AutoPlay = auto;
        go.SetActive(true);
        return p;
    }

    [Fact]
    public void LayoutHelpers_ClonesArcSlidesCardAndFollowers()
    {
        var list = new GameObject("list").AddComponent<VariedChildren>();
        var tmpl = Child(list.transform, "tmpl");
        list.cbase = tmpl.AddComponent<ReferGameObjects>();
        list.cbase.monos = new Object[] { Child(tmpl.transform, "label") };
        // Growing to 3 and then shrinking to 2 leaves four children: the hidden template plus
        // three clones, with the third only hidden.
        list.SetCount(3);
        list.SetCount(2);
        Assert.Equal(4, list.transform.childCount);
        Assert.False(tmpl.activeSelf);
        Assert.False(list.GetItem(2).gameObject.activeSelf);
        // Get("label") on a clone is expected to return that clone's own label child, not the
        // template's.
        Assert.Same(list.GetItem(1).transform.GetChild(0).gameObject, list.GetItem(1).Get("label"));

        var circle = new GameObject("circle");
        for (int i = 0; i < 4; i++)
        {
            // Child 1 is inactive; the layout is expected to place the three active children on a
            // circle of radius 200 about (0, 200), at x = 200·sin 0.05, 0 and -200·sin 0.05.
            Child(circle.transform).SetActive(i != 1);
        }
        circle.AddComponent<TiledCircleLayOut>();
        var x = new[] { 200 * Mathf.Sin(0.05f), 0, 0, -200 * Mathf.Sin(0.05f) };
        for (int i = 0; i < 4; i++)
        {
            var p = circle.transform.GetChild(i).localPosition;
            Assert.Equal(x[i], p.x, 3);
            Assert.Equal(200, i == 1 ? 200 : Vector3.Distance(p, new Vector3(0, 200, 0)), 3);
        }

        var player = Player(true);
        int finished = 0;
        player.PlayFinish = () => finished++;
        // After 15 frames only the first slide shows; by frame 31 the second is shown and
        // PlayFinish has fired once.
        Frames(15);
        Assert.True(player.playList[0].activeSelf && !player.playList[1].activeSelf);
        Frames(16);
        Assert.True(player.playList[1].activeSelf);
        Assert.Equal(1, finished);

        var card = Inactive<TDCardHelper>(out var cgo);
        card.front = Child(cgo.transform);
        card.back = Child(cgo.transform);
        cgo.SetActive(true);
        // At 80° and 300° the front shows, and at 100° and 260° the back shows.
        foreach (var (angle, front) in new[] { (80f, true), (100f, false), (260f, false), (300f, true) })
        {
            cgo.transform.localEulerAngles = new Vector3(0, angle, 0);
            Frames(1);
            Assert.Equal((front, !front), (card.front.activeSelf, card.back.activeSelf));
        }

        var target = (RectTransform)Child(null).transform;
        var follow = Child(null).AddComponent<FollowGameObject>();
        var map = Child(null).AddComponent<FollowGameObjectMap>();
        follow.target = map.target = target;
        follow.offset = new Vector3(1, 1, 0);
        target.anchoredPosition = new Vector2(100, 200);
        Frames(1);
        // The follower is placed at the target's position plus offset: (100, 200) + (1, 1) = (101,
        // 201); the map is expected to give (5, 10).
        Assert.Equal(new Vector3(101, 201, 0), follow.transform.localPosition);
        Assert.Equal(new Vector2(5, 10), ((RectTransform)map.transform).anchoredPosition);
    }

    [Fact]
    public void GuidePlayer_PlayAgainRestartsTheDelay()
    {
        var player = Player(false);
        player.Play();
        Frames(15);
        // Calling Play again at frame 15 restarts the delay, so the second slide is still hidden
        // 20 frames later and shows after 11 more.
        player.Play();
        Frames(20);
        Assert.False(player.playList[1].activeSelf);
        Frames(11);
        Assert.True(player.playList[1].activeSelf);
    }

    [Fact]
    public void Refer_MapFollowsNewMonosAndDestroyFreesThem()
    {
        var sloth = new GameObject("s").AddComponent<SlothComponent>();
        GameObject a = Child(null, "a"), b = Child(null, "b");
        // Of two monos named "a", Get returns the first, and assigning a new array rebuilds the
        // lookup so "a" is no longer found.
        sloth.monos = new Object[] { a, Child(null, "a") };
        Assert.Same(a, sloth.Get("a"));
        sloth.monos = new Object[] { b };
        Assert.Null(sloth.Get("a"));
        Assert.Same(b, sloth.Get("b"));

        // After one frame Destroy has destroyed the referenced objects, set isDestroyed and
        // cleared monos.
        sloth.Destroy();
        Frames(1);
        Assert.True(b == null && sloth.isDestroyed && sloth.monos == null);
    }
}
