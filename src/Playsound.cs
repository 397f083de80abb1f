using UnityEngine;

public class Playsound : MonoBehaviour {

    public AudioSource aud;
    private GameObject Player;
    private Controller playercode;

	// Use this for initialization
	void Start () {
        Player = GameObject.FindGameObjectWithTag("Player");
        playercode = Player.GetComponent<Controller>();
        aud = GetComponent<AudioSource>();
        aud.Play();
	}
	
	// Update is called once per frame
	void Update () {
        // SlowMo of 0.4 gives normal pitch 1.0; pitch drops or rises from there.
        aud.pitch = playercode.SlowMo + 0.6f;
	}
}
