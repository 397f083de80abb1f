/*
 * Moves a projectile by setting its rigidbody position each frame, and decides what happens to it
 * from the tag of whatever it collides with. A melee hit on a non-throwable projectile sets
 * KnockBack. That reverses its travel and retags it "Bullet", so any throwable projectile it then
 * touches destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletCode : MonoBehaviour
{
    Rigidbody rb;
    [Range(0, 500)]
    public float Speed;
    public bool Throwable;
    Renderer rend;
    public GameObject HitPart;
    public GameObject PlayerShoot;
    public GameObject Enemy;
    public bool KnockBack;
    BoxCollider Scol;


    
    
    
    void Start()
    {
        rend = GetComponent<Renderer>();
        rb = GetComponent<Rigidbody>();
        Scol = GetComponent<BoxCollider>();
        PlayerShoot = GameObject.FindGameObjectWithTag("Shoot");
    }

    void Update()
    {
        // Velocity is cleared every frame so collisions add no drift; motion comes only from
        // MovePosition, at Speed units per second.
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        if (KnockBack == false)
        {
            rb.MovePosition(transform.position + transform.forward * Speed * Time.deltaTime);
        }
        else
        {
            gameObject.tag = "Bullet";
            gameObject.layer = 11;
            rb.MovePosition(transform.position - transform.forward * Speed * Time.deltaTime);
        }
        if(Throwable == true)
        {
            // Throwable objects also spin about their right axis while they move.
            rb.AddTorque(transform.right * 10 * Time.deltaTime);
        }

        


        
        
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.collider.tag == "Wall" && Throwable == false)
        {
            Destroy(gameObject);  
        }
        
        if (col.collider.tag == "Floor" && Throwable == false)
        {
            Destroy(gameObject);
        }

        if (col.collider.tag == "Bullet" && Throwable == true)
        {
            Destroy(gameObject);
        }

        if (col.collider.tag == "Enemy")
        {
            Instantiate(HitPart, gameObject.transform.position, gameObject.transform.rotation);
        }

        if(col.collider.tag == "Hook")
        {
            // A hooked projectile slows to 40 and is destroyed 1.5 seconds later by DestroyTimer.
            StartCoroutine("DestroyTimer");
            Speed = 40f;
        }

        if(col.collider.tag == "Melee" && Throwable == false)
        {

            KnockBack = true;



        }
    }


    IEnumerator DestroyTimer()
    {

        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);



    }
        
}
