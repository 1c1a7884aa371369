/*
 * Dialog for dropping part of an inventory stack. SetItem either sends a single-item drop straight
 * to the fight server or fills the dialog with the stack's icon and count and shows it. The add,
 * subtract and max buttons then change mDropCount within 0 to mItemCount. Confirm sends that count
 * with mUniqueId and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using config;
using config.item;
using LitJson;

namespace Cool
{
    public class UIDissembleItem : UIBase
    {
        Text mDissNum;
        Image mItemIcon;
        Text mItemNum;
        int mItemCount;
        int mDropCount;
        uint mUniqueId;

        public UIDissembleItem()
        {
        }

        public override void OnInit()
        {
            base.OnInit();
            GameObject closeObj = go.transform.Find("Bg/Close").gameObject;
            GameObject addObj = go.transform.Find("Bg/Add").gameObject;
            GameObject decObj = go.transform.Find("Bg/Dec").gameObject;
            GameObject dissNumObj = go.transform.Find("Bg/NumBg/DissNum").gameObject;
            GameObject itemIconObj = go.transform.Find("Bg/itemBg/icon").gameObject;
            GameObject itemNumObj = go.transform.Find("Bg/itemBg/num").gameObject;
            GameObject confirmObj = go.transform.Find("Bg/Confirm").gameObject;
            GameObject maxObj = go.transform.Find("Bg/Max").gameObject;
            mItemNum = itemNumObj.GetComponent<Text>();
            mItemIcon = itemIconObj.GetComponent<Image>();
            mDissNum = dissNumObj.GetComponent<Text>();

            EventTriggerListener.Get(closeObj).onClick = OnClickClose;
            EventTriggerListener.Get(addObj).onClick = OnClickAddNum;
            EventTriggerListener.Get(decObj).onClick = OnClickDecNum;
            EventTriggerListener.Get(confirmObj).onClick = OnClickConfirm;
            EventTriggerListener.Get(maxObj).onClick = OnClickMax;
        }

        public void SetItem(InventoryItem item)
        {
            // A stack of one is dropped at once with count 1, and the dialog is not shown.
            if (item.item.Count == 1)
            {
                Share.Protocol.C2F_DropItem dropItem = new Share.Protocol.C2F_DropItem();
                dropItem.inventoryItemId = item.mUniqueId;
                dropItem.count = 1;
                Main.Inst.NetWork.SendToFightServer(dropItem);
                AudioManager.Instance.Play("ADO00044", null, true);
            }
            else
            {
                mItemNum.text = item.item.Count.ToString();
                mItemCount = item.item.Count;
                // Sub-material stacks default to dropping the whole stack, other items to one. For
                // 10 sub-materials the label reads 10/10, otherwise 1/10.
                if (item.item.Config.itemType == ItemType.kItemSubMaterial)
                {
                    mDropCount = mItemCount;
                }
                else
                {
                    mDropCount = 1;
                }
                mUniqueId = item.mUniqueId;
                mItemIcon.sprite = ResUtility.LoadItemIcon(item.item.Config.iconName);
                mDissNum.text = string.Format("{0}/{1}", mDropCount, mItemCount);
                Show();
            }
        }

        void OnClickClose(GameObject go)
        {
            Hide();
        }


        void OnClickAddNum(GameObject go)
        {
            // Stops at the stack size, so with 10 items the label never passes 10/10.
            if (mDropCount >= mItemCount) return;
            mDropCount++;
            mDissNum.text = string.Format("{0}/{1}", mDropCount, mItemCount);
        }


        void OnClickDecNum(GameObject go)
        {
            // The count can reach 0. Confirm then does nothing until the count is raised again.
            if (mDropCount <= 0) return;
            mDropCount--;
            mDissNum.text = string.Format("{0}/{1}", mDropCount, mItemCount);
        }


        void OnClickConfirm(GameObject go)
        {
            if (mDropCount <= 0) return;
            var drop = new Share.Protocol.C2F_DropItem();
            drop.inventoryItemId = mUniqueId;
            drop.count = mDropCount;
            Main.Inst.NetWork.SendToFightServer(drop);
            // Plays the same sound as the single-item drop, then closes the dialog.
            AudioManager.Instance.Play("ADO00044", null, true);
            Hide();
        }


        void OnClickMax(GameObject go)
        {
            mDropCount = mItemCount;
            mDissNum.text = string.Format("{0}/{1}", mDropCount, mItemCount);
        }
    }
}
