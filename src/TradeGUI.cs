/*
 * Trade panel for the hero at the front of the shop queue. Show fills in the hero's name, icon,
 * level and experience bar and one item slot per quality. It also sums the items' gold into
 * m_totalGold, which Shop.ReleaseHeroChar later adds to essence. Ghost hearts preview the hero's
 * health plus a heart offer, together with the matching return chance. The cross control clears
 * the offer back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeGUI : MonoBehaviour
{

    public Hero m_hero;
    public HeroChar m_heroChar;
    public Text m_heroName;
    public Image m_headIcon;
    public Text m_heroLvl;
    public HeartsTradeGUI m_heroHearts;
    public RectTransform m_expBar;
    public Text m_souls;

    public ItemGUI m_item1;
    public ItemGUI m_item2;
    public ItemGUI m_item3;
    public ItemGUI m_item4;


    /// <summary>
    /// Gold per item by quality, e.g. three magic items are worth 75.
    /// </summary>
    public const int GOLD_NORMAL = 10;
    public const int GOLD_MAGIC = 25;
    public const int GOLD_RARE = 100;
    public const int GOLD_ELITE = 500;

    public RectTransform m_popup;


    public int m_totalGold;
    public Image m_cros1;
    public Image m_cros2;
    public ReturnChance m_returnChance;

    // Start is called before the first frame update
    void Start()
    {
        // The panel starts hidden and opens only through Show.
        gameObject.SetActive(false);    
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    public void Show( HeroChar heroChar)
    {
        m_hero = heroChar.hero;
        m_heroChar = heroChar;
        m_heroName.text = m_hero.m_firstName + " " + m_hero.m_lastName;
        m_headIcon.sprite = m_heroChar.GetHeadSprite();
        m_heroLvl.text = "" + m_hero.m_lvl;
        m_expBar.localScale = new Vector3(m_hero.GetExpPrc(), 1, 1);

        m_item1.gameObject.SetActive(false);
        m_item2.gameObject.SetActive(false);
        m_item3.gameObject.SetActive(false);
        m_item4.gameObject.SetActive(false);
        
        m_item1.Init( m_hero.GetItem( ItemQuality.NORMAL));
        m_item2.Init( m_hero.GetItem( ItemQuality.MAGIC));
        m_item3.Init( m_hero.GetItem( ItemQuality.RARE));
        m_item4.Init( m_hero.GetItem( ItemQuality.ELITE));
        gameObject.SetActive(true);


        // Gold is the sum over filled slots of count × rate, e.g. 2 normal and 1 rare give 20 +
        // 100 = 120.
        m_totalGold = 0;
        if( m_item1.m_item != null)
        {
            m_totalGold += m_item1.m_item.m_count * GOLD_NORMAL;
        }
        if (m_item2.m_item != null)
        {
            m_totalGold += m_item2.m_item.m_count * GOLD_MAGIC;

        }
        if (m_item3.m_item != null)
        {
            m_totalGold += m_item3.m_item.m_count * GOLD_RARE;

        }
        if (m_item4.m_item != null)
        {
            m_totalGold += m_item4.m_item.m_count * GOLD_ELITE;

        }
        m_souls.text = "" + m_totalGold;
        // Each Show starts with an offer of zero, so the ghost preview equals the hero's current
        // health.
        m_heroHearts.SetHearts(0, true);
        ShowHeroGhostHearts(0);

    }

    public void ShowHeroGhostHearts( int count)
    {
        // The preview is current health plus the offered count, and the return chance is computed
        // from that same total.
        m_returnChance.UpdateChance(m_hero.m_health + count);
        m_heroHearts.ShowHearts(m_hero.m_health + count);
        m_heroHearts.SetHearts(m_hero.m_health, false);
    }

    public void ShowPopup( int itemId)
    {
        // Any id other than 2, 3 or 4 falls back to the first slot.
        Item item = m_item1.m_item;
        switch (itemId)
        {
            case 2:
                item = m_item2.m_item;
                break;
            case 3:
                item = m_item3.m_item;

                break;
            case 4:
                item = m_item4.m_item;
                break;
            default:
                break;
        }
        m_popup.GetComponent<Popup>().Show(item);
    }

    public void HidePopup()
    {
        m_popup.gameObject.SetActive(false);
    }

    public void SelectCros()
    {
        m_cros1.color = HeartsTradeGUI.HEART_GHOST_COLOR;
        m_cros2.color = HeartsTradeGUI.HEART_GHOST_COLOR;

    }

    public void DeselectCros()
    {
        // The cross is red when nothing is offered and black otherwise; the hearts child path must
        // exist.
        if (transform.Find("shop/health/hearts").GetComponent<HeartsTradeGUI>().m_offer == 0)
        {
            m_cros1.color = Color.red; 
            m_cros2.color = Color.red; 
        }
        else
        {
            m_cros1.color = Color.black; 
            m_cros2.color = Color.black; 
        }
    }

    public void CrossPress()
    {
        // Resets the offer and preview the same way Show does.
        transform.Find("shop/health/hearts").GetComponent<HeartsTradeGUI>().SetHearts( 0, true);
        ShowHeroGhostHearts( 0);
    }

}
