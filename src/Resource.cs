/*
 * Tags an object with a material name string and nothing else.
 */
using UnityEngine;

public class Resource : MonoBehaviour
{
    public string material;
}
