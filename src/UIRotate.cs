/*
 * Sets Rotating when Fire1 is pressed while the PlayerShoot on the Shoot-tagged object has ammo
 * other than zero; nothing in this class resets it.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour {
    private PlayerShoot shootcode;
    private GameObject ShootPos;
    private Vector3 UIpos;
    // Use this for initialization
    private bool Rotating;
	void Start () {
        ShootPos = GameObject.FindGameObjectWithTag("Shoot");
        shootcode = ShootPos.GetComponent<PlayerShoot>();
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetButtonDown("Fire1") && shootcode.Ammo != 0)
        {
            Rotating = true;
        }
        if (Rotating == true)
        {

        }

    }
}
