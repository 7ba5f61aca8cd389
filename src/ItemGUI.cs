using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the trade panel's item slots; its Text shows the item's count.
/// </summary>
public class ItemGUI : MonoBehaviour
{
    public Item m_item;

    /// <summary>
    /// A null item leaves the slot as it is, which TradeGUI.Show has hidden.
    /// </summary>
    public void Init(Item item)
    {
        m_item = item;
        if (item != null)
        {
            GetComponent<Text>().text = "" + item.m_count;
            gameObject.SetActive(true);
        }
    }
}
