/*
 * Grays or outlines a set of UI graphics and switches their selectables' interactability. images
 * and colors are parallel lists, with colors holding each graphic's saved color so
 * SetOutline(false) can restore it. SetGray and SetOutline both feed SetGrayParma, which does
 * nothing until Start has run, passes a gray level to each IGrayable graphic and enables
 * selectables only at level 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SLua;

[CustomLuaClass]
public class UPanelGray : MonoBehaviour {

    [DoNotToLua]
    public List<Graphic> images;
    List<Color> colors;
    [DoNotToLua]
    public List<Selectable> selectables;

    [Tooltip("whether is gray")]
    public bool isGray;

    [Tooltip("whether is Outline")]
    public bool isOutline;
    public Color OutlineColor = Color.gray;

    bool isStart = false;


    static public Material imageMat;
    void Awake()
    {
        if (imageMat == null)
        {
            imageMat = new Material(Shader.Find("UI/TGUIGraphic"));
            imageMat.name = "TGUIGraphic";
        }

        if (images == null)
        {
            images = new List<Graphic>();
        }
		colors = new List<Color>();


        Graphic image;
        // The index advances only when an entry is kept, keeping colors aligned with images.
        for (int i = 0; i < images.Count;)
        {
            image = images[i];
            if (image == null)
            {
                images.RemoveAt(i);
            }
            else
            {
                colors.Add(image.color);
                i += 1;
            }
        }
    }

    void Start ()
    {
        isStart = true;
        if (isGray)
        {
            SetGray(isGray);
        }

        if (isOutline)
        {
            SetOutline(isOutline);
        }
    }

    /// <summary>
    /// 当 images 需要变更时   调用此方法
    /// </summary>
    public void UpdateGraphics()
    {
        Graphic[] imgs = gameObject.GetComponentsInChildren<Graphic>();

        // Replaces the list with every Graphic on this object and its children, and recaptures
        // colors from them.
        images = new List<Graphic>(imgs);

        if (colors != null)
        {
            colors.Clear();
        }
        else
        {
            colors = new List<Color>();
        }

        for (int i = 0,count = images.Count; i < count;)
        {
            if (images[i] == null)
            {
                images.RemoveAt(i);
            }
            else
            {
                colors.Add(images[i].color);
                i++;
            }
        }

    }

    /// <summary>
    /// 添加Graphics
    /// </summary>
    public void AddGraphic(Graphic img)
    {
        AddGraphic(img, img.color);
    }

    /// <summary>
    /// 添加Graphics
    /// </summary>
    public void AddGraphic(Graphic img, Color color)
    {
        // Until Start has run, Awake is repeated to prune nulls and recapture colors, which also
        // covers calls made before Unity's own Awake.
        if (!isStart)
        {
            Awake();
        }

        // 移除后面多余的
        int removeCount = colors.Count - images.Count;
        // Realigns colors with images: extras are trimmed from the end and missing entries are
        // filled from current colors, e.g. 3 colors for 5 images adds entries 3 and 4.
        if (removeCount > 0)
        {
            colors.RemoveRange(colors.Count - removeCount, removeCount);
        }
        else if (removeCount < 0)
        {
            for (int i = colors.Count; i < images.Count; ++i)
                colors.Add (images[i].color);
        }

        // A listed graphic only has its saved color replaced, never a second entry.
        int imgIndex = images.IndexOf(img);
        if (imgIndex == -1)
        {
            images.Add(img);
            colors.Add(color);
        }
        else
        {
            colors[imgIndex] = color;
        }

        SetGray(isGray);
    }

    /// <summary>
    /// 移除Graphics
    /// </summary>
    public int RemoveGraphic(Graphic img)
    {
        int imgIndex = images.IndexOf(img);
        if (imgIndex >= 0)
        {
            images.RemoveAt(imgIndex);
            colors.RemoveAt(imgIndex);
        }

        return imgIndex;
    }

    public void RemoveMissImg() {
		if(!isStart)
			return;

		for (int i = images.Count - 1; i >= 0; --i) {
			// Destroyed graphics convert to false, so this drops those destroyed after being
			// added; the backward walk keeps unvisited indices valid.
			if (!images [i]) {
				images.RemoveAt (i);
				colors.RemoveAt (i);
			}
		}
    }

    public void SetGray(bool v)
    {
        isGray = v;
        SetGrayParma(v ? 1 : 0);
    }
    

    public void SetGrayParma(int gray)
    {
        if (!isStart) return;

        Graphic img;
		for (int i=0; i< images.Count; i++) {
			img = images [i];
            if (img)
            {
                TButton btn = img.GetComponent<TButton>();
                // Graphics carrying a TButton with sprite-swap transition are left untouched.
                if (btn == null || btn.transition != Selectable.Transition.SpriteSwap)
                {
                    IGrayable ig = img as IGrayable;
                    if (ig != null)
                    {
                        ig.ChangeGray(gray);
                    }
                }
            }
		}

        Selectable selectable;
        // Level 0 makes selectables interactable; any other level, gray 1 or outline 2, disables
        // them.
        for (int i = 0; i < selectables.Count; ++i)
        {
            selectable = selectables[i];
            if (selectable)
            {
                if(selectable is TButton)
                {
                    (selectable as TButton).interactable = gray == 0;
                }
                else
                {
                    selectable.interactable = gray == 0;
                }
            }
        }

    }

    public void SetOutline(bool line)
    {
        for (int i = 0, count = images.Count; i < count; ++i)
        {
            Graphic img = images[i];
            if(line)
            {
                img.color = OutlineColor;
            }
            else
            {
                img.color = colors[i];
            }
        }
        isOutline = line;
        // Turning the outline off passes level 0, which also clears gray on graphics while isGray
        // keeps its value.
        SetGrayParma(line ? 2 : 0);
    }
}
