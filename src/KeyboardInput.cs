using TMPro;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Mobile input field support
/// </summary>
/// Instead of having to individually build an input field setup for every type of text needed (email,
/// username, password, etc), this standardizes it to just use TMPro
/// and render the text onto that. Inherit from this class and override OnTextChanged() to get
/// just the text you want. You would then display that text with TMPro by setting `TMPro.TextMeshPro.text`
/// 
/// Requires TMPro.
[RequireComponent(typeof(TextMeshPro))]
public class KeyboardInput : Velsazo.VoBehaviour
{
    public string textHeader = "";
    public bool showNativeTextField = false;
    /// <summary>
    /// Seconds between cursor toggles, so one full blink takes 0.8 s.
    /// </summary>
    private const float kCursorFlashRate = 0.4f;

    public bool hasFocus { get; private set; }
    
    public System.Action onConfirm;
    private TextMeshPro _text;
    public TextMeshPro text
    {
        get
        {
            if (_text == null) _text = GetComponent<TextMeshPro>();
            return _text;
        }
    }

    string _inputText = "";
    public string inputText
    {
        get => _inputText;
        set
        {
            _inputText = value;
            // The "|" is added only to the display and is never part of inputText. VoKeyboard gets
            // the bare value so both stay in step.
            text.text = value + (cursorVisible ? "|" : "");
            VoKeyboard.text = value;
            OnTextChanged();
        }
    }

    /// <summary>
    /// Called each time inputText is set. Override it to get the text as it is typed.
    /// </summary>
    protected virtual void OnTextChanged() { }

    /// <summary>
    /// In the editor there is no device keyboard, so the height is a fixed 500 while focused and 0
    /// otherwise.
    /// </summary>
    public float keyboardHeight => Application.isEditor ?
        (hasFocus ? 500f : 0f) : VoKeyboard.height;

    public float keyboardHeightTarget => Application.isEditor ?
        (hasFocus ? 500f : 0f) : VoKeyboard.targetHeight;

    void OnEnable()
    {
        // VoKeyboard should now always hold the display text information.
        VoKeyboard.showTextField = showNativeTextField;
        // Reads the text back from TextMeshPro. OnDisable drops focus first, which strips the
        // cursor bar, so the bar is not read in here.
        inputText = text.text;
    }

    void OnDisable()
    {
        // LoseFocus asserts that focus is held, so it is only called when it is.
        if (hasFocus) LoseFocus();
    }

    public void GetFocus()
    {
        if (TouchScreenKeyboard.isSupported)
        {
            VoKeyboard.showTextField = showNativeTextField;
            VoKeyboard.textHeader = textHeader;
            VoKeyboard.text = inputText;
            VoKeyboard.Open();
        }
        hasFocus = true;
    }

    public void LoseFocus()
    {
        // Callers must check hasFocus first.
        Assert.IsTrue(hasFocus, "Can't lose focus. Don't have it.");

        if (TouchScreenKeyboard.isSupported) VoKeyboard.Close();
        hasFocus = false;
        cursorVisible = false;
        text.text = inputText;
    }

    [HideInInspector]
    public bool showCursor = true;
    bool cursorVisible = false;
    float cursorTime = 0;
    void Update()
    {
        // Escape drops focus without calling onConfirm, unlike Return or closing the device
        // keyboard.
        if (hasFocus && Input.GetKeyDown(KeyCode.Escape)) LoseFocus();
        if (hasFocus && showCursor)
        {
            cursorTime -= Time.deltaTime;
            if (cursorTime <= 0)
            {
                cursorVisible = !cursorVisible;

                text.text = inputText + (cursorVisible ? "|" : "");
                cursorTime = kCursorFlashRate;
            }
        }
    }

    void OnGUI()
    {
        if (!hasFocus) return;

        if (TouchScreenKeyboard.isSupported)
        {
            if (VoKeyboard.active)
            {
                inputText = VoKeyboard.text;
            }
            else
            {
                // Any close of the device keyboard counts as a confirm.
                LoseFocus();
                onConfirm?.Invoke();
            }
        }
        else
        {
            var e = Event.current;
            // Editor support
            // ----
            if (e != null && e.isKey)
            {
                // The Length guard makes Backspace on empty text do nothing.
                if (e.type == EventType.KeyDown && e.keyCode == KeyCode.Backspace && inputText.Length > 0)
                {
                    inputText = inputText.Substring(0, inputText.Length - 1);
                }
                else if (e.type == EventType.KeyDown && e.keyCode == KeyCode.Return)
                {
                    LoseFocus();
                    onConfirm?.Invoke();
                }
                else if (e.type == EventType.KeyDown && e.keyCode == KeyCode.None)
                {
                    // In IMGUI, typed characters arrive as KeyDown events with KeyCode.None and
                    // the character set.
                    inputText = inputText + e.character;
                }
            }
        }
    }
}
