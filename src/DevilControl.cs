/*
 * Drives the devil boss's attack loop: it picks one of three phases at random, runs it for a fixed
 * time and then picks again. Random.Range(0, 4) gives 0 to 3, so stomps (0 or 1) come half the
 * time, and hand sweeps (2) or the head attack (3) a quarter each. Stomp and sweep phases chain
 * repeating coroutines that a timer coroutine ends with StopAllCoroutines; the head phase hands
 * control to the path script for headTime seconds. Each phase fades in its own music while
 * ShouldChangeMusic is true.
 */
using UnityEngine;
using System.Collections;

public class DevilControl : LevelPrefab
{
    private AudioController myAudioController;

    [System.Serializable]
    public class Feet
    {
        public Foot[] Foot;
    }
    [System.Serializable]
    public class Hands
    {
        public Hand[] Hand;
    }
    public Feet ThisFoot;
    public int HowManyStomps;
    public Foot ChosenFoot;
    public int FootCount = 0;
    public Hands ThisHand;
    public int HowManySweeps;
    public Hand ChosenHand;
    public int HandCount = 0;
    public SimpleMoveOnPathDevilScript Devil;
    public int headTime;

    public bool footRunning = false;
    public bool handRunning = false;

    public bool ShouldChangeMusic;

    // Use this for initialization
    void Start()
    {
        // SpawnController.ThisSpawnController must already exist here; the devil path script is
        // found and paused until a head phase.
        myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
        Devil = (SimpleMoveOnPathDevilScript)FindObjectOfType(typeof(SimpleMoveOnPathDevilScript));
        Devil.Pause = true; 
        ShouldChangeMusic = true;
        RandomPhase();
    }

    IEnumerator WaitOne()
    {
        // Stomps repeat every 2 s while footRunning; the 14 s timer clears it and stops the
        // pending wait, so a stomp phase picked again starts one chain only.
        yield return new WaitForSeconds(2);
        PhaseOne();
    }

    public void PhaseOne()
    {

        // With an empty foot array no stomp happens, but the 2 s chain still continues while
        // footRunning.
        if (ThisFoot.Foot.Length > 0)
        {
            int SelectedFoot = Random.Range(0, ThisFoot.Foot.Length);
            ChosenFoot = ThisFoot.Foot[SelectedFoot];

            ChosenFoot.active = true;
            ChosenFoot.StartLeg();

            FootCount++;
        }
        if (footRunning)
        {
            StartCoroutine(WaitOne());
        }


    }

    IEnumerator WaitTwo()
    {
        yield return new WaitForSeconds(1);
        PhaseTwo();
    }

    /// <summary>
    /// Sweeps repeat every 1 s while handRunning; Wait6sec ends them after 6 s, so a sweep phase
    /// gives about five or six sweeps.
    /// </summary>
    public void PhaseTwo()
    {

        if (ThisHand.Hand.Length > 0)
        {

            int SelectedHand = Random.Range(0, ThisHand.Hand.Length);
            ChosenHand = ThisHand.Hand[SelectedHand];
            ChosenHand.active = true;
            ChosenHand.StartLeg();
            HandCount++;
        }
        if (handRunning)
        {
            StartCoroutine(WaitTwo());
        }
    }

    public void PhaseTree()
    {
        Devil.StartAni = true;
        StartCoroutine(WaitHead());
    }

    /// <summary>
    /// After headTime seconds the path script is paused and the next phase is chosen.
    /// </summary>
    IEnumerator WaitHead()
    {
        yield return new WaitForSeconds(headTime);
        Devil.Pause = true;
        RandomPhase();
    }

    void RandomPhase()
    {
        int phase = Random.Range(0, 4);

        if (phase <= 1)
        {
            FootCount = 0;
            HandCount = 0;
            if (ShouldChangeMusic)
            {
                myAudioController.FadeinAudio(MusicEnum.Satan14, 0, 0, false);
            }
            footRunning = true;
            StartCoroutine(WaitOne());
            StartCoroutine(Wait14sec());
        }
        else if (phase == 2)
        {
            FootCount = 0;
            HandCount = 0;

            if (ShouldChangeMusic)
            {
                myAudioController.FadeinAudio(MusicEnum.Satan6, 0, 0, false);
            }
            handRunning = true;
            StartCoroutine(WaitTwo());
            StartCoroutine(Wait6sec());
        }
        else if (phase >= 3)
        {
            if (ShouldChangeMusic)
            {
                myAudioController.FadeinAudio(MusicEnum.Satan30, 0, 0, false);
            }
            // headTime is passed to the path script before the head animation starts.
            Devil.myHeadTime = headTime;
            PhaseTree();
        }

    }

    IEnumerator Wait14sec()
    {
        yield return new WaitForSeconds(14);
        // Stopping every coroutine cancels the pending WaitOne before footRunning is cleared, so
        // no stomp fires after the phase ends.
        StopAllCoroutines();
        footRunning = false;
        RandomPhase();
    }

    IEnumerator Wait6sec()
    {
        yield return new WaitForSeconds(6);
        StopAllCoroutines();
        handRunning = false;
        RandomPhase();
    }

    // Update is called once per frame
    void Update()
    {
 
    }

    /// <summary>
    /// Called by the boss once its health drops below 1500.
    /// </summary>
    public void StartEndMusic()
    {
        myAudioController.FadeinAudio(MusicEnum.ThemeBossFight10, 0, 0, false, true);
    }

}
