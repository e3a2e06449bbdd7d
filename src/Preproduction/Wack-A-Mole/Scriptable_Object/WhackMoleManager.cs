/*
 * Runs the whack-a-mole minigame as a custom UI. Call initializes the spawn system once and starts
 * a round. StartGame rolls totalMole random mole kinds and hands them, with their appear times, to
 * the spawn system. While a round plays, the spawn system is spawned and updated on every UI
 * update, and each direction input hits one of four spots. The round ends when the spawn system's
 * counter reaches totalMole and the result panel shows; X then starts another round, and circle
 * clears the spots and closes.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

//The whack-a-mole arcade game : whack the hole of the direction pressed
public class WhackMoleManager : ChemistCustomUI
{
    private const int GOOD_MOLE_SCORE = 3;
    private const int NORMAL_MOLE_SCORE = 1;
    private const int BAD_MOLE_SCORE = -2;
    /// <summary>
    /// Navigate needs at least this many spots before it accepts input.
    /// </summary>
    private const int TOTAL_SPOT = 4;//top, left, bottom, right

    [SerializeField] private SpawnSystemManager spawnSystem;
    [SerializeField] private TextMeshProUGUI scoreTxt;
    [SerializeField] private GameObject resultContainer;

    [Header("Setting")]
    [SerializeField] private int totalMole = 20;
    [SerializeField] private float normalAppearTime = 1.2f;
    [SerializeField] private float goodMoleAppearTime = 0.8f;
    [SerializeField] private float badMoleAppearTime = 1.5f;

    [SerializeField] private AudioEnum.SFXID hitSFX;
    [SerializeField] private AudioEnum.SFXID missSFX;

    /// <summary>
    /// Ensures spawnSystem.Init runs only on the first Call, not on every reopening.
    /// </summary>
    private bool isSpawnInit;
    private bool isPlaying;
    private int score;

    public override void InitChemistCustomUI()
    {
        base.InitChemistCustomUI();

        // Registered once here so the spawn system can call OnMoleDeactive on this manager.
        spawnSystem.OnMoleDeactive = OnMoleDeactive;
    }

    public override void Call(bool _pause = true)
    {
        base.Call(_pause);

        if (!isSpawnInit)
        {
            spawnSystem.Init();
            isSpawnInit = true;
        }

        StartGame();
    }

    private void StartGame()
    {
        List<MoleID> _moleList = new List<MoleID>();
        for (int i = 0; i < totalMole; i++)
        {
            // Range(0, 10) returns 0 to 9: 0-1 gives GOOD, 2-3 gives BAD and 4-9 gives NORMAL,
            // about 20%, 20% and 60%.
            int _random = UnityEngine.Random.Range(0, 10);
            if (_random < 2)
            {
                _moleList.Add(MoleID.GOOD);
            }
            else if (_random < 4)
            {
                _moleList.Add(MoleID.BAD);
            }
            else
            {
                _moleList.Add(MoleID.NORMAL);
            }
        }

        spawnSystem.AddMoleList(_moleList);
        spawnSystem.AssignAppearTimeMole(normalAppearTime, goodMoleAppearTime, badMoleAppearTime);
        // OnMoleDeactive compares this counter with totalMole to end the round, so it must start
        // at zero each round.
        spawnSystem.CounterMoleID = 0;

        score = 0;
        scoreTxt.text = score.ToString();
        resultContainer.SetActive(false);
        isPlaying = true;
    }

    public override void ChemistCustomUIUpdate()
    {
        base.ChemistCustomUIUpdate();

        if (!isPlaying) return;

        spawnSystem.SPAWN();
        spawnSystem.UPDATE();
    }

    //Whack the hole of the direction
    public override void Navigate(int _x, int _y)
    {
        if (!isPlaying) return;
        if (_x == 0 && _y == 0) return;
        if (spawnSystem.SpawnerSpots.Count < TOTAL_SPOT) return;

        // Horizontal input wins, so (1, 1) hits Right. Only when x is 0 does y decide: y > 0 gives
        // Bottom and y < 0 stays Top.
        GlobalEnum.Direction _dir = GlobalEnum.Direction.Top;
        if (_x < 0)
        {
            _dir = GlobalEnum.Direction.Left;
        }
        else if (_x > 0)
        {
            _dir = GlobalEnum.Direction.Right;
        }
        else if (_y > 0)
        {
            _dir = GlobalEnum.Direction.Bottom;
        }

        // An empty spot returns NONE and plays the miss sound.
        switch (spawnSystem.GetSpawnSpot(_dir).Hit())
        {
            case MoleID.GOOD:
                AddScore(GOOD_MOLE_SCORE);
                break;
            case MoleID.NORMAL:
                AddScore(NORMAL_MOLE_SCORE);
                break;
            case MoleID.BAD:
                AddScore(BAD_MOLE_SCORE);
                break;
            default:
                Chemist_SFX.PLAY_SFX_UI(missSFX);
                break;
        }
    }

    public override void OnXButtonPress()
    {
        // Ignored mid-round so a press cannot restart a game in progress.
        if (isPlaying) return;

        //play again
        StartGame();
    }

    public override void OnCircleButtonPress()
    {
        // Clearing isPlaying first stops updates and the end-of-round check while the spots hide
        // their moles.
        isPlaying = false;

        for (int i = 0; i < spawnSystem.SpawnerSpots.Count; i++)
        {
            spawnSystem.SpawnerSpots[i].Init();
        }

        base.OnCircleButtonPress();
    }

    private void AddScore(int _value)
    {
        // The score is clamped at zero, so a score of 1 hit by a bad mole gives 0, not -1. The hit
        // sound plays for bad moles too.
        score = Mathf.Max(0, score + _value);
        scoreTxt.text = score.ToString();
        Chemist_SFX.PLAY_SFX_UI(hitSFX);
    }

    //Every mole of the game has gone
    private void OnMoleDeactive(object s, EventArgs e)
    {
        if (!isPlaying) return;
        if (spawnSystem.CounterMoleID < totalMole) return;

        isPlaying = false;
        resultContainer.SetActive(true);
    }
}
