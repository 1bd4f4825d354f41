/*
 * Replaces this object with a ManaItem on the item hub, added to the player's item list and the
 * hub.
 */
using UnityEngine;

class DropableObject : MonoBehaviour
{
    public void DropItem()
    {
        ManaItem newItem = ItemHub.Instance.gameObject.AddComponent<ManaItem>();
        Destroy(this.gameObject);
        newItem.Init(ItemHub.Instance.View);
        Player.Instance.ListItem.Add(newItem);
        ItemHub.Instance.AddItem(newItem);
    }
}
