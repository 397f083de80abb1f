/*
 * Handles the player's attacks each frame. Fire1 fires, swings or punches depending on which
 * Weapons entry CurrentWeapon is and on HasGun, and Fire2 throws the held weapon as the matching
 * ThrownGun prefab. Animator flags follow the held weapon. SliderClamp is a shared readiness meter
 * from 0 to 8, shown on Slider: each attack needs it above a threshold and lowers it, and it
 * refills by 15 per second with a weapon or 120 without. Attacks also raise the player
 * Controller's SlowMo through the Slowmo coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShoot : MonoBehaviour
{
    public GameObject Bullet;
    public GameObject[] ThrownGun;
    public Text uitext;
    public Slider Slider;
    public GameObject[] Weapons;
    public float SliderClamp;
    /// <summary>
    /// Shots left; firing needs it above 0, and throwing the weapon sets it to 0.
    /// </summary>
    public float Ammo;
    public AudioSource aud;
    public AudioClip[] clips;
    public AudioSource ammoOut;
    public bool Reload;
    public bool HasGun;
    private Controller playercode;
    GameObject Player;
    public GameObject[] Hands;
    public GameObject CurrentWeapon;
    public GameObject AnimatedHand;
    public GameObject MachineGunHand;
    Animator anim;
    public GameObject ParticalPos;
    public GameObject Explosion;
    /// <summary>
    /// Random offset shared by ShotgunSpread and the Weapons[3] branch; each shot uses the value
    /// drawn by the shot before it.
    /// </summary>
    float ShotgunRand;
    Vector3 ShootPos;
    public bool Tutorial;

    private void Start()
    {
        // Needs a Player-tagged object with a Controller; the Slowmo coroutines write into its
        // SlowMo.
        Player = GameObject.FindGameObjectWithTag("Player");
        playercode = Player.GetComponent<Controller>();
        aud.GetComponent<AudioSource>();
    }



    private void Update()
    {
        anim = AnimatedHand.GetComponent<Animator>();

        // Clamping first pulls the previous frame's refill overshoot back into 0–8; for example,
        // 7.9 plus a 0.25 step becomes 8.
        SliderClamp = Mathf.Clamp(SliderClamp, 0, 8);
        Slider.value = SliderClamp;
        // Weapons[0] fires one bullet, needs a full meter and drops it to 3.3, so at 15 per second
        // the next shot is ready after about 0.31 s of scaled time.
        if (Input.GetButton("Fire1") && Ammo > 0f && SliderClamp >= 8f && HasGun && CurrentWeapon == Weapons[0])
        {
            anim.SetTrigger("Shoot");
            Slider.enabled = false;
            StartCoroutine("Slowmo");
            SliderClamp = 3.3f;
            Instantiate(Bullet, transform.position, transform.rotation);
            Instantiate(Explosion, ParticalPos.transform.position, ParticalPos.transform.rotation); 
            Ammo--;
            aud.clip = clips[0];
            aud.Play();
        }

        if (Input.GetButton("Fire1") && Ammo > 0f && SliderClamp >= 7.5f && HasGun && CurrentWeapon == Weapons[1])
        {
            // Limits the first bullet's offset to 0–0.3; the following ShotgunSpread calls draw
            // wider offsets of up to ±1.
            ShotgunRand = Mathf.Clamp(ShotgunRand, 0, 0.3f);
            ShotgunSpread();
            // Repeats ShotgunSpread every 0.01 s until stopShotgun cancels it 0.1 s of real time
            // later. Invoke runs on scaled time, so the number of extra bullets depends on time
            // scale and frame rate.
            InvokeRepeating("ShotgunSpread", 0.01f, 0.01f);
            anim.SetTrigger("Shotgun Shoot");
            Slider.enabled = false;
            StartCoroutine("Slowmo");
            SliderClamp = 0f;
            Instantiate(Explosion, ParticalPos.transform.position, ParticalPos.transform.rotation);
            Ammo--;
            aud.clip = clips[1];
            aud.Play();
            StartCoroutine("stopShotgun");
        }

        // Weapons[3] fires while Fire1 is held; dropping the meter only to 7 means it refills in
        // 1/15 s, about 15 shots per second at normal time scale.
        if (Input.GetButton("Fire1") && Ammo > 0f && SliderClamp >= 8f && HasGun && CurrentWeapon == Weapons[3]) {
            anim.SetTrigger("MachineGunShoot");
            StartCoroutine("SlowmoMachine");
            // Offsets x, y and z by the same amount, so bullets scatter along one diagonal, using
            // the offset drawn on the previous shot.
            Vector3 ShootPos = new Vector3 (transform.position.x + ShotgunRand, transform.position.y + ShotgunRand, transform.position.z + ShotgunRand);
            ShotgunRand = Random.Range(-.13f, .13f);
            Instantiate(Bullet, ShootPos, transform.rotation);
            Slider.enabled = false;
            SliderClamp = 7f;
            Instantiate(Explosion, ParticalPos.transform.position, ParticalPos.transform.rotation);
            Ammo--;
            aud.clip = clips[2];
            aud.Play();
        }

        // A click while the meter isn't full plays the empty sound instead of attacking.
        if (Input.GetButtonDown("Fire1") && SliderClamp < 8f)
        {
            ammoOut.Play();

        }
        if (Input.GetButtonDown("Fire1") && Ammo == 0 && HasGun) {
            StartCoroutine("NoAmmo");
        }

        // The unarmed punch spawns Weapons[2] at this transform; at 120 per second the meter
        // refills from 6 to 8 in about 0.017 s.
        if (Input.GetButtonDown("Fire1") && !HasGun && SliderClamp >= 8f)
        {
            Instantiate(Weapons[2], transform.position, transform.rotation);
            anim.SetTrigger("Punch");
            StartCoroutine("Slowmo");
            SliderClamp = 6f;
        }
        // Uses the same spawn and meter reset as the punch, but only needs the meter at 6 or more.
        if (Input.GetButtonDown("Fire1") && CurrentWeapon == Weapons[4] && SliderClamp >= 6f && HasGun)
        {
            Instantiate(Weapons[2], transform.position, transform.rotation);
            anim.SetTrigger("BatSwing");
            StartCoroutine("Slowmo");
            SliderClamp = 6f;
        }
        if (SliderClamp < 8f && HasGun)
        {
            Slider.enabled = true;
            SliderClamp += 15f * Time.deltaTime;
        }
        if (SliderClamp < 8f && !HasGun)
        {
            Slider.enabled = true;
            SliderClamp += 120f * Time.deltaTime;
        }



        // Throwing clears HasGun, so the later Fire2 branches no longer match in the same frame
        // and only one weapon is thrown per press.
        if (Input.GetButtonDown("Fire2") && HasGun && CurrentWeapon == Weapons[0])
        {
            Ammo = 0;
            StartCoroutine("Slowmo");
            HasGun = false;
            Instantiate(ThrownGun[0], transform.position, transform.rotation);
        }

        if (Input.GetButtonDown("Fire2") && HasGun && CurrentWeapon == Weapons[1])
        {
            Ammo = 0;
            StartCoroutine("Slowmo");
            HasGun = false;
            Instantiate(ThrownGun[1], transform.position, transform.rotation);
        }

        if (Input.GetButtonDown("Fire2") && HasGun && CurrentWeapon == Weapons[3])
        {
            Ammo = 0;
            StartCoroutine("Slowmo");
            HasGun = false;
            // Weapons[3] maps to ThrownGun[2] and Weapons[4] to ThrownGun[3], since Weapons[2] has
            // no throw branch.
            Instantiate(ThrownGun[2], transform.position, transform.rotation);
        }
        if (Input.GetButtonDown("Fire2") && HasGun && CurrentWeapon == Weapons[4])
        {
            Ammo = 0;
            StartCoroutine("Slowmo");
            HasGun = false;
            Instantiate(ThrownGun[3], transform.position, transform.rotation);
        }



        // These animator bools are set every frame from HasGun and CurrentWeapon, so they follow a
        // throw or a weapon change without a separate reset.
        if (HasGun && CurrentWeapon == Weapons[0]) {
            anim.SetBool("Idle", true);
        }
        else
        {
            anim.SetBool("Idle", false);
        }

        if (HasGun && CurrentWeapon == Weapons[3]) {
            anim.SetBool("MachineGun", true);
            }
        else
        {
            anim.SetBool("MachineGun", false);
        }

        if (HasGun && CurrentWeapon == Weapons[1])
        {
            anim.SetBool("Shotgun", true);
        }
        else
        {
            anim.SetBool("Shotgun", false);
        }

        if (HasGun && CurrentWeapon == Weapons[4])
        {
            anim.SetBool("Bat", true);
        }
        else
        {
            anim.SetBool("Bat", false);
        }

    }

    /// <summary>
    /// Spawns one bullet offset by the current ShotgunRand, then draws a new value in [-1, 1] for
    /// the next call.
    /// </summary>
    void ShotgunSpread() {
        Vector3 ShootPos = new Vector3(transform.position.x + ShotgunRand, transform.position.y + ShotgunRand, transform.position.z + ShotgunRand);
        ShotgunRand = Random.Range(-1f, 1f);
        Instantiate(Bullet, ShootPos, transform.rotation);
    }

    /// <summary>
    /// Flashes two words on uitext a quarter second apart in real time, then clears the label.
    /// </summary>
    IEnumerator NoAmmo() {
        uitext.text = "No";
        ammoOut.Play();
        yield return new WaitForSecondsRealtime(0.25f);
        uitext.text = "Ammo";
        ammoOut.Play();
        yield return new WaitForSecondsRealtime(0.25f);
        uitext.text = "";
        StopCoroutine("NoAmmo");
    }

    IEnumerator NoGun()
    {
        uitext.text = "No";
        ammoOut.Play();
        yield return new WaitForSecondsRealtime(0.25f);
        uitext.text = "Gun";
        ammoOut.Play();
        yield return new WaitForSecondsRealtime(0.25f);
        uitext.text = "";
        StopCoroutine("NoGun");
    }


    /// <summary>
    /// Adds 350 × deltaTime to the Controller's SlowMo once, about 5.8 at 60 fps; nothing follows
    /// the one-second wait.
    /// </summary>
    IEnumerator Slowmo() {
        playercode.SlowMo = playercode.SlowMo + 350f * Time.deltaTime;
        yield return new WaitForSecondsRealtime(1f);
    }

    IEnumerator stopShotgun() {
        yield return new WaitForSecondsRealtime(0.1f);
        CancelInvoke("ShotgunSpread");
    }

    /// <summary>
    /// Clamping SlowMo to 0–0.8 before adding keeps the value from piling up across rapid
    /// Weapons[3] shots.
    /// </summary>
    IEnumerator SlowmoMachine()
    {
        playercode.SlowMo = Mathf.Clamp(playercode.SlowMo, 0f, .8f);
        playercode.SlowMo = playercode.SlowMo + 350f * Time.deltaTime;
        yield return new WaitForSecondsRealtime(.1f);
    }

}
