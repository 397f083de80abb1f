/*
 * Fires this enemy's weapon at the player. Start picks CurrentWeapon from the Using flags. Each
 * frame the object turns toward the player and raycasts forward, and a Player hit starts the
 * coroutine that matches the weapon. Each coroutine sets the aim trigger on the owning Enemy's
 * Animator, waits, sets the shoot flag, then spawns bullets at this transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    public GameObject Bullet;
    public float ShootTimer;
    public float DetectRadius;

    GameObject Player;

    Enemy enemycode;
    public GameObject EnemeyCurrent;
    public GameObject[] Weapons;
    public GameObject CurrentWeapon;

    public bool UsingHandgun;
    public bool UsingShotgun;
    public bool UsingMachineGun;

    float ShotgunRand;
    int LayerMask = 1 << 8; 

    // Start is called before the first frame update
    void Start()
    {
       enemycode = EnemeyCurrent.GetComponent<Enemy>();
       Player = GameObject.FindGameObjectWithTag("Player");

        // The flags are checked in order, so if several are set the last true one wins. If none is
        // set, CurrentWeapon keeps its Inspector value.
        if(UsingHandgun == true)
        {
            CurrentWeapon = Weapons[0];
        }

        if(UsingShotgun == true)
        {
            CurrentWeapon = Weapons[1];
        }

        if(UsingMachineGun == true)
        {
            CurrentWeapon = Weapons[2];
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Stops pistol fire once dead
        if(enemycode.Dead == true)
        {
            StopCoroutine("Handgun");
        }
        transform.LookAt(Player.transform.position);
        Detect();
    }

    private void Detect()
    {
        //Shooting if Player detected
        RaycastHit hit;
        // A new coroutine instance starts on every frame the ray hits the player, and each one
        // fires after its own delay. Hitting anything else stops all pending instances of that
        // name before they fire. A ray that hits nothing changes nothing.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 1000f))
        {
            if (hit.collider.tag == "Player" && CurrentWeapon == Weapons[0])
            {
                StartCoroutine("Handgun");
            }
            else
            {
                StopCoroutine("Handgun");
            }

            if (hit.collider.tag == "Player" && CurrentWeapon == Weapons[1])
            {
                StartCoroutine("ShotgunSpread");
            }
            else
            {
                StopCoroutine("ShotgunSpread");
            }

            if(hit.collider.tag == "Player" && CurrentWeapon == Weapons[2])
            {
                StartCoroutine("MachineGun");
            }
            else
            {
                StopCoroutine("MachineGun");
            }
        }
    }

    //Shotgun Randomness
    IEnumerator ShotgunSpread()
    {
        enemycode.anim.SetTrigger("RifleAim");
        // WaitForSeconds uses scaled time, so the player's slow motion also delays enemy fire.
        yield return new WaitForSeconds(ShootTimer);
        enemycode.anim.SetBool("RifleShoot", true);

        // Each pellet spawns at its own new random offset from ShootPos.
        Vector3 ShootPos = transform.position;
        ShotgunRand = Random.Range(0f, 0.5f);
        // Each offset uses one value on all three axes, so pellets lie along one diagonal: 0.3
        // gives (0.3, 0.3, 0.3).
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        ShotgunRand = Random.Range(0f, 0.5f);
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        ShotgunRand = Random.Range(0f, 0.5f);
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        ShotgunRand = Random.Range(0f, 0.5f);
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        ShotgunRand = Random.Range(0f, 0.5f);
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        ShotgunRand = Random.Range(0f, 0.5f);
        Instantiate(Bullet, ShootPos + new Vector3(ShotgunRand, ShotgunRand, ShotgunRand), transform.rotation);
        // Stopping by name from inside the coroutine also cancels every other ShotgunSpread
        // instance still waiting on this object.
        StopCoroutine("ShotgunSpread");

    }

    IEnumerator Handgun()
    {
        enemycode.anim.SetTrigger("PistolAim");
        yield return new WaitForSeconds(ShootTimer);
        enemycode.anim.SetBool("PistolShoot", true);
        Instantiate(Bullet, transform.position, transform.rotation);
        StopCoroutine("Handgun");
    }

    IEnumerator MachineGun()
    {
        enemycode.anim.SetTrigger("RifleAim");
        // The machine gun waits half as long, so ShootTimer 1 fires after 0.5 scaled seconds.
        yield return new WaitForSeconds(ShootTimer/2);
        enemycode.anim.SetBool("RifleShoot", true);
        Instantiate(Bullet, transform.position, transform.rotation);
        StopCoroutine("MachineGun");
    }
}
