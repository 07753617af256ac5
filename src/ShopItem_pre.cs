using UnityEngine;

/// <summary>
/// One coin pack of the shop, numbered from 1 in the shop's order (m_Index): a click tells the
/// shop view above it which pack was picked (OnSelItem), and its check mark shows while the
/// shop's selection is this pack.
/// </summary>
public class ShopItem_pre : ViewBase
{
    public int m_Index;
    public UISprite m_Check;

    /// <summary>
    /// Marks the pack when index is its own, unmarks it otherwise.
    /// </summary>
    public void F_SetCheckIndex(int index)
    {
        m_Check.enabled = index == m_Index;
    }

    void OnClick()
    {
        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
        {
            if (parent.GetComponent<Shop_pre>() != null || parent.GetComponent<ShopNew2_pre>() != null)
            {
                parent.gameObject.SendMessage("OnSelItem", m_Index);
                return;
            }
        }
    }
}
