/*
 * Replaces the window with a ShatterWindow copy at the same position and rotation when a collider
 * tagged Bullet or EnemyBullet hits it.
 */
using UnityEngine;

public class WindowShatter : MonoBehaviour {
    public GameObject ShatterWindow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Bullet")
        {

            // Both tags take the same spawn-then-destroy steps.
            Instantiate(ShatterWindow, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
        if (col.collider.tag == "EnemyBullet")
        {

            Instantiate(ShatterWindow, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }

    }
}
