/*
 * Feeds typed keys, frames and log messages through the host to the KeyboardInput text field and
 * the ErrorViewer overlay. Field tests cover appending, deleting and confirming text, dropping
 * focus, the blinking cursor and the reported keyboard height. Viewer tests check that only the
 * first error, exception or failed assertion is drawn, and that the copy button puts the full text
 * on the clipboard.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests : SceneTest
{
    /// <summary>
    /// Counts OnTextChanged calls, so the test can see how often the field reports a change.
    /// </summary>
    class CountingInput : KeyboardInput
    {
        public int changes;
        protected override void OnTextChanged() => changes++;
    }

    class Thrower : MonoBehaviour
    {
        /// <summary>
        /// Throws on every frame, to show that an uncaught exception reaches the viewer as an
        /// error.
        /// </summary>
        void Update() => throw new InvalidOperationException("bad state");
    }

    static string[] Drawn() => Host.drawn.Select(d => d.text).ToArray();

    [Fact]
    public void TypedTextAppendsDeletesAndConfirms()
    {
        var field = new GameObject("Field", typeof(CountingInput)).GetComponent<CountingInput>();
        int confirms = 0;
        field.onConfirm = () => confirms++;
        field.GetFocus();
        Host.Type("hey");
        Host.PressKey(KeyCode.Backspace);
        Host.Step(0.1f);

        Assert.Equal("he", field.inputText);
        Assert.Equal("he|", field.text.text);
        Assert.Equal(500f, field.keyboardHeight);
        // Typing and deleting raise five change notifications in all.
        Assert.Equal(5, field.changes);

        Host.PressKey(KeyCode.Return);
        // The "x" typed after Return is dropped, because confirming takes focus away. Without
        // focus the cursor mark disappears and the keyboard height goes back to 0.
        Host.Type("x");
        Host.Step(0.1f);
        Assert.Equal(1, confirms);
        Assert.False(field.hasFocus);
        Assert.Equal("he", field.text.text);
        Assert.Equal(0f, field.keyboardHeight);
    }

    [Fact]
    public void BackspaceOnEmptyTextDoesNothing()
    {
        var field = new GameObject("Field", typeof(KeyboardInput)).GetComponent<KeyboardInput>();
        field.GetFocus();
        Host.PressKey(KeyCode.Backspace);
        Host.Step(0.1f);
        Assert.Equal("", field.inputText);
    }

    [Fact]
    public void EscapeOrDisablingDropsFocusWithoutConfirming()
    {
        var field = new GameObject("Field", typeof(KeyboardInput)).GetComponent<KeyboardInput>();
        field.onConfirm = () => throw new Exception("confirmed");
        field.GetFocus();
        Host.PressKey(KeyCode.Escape);
        Host.Step(0.1f);
        Assert.False(field.hasFocus);

        field.GetFocus();
        field.enabled = false;
        Assert.False(field.hasFocus);
        // onConfirm throws when called, so an empty log shows that neither Escape nor disabling
        // confirmed.
        Assert.Empty(logs);
    }

    [Fact]
    public void CursorBlinksEveryFourTenthsWhileFocused()
    {
        var field = new GameObject("Field", typeof(KeyboardInput)).GetComponent<KeyboardInput>();
        field.GetFocus();
        field.inputText = "ab";
        var shown = new string[4];
        // At 0.2 s and 0.4 s the cursor shows, and at 0.6 s and 0.8 s it is hidden, so it stays on
        // for 0.4 s and then off. The cursor is added only to the displayed text, never to
        // inputText.
        for (int i = 0; i < 4; i++) { Host.Step(0.2f); shown[i] = field.text.text; }
        Assert.Equal(new[] { "ab|", "ab|", "ab", "ab" }, shown);
        Assert.Equal("ab", field.inputText);
    }

    [Fact]
    public void FirstErrorIsShownAndCopied()
    {
        new GameObject("Errors", typeof(ErrorViewer));
        ErrorViewer.I.Setup();
        Debug.Log("fine");
        Debug.LogWarning("careful");
        Host.Step();
        Assert.Empty(Host.drawn);

        Debug.LogError("Boom happened\nsecond line");
        Debug.LogError("Later error");
        Host.Step();
        var drawn = Drawn();
        Assert.Equal("Boom happened", drawn[0]);
        Assert.StartsWith("Boom happened\n", drawn[1]);
        // The second drawn text is the full message plus a stack trace, which names this test
        // method. Plain logs and warnings draw nothing.
        Assert.Contains("FirstErrorIsShownAndCopied", drawn[1]);
        Assert.Equal("Copy to Clipboard", drawn[2]);

        // Clicking near the top left of the 1080 px high screen hits the copy button.
        Host.Click(new Vector2(10, 1060));
        Host.Step();
        Assert.Equal(drawn[1], GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void ExceptionsAndFailedAssertsAreErrorsToo()
    {
        new GameObject("Errors", typeof(ErrorViewer));
        ErrorViewer.I.Setup();
        var thrower = new GameObject("Thrower", typeof(Thrower));
        Host.Step();
        Assert.Equal("InvalidOperationException: bad state", Drawn()[0]);
        Assert.Contains("Update", Drawn()[1]);

        UnityEngine.Object.Destroy(ErrorViewer.I.gameObject);
        // The thrower is destroyed so that its repeating exception does not become the first error
        // the new viewer shows.
        UnityEngine.Object.Destroy(thrower);
        Assert.Null(ErrorViewer.I);
        new GameObject("Errors", typeof(ErrorViewer));
        ErrorViewer.I.Setup();
        new GameObject("Field", typeof(KeyboardInput)).GetComponent<KeyboardInput>().LoseFocus();
        Host.Step();
        // Calling LoseFocus on a field that never had focus fails an assertion, and the viewer
        // shows that failure like any other error.
        Assert.Equal("Assertion failed. Can't lose focus. Don't have it.", Drawn()[0]);
    }
}
