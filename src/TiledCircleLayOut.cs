/*
 * Places the active children on a circle of the given radius, at even angular steps. The circle's
 * centre is toCenter.normalized * radius, so the circle passes through the local origin, and the
 * middle child sits there. ReLayout runs on enable and can also be called directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 圆形布局，均匀摆放 UI，支持调整偏移
/// </summary>
[ExecuteInEditMode, DisallowMultipleComponent]
public class TiledCircleLayOut : MonoBehaviour
{
    public Vector2 toCenter = new Vector2(0, 1);
    public float radius = 200;
    public float offset = 20;

    public void ReLayout()
    {
        // Angular step in radians between neighbours; offset 20 and radius 200 give 0.05.
        float r = offset / (radius * 2);
        Vector2 center = toCenter.normalized * radius;
        Vector3 axis = Vector3.right;
        // The rotation axis is perpendicular to toCenter, and its direction is chosen from the
        // sign of toCenter's x, or of its y when x is zero.
        if (toCenter.x == 0)
        {
            if (toCenter.y > 0)
                axis = Vector3.right;
            else
                axis = Vector3.left;
        }
        else
        {
            if (toCenter.x > 0)
                axis = Vector3.down;
            else
                axis = Vector3.up;
        }
        // Inactive children are skipped, so they take no slot.
        List<Transform> items = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                items.Add(transform.GetChild(i));
            }
        }

        for (int i = 0; i < items.Count; ++i)
        {
            Transform item = items[i];
            // Signed slot index around the middle; 3 items give 1, 0 and -1.
            float rr = (items.Count - 1) / 2.0f - i;

            if (Math.Abs(rr) < 0.0001)
            {
                Vector2 f = (-1 * toCenter).normalized;
                item.localPosition = center + f * radius;
            }
            else
            {
                // RotateTowards turns the outward direction toward axis for positive steps and
                // away from it for negative ones.
                Vector3 fV3 = Vector3.RotateTowards(-1 * toCenter, axis, r * rr, 0);
                Vector2 f = (new Vector2(fV3.x, fV3.y)).normalized;
                item.localPosition = center + f * radius;
            }
        }
    }

    void OnEnable()
    {
        ReLayout();
    }

    void Update()
    {
    }
}
