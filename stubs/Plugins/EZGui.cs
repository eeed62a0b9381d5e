// Stand-in for the EZ GUI / SpriteManager 2 plug-in: sprites keep the animation that plays, texts
// their text, panel managers the panel that is in, controls their value and state. Own code written
// from the game's calls; nothing is drawn.
using System;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
    public enum ANCHOR_METHOD { MIDDLE_CENTER, TEXTURE_OFFSET }
    public ANCHOR_METHOD anchor = ANCHOR_METHOD.MIDDLE_CENTER;
}

/// <summary>One named animation of a sprite; the host's placeholders have no frames.</summary>
[Serializable]
public class SpriteAnimation
{
    public string name;
    public SpriteAnimation() { }
    public SpriteAnimation(string name) { this.name = name; }
}

public class PackedSprite : SpriteRoot
{
    public SpriteAnimation[] animations = new SpriteAnimation[0];
    public int defaultAnim;
    [NonSerialized] string playing;

    /// <summary>The animation playing now: the last one asked for, else the default one.</summary>
    public string CurrentAnim
    {
        get
        {
            if (playing != null) return playing;
            return defaultAnim >= 0 && defaultAnim < animations.Length ? animations[defaultAnim].name : defaultAnim.ToString();
        }
    }
    public void PlayAnim(string name) { playing = name; }
    /// <summary>By index into animations; an index past them keeps its number as the name.</summary>
    public void PlayAnim(int index) { playing = index >= 0 && index < animations.Length ? animations[index].name : index.ToString(); }
}

public class SpriteText : SpriteRoot
{
    public string text = "";
    public string Text { get { return text; } set { text = value; } }
}

public class UIPanel : MonoBehaviour
{
    [NonSerialized] public bool IsShowing;
}

public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION { Auto, Forwards, Backwards }
    [NonSerialized] UIPanel current;

    public UIPanel CurrentPanel { get { return current; } }
    public void BringIn(UIPanel panel, MENU_DIRECTION direction)
    {
        if (current != null && current != panel) current.IsShowing = false;
        current = panel;
        if (panel != null) panel.IsShowing = true;
    }
    public void Dismiss(MENU_DIRECTION direction) { if (current != null) current.IsShowing = false; current = null; }
    public void Dismiss() { Dismiss(MENU_DIRECTION.Auto); }
    public void DismissImmediate(MENU_DIRECTION direction) { Dismiss(direction); }
}

public class UIProgressBar : MonoBehaviour
{
    public float Value;
}

public class UISlider : MonoBehaviour
{
    public float Value = 1;
}

public class UIButton : MonoBehaviour
{
    public bool controlIsEnabled = true;
    [NonSerialized] public int state;
    /// <summary>States 0 normal, 1 over, 2 active, 3 disabled.</summary>
    public void SetState(int s) { state = s; }
}

/// <summary>
/// A button that, when clicked, changes its panel manager's panel (with no panel to change to, as
/// the pause panel's resume button has it, it takes the panel out) and calls its handler, a
/// method of a script named in the inspector.
/// </summary>
public class UIBtnChangePanel : UIButton
{
    public UIPanelManager panelManager;
    public MonoBehaviour handlerScript;
    public string handlerMethod;
    public void Click()
    {
        if (!controlIsEnabled) return;
        panelManager.Dismiss();
        handlerScript.SendMessage(handlerMethod);
    }
}

/// <summary>A button that loads its scene when clicked.</summary>
public class UIBtnLoadScene : UIButton
{
    public string scene;
    protected virtual void Awake() { }
    public void Click() { if (controlIsEnabled) Application.LoadLevel(scene); }
}
