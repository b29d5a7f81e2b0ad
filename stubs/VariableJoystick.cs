// Stand-in for the on-screen joystick asset: Horizontal and Vertical are set by the host, as the
// player's thumb would set them.
using UnityEngine;

public class VariableJoystick : MonoBehaviour
{
    public float Horizontal { get; set; }
    public float Vertical { get; set; }
}
