/*
 * Drives the on-screen text for a level and decides when to move on. In a tutorial level it loops
 * a two-word prompt until the target Enemy is destroyed, then plays a timed word-by-word sequence
 * and loads the next scene by build index. In the final scene it plays a closing word sequence. In
 * other levels it shows the elapsed time once no objects tagged Enemy remain, and loads the next
 * scene on Jump. Start picks the mode from the tutorial and theEnd flags and swaps text for the
 * player Controller's uitext, so every coroutine writes to that shared label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndLevel : MonoBehaviour {

    /// <summary>
    /// Replaced in Start by the Controller's uitext, so whatever is assigned here in the Inspector
    /// is not the label the coroutines write to.
    /// </summary>
    public Text text;
    public Text text1;
    private GameObject player;
    private Controller cont;
    private bool LevelComplete;
    /// <summary>
    /// Elapsed level time in seconds, counted from unscaled delta time so a reduced Time.timeScale
    /// doesn't slow it; it stops growing once no Enemy-tagged objects are left.
    /// </summary>
    private float Timer;
    public bool tutorial;
    public AudioSource Aud;
    /// <summary>
    /// Seconds between words in Kill; Update lowers it by 1.5 per scaled second, so each later wait
    /// in the loop is shorter than the one before.
    /// </summary>
    public float timer;
    public Image imag;
    /// <summary>
    /// Tutorial target; once it is destroyed, Unity's overloaded null check on it turns true and
    /// Update switches from Kill to Good.
    /// </summary>
    public GameObject Enemy;
    /// <summary>
    /// Latches the tutorial switch so Good starts only once, even though Enemy stays null on every
    /// later frame.
    /// </summary>
    bool tutorialcomplete;
    /// <summary>
    /// Refilled each frame by Update with every active object tagged Enemy; its length decides
    /// whether Timer runs.
    /// </summary>
    public GameObject[] Enemies;
    public Font font1;
    public Font font2;
    /// <summary>
    /// Set for the final scene; Start then runs TheEnd, and the Update branch that shows the time
    /// and listens for Jump is skipped.
    /// </summary>
    public bool theEnd;
    public AudioSource Police;

    /// <summary>
    /// Needs an object tagged Player carrying a Controller, or the lookups throw. text must be
    /// swapped before any coroutine starts, since each one writes to it from its first step.
    /// </summary>
    void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        cont = player.GetComponent<Controller>();
        text = cont.uitext;

        if (tutorial)
        {
            StartCoroutine("Kill");
        }

        if (theEnd) {
            StartCoroutine("TheEnd");
        }
    }

    /// <summary>
    /// Blanks the label, then shows "Kill" in font2 and "Him" in font1 with a click each, waiting
    /// timer seconds around each word. It restarts itself at the end, so it loops until Update
    /// stops it by name. Example: with timer at 1, one pass takes 3 s of real time, and later
    /// passes shrink as Update keeps lowering timer.
    /// </summary>
    IEnumerator Kill() {
        text.text = "";
        yield return new WaitForSecondsRealtime(timer);
        text.font = font2;
        text.text = "Kill";



        Aud.Play();
        yield return new WaitForSecondsRealtime(timer);
        text.font = font1;
        text.text = "Him";
        Aud.Play();
        yield return new WaitForSecondsRealtime(timer);
        text.text = "";
        // Starting the new instance under the same name keeps StopCoroutine("Kill") in Update able
        // to end the loop, since that call stops every coroutine started under that name.
        StartCoroutine("Kill");
    }

    /// <summary>
    /// Runs once after the tutorial target dies. It covers the screen with imag, then plays word
    /// groups at one-second steps separated by 2.5 s pauses, with "They" flashed red. A NO/MERCY
    /// burst and "Lets Begin" follow, and it finally loads the scene after the current one in build
    /// order. Waits use real time, so a changed time scale doesn't stretch the sequence.
    /// </summary>
    IEnumerator Good()
    {
        text.font = font2;
        // sizeDelta is a Vector2, so the z of this Vector3 is dropped; 10000 by 10000 stretches
        // imag's rect far past the text so it covers the view behind the words.
        imag.rectTransform.sizeDelta = new Vector3(10000, 10000);
        text.text = "";
        yield return new WaitForSecondsRealtime(4f);
        text.text = "This";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Is";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Where";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "It";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Begins";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(2.5f);
        text.text = "Remember";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "What";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        // Colour persists on the label, so each red word has to be followed by a reset to white,
        // as in the next step.
        text.color = Color.red;
        text.text = "They";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.white;
        text.text = "Did";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(2.5f);
        text.text = "Remember";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Who";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.red;
        text.text = "They";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.white;
        text.text = "Took";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";


        yield return new WaitForSecondsRealtime(2.5f);

        text.text = "Remember.";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.red;
        text.text = "Remember...";
        Aud.Play();

        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(2.5f);


        text.color = Color.red;
        text.font = font1;

        text.text = "NO";
        // Pitch stays on the AudioSource between plays and is only restored to 1 before "Lets".
        Aud.pitch = 0.95f;
        Aud.Play();
        // The gaps shrink from 0.8 to 0.7, then 0.4, then 0.1 s, so the NO/MERCY pairs speed up
        // until they flicker.
        yield return new WaitForSecondsRealtime(0.8f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.8f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.7f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.7f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.4f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.4f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.4f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.4f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "NO";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);

        text.text = "MERCY";
        Aud.pitch = 0.95f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(2.5f);

        // Restores normal pitch, colour and font so the closing words match the opening ones.
        Aud.pitch = 1f;
        Aud.Play();
        text.color = Color.white;
        text.font = font2;
        text.text = "Lets";
        yield return new WaitForSecondsRealtime(2.5f);
        text.text = "Begin";
        Aud.pitch = 1f;
        Aud.Play();
        yield return new WaitForSecondsRealtime(5);
        {
            // Loads by build index + 1, so the scene order in Build Settings decides where the
            // tutorial leads, and that index has to exist there.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }


    }

    /// <summary>
    /// Final-scene sequence. It waits 5 s, covers the screen with imag and plays word groups at
    /// one-second steps, with a red flicker between "Her?" and "?". It then shows the title at font
    /// size 120 and a credit line at size 45. Unlike Good it loads no scene, so the last line stays
    /// on screen.
    /// </summary>
    IEnumerator TheEnd() {
        yield return new WaitForSecondsRealtime(5f);
        text.font = font2;
        imag.rectTransform.sizeDelta = new Vector3(10000, 10000);
        text.text = "";
        yield return new WaitForSecondsRealtime(2f);
        text.text = "This";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Is";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Where";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "It";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Ends";
        Aud.Play();
        yield return new WaitForSecondsRealtime(4f);
        text.text = "";
        yield return new WaitForSecondsRealtime(1);
        imag.rectTransform.sizeDelta = new Vector3(10000, 10000);
        text.text = "Was";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "It";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Worth";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "It?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(3f);
        imag.rectTransform.sizeDelta = new Vector3(10000, 10000);
        yield return new WaitForSecondsRealtime(1f);
        text.text = "To";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Avenge";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Her?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(2f);
        text.color = Color.red;
        text.text = "Her?";
        Aud.Play();
        // Twelve 0.1 s steps each swap the label and play a click, giving about 1.2 s of flicker
        // before the 2 s hold.
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "Her?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "Her?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "Her?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(0.1f);
        text.text = "?";
        Aud.Play();
        yield return new WaitForSecondsRealtime(2f);
        text.color = Color.white;
        text.text = "It";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Doesn't";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "Matter";
        Aud.Play();
        yield return new WaitForSecondsRealtime(2f);
        text.text = "It's";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.red;
        text.text = "Over";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.color = Color.red;
        text.text = "Now";
        Aud.Play();
        yield return new WaitForSecondsRealtime(1f);
        text.text = "";
        yield return new WaitForSecondsRealtime(5f);
        // fontSize is changed only in this sequence, so the label stays at 45 afterwards.
        text.fontSize = 120;
        text.text = "SUPERHOOK";
        Aud.Play();
        yield return new WaitForSecondsRealtime(3f);
        text.fontSize = 45;
        Aud.Play();
        text.text = "A Game by Jane Doe and John Roe";
        yield break;
    }

    // Update is called once per frame
    void Update() {

        // Lowers the Kill delay by 1.5 per scaled second in every mode; for example, from 1 it
        // reaches 0.5 after about a third of a second of game time.
        timer -= (1.5f) * Time.deltaTime;


        // Timer rounded to two decimals for the display, so it reads like "Time12.35"; Timer
        // itself keeps the exact time.
        float Shown = Mathf.Round(Timer * 100.0f) / 100.0f;


        // A fresh search every frame, so destroyed or newly spawned enemies are counted on the
        // next frame.
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (Enemies.Length == 0 && !tutorial && !theEnd) {
            // Adding zero leaves Timer unchanged, so the displayed time freezes at the frame the
            // last enemy disappeared.
            Timer = Timer + 0 * Time.unscaledDeltaTime;
            LevelComplete = true;
            // Rewritten every frame while no enemies remain, so this label wins over any other
            // text set on it in that state.
            text.text = "Time" + Shown;

            if (Input.GetButtonDown("Jump"))
            {
                // Uses GetButtonDown, so a held Jump key triggers the load only on the frame it is
                // pressed.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }

        if (Enemies.Length != 0)
        {
            // Unscaled delta keeps the count in real seconds even if Time.timeScale is reduced;
            // for example, three frames of 0.02 s add 0.06.
            Timer = Timer + 1 * Time.unscaledDeltaTime;
        }



        // tutorialcomplete makes this branch run once; the null check is also true if Enemy was
        // never assigned.
        if (Enemy == null && tutorial && tutorialcomplete == false) {
            tutorialcomplete = true;
            Aud.Play();
            text.text = "";
            // Kill has to be stopped before Good starts, or its next pass would overwrite Good's
            // words on the same label.
            StopCoroutine("Kill");
            StartCoroutine("Good");
        }

        // In tutorial levels the timer only freezes; no time is shown and Jump does nothing,
        // because Good handles the scene change.
        if (Enemies.Length == 0 && tutorial) {
            Timer = Timer + 0 * Time.unscaledDeltaTime;
            LevelComplete = true;
        }

    }

}
