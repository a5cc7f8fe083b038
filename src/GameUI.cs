/*
 * Runs the in-game HUD once per frame. It copies the water, food, breed and energy values into
 * sliders and text, drains water and food over time, clamps every bar to 0–1, and toggles warning
 * labels and short "plus" indicators. When the breed bar passes 1, it runs a birth countdown that
 * ends by saving BABYCONTROL = 1. Button handlers raise bar values and set flags on
 * CharacterSystem, while MainCharacterUI changes EnergyBar_Value directly through the static
 * instance. The pause, reset and menu handlers change Time.timeScale, load scenes, or overwrite
 * saved PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Other scripts reach this HUD through the static instance that Awake sets.
/// </summary>
public class GameUI : MonoBehaviour {
    [Separator("Character Definations")]

    public CharacterStatus CharacterStatus;
    public CharacterSystem CharacterSystem;
    public string CharacterName;
    public Sprite CharacterImage;
    public Slider HPBar;
    public Slider XPBar;
    public Text HPValueText;
    public Text XPValueText;
    public Text LevelText;
    public static GameUI instance;
    public GameObject Baby;

    public GameObject BabyEgg;
    public bool EggSystem;

    public float BabyBornTimeLimit;
    public float BabyTimer;
    public bool BabyTimerControl;

    public Text BirthTimeText;

    void Start()
    {
        // Update sets this flag to 1 when water or food reaches zero, and only this line sets it
        // back to 0.
        CharacterStatus.hp_control = 0;
        // The countdown starts from the full limit and only runs once BabyTimerControl turns true.
        BabyTimer = BabyBornTimeLimit;
        definationtimercontrol = true;
        // The countdown label stays hidden until the breed bar overflows.
        BirthTimeText.gameObject.SetActive(false);
    }

    void Awake()
    {
// The first GameUI to wake becomes the shared instance; any later one keeps running but other
// scripts cannot reach it.
if (instance == null)
{
    instance = this;
}
    }

	// Update is called once per frame
	void Update () {

        // The baby's visibility follows the saved flag. A missing key reads as 0, so a fresh save
        // hides the baby, and values other than 0 or 1 leave it unchanged.
        if (PlayerPrefs.GetInt("BABYCONTROL") == 1)
        {
            Baby.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("BABYCONTROL") == 0)
        {
            Baby.gameObject.SetActive(false);
        }

        // These paths are looked up every frame, so objects named exactly this must exist under
        // Canvas or the lookup fails.
        GameObject.Find("Canvas/CharacterStatus/icon").GetComponent<Image>().overrideSprite = CharacterImage;
        GameObject.Find("Canvas/CharacterStatus/Name").GetComponent<Text>().text = CharacterName;

        //Zorunlu
        WaterBar.value = WaterBar_Value;
        FoodBar.value = FoodBar_Value;
        BreedBar.value = BreedBar_Value;
        EnergyBar.value = EnergyBar_Value;

        //Zamanli Olarak
        WaterBar_Value -= Time.deltaTime * 0.001f;
        FoodBar_Value -= Time.deltaTime * 0.001f;

        HPBar.value = CharacterStatus.HP;
        XPBar.value = LevelManager.instance.CurrentXP;
        // The bar fraction is shown as a whole percent, truncated, so 0.537 displays as "53 /
        // 100".
        WaterValueText.text = (int)(WaterBar_Value * 100) + " / 100";
        FoodValueText.text = (int)(FoodBar_Value * 100) + " / 100";
        BreedValueText.text = (int)(BreedBar_Value * 100) + " / 100";
        EnergyValueText.text = (int)(EnergyBar_Value * 100) + " / 100";
        HPValueText.text = CharacterStatus.HP + " / 100";
        XPValueText.text = LevelManager.instance.CurrentXP + " / "+ LevelManager.instance.MaximumXP;

        XPBar.maxValue = LevelManager.instance.MaximumXP;
        LevelText.text = "LEVEL :  " + (LevelManager.instance.CharacterLevel);

        #region GameControl
        if (WaterBar_Value > 1)
        {
            WaterBar_Value = 1;
        }

        // The water plus indicator is hidden once the bar is nearly full.
        if (WaterBar_Value > 0.98)
        {
            WaterPlusBG.gameObject.SetActive(false);
            WaterPlus.gameObject.SetActive(false);
        }

        if (FoodBar_Value > 1)
        {
            FoodBar_Value = 1;
        }

        // The energy plus indicator is turned on by MainCharacterUI while the character rests and
        // turned off here once energy tops out.
        if (EnergyBar_Value>1)
        {
            EnergyBar_Value = 1;
            EnergyPlusBG.gameObject.SetActive(false);
            EnergyPlus.gameObject.SetActive(false);
        }

        // An empty water or food bar sets hp_control instead of changing HP here.
        if (WaterBar_Value < 0)
        {
            WaterBar_Value = 0;
            CharacterStatus.hp_control = 1;
        }

        if (FoodBar_Value < 0)
        {
            FoodBar_Value = 0;
            CharacterStatus.hp_control = 1;
        }

        if (EnergyBar_Value<0)
        {
            EnergyBar_Value = 0;
        }

        // At exactly 0.1 neither branch runs, so the warning keeps its last state.
        if (WaterBar_Value < 0.1f)
        {
            LowWater.gameObject.SetActive(true);
        }
        if (WaterBar_Value > 0.1f)
        {
            LowWater.gameObject.SetActive(false);
        }

        if (FoodBar_Value < 0.1f)
        {
            LowFood.gameObject.SetActive(true);
        }
        if (FoodBar_Value > 0.1f)
        {
            LowFood.gameObject.SetActive(false);
        }

        // Below 0.1 energy, running is disabled, and it only comes back at full energy. Between
        // 0.1 and 1 the previous tired state persists.
        if (EnergyBar_Value < 0.1f)
        {
            Tired.gameObject.SetActive(true);
            MainCharacterUI.instance.Run_Control = false;
        }
        if (EnergyBar_Value >= 1)
        {
            Tired.gameObject.SetActive(false);
            MainCharacterUI.instance.Run_Control = true;
        }

        // This only fires on a frame where love presses pushed the bar past 1, because the bar is
        // clamped right after. It shows the egg and starts the birth countdown.
        if (BreedBar_Value > 1)
        {
            BreedBar_Value = 1;

            if (EggSystem)
            {
                BabyEgg.gameObject.SetActive(true);
            }

            NewEgg.gameObject.SetActive(true);
            BabyTimerControl = true;
        }

        if (BreedBar_Value > 0.98)
        {
            BreedPlus.gameObject.SetActive(false);
            BreedPlusBG.gameObject.SetActive(false);
        }

        // The label counts down in whole seconds. The birth happens when the timer reaches 1, so a
        // limit of 60 gives about 59 seconds.
        if (BabyTimerControl)
        {
            BirthTimeText.gameObject.SetActive(true);
            BabyTimer -= Time.deltaTime;
            BirthTimeText.text = "To Birth: " + BabyTimer.ToString("0");

            if (BabyTimer <= 1)
            {
                // Quest number 3 is the value QuestCollect.QuestTyper skips (horse = 2, sheep =
                // 4), so a birth is counted apart from pickups.
                QuestManager.instance.AddQuestCounter(3);

                // Saving 1 makes the next Update show the baby, and it also blocks LoveButtonPress
                // from here on.
                PlayerPrefs.SetInt("BABYCONTROL",1);
                NewEgg.gameObject.SetActive(false);
                BabyTimerControl = false;
                BirthTimeText.text = "NEW BABY!";
            }

        }


        // This hides the water, breed and food indicators a little over one scaled second after a
        // press. The timer keeps running across presses, so a later press can be hidden sooner.
        if (plustimecontrol)
        {
            plustimer += Time.deltaTime;
            if (plustimer > 1)
            {
                WaterPlus.gameObject.SetActive(false);
                WaterPlusBG.gameObject.SetActive(false);
                BreedPlus.gameObject.SetActive(false);
                BreedPlusBG.gameObject.SetActive(false);
                FoodPlus.gameObject.SetActive(false);
                FoodPlusBG.gameObject.SetActive(false);
                plustimer = 0;
                plustimecontrol = false;
            }
        }


        #endregion
    }

   

    #region Eat and Drink Buttons

    /// <summary>
    /// This only shows the indicator and plays the sound; the water value itself rises in
    /// WaterButtonPress.
    /// </summary>
    public void AddWater()
    {
        plustimecontrol = true;
        WaterPlus.gameObject.SetActive(true);
        WaterPlusBG.gameObject.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(Drink);
    }
    /// <summary>
    /// MainCharacterUI calls this when the character touches a Meat collider. Each call adds 0.04,
    /// so 25 pickups fill an empty bar.
    /// </summary>
    public void AddFood()
    {
        plustimecontrol = true;
        FoodPlus.gameObject.SetActive(true);
        FoodPlusBG.gameObject.SetActive(true); 
        FoodBar_Value += 0.04f;
        GetComponent<AudioSource>().PlayOneShot(Eat);
    }

    public void LoveButtonPress()
    {

        // Love only counts before a baby exists. At 0.02 per press, about fifty presses take an
        // empty bar past 1.
        if(PlayerPrefs.GetInt("BABYCONTROL") == 0)
        {
            BreedBar_Value += 0.02f;
            // CharacterSystem.lovecontrol stays 1 until the button is released.
            CharacterSystem.lovecontrol = 1;
            BreedPlus.gameObject.SetActive(true);
            BreedPlusBG.gameObject.SetActive(true);
            plustimecontrol = true;
        }
    }
    public void LoveButtonRelase()
    {
        CharacterSystem.lovecontrol = 0;
    }

    
  public void WaterButtonPress()
    {
        // Each press adds 0.02 water without showing an indicator, and eatwatercontrol stays 1
        // until release.
        WaterBar_Value += 0.02f;
        CharacterSystem.eatwatercontrol = 1;
    }
    public void WaterButtonRelase()
    {
        CharacterSystem.eatwatercontrol = 0;
    }

    /// <summary>
    /// The eat button shares the eatwatercontrol flag with the water button.
    /// </summary>
    public void EatButtonPress()
    {
        CharacterSystem.eatwatercontrol = 1;
    }
    public void EatButtonRelase()
    {
        CharacterSystem.eatwatercontrol = 0;
    }

    [Separator("Bar Definations")]
    public Slider WaterBar;
    public Slider BreedBar;
    public Slider FoodBar;
    public Slider EnergyBar;
    /// <summary>
    /// These values are kept between 0 and 1 by the clamps in Update.
    /// </summary>
    public float WaterBar_Value;
    public float BreedBar_Value;
    public float FoodBar_Value;
    public float EnergyBar_Value;
    public Text WaterValueText;
    public Text BreedValueText;
    public Text FoodValueText;
    public Text EnergyValueText;
    public Text LowWater;
    public Text LowFood;
    public Text NewEgg;
    public Text Tired;
    public Text WaterPlus;
    public Text FoodPlus;
    public Text BreedPlus;
    public Text EnergyPlus;
    public GameObject WaterPlusBG;
    public GameObject FoodPlusBG;
    public GameObject BreedPlusBG;
    public GameObject EnergyPlusBG;
    /// <summary>
    /// The press handlers set this flag and Update clears it along with the indicators.
    /// </summary>
    bool plustimecontrol;
    float plustimer;
    #endregion

    #region Windows and Buttons
    [Separator("Windows & Buttons")]
    public AudioClip Drink;
    public AudioClip Click;
    public AudioClip Eat;
    public GameObject PauseWindow;
    public GameObject DialogWindow;
    public bool switchcameracontrol;
    public GameObject DeadWindow;
    public GameObject MainCamera;
    public GameObject MainCamera2;
    public GameObject LoveButton;
    public GameObject WaterButton;
    public GameObject FoodButton;

    public void OpenPauseMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        PauseWindow.gameObject.SetActive(true);
        // Setting timeScale to 0 freezes everything driven by deltaTime: decay, the birth
        // countdown, the indicator timers and LevelManager's timers.
        Time.timeScale = 0;
        RevmobSC.instance.ShowFullSC();
    }

    public void ClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
    }

    public void GoToMainMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        // Time.timeScale is global and survives scene loads, so it is reset before leaving.
        Time.timeScale = 1;
        Application.LoadLevel("MenuScene");
    }

    /// <summary>
    /// This overwrites saved progress with starting values, including the CURRENTXP and
    /// CHARACTERLEVEL keys that LevelManager reads every frame, then reloads MainScene.
    /// </summary>
    public void ResetGameData()
    {
        QuestManager.instance.ResetData();
        PlayerPrefs.SetInt("QUESTSCOMPLETED", 0);
        PlayerPrefs.SetFloat("BUYUME_X", 20);
        PlayerPrefs.SetFloat("BUYUME_Y", 20);
        PlayerPrefs.SetFloat("BUYUME_Z", 20);
        PlayerPrefs.SetInt("BABYCONTROL", 0);
        PlayerPrefs.SetInt("CURRENTXP", 0);
        PlayerPrefs.SetInt("CHARACTERLEVEL", 1);
        PlayerPrefs.SetInt("FIRSTPLAY", 0);
        Application.LoadLevel("MainScene");
    }

    public void Back()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        PauseWindow.gameObject.SetActive(false);
        DialogWindow.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// The confirmation dialog replaces the pause window. Time stays frozen until Yes or Back.
    /// </summary>
    public void ResetGame()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        PauseWindow.gameObject.SetActive(false);
        DialogWindow.gameObject.SetActive(true);
    }

    public void Yes()
    {
        // Time is resumed before ResetGameData loads the scene, because that method does not touch
        // timeScale.
        Time.timeScale = 1;
        GetComponent<AudioSource>().PlayOneShot(Click);
        ResetGameData();
    }

    public void Restart()
    {
        DeadWindow.gameObject.SetActive(false);
        // This reloads by build index 1 and leaves timeScale as it is.
        Application.LoadLevel(1);
    }

    public void Attack()
    {
        // MainCharacterUI sets canattack as soon as any joystick moves.
        if(MainCharacterUI.instance.canattack)
        CharacterSystem.Attack();
    }

    public void Switch_Camera()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        // When switchcameracontrol is true, MainCamera2 is the active camera; each call flips both
        // cameras and the flag.
        if (switchcameracontrol) 
        {
            MainCamera.gameObject.SetActive(true);
            MainCamera2.gameObject.SetActive(false);
            switchcameracontrol = false;
        }
        else if (!switchcameracontrol)
        {
            MainCamera2.gameObject.SetActive(true);
            MainCamera.gameObject.SetActive(false);
            switchcameracontrol = true;
        }

    }
#endregion
    #region Enemy Defination
    [Separator("Enemy Defination")]
    public Text EnemyNameText;
    public Slider EnemyHPBar;
    public Text EnemyHpValueText;
    public GameObject EnemyDefination;
    public float definationdelaytimer;
    public bool definationtimercontrol;
    public bool definationcontrol;
    #endregion
}
