using UnityEngine;

/// <summary>
/// Holds an Animator reference set in the inspector; it has no behaviour of its own.
/// </summary>
public class AnimationCode : MonoBehaviour
{
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
