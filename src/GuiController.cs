/*
 * Runs the in-game HUD and panels. It registers itself with the persistent SpawnController,
 * updates HUD text and sprites from setter calls, and routes panel requests through BringIn to two
 * UIPanelManagers. Pausing sets Time.timeScale to 0, which also freezes every WaitForSeconds
 * coroutine here. Achievements are queued in completedAchievements and shown one at a time by a
 * chain of coroutines. The timed GetOut panel shares the achievement panel manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiController : MonoBehaviour
{
    public SpriteText GUI_Collected;
    public SpriteText GUI_Lives;
    public SpriteText GUI_Bombs;

    public PackedSprite Orb;
    public PackedSprite Symbol;
    public UIProgressBar SymbolCharge;
    public PackedSprite Gun;

    public PackedSprite BulletSize;
    public SpriteText BulletSizeText;
    public PackedSprite BulletDmg;
    public SpriteText BulletDmgText;
    public PackedSprite BulletRange;
    public SpriteText BulletRangeText;

    public SpriteText WeaponLevelText;
    public SpriteText GUI_Time;
    public Renderer GUIKey;

    public UIPanelManager AchievementPanelManager;
    public UIPanel AchievementPanel;

    public UIPanel GUIForGame;
    public UIPanel GUIPause;
    public SpriteText AchievementText;

    public UIPanel MessagePanel;

    public SpriteText MessageHeadline;
    public SpriteText MessageText;
    public PackedSprite MessageImage;
    public UIPanelManager GameOverPanelManager;
    public UIPanel GameOverPanel;
    
    public GameAudio MyGameAudio;

    public WeaponSelected PlayerWeapon;
	private string _weaponChosen;

	public UIPanel PausePanel;

    Player playerOne;

	public UIPanel OverTimePanel;

	/// <summary>
	/// Queue of achievements waiting to be shown; index 0 is the one on screen or about to be
	/// shown.
	/// </summary>
	List<Achievement> completedAchievements = new List<Achievement>();

	void Awake()
    {
		// Creates the SpawnController from its prefab if none exists. This relies on the new
		// instance's Awake setting ThisSpawnController during Instantiate, before it is read just
		// below.
		if	(SpawnController.ThisSpawnController == null)
			{
				SpawnController.CreateSpawnController();
			}
		  
	  SpawnController mySpawnController = SpawnController.ThisSpawnController;

	  mySpawnController.Register(this);
    }

	void Start ()
    {

      // UseSymbol and BtnNoPressed use this reference, so a Player must exist in the scene when
      // Start runs.
      playerOne = (Player)FindObjectOfType(typeof(Player));
    }

	void Update ()
    {
        // Like Escape, the Pause button pauses once per press, not on every held frame.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Pause"))
        {
            BtnPausePressed();
        }
    }

    IEnumerator PauseWait()
    {
        yield return new WaitForSeconds(0.5f);
        Paused=false;
    }

    public void FoundKey()
    {
        GUIKey.renderer.enabled = true;
    }

	public void GetOut()
	{
		BringIn(UIManagerEnum.GetOut, UIPanelManager.MENU_DIRECTION.Forwards);
		StartCoroutine(GetOutBack());
	}

	IEnumerator GetOutBack()
	{
		// OverTimePanel stays up for 3.5 seconds of scaled time before being dismissed without
		// animation.
		yield return new WaitForSeconds(3.5f);
		BringIn(UIManagerEnum.GetOut, UIPanelManager.MENU_DIRECTION.Backwards);
	}

    public void DisplayTime(float _time)
    {
        GUI_Time.Text = _time.ToString();
    }

    public void SetLives(int _lives, int _cap)
    {
        GUI_Lives.Text = (_lives.ToString() + "/" + _cap.ToString());
    }

    public void SetBombs(int _bombs)
    {
        GUI_Bombs.Text = _bombs.ToString();
    }

    public void SetOrb(string newOrb)
    {
        Orb.PlayAnim(newOrb);
    }

    public void SetSymbol(string newSymbol, float Charge)
    {
        // An empty symbol name becomes "none", and "none" always shows a zero charge, whatever
        // charge was passed.
        if (newSymbol == string.Empty)
        {
            newSymbol = "none";
            Charge = 0;
        }
        if (newSymbol == "none")
        { Charge = 0; }

        Symbol.PlayAnim(newSymbol);
        SymbolCharge.enabled = true;
        SymbolCharge.Value = Charge;
    }

    public void UseSymbol(string newSymbol, float Charge)
    {
        Symbol.PlayAnim(newSymbol);
        SymbolCharge.enabled = true;
        SymbolCharge.Value = Charge;
        // Unlike SetSymbol, this also resets the player's stored charge to zero after showing the
        // passed value.
        playerOne.mySymbolCharge = 0f;
    }

    public void SetGun(string newGun)
    {
        Gun.PlayAnim(newGun);
    }

    public void SetCollected(int _collected, int _maxCollected)
    {
        // Only the collected count is shown; _maxCollected does not appear in the text.
        string GUIText = string.Format("{0}", _collected);
        GUI_Collected.Text = GUIText;

            string.Format(GUIText);
    }

    public void SetBulletSize(int lvl)
    {
        // A positive level shows the icon and the bare number, so 2 shows as "2". Zero or a
        // negative value hides both and plays the off animation. SetBulletDmg and SetBulletRange
        // work the same way but add a plus sign, so 2 shows as "+2".
        if (lvl > 0)
        {
            BulletSize.renderer.enabled = true;
            BulletSizeText.renderer.enabled = true;
            BulletSize.PlayAnim("on");
            BulletSizeText.Text = lvl.ToString();
        }
        else if (lvl <= 0)
             {
                BulletSize.renderer.enabled = false;
                BulletSizeText.renderer.enabled = false;
                BulletSize.PlayAnim("off");
             }
        
    }

    public void SetBulletDmg(int lvl)
    {
        if (lvl > 0)
        {
            BulletDmg.renderer.enabled = true;
            BulletDmgText.renderer.enabled = true;
            BulletDmg.PlayAnim("on");
            BulletDmgText.Text = ("+" + lvl.ToString());
        }
        else if (lvl <= 0)
        {
            BulletDmg.renderer.enabled = false;
            BulletDmgText.renderer.enabled = false;
            BulletDmg.PlayAnim("off");
        }

    }

    public void SetBulletRange(int lvl)
    {
        if (lvl > 0)
        {
            BulletRange.renderer.enabled = true;
            BulletRangeText.renderer.enabled = true;
            BulletRange.PlayAnim("on");
            BulletRangeText.Text = ("+" + lvl.ToString());
        }
        else if (lvl <= 0)
        
            {
            BulletRange.renderer.enabled = false;
            BulletRangeText.renderer.enabled = false;
            BulletRange.PlayAnim("off");
        }
    }
    public void SetWeaponLevel(int lvl)
    {
        if (lvl > 0)
        {
            WeaponLevelText.renderer.enabled = true;
          
            WeaponLevelText.Text = lvl.ToString();
        }
        else if (lvl <= 0)
        {
            // Hiding leaves the old text in place; the text is overwritten once lvl is positive
            // again.
            WeaponLevelText.renderer.enabled = false;
        }
    }

    public void ShowMessage(GameMessage _gameMessage, string _weapon)
    {
        // Pausing first sets timeScale to 0 and brings in the pause panel, before the message
        // panel is shown.
        BtnPausePressed();
        string lines = string.Empty;
        // Joins the lines with newlines and no trailing one, so lines "a" and "b" become "a", a
        // newline, then "b".
        for (int i = 0;i < _gameMessage.MessageTextLines.Length; i++ )
        {
            lines += _gameMessage.MessageTextLines[i];
            if (i < _gameMessage.MessageTextLines.Length - 1)
            {
                lines += "\n"; 
            }

        }
        MessageHeadline.Text = _gameMessage.Headline;
        MessageText.Text = lines;
        BringIn(UIManagerEnum.Message, UIPanelManager.MENU_DIRECTION.Forwards);
        _weaponChosen = _weapon;
    }

	public void ShowAchievement(Achievement NewAchivement)
	{
		// Only the call that brings the queue length to 1 starts the display chain. Later calls
		// just append, and the chain picks them up in order.
		completedAchievements.Add(NewAchivement);

		if (completedAchievements.Count ==1)
		{
			StartCoroutine(WaitToShowFirstAchievement(NewAchivement,1));
		}
	}

	/// <summary>
	/// Waits one second of scaled time before showing the first queued achievement.
	/// </summary>
	IEnumerator<WaitForSeconds> WaitToShowFirstAchievement(Achievement NewAchivement, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		AchievementText.Text = NewAchivement.Name;
		BringIn(UIManagerEnum.Achievement, UIPanelManager.MENU_DIRECTION.Forwards);
		
		StartCoroutine(bringBringBackWaiter(NewAchivement));
	}

	/// <summary>
	/// Each popup stays up for 3 seconds, then gets 0.5 seconds to animate out before leaving the
	/// queue. With two achievements queued at time 0, the first shows at 1 and is removed at 4.5;
	/// the second then shows at once and is removed at 8.
	/// </summary>
	IEnumerator<WaitForSeconds> bringBringBackWaiter(Achievement NewAchivement)
	{
		int waitTime = 3;
        float animTime = 0.5f;
		yield return new WaitForSeconds(waitTime);
		AchievementPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.Backwards);
        yield return new WaitForSeconds(animTime);
		// Removing only after the dismiss animation keeps the count at 1 or more until then. A
		// ShowAchievement call during the animation therefore brings the count to 2, not 1, and
		// does not start a second chain.
		completedAchievements.Remove(NewAchivement);
		if (completedAchievements.Count>=1)
		{
			showAnotherAchievement(completedAchievements[0]);
		}
	}

	/// <summary>
	/// Shows the next achievement without the one-second wait and continues the chain.
	/// </summary>
	void showAnotherAchievement(Achievement _achievement)
	{
		AchievementText.Text = _achievement.Name;
        BringIn(UIManagerEnum.Achievement, UIPanelManager.MENU_DIRECTION.Forwards);
        StartCoroutine(bringBringBackWaiter(_achievement));
	}

    public enum UIManagerEnum
    {
        GameOver = 0,
        Achievement,
        Message,
        Pause,
		GetOut,
        GameUI
    }

    public void BtnMenuPressed()
    {
        // Loads the scene named after the enum member, "Menu".
        Application.LoadLevel(GameEnums.LevelEnum.Menu.ToString());
    }

    public void BtnResumePressed()
    {
        // Only restores the time scale; it changes neither Paused nor any panel.
        Time.timeScale = 1;
    }

    public void BtnNoPressed()
    {
    	RoomLoader roomLoader = (RoomLoader) FindObjectOfType(typeof(RoomLoader));

        playerOne.SetPlayerPrefs();
        // Time.timeScale is global and survives scene loads, so it is reset here before the game
        // scene reloads with the start level stored under "level".
        Time.timeScale = 1;
        PlayerPrefs.SetInt("level", roomLoader.StartLevel);
        Application.LoadLevel("TheGame");
    }

    public void BtnPausePressed()
    {
        Debug.Log("Paused");
        Paused = true;
        Time.timeScale = 0;
        BringIn(UIManagerEnum.Pause, UIPanelManager.MENU_DIRECTION.Forwards);
    }

    bool Paused;

    public UIBtnChangePanel ResumeButton;

    /// <summary>
    /// The Achievement case plays a sound before bringing its panel in. GameOver, Message, Pause
    /// and GameUI all go through GameOverPanelManager, while GetOut uses the achievement manager.
    /// Values with no branch do nothing.
    /// </summary>
    internal void BringIn(UIManagerEnum _UIManagerEnum, UIPanelManager.MENU_DIRECTION _Direction)
    {
        if (_UIManagerEnum == UIManagerEnum.Achievement)
        {
            MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Achievement, false, false, Vector3.zero, true);
            AchievementPanelManager.BringIn(AchievementPanel, _Direction);
        }

        else if (_UIManagerEnum == UIManagerEnum.GameOver)
        {
            GameOverPanelManager.BringIn(GameOverPanel, _Direction);
        }

        else if (_UIManagerEnum == UIManagerEnum.Message)
        {
            GameOverPanelManager.BringIn(MessagePanel, _Direction);
        }

        else if (_UIManagerEnum == UIManagerEnum.Pause)
        {
            GameOverPanelManager.BringIn(PausePanel, _Direction);
        }
        
        else if (_UIManagerEnum == UIManagerEnum.GameUI)
        {
            GameOverPanelManager.BringIn(GUIForGame, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.GetOut)
        {
	       
	      // Backwards dismisses without animation; Forwards brings in OverTimePanel.
	      if (_Direction == UIPanelManager.MENU_DIRECTION.Backwards)
	         {
	            AchievementPanelManager.DismissImmediate(_Direction);
	          }
	      else if (_Direction == UIPanelManager.MENU_DIRECTION.Forwards)
	      	{
		  	AchievementPanelManager.BringIn(OverTimePanel,_Direction);
	      }
        }
    }
}
