using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The bag: one slot a picked-up item, in the order picked up. A tap on a slot selects its item,
/// a second tap unselects it; the levels use the selected item.
/// </summary>
public class Window_Bag : WindowBase
{
    public Image[] m_ItemImages;
    public Image[] m_SelectImages;

    internal List<ItemInfo> m_Items = new List<ItemInfo>();
    // -1 while nothing is selected.
    internal int m_SelectIndex = -1;

    /// <summary>
    /// Each level starts with an empty bag.
    /// </summary>
    public override void Open()
    {
        base.Open();
        m_Items.Clear();
        m_SelectIndex = -1;
        UpdateItems();
    }

    public void Btn_ItemClick(int index)
    {
        if (index >= m_Items.Count)
            return;
        SoundManager.Instance.PlayEffect(SoundName.effect_button);
        if (m_SelectIndex == index)
            m_SelectIndex = -1;
        else
            SelectItem(index);
        UpdateItems();
    }

    public void GetItem(ItemInfo info, bool select = false)
    {
        m_Items.Add(info);
        if (select)
            SelectItem(m_Items.Count - 1);
        UpdateItems();
    }

    /// <summary>
    /// Removes the selected item; closePop also closes the level's open bag popups.
    /// </summary>
    public void UseItem(bool closePop = false)
    {
        if (m_SelectIndex >= 0)
        {
            m_Items.RemoveAt(m_SelectIndex);
            m_SelectIndex = -1;
        }
        if (closePop)
            MissionManager.Instance.CloseAllPop();
        UpdateItems();
    }

    public void DeleteItem(string name)
    {
        var index = m_Items.FindIndex(item => item.m_ItemName == name);
        if (index < 0)
            return;
        m_Items.RemoveAt(index);
        // The selection stays on the same item, which moves down one slot when an item before it
        // goes.
        if (m_SelectIndex == index)
            m_SelectIndex = -1;
        else if (m_SelectIndex > index)
            m_SelectIndex--;
        UpdateItems();
    }

    public bool IsSelect(string name)
    {
        return m_SelectIndex >= 0 && m_Items[m_SelectIndex].m_ItemName == name;
    }

    // Selecting a BagPop item opens the level's popup for it, unless that popup is spent.
    private void SelectItem(int index)
    {
        m_SelectIndex = index;
        var item = m_Items[index];
        if (item.m_ItemType != ItemType.BagPop)
            return;
        foreach (var pop in MissionManager.Instance.m_MissionNow.GetComponentsInChildren<BagPopBase>(true))
        {
            if (pop.m_ItemName == item.m_ItemName && !pop.m_IsDelete)
                pop.Open();
        }
    }

    private void UpdateItems()
    {
        for (int i = 0; i < m_ItemImages.Length; i++)
        {
            if (i < m_Items.Count)
            {
                m_ItemImages[i].sprite = m_Items[i].m_Sprite;
                m_ItemImages[i].enabled = true;
            }
            else
            {
                m_ItemImages[i].enabled = false;
            }
            m_SelectImages[i].enabled = i == m_SelectIndex;
        }
    }
}
