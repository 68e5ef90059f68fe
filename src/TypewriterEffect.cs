using UnityEngine;
using UnityEngine.UI;
using System;
using SLua;

[CustomLuaClass]
[RequireComponent(typeof(Text))]
[AddComponentMenu("UGUI/Effects/Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 15;    
    string mFullText = "";
    string tempRichSymbol = "";
    bool mReset = true;
    int charsPerSecondFast = 100;
    bool mFast = false;

	private TText mLabel;
	private int mCurrentOffset = 0;
	private int mCutOffset = 0;
	private float mNextChar = 0f;
	private bool mActive = false;
	public bool isActive { get { return mActive; } }
  
    public Action  onFinish;
    public void OnDestroy()
    {
        onFinish = null;
    }
    public void SetFullText(string _text)
    {
        mFullText = _text;
    }

    public void SetFullTextWithTime(string _text, float time)
    {
        // Rate is length over seconds, rounded: 45 characters in 3 s gives 15 per second. Update
        // raises anything below 1 to 1.
        charsPerSecond = Mathf.RoundToInt(_text.Length / time);
        SetFullText(_text);
    }

    public void ResetToBeginning()
    {
        // Finish's faster rate is dropped by the reset, so it lasts only for the run it was asked in.
        this.Finish();
		mReset = true;		
		mActive = true;
        mNextChar = 0f;
        mCurrentOffset = 0;
        mCutOffset = 0;
        // Before Start has looked up the label, the first Update types from the beginning.
        if (null != mLabel) Update();
    }

    public void Restart()
    {
        // Does nothing until Start has looked up the label.
        if (null == mLabel) return;
        // Reset the counter to zero
        charsPerSecond = 15;
        mReset = true;
		mActive = true;
        mNextChar = 0f;
        mCurrentOffset = 0;
        mCutOffset = 0;
        Update();
    }

    public void Finish()
    {
        // Only acts mid-run. It speeds up the reveal for this run rather than jumping to the end;
        // onFinish fires when Update reaches the end.
        if (mActive && !mReset)
        {
            mFast = true;
        }
    }
    private bool ParseSymbol(string text, ref int index)
    {
        int len = text.Length;
        // Needs a '<' and at least four characters from index.
        if (index + 4 > len || text[index] != '<') return false;
        int start = index + 1;
        // An opening tag records its closer, so "<color=#fff>" stores "</color>". A closing tag
        // clears it. Only the latest opening tag is kept.
        bool isStart = (text[start] != '/');//非反斜杆 为开始   代表左尖括号
        if (!isStart)
        {
            tempRichSymbol = "";
        }
        for (int i = index + 1; i < len; i++)
        {
            index++;
            if (isStart)
            {
                if (string.IsNullOrEmpty(tempRichSymbol))
                {
                    if (text[index] == '=' || text[index] == '>')  //判断右尖括号或者等号  
                    {
                        tempRichSymbol = text.Substring(start, index - start); //获得富文本类型
                        tempRichSymbol = string.Format("</{0}>", tempRichSymbol);
                    }
                }
            }
            if (text[index] == '>')   //读取至右尖括号
            {
                // Leaves index just past '>', never beyond the text length.
                index++;
                index = Mathf.Min(index, len);
                return true;
            }
        }
        // No '>' follows, so the '<' is plain text.
        index = start - 1;
        return false;
    }

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    void OnDisable() { }

    void Start()
    {
        mLabel = GetComponent<TText>();
    }

	void Update ()
	{
		if (!mActive) return;

        if (mReset)
        {
            mCurrentOffset = 0;
            mCutOffset = 0;
            tempRichSymbol = "";
            mNextChar = 0f;
            mReset = false;
            mFast = false;
        }

        if (string.IsNullOrEmpty(mFullText)) return;
        // mNextChar accumulates per character, so a slow frame reveals several characters to catch
        // up. Unscaled time keeps typing while timeScale is 0.
        while (mCurrentOffset < mFullText.Length && mNextChar <= Time.unscaledTime)
        {
            charsPerSecond = Mathf.Max(1, charsPerSecond);
            if (mLabel.supportRichText) while (ParseSymbol(mFullText, ref mCurrentOffset)) { }
            mCurrentOffset++;
            // A tag skipped at the very end can push the offset past the length.
            if (mCurrentOffset > mFullText.Length) break;
            // Keep the timing going
            float time = 1f / (mFast ? charsPerSecondFast : charsPerSecond);

            // Zero means the run has just begun, so timing starts from now.
            if (mNextChar == 0f) mNextChar = Time.unscaledTime + time;
            else mNextChar += time;

            // Set the visible portion of the dialog text
            mLabel.text = mFullText.Substring(mCutOffset, mCurrentOffset - mCutOffset) + tempRichSymbol;
        }
        // Also reached on the first Update after the end, so onFinish fires then.
        if (mCurrentOffset >= mFullText.Length)
        {
            mActive = false;
            if (onFinish != null) onFinish();
        }
	}
}
