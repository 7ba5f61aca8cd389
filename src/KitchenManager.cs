/*
 * Keeps the hearts and essence totals, gives each pot its cost, growth, productivity, cooldown and
 * this manager in Start, and sums the pots' hearts per second.
 */
using UnityEngine;

/// <summary>
/// Holds the player's hearts and essence, and gives each pot its settings at Start.
/// </summary>
public class KitchenManager : MonoBehaviour
{
    [System.Serializable]
    public class PotSettings
    {
        public Pot pot;
        public float initialCost;
        public float rateGrowth;
        public float initialProductivity;
        public int cooldown;
    }

    public float TotalHearts;
    public int TotalEssence;

    [SerializeField]
    private PotSettings[] pots;

    /// <summary>
    /// Recomputed on each read from the HeartsPerSecond of every listed pot; an empty list gives 0.
    /// </summary>
    public float TotalIncomePerSecond
    {
        get
        {
            float total = 0;
            foreach (var settings in pots)
            {
                total += settings.pot.HeartsPerSecond;
            }
            return total;
        }
    }

    private void Start()
    {
        foreach (var settings in pots)
        {
            settings.pot.SetProperties(settings.initialCost, settings.rateGrowth, settings.initialProductivity, settings.cooldown, this);
        }
    }
}
