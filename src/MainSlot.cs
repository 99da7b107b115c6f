/*
 * Routes taps on the slot to the inventory: the first TapGesture both calls inventory.UpInventory
 * and zeroes the static Inventory.counter. UnsubscribeOnce detaches only the UpInventory call, and
 * SubscribeOnce re-attaches it after half a second, while the counter reset stays attached
 * throughout.
 */
using System;
using UnityEngine;
using System.Collections;
using TouchScript.Gestures;

public class MainSlot : InventorySlot
{

    public Inventory inventory;
    public InventorySlot reflectedSlot;

    void Awake()
    {
        once = GetComponents<TapGesture>()[0];
        itemInSlotTexture = GetComponent<UITexture>();
        once.Tapped += UpInventoryHandler;
        once.Tapped += (sender, args) => Inventory.counter = 0;
    }

    IEnumerator Subscribe()
    {
        yield return new WaitForSeconds(0.5f);
        once.Tapped += UpInventoryHandler;
    }

    public void SubscribeOnce()
    {
        StartCoroutine(Subscribe());
    }

    public void UnsubscribeOnce()
    {
        try
        {
            once.Tapped -= UpInventoryHandler;
        }
        catch (Exception)
        {
            Debug.Log("!?");
        }
    }

    public void UpInventoryHandler(System.Object sender, System.EventArgs args)
    {
        inventory.UpInventory();
    }
}
