/*
 * Plays a clip once at this object's position on a temporary object, which is destroyed after a
 * fixed two seconds even if the clip is longer.
 */
using UnityEngine;

public class CreateSound : MonoBehaviour
{
    public void CreateAudio(AudioClip clip)
    {
        GameObject go = new GameObject(clip.name);
        go.transform.position = transform.position;
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = false;
        source.Play();
        Destroy(go, 2f);
    }
}
