/// <summary>
/// Loot a hero brings back from the dungeon: m_count pieces of one type and quality.
/// </summary>
public class Item
{
    public ItemType m_type;
    public ItemQuality m_quality;
    public int m_count;
}
