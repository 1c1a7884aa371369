/*
 * Pairs an inventory item with a slot index, which starts at -1.
 */
using Cool.Share;
using Cool.Share.Protocol;
using UnityEngine.UI;
using UnityEngine;
using config.item;

namespace Cool
{
    public class ViewGameItem
    {
        public InventoryItem item = null;
        public int itemSlot = -1;
    }
}
