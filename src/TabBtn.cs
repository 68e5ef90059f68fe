using UnityEngine;

/// <summary>
/// Switches one tab button between its selected and unselected look, including text style and color
/// ids looked up through TTextStyleManager.
/// </summary>
public class TabBtn : MonoBehaviour
{
    public GameObject selectState;
    public GameObject unSelectState;

    public TText targetText;

    public int selectStyle;
    public int unSelectStyle;

    public int selectColor;
    public int unSelectColor;
    
    public void SetSelect(bool is_on)
    {
        selectState.SetActive(is_on);
        unSelectState.SetActive(!is_on);

        // The selected tab's TButton is disabled so it cannot be clicked again; the component must
        // be present.
        transform.GetComponent<TButton>().enabled = !is_on;

        SetStyle(is_on ? selectStyle : unSelectStyle);
        SetColor(is_on ? selectColor : unSelectColor);
    }

    void SetStyle(int style)
    {
        if (targetText != null)
        {
            TTextStyleManager.SetStyle(style, targetText);
        }
    }

    void SetColor(int color)
    {
        if (targetText!=null)
        {
            TTextStyleManager.SetColor(color, targetText);
        }
    }
}
