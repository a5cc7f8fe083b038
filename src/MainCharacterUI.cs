/*
 * Connects the player character to the HUD. Joystick events set movement speed, animation,
 * footstep sound and energy use, and release marks the character as stopped so Update can restore
 * energy. Entering or leaving tagged colliders shows or hides GameUI's love, water and food
 * buttons, while Meat feeds the character at once. GameUI changes Run_Control according to energy,
 * and this class reads it to choose between running and walking.
 */
using UnityEngine;

public class MainCharacterUI : MonoBehaviour {

    public bool Stop_Move;
    public bool inwater;

    #region Sounds
    [Separator("Sounds")]
    public AudioClip Walk_Sound;
    public AudioClip Run_Sound;
    public AudioClip Eat_Meat;
    public AudioClip Water_Walk_Sound;
    #endregion

    #region Definations
    [Separator("Definations")]
    public bool Run_Control = true;

    #endregion


   public static MainCharacterUI instance;
    
    public bool canattack;

    void Update()
    {
        // Stop_Move turns true when the movement joystick is released and false on any move. At
        // 0.05 per second, empty energy refills in 20 seconds, and GameUI hides the plus indicator
        // once energy passes 1.
        if (Stop_Move)
        {
            if (GameUI.instance.EnergyBar_Value < 1)
            {
                GameUI.instance.EnergyBar_Value += Time.deltaTime * 0.05f;
                GameUI.instance.EnergyPlusBG.gameObject.SetActive(true);
                GameUI.instance.EnergyPlus.gameObject.SetActive(true);
            }
           
            GetComponent<Animation>().CrossFade("idle_03_dog");
            GetComponent<AudioSource>().Stop();
        }

    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Most tags only reveal a button until exit, but Meat feeds immediately and has no exit
    /// handling.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Woman")
        {
            GameUI.instance.LoveButton.gameObject.SetActive(true);
        }

        if (other.tag == "Water")
        {
            GameUI.instance.WaterButton.gameObject.SetActive(true);
            // inwater makes movement play the water walking sound.
            inwater = true;
        }

        if (other.tag == "Meat")
        {
            GameUI.instance.AddFood();

            GetComponent<AudioSource>().clip = Eat_Meat;
            GetComponent<AudioSource>().Play();
        }

        if (other.tag == "Grass")
        {
            GameUI.instance.FoodButton.gameObject.SetActive(true);
        }

     
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Woman")
        {
            GameUI.instance.LoveButton.gameObject.SetActive(false);
        }

        if (other.tag == "Water")
        {
            GameUI.instance.WaterButton.gameObject.SetActive(false);
            inwater = false;
        }

        if (other.tag == "Grass")
        {
            GameUI.instance.FoodButton.gameObject.SetActive(false);
        }

    }

    #region EasyJoyStick
    /// <summary>
    /// The handlers are added on enable and removed on both disable and destroy; removing a handler
    /// that is not subscribed does nothing for a C# event.
    /// </summary>
    void OnEnable()
    {
        EasyJoystick.On_JoystickMove += On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
    }

    void OnDisable()
    {
        // unsubscribe events when disabled

        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
    }

    void OnDestroy()
    {
        // unsubscribe events when destroyed

        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
    }


    /// <summary>
    /// Raises the joystick move end event.
    /// </summary>
    /// <param name="move">Move.</param>
    void On_JoystickMoveEnd(MovingJoystick move)
    {
        // Only the movement joystick stops the character.
        if (move.joystickName == "MovementJoystick")
        {
            Stop_Move = true;
        }
    }

    /// <summary>
    /// Raises the joystick move event.
    /// </summary>
    /// <param name="move">Move.</param>
    void On_JoystickMove(MovingJoystick move)
    {
        // Moving any joystick enables Attack in GameUI.
        canattack = true;

        // Each sound only starts when nothing is playing, so a clip already running is not cut
        // off.
        if (GetComponent<AudioSource>().isPlaying == false && inwater)
        {
            GetComponent<AudioSource>().volume = 0.02f;
            GetComponent<AudioSource>().clip = Water_Walk_Sound;
            GetComponent<AudioSource>().Play();
        }

        // Running needs both the movement joystick and Run_Control. Running drains 0.01 energy
        // times deltaTime per event and hides the energy plus indicator.
        if (move.joystickName == "MovementJoystick" && Run_Control)
        {
            Stop_Move = false;
            move.joystick.speed = new Vector2(40, 10);
            GetComponent<Animation>().CrossFade("run_fast_dog");


            GameUI.instance.EnergyBar_Value -= Time.deltaTime * 0.01f;
            GameUI.instance.EnergyPlusBG.gameObject.SetActive(false);
            GameUI.instance.EnergyPlus.gameObject.SetActive(false);


            if (GetComponent<AudioSource>().isPlaying == false && inwater == false)
            {
                GetComponent<AudioSource>().volume = 0.1f;
                GetComponent<AudioSource>().clip = Run_Sound;
                GetComponent<AudioSource>().Play();
            }

        }
        else
        {
            // This branch also runs for other joysticks and whenever running is disabled. It walks
            // at half speed and gains 0.02 energy times deltaTime per event.
            Stop_Move = false;
            move.joystick.speed = new Vector2(20, 5);
            GetComponent<Animation>().CrossFade("walk_dog");



            GameUI.instance.EnergyBar_Value += Time.deltaTime * 0.02f;


            if (GetComponent<AudioSource>().isPlaying == false && inwater == false)
            {
                GetComponent<AudioSource>().volume = 0.3f;
                GetComponent<AudioSource>().clip = Walk_Sound;
                GetComponent<AudioSource>().Play();
            }

        }
    }
    #endregion
}
