/*
 * xUnit tests that build the example scene with seed 3, run frames through Program.Wait and check
 * the texts, positions, colours and totals the scripts leave, along with lines the stubs print to
 * a captured console. Parallel runs are off because the scene, the random generator, the clock and
 * Console output are static and shared. OpenTrade waits 15 seconds so the heroes are back and
 * lined up before a trade opens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and plays; with seed 3 both heroes come back from their first trip.
public class GameTests
{
    /// <summary>
    /// Captures all console output, including lines the stubs' Animator and AudioSource print, such
    /// as "stats1: no_money".
    /// </summary>
    readonly StringWriter m_log = new StringWriter();
    readonly Shop m_shop;
    readonly KitchenManager m_kitchen;

    public GameTests()
    {
        Console.SetOut(m_log);
        Random.InitState(3);
        Program.BuildScene();
        // Runs one frame, so the scene's active scripts have run Start before a test acts.
        Program.Wait(0.02f);
        m_shop = Find<Shop>("Shop");
        m_kitchen = Find<KitchenManager>("kitchen");
    }

    /// <summary>
    /// Throws NullReferenceException for an object that is missing or inactive, so tests that
    /// expect no object call GameObject.Find directly.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Find<Text>(name).text;

    TradeGUI OpenTrade()
    {
        Program.Wait(15);
        m_shop.OpenTrade();
        return Find<TradeGUI>("TradeGUI");
    }

    [Fact]
    public void HeroesComeBackAndLineUp()
    {
        Program.Wait(15);
        var chars = Object.FindObjectsOfType<HeroChar>();
        // Place 1 is one Shop.Y_OFFSET below the shop at y 0 and place 2 is two, so these values
        // mean an offset of 0.75. Exact floats work because MoveTowards ends on the target itself.
        Assert.Equal(new[] { -1.5f, -0.75f }, chars.Select(c => c.transform.position.y).OrderBy(y => y));
        Assert.All(chars, c => Assert.Contains(c.GetHeadSprite(), c.GetComponent<RandomSpriteSwaper>().sprites));
    }

    [Fact]
    public void TradePreviewShowsTheFrontHeroAndSumsSoulsByQuality()
    {
        var hero = OpenTrade().m_hero;
        Assert.Equal(hero.m_firstName + " " + hero.m_lastName, Text("heroName"));
        Assert.Equal(hero.m_health * 10 + "%", Text("returnChance"));
        int[] prices = { 10, 25, 100, 500 };
        int souls = 0;
        for (int i = 0; i < 4; i++)
        {
            var item = hero.GetItem((ItemQuality)i);
            // A slot with no item stays hidden, so Find gives null and both sides are null.
            Assert.Equal(item?.m_count.ToString(), GameObject.Find("item" + (i + 1))?.GetComponent<Text>().text);
            // Souls are each count times its quality's price; for example, 3 items of the first
            // quality and 1 of the second give 3×10 + 1×25 = 55.
            souls += item?.m_count * prices[i] ?? 0;
        }
        Assert.Equal(souls + "", Text("souls"));
    }

    [Fact]
    public void HeartOfferFollowsThePressedHeartAndTheCrossResetsIt()
    {
        var trade = OpenTrade();
        var hearts = Find<HeartsTradeGUI>("hearts");
        int health = trade.m_hero.m_health;
        // HeartPress subtracts the hero's health, so pressing two hearts past it offers 2, and the
        // chance shows two more hearts.
        hearts.HeartPress(health + 2);
        Assert.Equal(2, hearts.m_offer);
        Assert.Equal((health + 2) * 10 + "%", Text("returnChance"));
        Assert.Equal(HeartsTradeGUI.HEART_GHOST_COLOR, Find<Image>("heart" + (health + 2)).color);
        trade.DeselectCros();
        Assert.Equal(Color.black, Find<Image>("cross1").color);
        trade.CrossPress();
        trade.DeselectCros();
        Assert.Equal(0, hearts.m_offer);
        Assert.Equal(Color.red, Find<Image>("cross1").color);
        hearts.HeartPress(health + 2);
        // A heart within the hero's health offers none and replaces the earlier offer.
        hearts.HeartPress(health);
        Assert.Equal(0, hearts.m_offer);
    }

    [Fact]
    public void PopupShowsTheItemOfTheSlot()
    {
        var trade = OpenTrade();
        trade.ShowPopup(1);
        var item = trade.m_hero.GetItem(ItemQuality.NORMAL);
        Assert.Equal(item.m_type + " (NORMAL) x" + item.m_count, Text("popup"));
        trade.HidePopup();
        Assert.Null(GameObject.Find("popup"));
    }

    [Fact]
    public void DealHealsTheHeroPaysSoulsAndMovesTheLineUp()
    {
        var trade = OpenTrade();
        var hero = trade.m_hero;
        int health = hero.m_health;
        Find<HeartsTradeGUI>("hearts").HeartPress(health + 2);
        m_shop.ReleaseHeroChar();
        // The 5 hearts at the start, less the 2 offered.
        Assert.Equal(3, m_kitchen.TotalHearts);
        Assert.Equal(health + 2, hero.m_health);
        Assert.Equal(trade.m_totalGold, m_kitchen.TotalEssence);
        Assert.NotNull(GameObject.Find("kitchenButton"));
        Program.Wait(4);
        // The released hero has walked off, and the other has moved up to place 1.
        Assert.Equal(-0.75f, Assert.Single(Object.FindObjectsOfType<HeroChar>()).transform.position.y);
        // The next hero's trade opens with no offer, so its deal charges none.
        m_shop.OpenTrade();
        m_shop.ReleaseHeroChar();
        Assert.Equal(3, m_kitchen.TotalHearts);
    }

    [Fact]
    public void BuyingAHeroCostsTwentyHearts()
    {
        m_kitchen.TotalHearts = 25;
        m_shop.BuyHero();
        Program.Wait(0.02f);
        // 25 less the hero price of 20; the frame lets the hero count update.
        Assert.Equal(5, m_kitchen.TotalHearts);
        Assert.Equal("3", Text("heroes"));
    }

    [Fact]
    public void TooFewHeartsOrEssenceChangeNothing()
    {
        var trade = OpenTrade();
        Find<HeartsTradeGUI>("hearts").HeartPress(10);
        m_shop.ReleaseHeroChar();
        m_shop.BuyHero();
        Find<Pot>("pot1").LevelUp();
        // Split gives one more piece than there are matches, so this counts the lines.
        Assert.Equal(2, m_log.ToString().Split("stats1: no_money").Length - 1);
        Assert.Equal(5, m_kitchen.TotalHearts);
        Assert.Equal(0, Find<Pot>("pot1").Level);
        Assert.Same(trade, Find<TradeGUI>("TradeGUI"));
    }

    [Fact]
    public void ToggleRoomPansTheCameraAndSwapsTheButtons()
    {
        m_shop.ToggleRoom();
        Program.Wait(2);
        Assert.InRange(Camera.main.transform.position.y, -9.3f, -9.1f);
        Assert.NotNull(GameObject.Find("shopButton"));
        m_shop.ToggleRoom();
        Program.Wait(2);
        Assert.InRange(Camera.main.transform.position.y, 0.2f, 0.4f);
    }

    [Fact]
    public void LevelledPotCooksHeartsAndItsPriceRoundsHalfToEven()
    {
        m_kitchen.TotalEssence = 25;
        var pot = Find<Pot>("pot1");
        pot.LevelUp();
        Assert.Equal(15, m_kitchen.TotalEssence);
        Assert.NotNull(GameObject.Find("goblin(Clone)"));
        Assert.True(pot.transform.Find("pot/soup").gameObject.activeSelf);
        Program.Wait(2.1f);
        // 2.1 seconds are 105 frames, enough for pot1's 2-second cooldown to pass once: 5 + 1.
        Assert.Equal(6, m_kitchen.TotalHearts);
        pot.LevelUp();
        // A price of 22.5 rounds to the even 22, as Mathf.RoundToInt does.
        Assert.Equal(22, pot.NextLevelPrice);
        Assert.Equal(2, pot.CurrentHeartIncome);
    }

    [Fact]
    public void StatsShowHeartsIncomeEssenceAndHeroHelp()
    {
        m_kitchen.TotalEssence = 10;
        Find<Pot>("pot1").LevelUp();
        Program.Wait(0.02f);
        Assert.Equal("5", Text("heartCount"));
        // pot1 at level 1 makes 1 heart every 2 seconds, which is 0.5 per second, shown per minute
        // as 30.
        Assert.Equal("30 / min", Text("heartIncome"));
        Assert.Equal("0", Text("essenceCount"));
        Find<StatsRight>("stats2").ShowHeroHelp();
        Assert.NotNull(GameObject.Find("hero_pice"));
    }

    [Fact]
    public void HeroWithNoHealthDoesNotComeBack()
    {
        // With no health the return chance is 0, so Random.Range(0, 100) >= 0 always holds and the
        // hero is removed.
        OpenTrade().m_hero.m_health = 0;
        m_shop.ReleaseHeroChar();
        Program.Wait(15);
        Assert.Contains("stats2: blink", m_log.ToString());
        Assert.Equal("1", Text("heroes"));
    }
}
