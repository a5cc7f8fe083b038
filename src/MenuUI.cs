/*
 * Handles the main menu buttons, and each one plays the click sound. Play loads MainScene, the
 * how-to-play pages are stepped by an index kept between 0 and 5, and the link buttons open the
 * URLs set in the inspector.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour {

    public string FacebookURL;
    public string TwitterURL;
    public string MoreGamesURL;
    public string WebSiteURL;
    public string RatingURL;

    public int howtoplayindex;
    public GameObject[] HowToPlayWindows;

    public GameObject ControlsWindow;


    public AudioClip Click;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// All six pages are hidden before page i is shown, so HowToPlayWindows needs at least six
    /// entries and i must be a valid index.
    /// </summary>
    public void ChangeWindow(int i)
    {
        HowToPlayWindows[0].gameObject.SetActive(false); 
        HowToPlayWindows[1].gameObject.SetActive(false);
        HowToPlayWindows[2].gameObject.SetActive(false);
        HowToPlayWindows[3].gameObject.SetActive(false);
        HowToPlayWindows[4].gameObject.SetActive(false);
        HowToPlayWindows[5].gameObject.SetActive(false);
        HowToPlayWindows[i].gameObject.SetActive(true);
    }

    public void Close()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);

        HowToPlayWindows[0].gameObject.SetActive(false);
        HowToPlayWindows[1].gameObject.SetActive(false);
        HowToPlayWindows[2].gameObject.SetActive(false);
        HowToPlayWindows[3].gameObject.SetActive(false);
        HowToPlayWindows[4].gameObject.SetActive(false);
        HowToPlayWindows[5].gameObject.SetActive(false);
        // The controls window is closed along with every how-to-play page.
        ControlsWindow.gameObject.SetActive(false);
    }
    public void PlayButton() 
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        // The scene is loaded by name, so MainScene must be in the build settings.
        Application.LoadLevel("MainScene");
    }

    public void HowToPlayButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        howtoplayindex = 0;
        ChangeWindow(howtoplayindex);
    }

    public void HowToPlayNext()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        howtoplayindex++;
        // Next on the last page stays on page 5.
        if (howtoplayindex >= 5)
        {
            howtoplayindex = 5;
        }
        ChangeWindow(howtoplayindex);
    }

    public void HowToPlayBack()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        howtoplayindex--;
        // Back on the first page stays on page 0.
        if (howtoplayindex <= 0)
        {
            howtoplayindex = 0;
        }
        ChangeWindow(howtoplayindex);
    }

    public void ControlsButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        ControlsWindow.gameObject.SetActive(true);
    }

    public void FacebookButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        // This opens whatever string is set in the inspector.
        Application.OpenURL(FacebookURL);
    }

    public void TwitterButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Application.OpenURL(TwitterURL);
    }

    public void MoreGamesButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Application.OpenURL(MoreGamesURL);
    }

    public void wwwButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Application.OpenURL(WebSiteURL);
    }

    public void RateButton()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        Application.OpenURL(RatingURL);
    }
}
