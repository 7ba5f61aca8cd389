using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The row of hearts on the trade panel: the hero's health, and the hearts offered on top of it.
/// </summary>
public class HeartsTradeGUI : MonoBehaviour
{
    public static readonly Color HEART_COLOR = Color.red;
    public static readonly Color HEART_GHOST_COLOR = new Color(1f, 0.6f, 0.6f, 0.5f);
    public static readonly Color HEART_EMPTY_COLOR = new Color(0f, 0f, 0f, 0.3f);

    [SerializeField]
    private Image[] m_hearts;

    public int m_offer;

    public void ShowHearts(int count)
    {
        for (int i = 0; i < m_hearts.Length; i++)
        {
            m_hearts[i].color = i < count ? HEART_GHOST_COLOR : HEART_EMPTY_COLOR;
        }
    }

    /// <summary>
    /// With offer, count becomes the offer.
    /// </summary>
    public void SetHearts(int count, bool offer)
    {
        for (int i = 0; i < count; i++)
        {
            m_hearts[i].color = HEART_COLOR;
        }
        if (offer)
        {
            m_offer = count;
        }
    }

    /// <summary>
    /// Offers the hearts from the hero's health up to this one (from 1); none within its health.
    /// </summary>
    public void HeartPress(int heart)
    {
        var tradeGUI = GameObject.Find("TradeGUI").GetComponent<TradeGUI>();
        SetHearts(System.Math.Max(0, heart - tradeGUI.m_hero.m_health), true);
        tradeGUI.ShowHeroGhostHearts(m_offer);
    }
}
