using UnityEngine;

/// <summary>
/// The hook anchor: draws the rope to the player and reports whether it is held via Stuck.
/// </summary>
public class HookCode : MonoBehaviour
{
    Rigidbody Rb;
    GameObject Player;
    public bool Stuck;
    public float speed;
    GameObject Bullet;
    bool Bulletstuck;
    bool EnemyBulletstuck;

    BoxCollider bcol;
    LineRenderer line;

    // Start is called before the first frame update
    void Start()
    {
        bcol = GetComponent<BoxCollider>();
        line = GetComponent<LineRenderer>();
        Rb = GetComponent<Rigidbody>();
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        //Renderer
        line.SetPosition(0, gameObject.transform.position);
        line.SetPosition(1, Player.transform.position);

        // Holding Jump marks the hook held, unless it rides an enemy bullet; releasing it destroys
        // the hook, so every hook lives only while the button is down.
        if(Input.GetButton("Jump") && EnemyBulletstuck == false)
        {
            Stuck = true;
        }
        //Removes Hook
        if(Input.GetButtonUp("Jump"))
        {
            Destroy(gameObject);
            // Runs after Destroy because destruction completes at frame end, so the Controller
            // still sees Stuck false this frame.
            Stuck = false;
        }

        //To attach to faster moving bullet
        if (Bulletstuck == true)
        {
            // Follows a carried object each frame; once it is gone the hook is removed too.
            if (Bullet != null)
            {
                transform.position = Bullet.transform.position;
            }
            else
            {
                Destroy(gameObject);
                Stuck = false;
            }
        }
    }

    //Allows attchment to carrying objects
    private void OnCollisionEnter(Collision col)
    {
        // Becoming a trigger lets the hook ride along with the object without pushing it.
        if (col.collider.tag == "Bullet")
        {
            Bullet = col.collider.gameObject;
            Bulletstuck = true;
            bcol.isTrigger = true;
        }
        if (col.collider.tag == "Breakable")
        {
            Bullet = col.collider.gameObject;
            Bulletstuck = true;
            bcol.isTrigger = true;
        }
        if(col.collider.tag == "EnemyBullet")
        {
            Bullet = col.collider.gameObject;
            // Hooking an enemy bullet rides it but is not counted as stuck, so the player is not
            // pulled.
            Stuck = false;
            EnemyBulletstuck = true;
            Bulletstuck = true;
            bcol.isTrigger = true;

        }
        if(col.collider.tag == "HandGun")
        {
            Destroy(gameObject);
            
        }
    }
}
