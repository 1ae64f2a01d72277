using UnityEngine;

/// <summary>
/// A debug utility to view the current errors on the device.
/// </summary>
/// This component has to be on its own gameObject in the scene for it to do it's thing.
/// The best thing is to create a utility manager with all of these, such as patch utilities.
public class ErrorViewer : SingletonManager<ErrorViewer>
{
    /// The error string
    string output = "";
    /// stack trace
    string stack = "";
    /// If we should override and hide the game
    bool errorOccurred = false;

    /// <summary>
    /// Nothing is captured until this subscribes. OnDestroy removes the same handler.
    /// </summary>
    public void Setup ()
    {
        Application.logMessageReceived += Log;
    }

    public override void OnDestroy ()
    {
        Application.logMessageReceived -= Log;
        base.OnDestroy();
    }

    public void Log (string logString, string stackTrace, LogType type)
    {
        // Only the first error, exception or assert is kept. The flag is never cleared, so the
        // overlay stays for the rest of the run.
        if (errorOccurred) return;
        if (type == LogType.Error ||
            type == LogType.Exception ||
            type == LogType.Assert)
        {
            // Only the first line of the message is kept. It serves as the heading and as the top
            // of the copied text.
            output = logString.Split('\n')[0];
            stack = output + "\n" + stackTrace;
            errorOccurred = true;
        }
    }

    private void OnGUI ()
    {
        if (!errorOccurred) return;
        // GUI.skin can only be read inside OnGUI, so the styles are rebuilt on each call.
        var errorStyle = new GUIStyle(GUI.skin.textField);
        errorStyle.normal.textColor = Color.red;
        errorStyle.hover.textColor = Color.red;
        errorStyle.focused.textColor = Color.red;
        errorStyle.active.textColor = Color.red;
        errorStyle.fontSize = 14;
        errorStyle.fontStyle = FontStyle.Bold;
        errorStyle.alignment = TextAnchor.LowerLeft;
        errorStyle.wordWrap = true;

        var normalStyle = new GUIStyle(GUI.skin.textField);
        normalStyle.fontSize = 12;

        // The heading takes 25% of the screen, the stack 70% and the button the last 5%.
        GUI.TextArea(new Rect(0, 0, Screen.width, Screen.height * 0.25f), output, errorStyle);
        GUI.TextArea(new Rect(0, Screen.height * 0.25f, Screen.width, Screen.height * 0.7f), stack, normalStyle);

        if (GUI.Button(new Rect(0, Screen.height * 0.95f, Screen.width, Screen.height * 0.05f), "Copy to Clipboard"))
        {
            GUIUtility.systemCopyBuffer = stack;
        }
    }
}
