/*
 * Tracks character level and XP through PlayerPrefs. Every frame it reloads CURRENTXP and
 * CHARACTERLEVEL, picks the XP cap for that level, and levels up when the cap is reached. GameUI
 * reads these fields for its XP bar and level label, and AddXP saves new XP at once because Update
 * reloads it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    #region Definations
    [Separator("Definations")]
    public int CharacterLevel;
    public int CurrentXP;
    public int MaximumXP;
    #endregion

    #region Prefabs
    [Separator("Prefabs")]
    public GameObject XPPlus;
    public GameObject LevelUpEffect;
    #endregion

    public List<int> MaximumXps = new List<int>();

    void Start()
    {

    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Update()
    {
        // The saved prefs are the source of truth, so field changes that are not saved are
        // overwritten next frame.
        CurrentXP = PlayerPrefs.GetInt("CURRENTXP");
        CharacterLevel = PlayerPrefs.GetInt("CHARACTERLEVEL");
        // The loop picks MaximumXps[level - 1], so level 3 uses element 2. A level with no entry
        // keeps the last cap assigned.
        for (int a = 0; a < MaximumXps.Count; a++)
        {
            if (CharacterLevel - 1 == a)
            {
                MaximumXP = MaximumXps[a];
            }
        }


        // Leveling up resets XP to 0 without carrying the excess. With a cap of 100, an XP of 130
        // becomes the next level at 0 XP.
        if (CurrentXP >= MaximumXP)
        {
            AddLevel(true);
        }


        if (plustimecontrol)
        {
            plustimer += Time.deltaTime;
            if (plustimer > 1)
            {
                XPPlus.gameObject.SetActive(false);
                plustimer = 0;
                plustimecontrol = false;
            }
        }

        if (leveleffecttimercontrol)
        {
            leveleffecttimer += Time.deltaTime;
        }

        // After about six scaled seconds the level-up effect is hidden and
        // RevmobSC.instance.ShowFullSC is called.
        if( leveleffecttimer > 6)
        {
            LevelUpEffect.gameObject.SetActive(false);
            leveleffecttimer = 0;
            leveleffecttimercontrol = false;
            RevmobSC.instance.ShowFullSC();
        }

    }

    public void AddLevel(bool control)
    {
        if (control)
        {
            CharacterLevel++;
            PlayerPrefs.SetInt("CHARACTERLEVEL", CharacterLevel);
            PlayerPrefs.SetInt("CURRENTXP", 0);
            control = false;
            leveleffecttimercontrol = true;
            LevelUpEffect.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// The new total is saved immediately so the next Update reloads it.
    /// </summary>
    public void AddXP(int XP)
    {
        XPPlus.gameObject.SetActive(true);
        plustimecontrol = true;
        CurrentXP = CurrentXP + XP;
        PlayerPrefs.SetInt("CURRENTXP", CurrentXP);
    }

    public float plustimer;
    public float leveleffecttimer;
    public bool plustimecontrol;
    public bool leveleffecttimercontrol;
}
