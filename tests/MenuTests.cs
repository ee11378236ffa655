/*
 * Tests the menu widgets built on UIButton: plain presses, delayed clicks and their cooldown,
 * pointer tolerance during a press delay, the disabled look, the gate set by the disconnection
 * popup, UIButtonActivate, key bindings, the language list, and dragging across two panels. Button
 * makes a button whose onClick increments m_clicks, so most asserts simply count clicks. Each
 * frame played by Frames advances the clock by 0.125 s, which turns the delays into frame counts.
 * A delay of 0.5 s, for example, is four frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    // Writes down the messages that its object gets.
    private class Recorder : MonoBehaviour
    {
        public readonly List<string> Calls = new List<string>();
        void OnPress(bool pressed) { Calls.Add("OnPress " + pressed); }
        void OnClick() { Calls.Add("OnClick"); }
    }

    private int m_clicks;

    // A button as a menu holds it: a widget, the collider that enables it, and the button.
    private UIButton Button()
    {
        GameObject go = new GameObject("Button");
        go.AddComponent<UIWidget>();
        go.AddComponent<Collider>();
        UIButton button = go.AddComponent<UIButton>();
        // Each click increments m_clicks, which starts at 0 because xUnit makes a new test
        // instance for every test.
        button.onClick.Add(new EventDelegate(() => m_clicks++));
        return button;
    }

    [Fact]
    public void APressRunsOnClick()
    {
        UIButton button = Button();
        button.SendMessage("OnPress", true);
        button.SendMessage("OnPress", false);
        Assert.Equal(1, m_clicks);
    }

    [Fact]
    public void ADelayedButtonBumpsClicksOnceAfterTheDelayAndIgnoresPressesUntilTheCooldownEnds()
    {
        new GameObject("Network").AddComponent<NetworkWrapper>();
        UIButton button = Button();
        button.Delay = 0.5f;
        button.SendMessage("OnPress", true);
        Frames(1);
        // While the delay runs, the button is shown shrunk, and a second press during that time is
        // ignored.
        Assert.True(button.gameObject.transform.localScale.x < 1f);
        button.SendMessage("OnPress", true);
        Frames(2);
        // After three frames, 0.375 s have passed, which is still short of the 0.5 s delay.
        Assert.Equal(0, m_clicks);
        Frames(1);
        // The fourth frame reaches 0.5 s, so the click fires once and the button returns to full
        // scale.
        Assert.Equal(1, m_clicks);
        Assert.Equal(1f, button.gameObject.transform.localScale.x);
        Frames(2);
        button.SendMessage("OnPress", true);
        Frames(6);
        // A press two frames after the click falls within the cooldown and is dropped; six frames
        // later there is still just one click.
        Assert.Equal(1, m_clicks);
        button.SendMessage("OnPress", true);
        Frames(4);
        // The next press is accepted and clicks after its own four-frame delay.
        Assert.Equal(2, m_clicks);
    }

    [Fact]
    public void ADelayedButtonClicksOnRealTimeWhileTheGameIsPaused()
    {
        new GameObject("Network").AddComponent<NetworkWrapper>();
        UIButton button = Button();
        button.Delay = 0.5f;
        // With timeScale at 0, four frames still produce the click, so the delay runs on real
        // frame time, not on game time.
        Time.timeScale = 0f;
        button.SendMessage("OnPress", true);
        Frames(3);
        Assert.Equal(0, m_clicks);
        Frames(1);
        Assert.Equal(1, m_clicks);
    }

    [Fact]
    public void APressWhosePointerMovesTooFarDuringPressDelayIsDropped()
    {
        UIButton button = Button();
        button.PressDelay = 0.25f;
        Input.mousePosition = new Vector3(100, 100, 0);
        button.SendMessage("OnPress", true);
        // The pointer moves 25 pixels during the 0.25 s press delay, which drops the press.
        Input.mousePosition = new Vector3(100, 125, 0);
        Frames(2);
        Assert.Equal(0, m_clicks);
        button.SendMessage("OnPress", true);
        // This press starts at (100,125) and moves by (10,-5), a small enough move for the click
        // to go through after two frames.
        Input.mousePosition = new Vector3(110, 120, 0);
        Frames(2);
        Assert.Equal(1, m_clicks);
    }

    [Fact]
    public void DisablingAButtonTurnsItsColliderOffAndItsColourToDisabledColor()
    {
        UIButton button = Button();
        UIWidget widget = button.GetComponent<UIWidget>();
        Frames(1);
        button.isEnabled = false;
        Frames(2);
        // Two frames after being disabled, the button has turned its collider off and taken
        // disabledColor, and presses no longer click.
        Assert.False(button.collider.enabled);
        Assert.Equal(button.disabledColor, widget.color);
        button.SendMessage("OnPress", true);
        Assert.Equal(0, m_clicks);
        button.isEnabled = true;
        Frames(2);
        Assert.True(button.collider.enabled);
        // Once enabled again, the collider is back on and the widget returns to white.
        Assert.Equal(Color.white, widget.color);
    }

    [Fact]
    public void WhileTheDisconnectionPopupIsUpOnlyAlwaysOnButtonsAnswer()
    {
        GameObject popup = new GameObject("Popup");
        // While a DisconnectionInactivity component is in the scene, only buttons tagged
        // "AlwaysOnButton" click; after the popup is destroyed, the plain button clicks again.
        popup.AddComponent<DisconnectionInactivity>();
        UIButton plain = Button();
        UIButton alwaysOn = Button();
        alwaysOn.gameObject.tag = "AlwaysOnButton";
        plain.SendMessage("OnPress", true);
        alwaysOn.SendMessage("OnPress", true);
        Assert.Equal(1, m_clicks);
        Object.Destroy(popup);
        plain.SendMessage("OnPress", true);
        Assert.Equal(2, m_clicks);
    }

    [Fact]
    public void ButtonActivateFadesTheUnderTargetThenActivatesOrDeactivatesTheTarget()
    {
        UIButton button = Button();
        GameObject target = new GameObject("Panel");
        target.SetActive(false);
        GameObject under = new GameObject("Under");
        UIWidget underWidget = under.AddComponent<UIWidget>();
        UIButtonActivate activate = button.gameObject.AddComponent<UIButtonActivate>();
        activate.target = target;
        activate.UnderTargetAnimation = under;
        button.SendMessage("OnClick");
        Frames(1);
        // On the first frame, the target is still inactive while the under-target fades.
        Assert.False(target.activeSelf);
        Frames(1);
        // On the second frame, the target is activated and the under widget's alpha has reached 0.
        Assert.True(target.activeSelf);
        Assert.Equal(0f, underWidget.color.a);
        activate.UnderTargetAnimation = null;
        activate.state = false;
        // With no under-target and state set to false, a click deactivates the target at once,
        // without any frame.
        button.SendMessage("OnClick");
        Assert.False(target.activeSelf);
    }

    [Fact]
    public void ButtonActivateDoesNothingWhileItsButtonIsDisabled()
    {
        UIButton button = Button();
        GameObject target = new GameObject("Panel");
        target.SetActive(false);
        button.gameObject.AddComponent<UIButtonActivate>().target = target;
        button.isEnabled = false;
        // UIButtonActivate ignores a click while its button is disabled.
        button.SendMessage("OnClick");
        Assert.False(target.activeSelf);
    }

    [Fact]
    public void AKeyBindingPressesOnKeyDownAndReleasesThenClicksOnKeyUpUnlessATextFieldHasFocus()
    {
        GameObject go = new GameObject("Button");
        Recorder recorder = go.AddComponent<Recorder>();
        go.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Space;
        Engine.KeyDown(KeyCode.Space);
        Frames(1);
        Engine.KeyUp(KeyCode.Space);
        Frames(1);
        // Key down sends OnPress true; key up sends OnPress false and then OnClick.
        Assert.Equal(new[] { "OnPress True", "OnPress False", "OnClick" }, recorder.Calls);
        // While a text field has focus, the key is ignored, so no call is added; the flag is
        // cleared again right after.
        UICamera.inputHasFocus = true;
        Engine.KeyDown(KeyCode.Space);
        Frames(1);
        UICamera.inputHasFocus = false;
        Assert.Equal(3, recorder.Calls.Count);
    }

    [Fact]
    public void LanguageSelectionListsTheLanguagesAndSetsTheChosenOne()
    {
        GameObject go = new GameObject("Language");
        Localization localization = go.AddComponent<Localization>();
        // The null entry is skipped, so the list shows only the named assets.
        localization.languages = new[] { new TextAsset("") { name = "English" }, null, new TextAsset("") { name = "French" } };
        localization.currentLanguage = "French";
        go.AddComponent<LanguageSelection>();
        Frames(1);
        UIPopupList list = go.GetComponent<UIPopupList>();
        Assert.Equal(new[] { "English", "French" }, list.items);
        Assert.Equal("French", list.value);
        // Choosing an item in the list writes it back to Localization.currentLanguage.
        list.value = "English";
        Assert.Equal("English", localization.currentLanguage);
    }

    [Fact]
    public void ADragLocksOnOnePanelUntilTheNextPress()
    {
        MenusManager menus = new GameObject("Menus").AddComponent<MenusManager>();
        GameObject go = new GameObject("Contents");
        MultipleUIDragPanelContents contents = go.AddComponent<MultipleUIDragPanelContents>();
        UIDraggablePanel horizontal = contents.HorizontaldraggablePanel = new GameObject("Horizontal").AddComponent<UIDraggablePanel>();
        UIDraggablePanel vertical = contents.VerticaldraggablePanel = new GameObject("Vertical").AddComponent<UIDraggablePanel>();
        go.SendMessage("OnPress", true);
        // A press reaches both panels and marks the MenusManager as in use until release.
        Assert.True(horizontal.pressed && vertical.pressed && menus.IsUsed);
        go.SendMessage("OnDrag", new Vector2(20, 0));
        // The first (20,0) drag reaches no panel.
        Assert.Equal(0, horizontal.drags);
        go.SendMessage("OnDrag", new Vector2(10, 0));
        go.SendMessage("OnDrag", new Vector2(0, 50));
        // After the (10,0) drag, dragging locks on the horizontal panel, which then also takes the
        // (0,50) drag; the vertical panel gets none.
        Assert.Equal(2, horizontal.drags);
        Assert.Equal(0, vertical.drags);
        go.SendMessage("OnPress", false);
        Assert.False(horizontal.pressed || menus.IsUsed);
        go.SendMessage("OnPress", true);
        go.SendMessage("OnDrag", new Vector2(20, 20));
        // After a new press, a (20,20) drag goes to the vertical panel.
        Assert.Equal(1, vertical.drags);
        // Scrolling is passed to both panels whatever the drag lock.
        go.SendMessage("OnScroll", 0.5f);
        Assert.Equal(0.5f, horizontal.scroll);
        Assert.Equal(0.5f, vertical.scroll);
    }
}
