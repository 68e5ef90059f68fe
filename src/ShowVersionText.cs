/*
 * Shows the version in a label, e.g. v1.0(345) for Application.version 1.0 and AppConfig version
 * 1.2.345.
 */
using UnityEngine;

public class ShowVersionText : MonoBehaviour {
    public TText label;
    void Start () {
        string gameVersion = $"v{Application.version}";
        if (AppConfig.instance != null)
            gameVersion = $"{gameVersion}({AppConfig.instance.version.Split('.')[2]})";
        label.text = gameVersion;
    }
}
