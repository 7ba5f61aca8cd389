/*
 * Mirrors a Pot's level, current heart income and next level-up price into three labels every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SidePot : MonoBehaviour
{
    public Pot pot;

    public Text levelText;
    public Text heartsText;
    public Text levelUpCostText;

    private void Update()
    {
        levelText.text = $"Level: {pot.Level}";
        heartsText.text = $"Hearts: {pot.CurrentHeartIncome}";
        levelUpCostText.text = $"Level Up Cost: {pot.NextLevelPrice}";
    }
}
