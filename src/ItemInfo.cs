/*
 * Holds an item's name, its type and its small and big sprites; the name-only constructor leaves
 * both sprites null, and the type defaults to Normal.
 */
using UnityEngine;

public class ItemInfo {
    public string m_ItemName;
    public ItemType m_ItemType;
    public Sprite m_Sprite;
    public Sprite m_BigSprite;
    public ItemInfo(string Name, ItemType ItemType = ItemType.Normal) {
        m_ItemName = Name;
        m_ItemType = ItemType;
    }

    public ItemInfo(string Name, Sprite Sprite, ItemType ItemType = ItemType.Normal, Sprite bigSprite = null) {
        m_ItemName = Name;
        m_Sprite = Sprite;
        m_ItemType = ItemType;
        m_BigSprite = bigSprite;
    }
}
