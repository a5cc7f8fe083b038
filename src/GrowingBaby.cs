using UnityEngine;

/// <summary>
/// Grows the baby a little each frame, then snaps it to a fixed scale after 500 seconds.
/// </summary>
public class GrowingBaby : MonoBehaviour {

    public float scale_timer;

    void Update()
    {
        scale_timer += Time.deltaTime;

        // The growth is per frame and not per second, so the size reached by 500 seconds depends
        // on the frame rate.
        transform.localScale += new Vector3(0.001f, 0.001f, 0.001f);
        if (scale_timer > 500)
        {
            transform.localScale = new Vector3(30, 30, 30);
        }
    }


}
