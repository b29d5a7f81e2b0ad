/*
 * Builds the day's shop by placing two different prefabs from AllShopItems under the content
 * origin.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ShopGenerator : MonoBehaviour
{
    [Header("Ref")]
    public DateTimeManager dateTime;
    public Transform ShopContenetOrigin;
    public GameObject[] AllShopItems;
    List<GameObject> possibleShopItems;
    void Start()
    {
        possibleShopItems = AllShopItems.ToList();
        // Seeding with the day makes the same day produce the same two picks.
        Random.InitState(dateTime.day);

        int random = Random.Range(0, possibleShopItems.Count);
        GenerateShop(random);
        // Removing the chosen prefab from the pool keeps the second pick different. AllShopItems
        // therefore needs at least two entries.
        possibleShopItems.RemoveAt(random);

        random = Random.Range(0, possibleShopItems.Count);
        GenerateShop(random);
        possibleShopItems.RemoveAt(random);
    }
    public void GenerateShop(int item)
    {
        Instantiate(possibleShopItems[item], ShopContenetOrigin);
    }
}
