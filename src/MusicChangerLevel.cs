/*
 * Picks the background track for the current level from the level number in PlayerPrefs and plays
 * it through the shared AudioController from SpawnController. Start divides the level by 10 to
 * pick a dungeon theme for each block of ten levels. Levels 10 to 90 that end in zero get a boss
 * theme instead. Music stays public so other components can read it later, and StartOverTimeMusic
 * replaces it.
 */
using UnityEngine;
using System.Collections;

public class MusicChangerLevel : MonoBehaviour
{    
	private AudioController myAudioController;

    /// <summary>
    /// The MusicEnum being played.
    /// </summary>
    public MusicEnum Music;
    /// <summary>
    /// The fade out time.
    /// </summary>
    public float FadeOutTime;
	/// <summary>
	/// The fade in time.
	/// </summary>
	public float FadeInTime;
	/// <summary>
	/// Should loop?
	/// </summary>
	public bool ShouldLoop = true;
	/// <summary>
	/// Should change pitch?
	/// </summary>
	public bool ShouldChangePitch;
	/// <summary>
	/// Should initially play?
	/// </summary>
	public bool ShouldInitiallyPlay;

    int level;
    int firstDigt;
    bool BossFight;
	private void Start()
	{
        BossFight = false;
		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        level = PlayerPrefs.GetInt("level");
        // Example: level 37 gives 3 and ThemeDungeon04, and level 30 gives ThemeBossFight03. C#
        // division truncates toward zero, so levels -9 to 9 all give 0 and ThemeDungeon01.
        firstDigt = level / 10;
        
        if(firstDigt  == 0)
        {
            Music = MusicEnum.ThemeDungeon01;
        }
        else if(firstDigt == 1)
        {
            Music = MusicEnum.ThemeDungeon02;
            // A boss level stops the current track at once; the same pattern repeats for each
            // block of ten levels up to 90.
            if (level == 10)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight01;
            }
        }
        else if (firstDigt == 2)
        {
            Music = MusicEnum.ThemeDungeon03;
            if (level == 20)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight02;
            }
        }
        else if (firstDigt == 3)
        {
            Music = MusicEnum.ThemeDungeon04;
            if (level == 30)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight03;
            }
        }
        else if (firstDigt == 4)
        {
            Music = MusicEnum.ThemeDungeon05;
            if (level == 40)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight04;
            }
        }
        else if (firstDigt == 5)
        {
            Music = MusicEnum.ThemeDungeon06;
            if (level == 50)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight05;
            }
        }
        else if (firstDigt == 6)
        {
            Music = MusicEnum.ThemeDungeon07;
            if (level == 60)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight06;
            }
        }
        else if (firstDigt == 7)
        {
            Music = MusicEnum.ThemeDungeon08;
            if (level == 70)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight07;
            }
        }
        else if (firstDigt == 8)
        {
            Music = MusicEnum.ThemeDungeon09;
            if (level == 80)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight08;
            }
        }
        else if (firstDigt == 9)
        {
            Music = MusicEnum.ThemeDungeon10;
            if (level == 90)
            {
                BossFight = true;
                myAudioController.StopMusic();
                Music = MusicEnum.ThemeBossFight09;
            }
        }
        else if (level == 100 )
        {
            // Level 100 gives a tens value of 10. It keeps the Music set in the Inspector but
            // still takes the boss path below. Levels above 100 also keep that Music and play as
            // normal levels.
            BossFight = true;
        }

        // Nothing plays unless ShouldInitiallyPlay is set. Normal levels fade in using the two
        // fade times. Boss levels stop any track and start the new one with zero for both numeric
        // arguments.
        if (ShouldInitiallyPlay && !BossFight)
        {
            myAudioController.FadeinAudio(Music, FadeOutTime, FadeInTime, ShouldChangePitch, ShouldLoop, false);
        }
        else if (ShouldInitiallyPlay && BossFight)
        {
            myAudioController.StopMusic();
            myAudioController.startNewMusic(Music, 0,0,true,true);
        }
	}
    IEnumerator waitforboss()
    {
        // Waits eight seconds, then makes the same hard switch to Music that boss levels use in
        // Start.
        yield return new WaitForSeconds(8);
        myAudioController.StopMusic();
        myAudioController.startNewMusic(Music, 0, 0, true, true);
    }
    public void StartOverTimeMusic()
    {
        // Needs Start to have set myAudioController first. Writing OverTime into Music also
        // changes what ShopDoorExit restores when the player leaves a side room, because it reads
        // this field at that moment.
        myAudioController.StopMusic();
        Music = MusicEnum.OverTime;
        myAudioController.startNewMusic(Music, 0, 0, true, true);
    }
 

}
