/*
 * After animation each frame, folds the Y rotation into (-180, 180] and shows the front for (-90,
 * 90], else the back.
 */
using UnityEngine;

public class TDCardHelper : MonoBehaviour
{
    public GameObject front;
    public GameObject back;
    void LateUpdate () {
        float value = transform.localEulerAngles.y;
        for (; value > 180;) {
            value -= 360;
        }
        for (; value < -180;) {
            value += 360;
        }
        // For example, 270 folds to -90, which fails -90 < value, so the back shows.
        if (-90 < value && value <= 90) {
            front.SetActive(true);
            back.SetActive(false);
        } else {
            front.SetActive(false);
            back.SetActive(true);
        }
	}
}
