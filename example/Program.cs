// The host's part: builds the scene's objects as the scene file would hold them (blank sprites
// stand in for the art), runs the frames and calls what the scene's buttons and pointer events call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Runs the example as a console session: builds the scene in code, runs fixed frames and calls
/// public script methods named on each input line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every Host.Frame advances the game clock by this much, and Wait turns seconds into whole
    /// frames of it, so 15 seconds are 750 frames.
    /// </summary>
    const float FRAME_TIME = 0.02f;

    /// <summary>
    /// Holds the text last printed for each Text component, so Report prints only what changed. It
    /// is keyed by component, so two objects with the same name are tracked apart.
    /// </summary>
    static Dictionary<Text, string> s_shown = new Dictionary<Text, string>();
    static float s_cameraY;

    public static void Main()
    {
        // Makes float.Parse in the wait command and the camera's "0.##" format use a dot for
        // decimals on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A fixed seed, so that the README's session plays the same each time.
        Random.InitState(1);
        BuildScene();
        s_cameraY = Camera.main.transform.position.y;
        // One frame runs before the first report, so Start has run on every active script and
        // their first texts are set.
        Host.Frame(FRAME_TIME);
        Report();
        // Reads commands until input ends: either "wait" and a number of seconds, or the words
        // that Press takes.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                if (words[0] == "wait")
                {
                    // A wait with no number, or with one that does not parse, throws here and is
                    // printed below like any other failure.
                    Wait(float.Parse(words[1]));
                }
                else
                {
                    Press(words);
                    // Runs one frame after the call, so Update sees what the call changed before
                    // Report prints.
                    Host.Frame(FRAME_TIME);
                }
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps whatever the called method throws in a
                // TargetInvocationException. Unwrapping it prints the game's own exception type
                // and message, and the loop goes on to the next line.
                e = e.InnerException ?? e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Report();
        }
    }

    public static void Wait(float seconds)
    {
        // MathF.Round rounds halves to even, so 0.01 seconds (half a frame) runs no frame, while
        // 2.1 seconds run 105 frames.
        for (int i = 0; i < MathF.Round(seconds / FRAME_TIME); i++)
        {
            Host.Frame(FRAME_TIME);
        }
    }

    /// <summary>
    /// words: an active object's name, a public method of one of its scripts, and its number.
    /// </summary>
    static void Press(string[] words)
    {
        // GameObject.Find sees only active objects, so an object that is hidden cannot be pressed.
        var target = GameObject.Find(words[0]) ?? throw new ArgumentException("no active object " + words[0]);
        // The first script on the object that has a public method of that name takes the press. If
        // no script has one, First throws InvalidOperationException; if the name is overloaded,
        // GetMethod throws AmbiguousMatchException.
        var script = target.GetComponents<MonoBehaviour>().First(s => s.GetType().GetMethod(words[1]) != null);
        // Each further word is parsed as an int, so only int parameters can be filled, and a wrong
        // count makes Invoke throw.
        script.GetType().GetMethod(words[1]).Invoke(script, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
    }

    /// <summary>
    /// Prints each visible Text that appeared, changed or went away, and the camera when it moved.
    /// </summary>
    static void Report()
    {
        // Only Texts on objects active in the hierarchy are found, so hiding an object reports its
        // Texts as gone, and showing it again prints them anew.
        var visible = Object.FindObjectsOfType<Text>();
        // ToList takes the keys first, because Except reads s_shown lazily and removing from it
        // during that read would throw.
        foreach (var text in s_shown.Keys.Except(visible).ToList())
        {
            Console.WriteLine(text.gameObject.name + " (gone)");
            s_shown.Remove(text);
        }
        foreach (var text in visible.Where(t => !s_shown.TryGetValue(t, out var old) || old != t.text))
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
            s_shown[text] = text.text;
        }
        // The comparison is exact, so any move at all is printed, rounded to at most two decimals.
        if (Camera.main.transform.position.y != s_cameraY)
        {
            s_cameraY = Camera.main.transform.position.y;
            Console.WriteLine("camera: " + s_cameraY.ToString("0.##"));
        }
    }

    public static void BuildScene()
    {
        // Clears the objects of any earlier scene and resets the clock, so the tests can build the
        // scene afresh each time.
        Host.NewScene();
        Add<Camera>("Main Camera", null).transform.position = new Vector3(0, 0.3f, -10);

        // The prefab holder is inactive, so the hero and goblin prefabs under it never start,
        // never update and never turn up in Find. Instantiate copies a prefab's own active flag
        // and gives no parent unless one is passed, so clones made from these prefabs are active.
        var prefabs = Add<Transform>("prefabs", null, false);
        var heroPrefab = Add<SpriteRenderer>("hero", prefabs).gameObject;
        heroPrefab.AddComponent<HeroChar>();
        var look = heroPrefab.AddComponent<RandomSpriteSwaper>();
        look.sprites = Enumerable.Range(1, 4).Select(i => new Sprite { name = "look" + i }).ToList();
        // The head is a child of the prefab, so Instantiate points each clone's m_secondSprite at
        // that clone's own head. HeroChar.GetHeadSprite finds that head by the name "head".
        look.m_secondSprite = Add<SpriteRenderer>("head", heroPrefab.transform);
        var goblinPrefab = Add<SpriteRenderer>("goblin", prefabs).gameObject;

        var shop = Add<Shop>("Shop", null);
        shop.m_heroChar_prefab = heroPrefab;
        shop.m_spawnPos = Add<Transform>("spawn", shop.transform);
        // HeroChar walks back to this point when it leaves the line; it lies six units below the
        // shop.
        shop.m_spawnPos.position = new Vector3(0, -6, 0);
        Add<Transform>("kitchenLight", shop.transform, false);
        shop.m_heroesCount = Label("shopHeroes", shop.transform);
        shop.m_audio = shop.gameObject.AddComponent<AudioSource>();
        shop.m_wilhelm = new AudioClip { name = "wilhelm" };
        shop.m_startHeroCount = 2;

        shop.RoomButtons = Add<RoomButtons>("RoomButtons", null);
        shop.RoomButtons.KitchenButton = WithText(Add<Button>("kitchenButton", shop.RoomButtons.transform, false), "Kitchen");
        shop.RoomButtons.ShopButton = WithText(Add<Button>("shopButton", shop.RoomButtons.transform, false), "Shop");

        var trade = Add<TradeGUI>("TradeGUI", null);
        var panel = trade.transform;
        shop.m_TradeGUI = trade.gameObject;
        trade.m_heroName = Label("heroName", panel);
        trade.m_headIcon = Add<Image>("headIcon", panel);
        trade.m_heroLvl = Label("heroLevel", panel);
        trade.m_expBar = Add<RectTransform>("expBar", panel);
        trade.m_item1 = WithText(Add<ItemGUI>("item1", panel));
        trade.m_item2 = WithText(Add<ItemGUI>("item2", panel));
        trade.m_item3 = WithText(Add<ItemGUI>("item3", panel));
        trade.m_item4 = WithText(Add<ItemGUI>("item4", panel));
        trade.m_souls = Label("souls", panel);
        var hearts = Add<HeartsTradeGUI>("hearts", Add<Transform>("health", Add<Transform>("shop", panel)));
        // Makes ten images, heart1 to heart10, to match HeartPress's numbering from 1 and the ten
        // hearts that make a return sure. Set is needed because m_hearts is private.
        Set(hearts, "m_hearts", Enumerable.Range(1, 10).Select(i => Add<Image>("heart" + i, hearts.transform)).ToArray());
        trade.m_heroHearts = shop.m_healGUI = hearts;
        trade.m_returnChance = WithText(Add<ReturnChance>("returnChance", panel));
        trade.m_popup = WithText(Add<RectTransform>("popup", panel, false));
        trade.m_popup.gameObject.AddComponent<Popup>();
        trade.m_cros1 = Add<Image>("cross1", panel);
        trade.m_cros2 = Add<Image>("cross2", panel);

        var kitchen = Add<KitchenManager>("kitchen", null);
        kitchen.TotalHearts = 5;
        var pot1 = AddPot("pot1", kitchen.transform, goblinPrefab);
        // pots is private, so it is set by reflection like the other serialized fields.
        Set(kitchen, "pots", new[]
        {
            new KitchenManager.PotSettings { pot = pot1, initialCost = 10, rateGrowth = 1.5f, initialProductivity = 1, cooldown = 2 },
            new KitchenManager.PotSettings { pot = AddPot("pot2", kitchen.transform, goblinPrefab), initialCost = 50, rateGrowth = 1.6f, initialProductivity = 5, cooldown = 5 },
        });
        var sidePot = pot1.gameObject.AddComponent<SidePot>();
        sidePot.pot = pot1;
        sidePot.levelText = Label("sideLevel", pot1.transform);
        sidePot.heartsText = Label("sideHearts", pot1.transform);
        sidePot.levelUpCostText = Label("sideCost", pot1.transform);

        var stats1 = Add<StatsLeft>("stats1", null);
        stats1.gameObject.AddComponent<Animator>();
        Set(stats1, "kitchenManager", kitchen);
        Set(stats1, "heartCountText", Label("heartCount", stats1.transform));
        Set(stats1, "heartIncomeText", Label("heartIncome", stats1.transform));
        Set(stats1, "m_bar", Add<Transform>("heartBar", stats1.transform));

        var stats2 = Add<StatsRight>("stats2", null);
        stats2.gameObject.AddComponent<Animator>();
        Set(stats2, "kitchenManager", kitchen);
        Set(stats2, "essenceCountText", Label("essenceCount", stats2.transform));
        var heroes = Label("heroes", stats2.transform);
        Set(stats2, "heroCountText", heroes);
        Label("hero_pice", heroes.transform, "a hero costs " + Shop.HERO_PRICE + " hearts").gameObject.SetActive(false);
    }

    static Pot AddPot(string name, Transform kitchen, GameObject goblinPrefab)
    {
        var pot = Add<Pot>(name, kitchen);
        var bowl = Add<Transform>("pot", pot.transform);
        // The bowl's parts start inactive and are reached by path, for example pot/soup.
        foreach (var part in new[] { "soup", "fire_ps", "bubbles" })
        {
            Add<Transform>(part, bowl, false);
        }
        Add<Transform>("goblin", pot.transform, false);
        var heartsIncome = Add<Transform>("heartsIncome", pot.transform, false);
        var progress = Add<RectTransform>(name + "Progress", pot.transform).gameObject.AddComponent<Progress>();
        Set(progress, "progressBarFiller", Add<Transform>("filler", progress.transform));
        Set(pot, "goblinDistance", 1f);
        Set(pot, "goblinPrefab", goblinPrefab);
        Set(pot, "heartsIncome", heartsIncome.gameObject);
        Set(pot, "levelText", Label(name + "Level", pot.transform, "LVL 0"));
        Set(pot, "incomeText", Label(name + "Income", heartsIncome));
        Set(pot, "levelCostText", Label(name + "Cost", pot.transform));
        Set(pot, "progressBar", progress);
        return pot;
    }

    static T WithText<T>(T component, string text = "") where T : Component
    {
        component.gameObject.AddComponent<Text>().text = text;
        return component;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        var component = new GameObject(name).AddComponent<T>();
        component.transform.parent = parent;
        // Passing false hides the object and everything under it from Find, Report and the frame
        // loop.
        component.gameObject.SetActive(active);
        return component;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        return WithText(Add<Transform>(name, parent), text).GetComponent<Text>();
    }

    /// <summary>
    /// Sets a serialized field, as loading the scene would.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // GetField with NonPublic does not find private fields of a base class. A wrong name makes
        // GetField return null, and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
