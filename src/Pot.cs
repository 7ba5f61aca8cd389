/*
 * A kitchen pot that, once bought, adds heart income to the KitchenManager on a fixed cycle and
 * can be levelled up with essence. SetProperties must run before Update or LevelUp, because it
 * supplies the KitchenManager and the cost and income parameters. LevelUp spends essence, spawns a
 * goblin near the pot and, on the first purchase, turns on the pot's visuals and starts the timer.
 * From then on Update pays CurrentHeartIncome each Cooldown seconds and drives the progress bar
 * between payouts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Pot : MonoBehaviour
{
    [SerializeField]
    private float goblinDistance;

    [SerializeField]
    private GameObject goblinPrefab;

    [SerializeField]
    private GameObject heartsIncome;

    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text incomeText;
    [SerializeField]
    private Text levelCostText;

    [SerializeField]
    private Progress progressBar;


    public int Cooldown { get; private set; }
    public int Level { get; private set; }
    public int NextLevelPrice
    {
        get
        {
            // Geometric cost curve: with initialCost 10 and rateGrowth 1.5, Level 3 gives 10 ×
            // 3.375 = 33.75, rounded to 34.
            return Mathf.RoundToInt(initialCost * Mathf.Pow(rateGrowth, Level));
        }
    }
    public float CurrentHeartIncome
    {
        get
        {
            // Income grows linearly with Level and is rounded to two decimals, so an unbought pot
            // (Level 0) yields 0.
            return (float)Math.Round(initialProductivity * Level, 2);
        }
    }
    public float HeartsPerSecond
    {
        get
        {
            // Income spread over one cycle, e.g. 1.5 hearts every 3 seconds gives 0.5 per second.
            return CurrentHeartIncome / Cooldown;
        }
    }
    private KitchenManager kitchenManager;

    private float initialCost;
    private float rateGrowth;
    private float initialProductivity;

    private float levelUpPriceGrowRatio;

    /// <summary>
    /// Time of the last payout, or of the first level-up, measured against Cooldown.
    /// </summary>
    private float lastTime;


    public void SetProperties(float initialCost, float rateGrowth, float initialProductivity, int cooldown, KitchenManager kitchenManager)
    {
        this.initialCost = initialCost;
        this.rateGrowth = rateGrowth;
        this.initialProductivity = initialProductivity;
        this.kitchenManager = kitchenManager;

        Cooldown = cooldown;

        // Level is still 0 here, so the label shows the first purchase price, initialCost rounded.
        levelCostText.text = NextLevelPrice.ToString();
    }

    private void Start()
    {

    }

    private void Update()
    {
        // Pots that have not been bought yet neither pay out nor move their bar.
        if (Level > 0)
        {
            float deltaTime = Time.time - lastTime;

            if (deltaTime > Cooldown)
            {
                lastTime = Time.time;

                // The total is rounded to two decimals after each payout, so repeated float
                // additions stay at two places.
                kitchenManager.TotalHearts = (float)Math.Round(kitchenManager.TotalHearts + CurrentHeartIncome, 2);
                progressBar.SetPercentage(0);
            }
            else
            {
                progressBar.SetPercentage(deltaTime / Cooldown);
            }
        }
    }


    public void LevelUp()
    {
        int price = NextLevelPrice;
        // Not enough essence makes the call return with no change and no feedback.
        if(price > kitchenManager.TotalEssence)
        {
            return;
        }

        kitchenManager.TotalEssence -= price;

        GameObject newGoblin = Instantiate(goblinPrefab);
        // A random direction scaled to goblinDistance places each new goblin on a circle around
        // the pot.
        Vector2 randomDirection = UnityEngine.Random.insideUnitCircle.normalized * goblinDistance;

        newGoblin.transform.position = (Vector2)transform.position + randomDirection;

        // This check runs before Level++, so it fires only on the purchase that takes the pot from
        // 0 to 1.
        if (Level == 0)
        {
            ActivateGoblin();
            ActivateStats();

            lastTime = Time.time;
        }

        Level++;
        levelText.text = String.Format("LVL {0}", Level);
        incomeText.text = CurrentHeartIncome.ToString();
        // After the increment the cost label shows the price of the following level.
        levelCostText.text = NextLevelPrice.ToString();
    }

    private void ActivateGoblin()
    {
        // These child paths must exist under the pot, or Find returns null and SetActive throws.
        transform.Find("pot").Find("soup").gameObject.SetActive(true);
        transform.Find("goblin").gameObject.SetActive(true);
        transform.Find("pot/fire_ps").gameObject.SetActive(true);
        transform.Find("pot/bubbles").gameObject.SetActive(true);
    }

    private void ActivateStats()
    {
        heartsIncome.gameObject.SetActive(true);
    }
}
