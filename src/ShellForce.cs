using UnityEngine;

public class ShellForce : MonoBehaviour {
    private Rigidbody rb;
    public bool tutorial;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
    }
    /// <summary>
    /// Only bullet hits on a tutorial shell pass both checks.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        if (tutorial == true)
        {
            if (col.collider.tag == "Bullet")
            {
            }
        }
    }
}
