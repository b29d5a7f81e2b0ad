/*
 * Holds a pref name and an amount as fields; its Start does nothing.
 */
using UnityEngine;

public class LootboxCard : MonoBehaviour
{
    public string PrefName;
    public int amount;
    void Start()
    {
    }
}
