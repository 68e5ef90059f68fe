/*
 * On Start, adds a CanvasGroup and two tweens that grow the object from half to full scale and
 * fade it from 0 to 1 over 0.3 seconds, and starts both.
 */
using UnityEngine;

public class PopupAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.AddComponent<CanvasGroup>();

        var scaleAnim = gameObject.AddComponent<ScaleAnimation>();
        scaleAnim.isAutoPlay = true;
        scaleAnim.duration = 0.3f;
        scaleAnim.from = new Vector3(0.5f, 0.5f, 0.5f);
        scaleAnim.to = Vector3.one;
        scaleAnim.Play();

        var alphaAnim = gameObject.AddComponent<AlphaAnimation>();
        alphaAnim.isAutoPlay = true;
        alphaAnim.duration = 0.3f;
        alphaAnim.from = 0;
        alphaAnim.to = 1;
        alphaAnim.Play();
    }
}
