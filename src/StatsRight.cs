/*
 * Each frame, shows total essence and copies the shop's hero-count label; it also toggles a hero
 * help child.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsRight : MonoBehaviour
{
    [SerializeField]
    private KitchenManager kitchenManager;
    [SerializeField]
    private Text essenceCountText;
    [SerializeField]
    private Text heroCountText;

    private void Update()
    {
        essenceCountText.text = kitchenManager.TotalEssence.ToString();
        // Copies the Shop object's label text instead of counting heroes, so both show the same
        // string.
        heroCountText.text = GameObject.Find("Shop").GetComponent<Shop>().m_heroesCount.text;
    }
    public void ShowHeroHelp()
    {
        // The child path must exist under this object, or Find returns null and SetActive throws.
        transform.Find("heroes/hero_pice").gameObject.SetActive(true);
    }
    public void HideHeroHelp()
    {
        transform.Find("heroes/hero_pice").gameObject.SetActive(false);
    }
}
