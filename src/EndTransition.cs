/*
 * Plays a short transition: after 3 s it shows three words two seconds apart with a click each,
 * blanks the label, and loads the scene named "The End". That scene has to be listed in Build
 * Settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndTransition : MonoBehaviour {

    public Text text;
    public AudioSource Aud;
    public bool middle;

    // Use this for initialization
    void Start () {
        StartCoroutine("TheEnd");
	}

    IEnumerator TheEnd() {
            // Real-time waits keep the pacing fixed whatever Time.timeScale is.
            yield return new WaitForSecondsRealtime(3f);
            text.text = "This";
            Aud.Play();
            yield return new WaitForSecondsRealtime(2f);
            text.text = "Is";
            Aud.Play();
            yield return new WaitForSecondsRealtime(2f);
            text.text = "It";
            Aud.Play();
            yield return new WaitForSecondsRealtime(2f);
            text.text = "";
            yield return new WaitForSecondsRealtime(.6f);
        SceneManager.LoadScene("The End");
    }

	// Update is called once per frame
	void Update () {
	}

}
