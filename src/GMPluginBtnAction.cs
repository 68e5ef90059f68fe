/*
 * Runs the Lua text set in the inspector through GMPlugin each time the Button on this object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;



public class GMPluginBtnAction : MonoBehaviour
{
    [TextArea(40, 40)]
    public string lua;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            GMPlugin.instance.DoString(lua);
        });
    }
}
