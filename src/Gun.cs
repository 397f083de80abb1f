/*
 * Turns a weapon lying in the level into player ammo when the grappling hook touches it. The
 * branch chosen by this object's tag loads PlayerShoot with an ammo count and weapon slot, bumps
 * the player's SlowMo, and sets Moving. Update then pulls the object toward the player and
 * destroys it shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public GameObject Player;
    Rigidbody rb;
    public bool Moving;

    GameObject ShootPos;
    PlayerShoot shootcode;

    BoxCollider bcol;
    Controller playercode;
    [Range(0, 1000000f)]
    public float Speed;

    public AudioSource aud;

    // Start is called before the first frame update
    void Start()
    {
        bcol = GetComponent<BoxCollider>();
        ShootPos = GameObject.FindGameObjectWithTag("Shoot");
        shootcode = ShootPos.GetComponent<PlayerShoot>();
        Player = GameObject.FindGameObjectWithTag("Player");
        playercode = Player.GetComponent<Controller>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        //Moves towards player
        if (Moving == true)
        {
            // The pull grows with distance, like the grapple. DestroyTimer starts every frame
            // while Moving, and the first one ends 0.1 scaled seconds later and removes the object
            // along with the rest.
            rb.AddForce((Player.transform.position - transform.position ) * Speed * Time.deltaTime);
            StartCoroutine("DestroyTimer");
        }
    }

    //Allows pick up once Grappled and Loaded Weapon
    private void OnCollisionEnter(Collision col)
    {
        // Moving blocks repeat pickups, and disabling the box collider stops further hits. The tag
        // sets the load: HandGun gives 2 shots in slot 0, ShotGun 2 in slot 1, MachineGun 15 in
        // slot 3, and Bat 12 in slot 4.
        if (col.collider.tag == "Hook" && Moving == false && gameObject.tag =="HandGun")
        {
            aud.Play();
            bcol.enabled = false;
            Moving = true;
            shootcode.Ammo = 2;
            shootcode.CurrentWeapon = shootcode.Weapons[0];
            shootcode.HasGun = true;
            // Controller's next clamp caps SlowMo at 1. At time scale 0.065 with a 0.016-second
            // real frame, deltaTime is about 0.001, so this adds about 0.31.
            playercode.SlowMo += 300f * Time.deltaTime;
        }

        if (col.collider.tag == "Hook" && Moving == false && gameObject.tag == "ShotGun")
        {
            aud.Play();
            bcol.enabled = false;
            Moving = true;
            shootcode.Ammo = 2;
            shootcode.CurrentWeapon = shootcode.Weapons[1];
            shootcode.HasGun = true;
            playercode.SlowMo += 300f * Time.deltaTime;
        }

        if (col.collider.tag == "Hook" && Moving == false && gameObject.tag == "MachineGun")
        {
            aud.Play();
            bcol.enabled = false;
            Moving = true;
            shootcode.Ammo = 15;
            shootcode.CurrentWeapon = shootcode.Weapons[3];
            shootcode.HasGun = true;
            playercode.SlowMo += 300f * Time.deltaTime;
        }

        if (col.collider.tag == "Hook" && Moving == false && gameObject.tag == "Bat")
        {
            aud.Play();
            bcol.enabled = false;
            Moving = true;
            shootcode.Ammo = 12;
            shootcode.CurrentWeapon = shootcode.Weapons[4];
            shootcode.HasGun = true;
            playercode.SlowMo += 300f * Time.deltaTime;
        }

        if (col.collider.tag == "Player")
        {
            Destroy(gameObject);

        }
    }

    private IEnumerator DestroyTimer()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }

}
