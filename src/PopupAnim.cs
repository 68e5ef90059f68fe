using UnityEngine;

public class PopupAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The CanvasGroup is added first, so the AlphaAnimation has a group to fade.
        gameObject.AddComponent<CanvasGroup>();

        var script = gameObject.AddComponent<ScaleAnimation>();
        script.isAutoPlay = true;
        script.duration = 0.3f;
        // The popup grows from half size to full size over 0.3 seconds while fading in.
        script.from = new Vector3(0.5f, 0.5f, 0.5f);
        script.to = new Vector3(1, 1, 1);
        script.Play();

        var script2 = gameObject.AddComponent<AlphaAnimation>();
        script2.isAutoPlay = true;
        script2.duration = 0.3f;
        script2.from = 0;
        script2.to = 1;
        script2.Play();
    }
}
