// Stand-in for the LeanTween plug-in (LTBezierPath): a chain of cubic Bezier curves, one for each group of four points.
// Point order in a group: start, control near the start, control near the end, end. EffectFlyLogicHelper builds
// [from, from, to, to] for a line and [from, middle, middle, to] for an arc, so start and end are the outer points.
using UnityEngine;

public class LTBezierPath
{
    const int Steps = 32; // samples per curve for the arc-length table

    public Vector3[] pts;
    public float length;
    float[] dist; // path length up to each sample

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
        int curves = pts.Length / 4;
        dist = new float[curves * Steps + 1];
        Vector3 last = pts.Length > 0 ? pts[0] : Vector3.zero;
        for (int i = 1; i < dist.Length; i++)
        {
            Vector3 p = Curve((i - 1) / Steps, (float)((i - 1) % Steps + 1) / Steps);
            dist[i] = dist[i - 1] + Vector3.Distance(last, p);
            last = p;
        }
        length = dist[dist.Length - 1];
    }

    // The point at the given share of the path's length (0..1).
    public Vector3 point(float ratio)
    {
        if (dist.Length == 1)
            return pts.Length > 0 ? pts[0] : Vector3.zero;
        float d = Mathf.Clamp01(ratio) * length;
        int i = 1;
        while (i < dist.Length - 1 && dist[i] < d)
            i++;
        float seg = dist[i] - dist[i - 1];
        float f = seg > 0f ? (d - dist[i - 1]) / seg : 1f;
        return Curve((i - 1) / Steps, ((i - 1) % Steps + f) / Steps);
    }

    public void place(Transform transform, float ratio)
    {
        transform.position = point(ratio);
    }

    Vector3 Curve(int curve, float t)
    {
        int k = curve * 4;
        float u = 1f - t;
        return pts[k] * (u * u * u) + pts[k + 1] * (3f * u * u * t) + pts[k + 2] * (3f * u * t * t) + pts[k + 3] * (t * t * t);
    }
}
