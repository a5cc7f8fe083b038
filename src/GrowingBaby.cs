using UnityEngine;

/// <summary>
/// Grows the baby a little each second of game time, then snaps it to a fixed scale after 500 seconds.
/// </summary>
public class GrowingBaby : MonoBehaviour {

    public float scale_timer;

    void Update()
    {
        scale_timer += Time.deltaTime;

        // 0.06 a second, which is 0.001 a frame at 60 frames a second; it stops while timeScale is 0.
        transform.localScale += new Vector3(0.06f, 0.06f, 0.06f) * Time.deltaTime;
        if (scale_timer > 500)
        {
            transform.localScale = new Vector3(30, 30, 30);
        }
    }


}
