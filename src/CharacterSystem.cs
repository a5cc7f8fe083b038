using UnityEngine;

/// <summary>
/// Plays the character's eat, drink, love and attack animations; GameUI's buttons set the controls.
/// </summary>
public class CharacterSystem : MonoBehaviour {

    public int lovecontrol;
    public int eatwatercontrol;

    void Update()
    {
        if (eatwatercontrol == 1)
        {
            GetComponent<Animation>().CrossFade("eat_dog");
        }

        if (lovecontrol == 1)
        {
            GetComponent<Animation>().CrossFade("love_dog");
        }
    }

    public void Attack()
    {
        GetComponent<Animation>().CrossFade("attack_dog");
    }
}
