/*
 * Runs the shop floor: it ticks a list of hero data objects, keeps their spawned characters in a
 * queue, and runs trading, hero purchase and the camera move between shop and kitchen. A trade
 * starts at the front of the queue with OpenTrade, which shows TradeGUI. ReleaseHeroChar then
 * charges the offered hearts, heals the hero, sends its character out and renumbers the queue. It
 * also credits essence from TradeGUI's computed gold. ToggleRoom sets a camera target, which
 * UpdateCameraPosition eases toward every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Shop : MonoBehaviour
{
   
    public GameObject m_heroChar_prefab;
    public Transform m_spawnPos;
    public GameObject m_TradeGUI;
    public RoomButtons RoomButtons;

    public Text m_heroesCount;

    public HeartsTradeGUI m_healGUI;

    public AudioClip m_wilhelm;
    public AudioSource m_audio;

    /// <summary>
    /// Set by the first completed trade, which unlocks the kitchen button and light once.
    /// </summary>
    bool m_firstTradeDone = false;
    public int m_startHeroCount = 1;


    /// <summary>
    /// m_heroes holds every hero; m_heroesChars holds the characters currently queued, with index 0
    /// at the front.
    /// </summary>
    List<Hero> m_heroes = new List<Hero>();
    List<GameObject> m_heroesChars = new List<GameObject>();

    public static float Y_OFFSET = 0.75f;

    public float ShopCameraOrdinate = 0.3f;
    public float KitchenCameraOrdinate = -9.2f;

    bool shopView = true;

    /// <summary>
    /// Vector3.zero means no camera move is pending.
    /// </summary>
    Vector3 desiredCameraPosition = Vector3.zero;

    /// <summary>
    /// Price of a new hero, in hearts.
    /// </summary>
    public const int HERO_PRICE = 20;

    void Start()
    {
        for (int i = 0; i < m_startHeroCount; i++)
        {
            AddHero();
        }
    }

    private void AddHero()
    {
        Hero newHero = new Hero();
        newHero.Init(this);
        m_heroes.Add(newHero);
    }

    void Update()
    {
        for( int i =0; i < m_heroes.Count; i ++)
        {
            // Heroes are created with new rather than added as components, so the shop has to tick
            // them here.
            m_heroes[i].Update();
        }
        UpdateCameraPosition();
        m_heroesCount.text = "" + m_heroes.Count;
    }

    public void CreateHeroChar( Hero hero)
    {
        // Characters spawn within one unit left or right of the spawn point, parented to the shop,
        // and get 1-based queue positions.
        var newHero = GameObject.Instantiate( m_heroChar_prefab, m_spawnPos.position + new Vector3(Random.Range(-1f,1f), 0, 0), new Quaternion(), transform);
        newHero.GetComponent<HeroChar>().Init(this, m_heroesChars.Count + 1, hero);
        m_heroesChars.Add( newHero);
    }

    public void DestroyHeroChar( GameObject heroChar)
    {
        // The character leaves the queue list before its GameObject is destroyed.
        m_heroesChars.Remove(heroChar);
        GameObject.Destroy(heroChar);
    }

    public void RemoveHero( Hero hero)
    {
        // Only the hero data is removed; any queued character is handled through DestroyHeroChar.
        m_heroes.Remove(hero);
        m_audio.PlayOneShot(m_wilhelm);
        GameObject.Find("stats2").GetComponent<Animator>().SetTrigger("blink");
    }

    public void OpenTrade()
    {
        if (m_heroesChars.Count > 0)
        {
            // Only the front character can trade, and only once ReadyTrade reports true.
            if( m_heroesChars[0].GetComponent<HeroChar>().ReadyTrade())
            {
                m_TradeGUI.GetComponent<TradeGUI>().Show(m_heroesChars[0].GetComponent<HeroChar>());
                RoomButtons.gameObject.SetActive( false);
            }
        }
    }

    public void BuyHero()
    {
        var kitchen = GameObject.Find("kitchen").GetComponent<KitchenManager>();
        if (kitchen.TotalHearts < HERO_PRICE)
        {
            GameObject.Find("stats1").GetComponent<Animator>().SetTrigger("no_money");
            return;
        }

        kitchen.TotalHearts -= HERO_PRICE;
        AddHero();
    }

    public void ReleaseHeroChar()
    {
        var kitchen = GameObject.Find("kitchen").GetComponent<KitchenManager>();
        // Hearts are checked against the offer before the queue is checked, so an empty queue can
        // still show the no_money blink.
        if (kitchen.TotalHearts < m_healGUI.m_offer)
        {
            GameObject.Find("stats1").GetComponent<Animator>().SetTrigger("no_money");
            return;
        }


        if (m_heroesChars.Count > 0)
        {
            // Order matters: the front hero is healed by the offer, sent out and dequeued, and
            // then the hearts are charged.
            m_heroesChars[0].GetComponent<HeroChar>().hero.m_health += m_healGUI.m_offer;
            m_heroesChars[0].GetComponent<HeroChar>().ExitShop();
            m_heroesChars.RemoveAt(0);
            kitchen.TotalHearts -= m_healGUI.m_offer;
            if (!m_firstTradeDone)
            {
                m_firstTradeDone = true;
                RoomButtons.KitchenButton.gameObject.SetActive(true);
                transform.Find("kitchenLight").gameObject.SetActive(true);
            }

            // The remaining characters are renumbered from 1, so a queue of three now reads 1, 2,
            // 3.
            for( int i = 0; i < m_heroesChars.Count; i ++)
            {
                m_heroesChars[i].GetComponent<HeroChar>().UpdatePosInLine(i+1);
            }
            // Essence gains the gold that TradeGUI.Show summed for this hero's items.
            kitchen.TotalEssence += GameObject.Find("TradeGUI").GetComponent<TradeGUI>().m_totalGold;

        }
        // The trade panel closes and the room buttons return even when the queue was empty.
        m_TradeGUI.SetActive(false);

        RoomButtons.gameObject.SetActive(true);
    }

    public void ToggleRoom()
    {
        float ordinate = 0;
        if (shopView)
        {
            shopView = false;
            m_TradeGUI.SetActive(false);
            RoomButtons.ShopButton.gameObject.SetActive(true);
            ordinate = KitchenCameraOrdinate;
        }
        else
        {
            shopView = true;
            RoomButtons.ShopButton.gameObject.SetActive(false);
            ordinate = ShopCameraOrdinate;
        }

        // Only the camera's y changes; x and z are kept.
        desiredCameraPosition = new Vector3(Camera.main.transform.position.x, ordinate, Camera.main.transform.position.z);
    }

    void UpdateCameraPosition()
    {
        if( desiredCameraPosition != Vector3.zero)
        {
            // Each frame the camera moves 10% of the remaining gap, e.g. from 0.3 toward -9.2 the
            // first step reaches -0.65; it stops once within 0.1.
            if( Mathf.Abs(desiredCameraPosition.y - Camera.main.transform.position.y) > 0.1)
            {
                Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, desiredCameraPosition, 0.1f);
            }
            else
            {
                desiredCameraPosition = Vector3.zero;
            }
        }
    }
}
