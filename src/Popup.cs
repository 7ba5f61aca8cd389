using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item details that TradeGUI.ShowPopup opens.
/// </summary>
public class Popup : MonoBehaviour
{
    public void Show(Item item)
    {
        GetComponent<Text>().text = item.m_type + " (" + item.m_quality + ") x" + item.m_count;
        gameObject.SetActive(true);
    }
}
