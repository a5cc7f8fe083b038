using UnityEngine;

/// <summary>
/// The character's health: while hp_control is 1 (GameUI sets it when water or food runs out) it
/// loses 1 HP a second; at 0 HP it stays at 0 and the dead window opens.
/// </summary>
public class CharacterStatus : MonoBehaviour {

    public int HP = 100;
    public int hp_control;

    float hptimer;

    void Update()
    {
        if (hp_control == 1 && HP > 0)
        {
            hptimer += Time.deltaTime;
            if (hptimer >= 1)
            {
                HP--;
                hptimer -= 1;
            }
        }

        if (HP <= 0)
        {
            HP = 0;
            GameUI.instance.DeadWindow.gameObject.SetActive(true);
        }
    }
}
