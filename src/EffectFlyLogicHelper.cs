/*
 * Static helpers for effect playback. One finds the longest particle duration under an object,
 * which EffectInfo uses as an auto-destroy time. The other builds a four-point Bezier flight path
 * for each show type. A Normal type or identical endpoints yield null, which EffectInfo treats as
 * no flight.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectFlyLogicHelper
{
    public static float GetAllParticalsMaxDura(GameObject obj)
    {
        float maxTm = 0;
        // Inactive particle systems are not collected. With no systems at all, the result is 0.
        obj.GetComponentsInChildren<ParticleSystem>().ForEachAction(delegate (int index, ParticleSystem elem)
        {
            maxTm = Mathf.Max(maxTm, elem.main.duration);
            return false; // 假如当前Action返回true，则会触发ForEachAction的提前中止。
        });

        return maxTm;
    }

    public static LTBezierPath GetFlyRoad(EffectShowType showType, Vector3 from, Vector3 to, float ctrlParam = 0f, float parabolaX = 0, float parabolaRMin = 0, float parabolaRMax = 0)
    {
        if (showType == EffectShowType.Normal || from == to)
        {
            return null;
        }

        //飞行
        if (showType == EffectShowType.FlyLine)
        {
            List<Vector3> wptList = new List<Vector3>();
            // Control points equal to the endpoints make the Bezier a straight line.
            wptList.Add(from);
            wptList.Add(from);
            wptList.Add(to);
            wptList.Add(to);

            return new LTBezierPath(wptList.ToArray());
        }
        else if (showType == EffectShowType.FlyParabola)
        {
            float height = Vector3.Distance(from, to);
            //除数应当可控
            if (ctrlParam != 0)
            {
                height /= ctrlParam;
            }

            Vector3 dis = to - from;
            // parabolaX (0..1) picks how far along the horizontal span the apex sits. y is zeroed
            // so only ground distance counts.
            dis *= parabolaX;
            dis.y = 0;
            // The bend grows with distance and is capped at distance 28, because Lerp clamps. For
            // example, distance 14 with ctrlParam 4 gives 2.
            float baseParam = Mathf.Lerp(0, ctrlParam, Vector3.Distance(from, to) / 28);
            // The up vector is rotated about Z by a random angle in [parabolaRMin, parabolaRMax],
            // so the apex can lean sideways or below.
            Vector3 randomDir = Quaternion.AngleAxis(Random.RandomRange(parabolaRMin, parabolaRMax), Vector3.forward) * Vector3.up * baseParam;

            Vector3 middle = from + dis + randomDir;

            List<Vector3> wptList = new List<Vector3>();
            // Both control points sit at the apex, giving a single curved arc.
            wptList.Add(from);
            wptList.Add(middle);
            wptList.Add(middle);
            wptList.Add(to);

            return new LTBezierPath(wptList.ToArray());
        }
        else if (EffectShowType.VerticalFall == showType)//垂直落下
        {
            List<Vector3> wptList = new List<Vector3>();
            // A vertical fall starts ctrlParam above the target and ignores from.
            wptList.Add(to + new Vector3(0, ctrlParam, 0));
            wptList.Add(to + new Vector3(0, ctrlParam, 0));
            wptList.Add(to);
            wptList.Add(to);

            return new LTBezierPath(wptList.ToArray());
        }

        return null;
    }
}
