using UnityEngine;

public class BoolToPlayParicle : MonoBehaviour
{
    ParticleSystem particle;
    public bool boolean;
    // Start is called before the first frame update
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // One-shot trigger: plays once and clears the flag so the particles don't restart every
        // frame.
        if(boolean == true)
        {
            particle.Play();
            boolean = false;
        }
    }
}
