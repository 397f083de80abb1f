/*
 * Drives the player: mouse look, grappling-hook aiming and pulling, air steering, slow motion
 * through the time scale, death, and scene-specific intro text. Update runs the per-frame steps in
 * a fixed order, and FixedUpdate applies the grapple pull. hookcode is shared by PlayerMove,
 * SlowMotion and OnCollisionStay, and PlayerMove refreshes it from whatever object is tagged Hook.
 * SlowMo is shared state: SlowMotion ramps it and writes Time.timeScale, while death, unlocking
 * the cursor and Gun pickups also change it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Controller : MonoBehaviour
{
    public float mouseSensitivity;
    public float VerticalRotation;
    public GameObject NavTarget;
    public GameObject Hook;
    public bool Grounded;
    public bool dead;
    [Range(0, 90)]
    public float UpDownRange;
    [Range(0, 1f)]
    public float SlowMo;
    [Range(0, 10000f)]
    public float GrappleSpeed;
    [Range(0, 100f)]
    public float AirSpeed;
    [Range(0,10000f)]
    public float Gravity;

    public Text uitext;
    AudioSource aud;
    public AudioSource Aud1;

    GameObject CurrentHook;
    public bool LockCursor;
    CursorLockMode Lock;
    Rigidbody rb;
    HookCode hookcode;

    public GameObject ShootPos;
    private PlayerShoot shootcode;
    

    void Start()
    {
        NavTarget = GameObject.FindGameObjectWithTag("Target");
        aud = GetComponent<AudioSource>();
        shootcode = ShootPos.GetComponent<PlayerShoot>();
        rb = GetComponent<Rigidbody>();
        // Until PlayerMove finds a live hook, the Hook prefab's HookCode (never Stuck) stands in.
        hookcode = Hook.GetComponent<HookCode>();
        Time.timeScale = SlowMo;


        Scene scene = SceneManager.GetActiveScene();
        string SceneName = scene.name;

        // StartCoroutine with a string only finds a method of exactly that name, so each scene
        // name maps to one intro coroutine below, and any other scene shows no intro.
        if (SceneName == "Enclosure")
        {
            StartCoroutine("Enclosure");
        }

        if (SceneName == "ThrowbACK")
        {
            StartCoroutine("Throwback");
        }

        if (SceneName == "Scene3")
        {
            StartCoroutine("Construction");
        }

        if (SceneName == "Scene2")
        {
            StartCoroutine("Warehouse");
        }

        if (SceneName == "HellInTheCell")
        {
            StartCoroutine("Cell");
        }

        if (SceneName == "Behind")
        {
            StartCoroutine("Behind");
        }
    }


    private void Update()
    {
        // Order matters here: CursorControl runs last, so its mouseSensitivity and SlowMo values
        // override ones set earlier in the same frame.
        NavMesh();
        SlowMotion();
        CameraRotation();
        PlayerHook();
        IsDead();
        SoundEffects();
        Restert();
        CursorControl();
       
    }
 

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns fixedDeltaTime, which SlowMotion scales with
        // timeScale.
        PlayerMove();
      
        
    }

   
    //Camera Movement
    private void CameraRotation()
    {
        // Yaw turns the whole body, so movement follows it, while pitch only tilts the camera.
        // Subtracting Mouse Y makes an upward mouse move give a negative X angle, which looks up.
        // With UpDownRange 80, pitch stays between -80 and 80 degrees.
        float HorizontalRotation = Input.GetAxis("Mouse X") * mouseSensitivity;
        transform.Rotate(0, HorizontalRotation, 0);
        VerticalRotation -= Input.GetAxis("Mouse Y") * mouseSensitivity;
        VerticalRotation = Mathf.Clamp(VerticalRotation, -UpDownRange, UpDownRange);
        Camera.main.transform.localRotation = Quaternion.Euler(VerticalRotation, 0, 0);
    }

    void CursorControl()
    {
        if(LockCursor)
        {
            Cursor.lockState = Lock = CursorLockMode.Locked;
            mouseSensitivity = 4;
        }
        else
        {
            // With the cursor unlocked, look is frozen and SlowMo is reset to 1, so the next
            // SlowMotion pass restores full-speed time.
            Cursor.lockState = Lock = CursorLockMode.None;
            mouseSensitivity = 0;
            SlowMo = 1f;
           
        }

    }

    //Grapple Movement
    private void PlayerMove()
    {
        
        // If no hook exists, no pull is applied and hookcode keeps its previous reference.
        GameObject Grapple = GameObject.FindGameObjectWithTag("Hook");
        if (Grapple == null)
        {
            return;
        }
        hookcode = Grapple.GetComponent<HookCode>();

        if (hookcode.Stuck  == true  && Input.GetButton("Jump"))
        {
            Grounded = false;
            // The force grows with the distance to the hook. At 10 units away, with GrappleSpeed
            // 5000 and fixedDeltaTime 0.01, the pull is 500. Clearing Grounded re-enables air
            // steering in PlayerHook.
            rb.AddForce((Grapple.transform.position - transform.position) * GrappleSpeed * Time.deltaTime);
        }
    
    }
    private void OnCollisionStay(Collision col)
    {
        // Landing while no hook is held stops all motion at once. Grounded then stays true until a
        // grapple pull clears it.
        if(col.collider.tag == "Floor" && hookcode.Stuck == false)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            Grounded = true;
        }
       
    }


    //Death
    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "EnemyBullet")
        {
            // IsDead applies the death effects every frame from now on, and SuperHook starts the
            // looping retry prompt.
            dead = true;
            StartCoroutine("SuperHook");
            rb.AddForce(transform.up * 100000f * Time.deltaTime);

        }
    }

    void IsDead()
    {
        if (dead == true)
        {
            // While dead, constraints are freed so the body can tumble, mass grows by 3 per scaled
            // second, and torque spins it on all three axes. SlowMo is set back to 0.3 every
            // frame.
            rb.constraints = RigidbodyConstraints.None;
            GrappleSpeed = 0f;
            mouseSensitivity = 0f;
            rb.mass += 3f * Time.deltaTime;
            rb.AddTorque(transform.forward * 100000f * Time.deltaTime);
            rb.AddTorque(transform.right * 100000f * Time.deltaTime);
            rb.AddTorque(transform.up * 100000f * Time.deltaTime);
            SlowMo = 0.3f;
        }

    }

    //Creating Grapple Line
    private void PlayerHook()
    {
        //Raycast for Grapple Creation
        RaycastHit hit;
        Vector3 Shoot = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        // The ray follows the camera's view for up to 1000 units, and a miss skips hook creation.
        if (Physics.Raycast(Shoot, Camera.main.transform.forward, out hit, 1000f))
        {
            Vector3 HookPos = new Vector3(hit.point.x, hit.point.y, hit.point.z);
            //If allowed target creates Grapple
            if (Input.GetButtonDown("Jump") && hit.collider.tag != "Floor")
            {
                // Hooks cannot attach to Floor or Enemy surfaces. The existing hook is destroyed
                // first, so each press replaces it with a new hook at the hit point.
                if (hit.collider.tag != "Enemy")
                {
                    GameObject Hookdestroy = GameObject.FindGameObjectWithTag("Hook");
                    Destroy(Hookdestroy);
                    Instantiate(Hook, HookPos, transform.rotation);
                }
            }
        }

        float X = Input.GetAxis("Horizontal");
        float Y = Input.GetAxis("Vertical");

        Vector3 move = transform.right * X + transform.forward * Y;

        // Air steering uses MovePosition by input × AirSpeed × deltaTime. Full forward with
        // AirSpeed 20 and deltaTime 0.016 moves 0.32 units that frame.
        if (Grounded == false)
        {
            Gravity = 1f * Time.deltaTime;
            rb.MovePosition(transform.position + move * AirSpeed * Time.deltaTime);
            rb.AddForce(-transform.up * Gravity * Time.deltaTime);
        }
    }
    
    private void SlowMotion()
    {
        // The clamp runs before this frame's change, so a stored value such as 1 + 10 × 0.016 =
        // 1.16 is only capped on the next frame. fixedDeltaTime scales with timeScale to keep
        // about 50 physics steps per real second. At SlowMo 0.5, each step is 0.01 game seconds.
        SlowMo = Mathf.Clamp(SlowMo, 0.065f, 1f);  
        Time.timeScale = SlowMo;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        //Applies and Removes Slow Motion effect
        if(Grounded == false && hookcode.Stuck == true && Input.GetButton("Jump"))
        {
            SlowMo += 10f * Time.deltaTime;
        }
        else
        {
            SlowMo -= 3f * Time.deltaTime;
            Gravity = 1f;
        }
    }
    private void SoundEffects()
    {
        // Audio pitch follows SlowMo, so sound slows along with time.
        aud.pitch = SlowMo;
        //Going to Main Menu
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            LockCursor = false;
            SceneManager.LoadScene("TitleScreen");
        }
    }

    //Simple Restart Level Use For Testing
    void Restert()
    {
        if (Input.GetButtonDown("Restart"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }


    private IEnumerator SuperHook()
    {    
        // Real-time waits keep the blink rate steady under slow motion. The coroutine restarts
        // itself by name, so the prompt loops until the scene changes.
        uitext.text = "R to Retry";
        yield return new WaitForSecondsRealtime(1f);
        uitext.text = "Hook";
        yield return new WaitForSecondsRealtime(1f);
        StartCoroutine("SuperHook");    
    }
   
    //Creating NavMesh so Enemies Cannot Get Lost
    private void NavMesh()
    {
        RaycastHit hit;

        // Casts straight down with no length limit and moves NavTarget to the ground point, which
        // gives enemies a point on the ground below the player even mid-swing. If nothing is hit,
        // NavTarget stays where it was.
        if (Physics.Raycast(transform.position, -transform.up, out hit, Mathf.Infinity))
        {
            NavTarget.transform.position = hit.point;
      
        }
    }

    //Level Starting Text
    private IEnumerator Enclosure()
    {
        // Shows three words for 0.2 real seconds each, with a sound, then clears the text.
        // Real-time waits keep this pace even though Start already applied SlowMo.
        uitext.text = "Kill";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Them";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "All";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";
        
    }
    private IEnumerator Throwback()
    {
        uitext.text = "Overcome";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Every";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Obstacle";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";

    }
    private IEnumerator Construction()
    {
        uitext.text = "Destory";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Their";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Progress";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";

    }
    private IEnumerator Warehouse()
    {
        uitext.text = "Shut";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Them";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Down";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";

    }

    private IEnumerator Cell()
    {
        uitext.text = "Crush";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Their";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Skulls";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";

    }

    private IEnumerator Behind()
    {
        uitext.text = "The";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Final";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "Fight";
        Aud1.Play();
        yield return new WaitForSecondsRealtime(0.2f);
        uitext.text = "";

    }
}
