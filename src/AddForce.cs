using UnityEngine;

/// <summary>
/// Pushes the body backward every frame, scaled by frame time so the push is steady across frame
/// rates.
/// </summary>
public class AddForce : MonoBehaviour
{
    Rigidbody rb;
   

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    private void Update()
    {
        rb.AddForce(-transform.forward * Time.deltaTime * 100f);
    }
}
