using UnityEngine;

/// <summary>
/// A hero in the shop: it walks in to its place in line, waits for the trade, then walks out.
/// </summary>
public class HeroChar : MonoBehaviour
{
    [SerializeField]
    private float m_speed = 2f;

    public Hero hero;

    private Shop m_shop;
    private int m_posInLine;
    private HeroCharState m_state;

    public void Init(Shop shop, int posInLine, Hero hero)
    {
        m_shop = shop;
        this.hero = hero;
        RandomSpriteSwaper look = GetComponent<RandomSpriteSwaper>();
        look.SetSpriteIndex(Random.Range(0, look.sprites.Count));
        UpdatePosInLine(posInLine);
    }

    private void Update()
    {
        if (m_state == HeroCharState.TAKE_PLACE_IN_LINE)
        {
            // Places stand Shop.Y_OFFSET apart below the shop's counter, place 1 at the front.
            if (WalkTo(m_shop.transform.position + new Vector3(0, -Shop.Y_OFFSET * m_posInLine, 0)))
            {
                m_state = HeroCharState.WAIT_IN_LINE;
            }
        }
        else if (m_state == HeroCharState.EXIT_SHOP && WalkTo(m_shop.m_spawnPos.position))
        {
            hero.GoToDungeon();
            m_shop.DestroyHeroChar(gameObject);
        }
    }

    private bool WalkTo(Vector3 target)
    {
        transform.position = Vector3.MoveTowards(transform.position, target, m_speed * Time.deltaTime);
        return transform.position == target;
    }

    public bool ReadyTrade()
    {
        return m_state == HeroCharState.WAIT_IN_LINE;
    }

    public Sprite GetHeadSprite()
    {
        return transform.Find("head").GetComponent<SpriteRenderer>().sprite;
    }

    public void ExitShop()
    {
        m_state = HeroCharState.EXIT_SHOP;
    }

    public void UpdatePosInLine(int posInLine)
    {
        m_posInLine = posInLine;
        m_state = HeroCharState.TAKE_PLACE_IN_LINE;
    }
}
