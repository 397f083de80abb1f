/*
 * Chases the player with a NavMeshAgent and dies when a Bullet or Melee collider hits it. While
 * alive, it paths each frame to the player's NavTarget. Once Dead is set, the next Update swaps it
 * for a ragdoll and destroys it.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    public NavMeshAgent nav;
    GameObject Player;
  
    public GameObject Empty;

    Controller playercode;
    Renderer rend;

    public bool gunspawn;   
    public bool Dead;

    public GameObject[] Gun;

    public GameObject EnemyRagDoll;
    public GameObject BulletPos;
    EnemyShoot enemyshoot;

    Vector3 EnemyPos;
    int randGun;

    public Animator anim;
   
  
   
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        enemyshoot = BulletPos.GetComponent<EnemyShoot>();
        rend = GetComponent<Renderer>();
        Player = GameObject.FindGameObjectWithTag("Player");
        playercode = Player.GetComponent<Controller>();
        nav = GetComponent<NavMeshAgent>();
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Dead == false)
        {
            nav.SetDestination(playercode.NavTarget.transform.position);
            nav.updateRotation = true;
            

        }
        if(Dead == true)
        {
            gameObject.tag = "Bullet";
            Instantiate(EnemyRagDoll, transform.position, transform.rotation);       
            Destroy(gameObject);     
        }
    }
    private void SpawnGun()
    {
        
        // The drop is EnemyShoot's CurrentWeapon. SpawnGun runs before Dead is set, so a second
        // hit in the same frame finds Dead true and drops nothing. Setting gunspawn disables
        // drops.
        if (Dead == false && gunspawn == false)
        {
            Instantiate(enemyshoot.CurrentWeapon, transform.position, transform.rotation);
        }
    }

   //Death
    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Bullet")
        {
            SpawnGun();
            Dead = true;
        }
        if (col.collider.tag == "Melee")
        {
            SpawnGun();
            Dead = true;
        }
    }
}
