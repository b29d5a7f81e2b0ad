/*
 * Scrolls the material's main texture offset by displace on each fixed step.
 */
using UnityEngine;

public class TextureMoveAnim : MonoBehaviour
{
    public Material mat;
    public Vector2 displace;

    void FixedUpdate()
    {
        mat.mainTextureOffset = mat.mainTextureOffset + displace;
    }
}
