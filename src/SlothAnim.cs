/*
 * Adds nothing of its own to ReferGameObjects; Awake only forwards to the base.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[ExecuteInEditMode]
public class SlothAnim : ReferGameObjects
{
    void Awake()
    {
        base.Awake();
    }
}
