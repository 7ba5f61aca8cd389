using UnityEngine;

/// <summary>
/// A hero goes down into the dungeon; each time it comes back alive it brings loot to the shop.
/// </summary>
public class Hero
{
    public const int START_HEALTH = 5;
    public const int EXP_PER_LEVEL = 100;

    // The chance to find an item of each ItemQuality on a trip.
    static readonly float[] LOOT_CHANCE = { 1f, 0.5f, 0.2f, 0.05f };
    static readonly string[] FIRST_NAMES = { "Aldo", "Brenna", "Cole", "Dagny", "Egil" };
    static readonly string[] LAST_NAMES = { "Ashford", "Crow", "Ironside", "Stone" };

    public string m_firstName;
    public string m_lastName;
    public int m_lvl;
    public int m_health;
    public HeroState m_state;

    Shop m_shop;
    int m_exp;
    float m_tripTime;
    Item[] m_items = new Item[LOOT_CHANCE.Length];

    public void Init(Shop shop)
    {
        m_shop = shop;
        m_firstName = FIRST_NAMES[Random.Range(0, FIRST_NAMES.Length)];
        m_lastName = LAST_NAMES[Random.Range(0, LAST_NAMES.Length)];
        m_lvl = 1;
        m_health = START_HEALTH;
        GoToDungeon();
    }

    /// <summary>
    /// Starts a trip of 5 to 10 seconds; the HeroChar calls it once it has walked out of the shop.
    /// </summary>
    public void GoToDungeon()
    {
        m_state = HeroState.IN_DUNGEON;
        m_tripTime = Random.Range(5f, 10f);
    }

    public void Update()
    {
        if (m_state != HeroState.IN_DUNGEON)
        {
            return;
        }
        m_tripTime -= Time.deltaTime;
        if (m_tripTime > 0)
        {
            return;
        }

        if (Random.Range(0, 100) >= ReturnChance.GetChance(m_health))
        {
            m_shop.RemoveHero(this);
            return;
        }

        m_health = System.Math.Max(0, m_health - Random.Range(1, 3));
        m_exp += Random.Range(20, 60);
        if (m_exp >= EXP_PER_LEVEL)
        {
            m_exp -= EXP_PER_LEVEL;
            m_lvl++;
        }
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i] = null;
            if (Random.Range(0f, 1f) < LOOT_CHANCE[i])
            {
                m_items[i] = new Item { m_type = (ItemType)Random.Range(0, (int)ItemType.secret_one + 1), m_quality = (ItemQuality)i, m_count = Random.Range(1, 4) };
            }
        }
        m_state = HeroState.IN_SHOP;
        m_shop.CreateHeroChar(this);
    }

    public float GetExpPrc()
    {
        return (float)m_exp / EXP_PER_LEVEL;
    }

    /// <summary>
    /// The item of that quality from the last trip, or null.
    /// </summary>
    public Item GetItem(ItemQuality quality)
    {
        return m_items[(int)quality];
    }
}
