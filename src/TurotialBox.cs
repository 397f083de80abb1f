/*
 * Shows tutorial hints based on the player's distance and the enemies left, and once none remain,
 * unlocks the cursor and loads the title scene on Space. Start caches the Player-tagged object's
 * Controller and EndLevel, which Update reads every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurotialBox : MonoBehaviour {
    public int Tutorial;
    public Text TutorialText;
    private GameObject Player;
    private Controller cont;
    public float distance;
    private EndLevel end;

	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player");
        cont = Player.GetComponent<Controller>();
        end = Player.GetComponent<EndLevel>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        distance = Vector3.Distance(this.gameObject.transform.position, Player.transform.position);
        // The hook hint needs a distance under 25, Tutorial at zero and enemies left; any other
        // case shows the controls hint.
        if (distance< 25 && Tutorial == 0 && end.Enemies.Length != 0)
        {
            TutorialText.text = "Hold Space To Hook To White Surfaces";
        } else
        {

            TutorialText.text = "Spacebar to Hook Guns,Left click to shoot, Right Click to throw weapon";
        }

        // This check runs after the hint choice, so its message overwrites either hint.
        if (end.Enemies.Length == 0)
        {
            TutorialText.text = "You Are Ready.Press Space to Load Next Stage.";
            cont.LockCursor = false;
            if (Input.GetKeyDown(KeyCode.Space))
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScreen");
            }
        }

    }
}
