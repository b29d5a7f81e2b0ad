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
        // Seeding with the day keeps the same two items for the whole day.
        Random.InitState(dateTime.day);

        int q = Random.Range(0, possibleShopItems.Count);
        GenerateShop(q);
        // Removing the first pick makes the second a different item. AllShopItems needs at least
        // two entries.
        possibleShopItems.RemoveAt(q);

        q = Random.Range(0, possibleShopItems.Count);
        GenerateShop(q);
        possibleShopItems.RemoveAt(q);
    }
    public void GenerateShop(int quest)
    {
        Instantiate(possibleShopItems[quest], ShopContenetOrigin);
    }
}
