// Stand-in for the TreeView plug-in (TreeViewControl, TreeViewData): a tree of items built from a flat list, each
// item an object under its parent's item (a Button with its name as Text, and a child "Toggle"), so clicking an item
// raises ClickItemEvent and toggling it raises ToggleItemEvent. Nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreeViewData
{
    public string Name;
    public int ParentID;
    public int SelfID;
    public bool IsOn;
    public object UserData;
}

public class TreeViewControl : MonoBehaviour
{
    readonly List<GameObject> m_Items = new List<GameObject>();
    readonly Dictionary<GameObject, TreeViewData> m_ItemData = new Dictionary<GameObject, TreeViewData>();

    /// <summary>The items, parents before or after their children; an item whose ParentID is no item's SelfID is a root.</summary>
    public List<TreeViewData> Data { get; set; } = new List<TreeViewData>();
    public Action<GameObject, TreeViewData> ClickItemEvent;
    public Action<GameObject, TreeViewData, bool> ToggleItemEvent;

    /// <summary>Builds the item objects for Data, in place of those built before.</summary>
    public void GenerateTreeView()
    {
        DestroyItems();
        if (Data == null)
            return;
        Dictionary<int, Transform> byID = new Dictionary<int, Transform>();
        foreach (TreeViewData data in Data)
        {
            GameObject item = CreateItem(data);
            byID[data.SelfID] = item.transform;
        }
        foreach (GameObject item in m_Items)
        {
            Transform parent;
            if (!byID.TryGetValue(m_ItemData[item].ParentID, out parent) || parent == item.transform)
                parent = transform;
            item.transform.SetParent(parent, false);
        }
    }

    /// <summary>Shows each item's name and on state as Data now has them.</summary>
    public void RefreshTreeView()
    {
        foreach (GameObject item in m_Items)
        {
            TreeViewData data = m_ItemData[item];
            item.GetComponent<Text>().text = data.Name;
            item.transform.Find("Toggle").GetComponent<Toggle>().SetIsOnWithoutNotify(data.IsOn);
        }
    }

    /// <summary>Removes the items and their data.</summary>
    public void Clear()
    {
        DestroyItems();
        Data = new List<TreeViewData>();
    }

    GameObject CreateItem(TreeViewData data)
    {
        GameObject item = new GameObject(data.Name);
        item.AddComponent<Text>().text = data.Name;
        item.AddComponent<Button>().onClick.AddListener(() =>
        {
            if (ClickItemEvent != null)
                ClickItemEvent(item, data);
        });
        GameObject toggleObject = new GameObject("Toggle");
        Toggle toggle = toggleObject.AddComponent<Toggle>();
        toggle.SetIsOnWithoutNotify(data.IsOn);
        toggle.onValueChanged.AddListener(isOn =>
        {
            data.IsOn = isOn;
            if (ToggleItemEvent != null)
                ToggleItemEvent(item, data, isOn);
        });
        toggleObject.transform.SetParent(item.transform, false);
        m_Items.Add(item);
        m_ItemData[item] = data;
        return item;
    }

    void DestroyItems()
    {
        foreach (GameObject item in m_Items)
            if (item != null)
                DestroyImmediate(item);
        m_Items.Clear();
        m_ItemData.Clear();
    }
}
