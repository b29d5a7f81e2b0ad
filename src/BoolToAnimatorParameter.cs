using UnityEngine;

public class BoolToAnimatorParameter : MonoBehaviour
{
    Animator animator;
    public bool boolean;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the field into the Animator parameter named "bool" every frame.
        animator.SetBool("bool", boolean);
    }
}
