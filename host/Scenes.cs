/*
 * Builds each scene of the game from code whenever EngineLoop asks for one. Start sets the
 * invariant culture, resets the engine, loads PlayerPrefs and the shop section of DataBase.xml,
 * registers Build as EngineLoop.SceneBuilder and loads the room. Build sets Loaded, then calls
 * BuildRoom for scene 0 or BuildGame for any other index. BuildRoom creates the managers, the fox
 * and the canvas panels and links their script fields to one another, and BuildGame does the same
 * for a mini-game's HUD. The shop XML that Start stores is shared state read by Items, Foods and
 * Potions, so Start must run before any of them. Small helpers create child objects and fill
 * script fields, many of them by reflection on public field names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the Unity scenes hold them: scene 0 is the room, 1 to 6 a
/// mini-game's screen, in MiniGameName order. Art and sounds are blank named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene 0 is the room; BuildGame treats scene n as MiniGameName value n−1.
    /// </summary>
    public const int Room = 0;

    /// <summary>The food categories, eight foods each in DataBase.xml's order.</summary>
    public static readonly string[] Categories = { "Breakfast", "Dinner", "Drinks", "Fruit", "Snack", "Sweets" };
    /// <summary>
    /// These names are the fox's clothing slot names and also name the wardrobe scrolls.
    /// </summary>
    public static readonly string[] Slots = { "glasses", "scarf", "ears", "paws" };

    /// <summary>
    /// Set only by Start; until then it is null and Items throws.
    /// </summary>
    private static XElement shop;

    /// <summary>
    /// Returns the "component" children of the named list; a list name missing from the XML throws.
    /// </summary>
    public static IEnumerable<XElement> Items(string list) => shop.Element(list).Elements("component");
    /// <summary>
    /// The XML is read again on each call, and the values come in document order.
    /// </summary>
    public static string[] Foods => Items("food").Select(e => e.Value).ToArray();
    /// <summary>
    /// Category c takes foods c×8 to c×8+7, so category 2 (Drinks) gets foods 16 to 23. If there
    /// are fewer foods, the list is short or empty.
    /// </summary>
    private static IEnumerable<string> FoodsIn(int category) => Foods.Skip(category * 8).Take(8);
    public static string[] Potions => Items("potion").Select(e => e.Value).ToArray();

    /// <summary>Starts the game with its PlayerPrefs file: loads the room and runs its first frame.</summary>
    public static void Start(string prefsPath)
    {
        // The invariant culture makes numbers print and parse with a dot on any machine, which
        // Show's output and the command parsing rely on.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineLoop.Reset();
        PlayerPrefs.path = prefsPath;
        // Reload reads the file named in path, so path has to be set first.
        PlayerPrefs.Reload();
        shop = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "DataBase.xml")).Root.Element("shop");
        // Each coin pack with a RUB attribute gets a price string keyed by its product id. The id
        // is the fixed prefix plus the lower-cased title, built the same way as at the coin
        // buttons below. For example, title Pack1 with RUB 99 gives the value "99 RUB".
        foreach (XElement pack in Items("coin").Where(e => e.Attribute("RUB") != null))
        {
            StoreStandIn.prices["ru.lordatec.foks." + pack.Value.ToLowerInvariant()] = pack.Attribute("RUB").Value + " RUB";
        }
        // The builder is registered before LoadScene, so that load can call Build.
        EngineLoop.SceneBuilder = Build;
        SceneManager.LoadScene(Room);
        EngineLoop.EndOfFrame();
        EngineLoop.Frame();
    }

    /// <summary>Set when a scene is built; the host clears it.</summary>
    public static bool Loaded;

    private static void Build(int scene)
    {
        // Set for every scene, room or game; Program clears it before each frame.
        Loaded = true;
        if (scene == Room)
        {
            BuildRoom();
        }
        else
        {
            // No range check is made here; any non-zero index becomes a mini-game screen.
            BuildGame(scene);
        }
    }

    /// <summary>
    /// The parent may be a GameObject or a Component; any other Object fails the cast. The object
    /// is parented before its active state is set, so inactive children start as hidden panels.
    /// </summary>
    private static GameObject Child(UnityEngine.Object parent, string name, bool active = true)
    {
        GameObject go = EngineLoop.NewRect(name);
        go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the new component rather than its object, so callers can set its fields right away.
    /// </summary>
    private static T Add<T>(UnityEngine.Object parent, string name, bool active = true) where T : Component, new() =>
        Child(parent, name, active).AddComponent<T>();

    /// <summary>
    /// The sprite carries only a name, which Show prints.
    /// </summary>
    private static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>Gives every empty Text and Image field of the script a child of its name.</summary>
    private static void Wire(Component script, params string[] only)
    {
        // Goes over the script's public fields. Only Text or Image fields that are still null are
        // filled, and when names are given, only fields with those names. Each child is named
        // after its field, so a field named LevelText gets a child named "LevelText".
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if ((f.FieldType == typeof(Text) || f.FieldType == typeof(Image)) && f.GetValue(script) == null && (only.Length == 0 || only.Contains(f.Name)))
            {
                GameObject go = Child(script, f.Name);
                f.SetValue(script, f.FieldType == typeof(Text) ? go.AddComponent<Text>() : (Component)go.AddComponent<Image>());
                if (f.FieldType == typeof(Image))
                {
                    // New Images start empty, so Show prints "fill 0" until a script sets them.
                    go.GetComponent<Image>().fillAmount = 0f;
                }
            }
        }
    }

    private static void Clips(Component script)
    {
        // Every public AudioClip field gets a clip named after the field; existing values are
        // overwritten.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(script, new AudioClip { name = f.Name });
        }
    }

    private static ConditionFoks When(Condition condition, string stat, int min, int max)
    {
        // The five maximum fields start at 100, and then the min and max of the one named stat are
        // set by field name. For example, When(tired, "Energy", 10, 29) sets minEnergy 10 and
        // maxEnergy 29. The stat name must match a field, or GetField returns null and SetValue
        // throws.
        var c = new ConditionFoks { name = condition.ToString(), condition = condition, maxHealth = 100, maxEnergy = 100, maxSatiety = 100, maxMood = 100, maxHygiene = 100 };
        typeof(ConditionFoks).GetField("min" + stat).SetValue(c, min);
        typeof(ConditionFoks).GetField("max" + stat).SetValue(c, max);
        return c;
    }

    private static FoksSpineController.FoksSlot Slot(string slot, string attachment, params Condition[] conditions) =>
        new FoksSpineController.FoksSlot { slot = slot, attachment = attachment, conditions = conditions };

    private static FoksSpineController.FoksAnimation Animation(string animation, int track, bool looping, float pause, params Condition[] conditions) =>
        new FoksSpineController.FoksAnimation { animation = animation, trackNumber = track, looping = looping, alpha = 1f, pauseDuration = pause, conditions = conditions };

    private static Button Click(GameObject go, params UnityEngine.Events.UnityAction[] calls)
    {
        // Listeners are added in the order given, so a click runs them in that order.
        Button button = go.AddComponent<Button>();
        foreach (var call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    private static void BuildRoom()
    {
        // The managers that keep themselves: one root, kept over scene loads; a second load's copy destroys itself.
        var managers = new GameObject("ProjectManagers");
        managers.AddComponent<ProjectManagers>();
        Add<ParameterManager>(managers, "ParameterManager");
        Add<MiniGameManager>(managers, "MiniGameManager");
        Add<ScoresObserver>(managers, "ScoresObserver");
        Add<NotifyController>(managers, "NotifyController");
        Add<OneSignalController>(managers, "OneSignalController");
        Add<Purchaser>(managers, "Purchaser");
        Add<PurchaseManager>(managers, "PurchaseManager");
        var music = Add<AudioSource>(managers, "SoundtrackScript");
        music.gameObject.AddComponent<SoundtrackScript>();
        // The soundtrack clip is set to loop.
        music.clip = new AudioClip { name = "soundtrack" };
        music.loop = true;

        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        // The camera sits at z −10, in front of the scene at z 0.
        camera.AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -10f);

        // The room: rooms, clouds, the fox and what sleep swaps.
        var room = new GameObject("Room");
        var navigation = room.AddComponent<NavigationRoom>();
        navigation.roomAnimator = Add<Animator>(room, "Rooms");
        var sleep = room.AddComponent<SleepManager>();
        for (int i = 1; i <= 2; i++)
        {
            var cloud = Add<SpriteRenderer>(room, "Cloud" + i);
            cloud.sprite = Art("cloud");
            // Clouds are placed at x = i×300 − 450, so Cloud1 is at −150 and Cloud2 at 150.
            cloud.transform.localPosition = new Vector3(i * 300f - 450f, 0f, 0f);
            var drift = cloud.gameObject.AddComponent<CloudAnimation>();
            drift.speedStatic = -20f;
            drift.deltaPalalat = 600f;
            drift.rangeScale = 10f;
        }
        var fox = Child(room, "Fox");
        fox.AddComponent<Collider2D>();
        var clickFox = fox.AddComponent<ClickFox>();
        fox.AddComponent<FreezeRotation>();
        var skeleton = Add<SkeletonAnimation>(fox, "Skeleton");
        skeleton.tag = "foksAnimation";
        clickFox.foksAnimation = skeleton;
        var spine = skeleton.gameObject.AddComponent<FoksSpineController>();
        spine.foksSkeleton = skeleton;
        spine.shouldCheck = true;
        spine.clothesSlots = Slots;
        // Energy bands are 30–100 for normal, 10–29 for tired and 0–9 for veryTired, so energy 25
        // is tired. Mood bands are 10–29 for sad and 0–9 for verySad. Satiety, hygiene and health
        // use 0–29 for hungry, dirty and sick.
        spine.foksConditions = new[]
        {
            When(Condition.normal, "Energy", 30, 100), When(Condition.tired, "Energy", 10, 29), When(Condition.veryTired, "Energy", 0, 9),
            When(Condition.hungry, "Satiety", 0, 29), When(Condition.sad, "Mood", 10, 29), When(Condition.verySad, "Mood", 0, 9),
            When(Condition.dirty, "Hygiene", 0, 29), When(Condition.sick, "Health", 0, 29)
        };
        // Open eyes go with normal; the tired eyes slot has no conditions.
        spine.defaultFoksSlot = Slot("eyes", "eyes_open", Condition.normal);
        spine.tiredFoksSlot = Slot("eyes", "eyes_tired");
        spine.foksSlots = new[] { Slot("dirt", "dirt", Condition.dirty), Slot("tears", "tears", Condition.sad, Condition.verySad), Slot("plaster", "plaster", Condition.sick) };
        // Idle loops on track 0 and the condition animations also use track 0, with a 4 s pause.
        // Blinking uses track 3 and hunger uses track 4.
        spine.blinkingAnimation = Animation("animation_fox_blink", 3, false, 3f, Condition.normal);
        spine.hungryAnimation = Animation("animation_fox_hungry", 4, false, 5f, Condition.hungry);
        spine.idleAnimation = Animation("animation_fox_idle", 0, true, 0f);
        spine.foksAnimations = new[]
        {
            Animation("animation_fox_tired", 0, false, 4f, Condition.tired), Animation("animation_fox_very_tired", 0, false, 4f, Condition.veryTired),
            Animation("animation_fox_sad", 0, false, 4f, Condition.sad), Animation("animation_fox_very_sad", 0, false, 4f, Condition.verySad)
        };
        // Night starts hidden and Day visible; the sleep lists below refer to both.
        var night = Child(room, "Night", false);
        var day = Child(room, "Day");

        // The screen.
        var canvas = EngineLoop.NewRect("Canvas");
        var canvasManager = canvas.AddComponent<CanvasManager>();
        var settings = Add<SettingsManager>(canvas, "SettingsManager");
        var sounds = Add<MainSoundManager>(canvas, "MainSoundManager");
        Clips(sounds);
        sounds.foksAudioSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.sourceTransform = sounds.transform;
        sounds.startTiredSuond = sounds.startSadSuond = 0.11f;
        sounds.endTiredSuond = sounds.endSadSuond = 3f;
        sounds.foksSkeleton = skeleton;
        var texts = canvas.AddComponent<TextManager>();
        var exit = canvas.AddComponent<ExitMenuScript>();
        Clips(canvas.AddComponent<LocalSounds>());
        // Every Text[] field of TextManager starts as an empty array instead of null. The
        // assignments at the end replace those that have labels.
        foreach (FieldInfo f in typeof(TextManager).GetFields().Where(f => f.FieldType == typeof(Text[])))
        {
            f.SetValue(texts, new Text[0]);
        }

        var bar = Child(canvas, "Bar");
        var parameter = bar.AddComponent<Parameter>();
        // Wire has to run first: the next lines read LevelText and the icon Images it creates, and
        // they would throw on nulls.
        Wire(parameter);
        parameter.LevelText.gameObject.AddComponent<LevelNow>();
        // The array order fixes the indices used below: 0 experience, 1 health, 2 energy, 3
        // satiety, 4 mood, 5 hygiene. The animator assignments that follow depend on this order.
        Image[] barIcons = { parameter.ExperienceIcon, parameter.HealthIcon, parameter.EnergyIcon, parameter.SatietyIcon, parameter.MoodIcon, parameter.HygieneIcon };
        Animator[] bars = barIcons.Select(i => i.gameObject.AddComponent<Animator>()).ToArray();
        var shopParameter = bar.AddComponent<ShopParameter>();
        shopParameter.Icons = barIcons;
        shopParameter.healthAnimator = bars[1];
        shopParameter.energyAnimator = bars[2];
        shopParameter.satietyAnimator = bars[3];
        shopParameter.moodAnimator = bars[4];
        shopParameter.hygieneAnimator = bars[5];
        Add<Animator>(bar, "ExperienceIcon").tag = "experienceIcon";
        Child(canvas, "HomeButton").tag = "homeButton";
        Child(canvas, "CoinButton").tag = "coinButton";

        var language = Child(canvas, "LanguageButton");
        var languageManager = language.AddComponent<LanguageManager>();
        languageManager.buttonImage = language.AddComponent<Image>();
        languageManager.flagSprites = new[] { Art("flag_ru_RU"), Art("flag_en_US") };
        languageManager.textSystem = texts;

        // The icon sprites are in the order coin, food, potion, which matches the iconIndex values
        // 1 for foods and 2 for potions below.
        var iconPrefab = EngineLoop.Prefab(new GameObject("Icon"));
        iconPrefab.AddComponent<Image>();
        iconPrefab.AddComponent<IconsAnimation>().iconsSprites = new[] { Art("coin_icon"), Art("food_icon"), Art("potion_icon") };

        // A single hidden NeedMoney panel is shared by every buy button.
        var needMoney = Child(canvas, "NeedMoney", false);
        Wire(needMoney.AddComponent<NeedMoneyMenu>());

        // The shop: foods by category, potions, the wardrobe and the coin packs.
        var shopPanel = Child(canvas, "Shop", false);
        texts.TabsShopObject = shopPanel;
        var header = Child(shopPanel, "Header");
        header.AddComponent<HorizontalLayoutGroup>();
        header.AddComponent<TextResizer>();
        // The header label comes first, followed by each tab's label; the list becomes
        // texts.shopMain at the end.
        var shopLabels = new List<Text> { Add<Text>(header, "Label") };
        var foodTab = Child(shopPanel, "Food");
        var foodLabels = new List<Text> { Add<Text>(foodTab, "Label") };
        var catalogLabels = new List<Text>();
        string[] foods = Foods;
        // Each category becomes a child holding eight food buttons. Each button has Buy, a Block
        // lock that starts hidden, and a click that calls Buy.Click.
        for (int c = 0; c < Categories.Length; c++)
        {
            var category = Child(foodTab.transform, Categories[c]);
            catalogLabels.Add(Add<Text>(category, "Label"));
            var names = new List<Text>();
            foreach (string food in FoodsIn(c))
            {
                var item = Child(category.transform, food);
                var buy = item.AddComponent<Buy>();
                Wire(buy);
                buy.needMoneyMenu = needMoney;
                buy.roomTransform = canvas.transform;
                buy.iconsPrefab = iconPrefab;
                buy.iconIndex = 1;
                names.Add(buy.Name);
                var block = item.AddComponent<Block>();
                block.Food = true;
                block.BlockIcon = Child(item, "Lock", false);
                block.LevelOpen = Add<Text>(block.BlockIcon, "Level");
                Click(item, buy.Click);
            }
            // The field name is the lower-cased category plus "Buttons", so Sweets fills
            // sweetsButtons. A missing field makes GetField return null, and SetValue then throws.
            typeof(TextManager).GetField(Categories[c].ToLowerInvariant() + "Buttons").SetValue(texts, names.ToArray());
        }

        // Only the Food tab starts visible; the Potions, Wardrobe and Coins tabs start hidden.
        var potionTab = Child(shopPanel, "Potions", false);
        shopLabels.Add(Add<Text>(potionTab, "Label"));
        var potionNames = new List<Text>();
        var potionDescriptions = new List<Text>();
        foreach (string potion in Potions)
        {
            var buy = Add<BuyPotion>(potionTab, potion);
            Wire(buy);
            buy.needMoneyMenu = needMoney;
            buy.roomTransform = canvas.transform;
            buy.iconsPrefab = iconPrefab;
            buy.iconIndex = 2;
            Click(buy.gameObject, buy.Click);
            potionNames.Add(buy.Name);
            potionDescriptions.Add(Add<Text>(buy, "Description"));
        }

        var wardrobe = Child(shopPanel, "Wardrobe", false);
        shopLabels.Add(Add<Text>(wardrobe, "Label"));
        var clothesButtons = wardrobe.AddComponent<ClothesButtons>();
        clothesButtons.foksAnimation = skeleton;
        clothesButtons.foksInShopAnimation = Add<SkeletonAnimation>(wardrobe, "Preview");
        clothesButtons.needMoneyMenu = needMoney;
        GameObject[] actions = { Child(wardrobe, "PutOn"), Child(wardrobe, "TakeOff"), Child(wardrobe, "Open"), Child(wardrobe, "Buy") };
        clothesButtons.priceOpenButton = Add<Text>(actions[2], "Price");
        clothesButtons.priceBuyButton = Add<Text>(actions[3], "Price");
        var clothes = new List<ClothesObject>();
        foreach (string slot in Slots)
        {
            // The scroll is named after the slot with a capital first letter, so glasses becomes
            // "Glasses". Only the first slot's scroll starts visible.
            var scroll = Add<ClothesScroll>(wardrobe, char.ToUpperInvariant(slot[0]) + slot.Substring(1), slot == Slots[0]);
            scroll.scrollContent = (RectTransform)scroll.transform;
            scroll.foksInShopAnimation = clothesButtons.foksInShopAnimation;
            scroll.contentSlotName = slot;
            scroll.actionButtons = actions;
            // Each slot gets six items, k = 1 to 6. Item k sits at x = 260(k−1), unlocks at level
            // 2k−1, costs 50k to open and 100k to buy. So scarf_3 is at x 520, unlocks at level 5,
            // and costs 150 to open and 300 to buy. The attachment name is the object name.
            scroll.contentObjects = Enumerable.Range(1, 6).Select(k =>
            {
                var item = Add<ClothesObject>(scroll, slot + "_" + k);
                item.gameObject.AddComponent<Image>();
                item.transform.localPosition = new Vector3(k * 260f - 260f, 0f, 0f);
                item.attachmentName = item.name;
                item.levelUnlock = k * 2 - 1;
                item.priceOpen = k * 50;
                item.priceBuy = k * 100;
                item.lockImage = Child(item, "Lock");
                item.levelOpen = Child(item, "LevelOpen");
                item.levelOpenText = Add<Text>(item.levelOpen, "Text");
                item.coinImage = Child(item, "Coin");
                item.clothedImage = Child(item, "Worn");
                return item;
            }).ToArray();
            clothes.AddRange(scroll.contentObjects);
        }

        var coinTab = Child(shopPanel, "Coins", false);
        shopLabels.Add(Add<Text>(coinTab, "Label"));
        coinTab.AddComponent<DoubleGame>().doubleGameIcons = new[] { Child(coinTab, "X2") };
        var coinLabels = new List<Text>();
        // The same RUB filter and id format as in Start, so every pack button has a price entry.
        foreach (string title in Items("coin").Where(e => e.Attribute("RUB") != null).Select(e => e.Value))
        {
            var pack = Add<BayCoin>(coinTab, title);
            Wire(pack);
            string id = "ru.lordatec.foks." + title.ToLowerInvariant();
            pack.packIdGooglePlay = id;
            pack.SaleImage = Child(pack, "SaleImage");
            pack.roomTransform = canvas.transform;
            pack.iconsPrefab = iconPrefab;
            coinLabels.Add(Add<Text>(pack, "Label"));
            // A click runs the pack's own handler first, then buys the product with the same id.
            Click(pack.gameObject, pack.ClickThisButton, () => PurchaseManager.BuyProduct(id));
        }

        // Feeding and potion panels: what is in stock, dragged onto the fox.
        var feeding = Child(canvas, "Feeding", false);
        foodLabels.Add(Add<Text>(feeding, "Label"));
        var foodObserver = feeding.AddComponent<FoodObserver>();
        Wire(foodObserver);
        foodObserver.withoutFood = Child(feeding, "Empty", false);
        // Feeding items start hidden, grouped by category into the FoodObserver field named after
        // the category plus "Foods". They use the health, energy and mood animators at indices 1,
        // 2 and 4.
        for (int c = 0; c < Categories.Length; c++)
        {
            GameObject[] items = FoodsIn(c).Select(food =>
            {
                var item = Child(feeding.transform, food, false);
                var eat = item.AddComponent<NumberFood>();
                eat.healthAnimator = bars[1];
                eat.energyAnimator = bars[2];
                eat.moodAnimator = bars[4];
                item.AddComponent<CreatParameter>().Food = true;
                item.AddComponent<Drag>();
                item.AddComponent<Collider2D>();
                return item;
            }).ToArray();
            typeof(FoodObserver).GetField(Categories[c].ToLowerInvariant() + "Foods").SetValue(foodObserver, items);
        }

        var potions = Child(canvas, "Potions", false);
        var potionObserver = potions.AddComponent<PotionObserver>();
        Wire(potionObserver);
        potionObserver.withoutPotion = Child(potions, "Empty", false);
        // The potion items follow the order of Potions, so indices match the shop's potion
        // buttons.
        potionObserver.arrayPotions = Potions.Select(potion =>
        {
            var item = Child(potions.transform, potion, false);
            item.AddComponent<NumberPotion>();
            item.AddComponent<CreatParameter>();
            item.AddComponent<Drag>();
            item.AddComponent<Collider2D>();
            return item;
        }).ToArray();

        // The bath: the bucket, the soap that makes bubbles, and the bubble prefab.
        var bath = Child(canvas, "Bath", false);
        var bucket = Child(bath, "Bucket");
        bucket.AddComponent<Canvas>();
        var washing = bucket.AddComponent<WashingScript>();
        washing.dribbleParticle = Child(bucket, "Dribble");
        washing.dribbleArea = Child(bucket, "DribbleArea");
        // The dribble area and the soap both carry the "washing" tag.
        washing.dribbleArea.tag = "washing";
        washing.dribbleArea.AddComponent<Collider2D>();
        washing.dribbleArea3d = Child(bucket, "DribbleArea3d");
        // The bubble is a prefab template passed to BubblesMaker as bubblePref; BubblesScript
        // gives it timer and transparency ranges.
        var bubble = EngineLoop.Prefab(new GameObject("Bubble"));
        bubble.AddComponent<Collider2D>();
        var bubbleScript = bubble.AddComponent<BubblesScript>();
        bubbleScript.bubbleSprite = bubble.AddComponent<SpriteRenderer>();
        bubbleScript.bubbleSprite.sprite = Art("bubble");
        bubbleScript.minTimer = 1f;
        bubbleScript.maxTimer = 3f;
        bubbleScript.minTransparence = 0.6f;
        bubbleScript.maxTransparence = 1f;
        var soap = Child(bath, "Soap");
        soap.tag = "washing";
        soap.AddComponent<Collider2D>();
        var maker = soap.AddComponent<BubblesMaker>();
        maker.foksAnimation = skeleton;
        maker.soapTransform = soap.transform;
        maker.roomTransform = room.transform;
        maker.bubblePref = bubble;
        maker.randomXY = 1f;
        soap.AddComponent<SoapingScript>().bubbles = soap.AddComponent<ParticleSystem>();

        // Settings, sleep, play and the panels they open.
        var settingsPanel = Child(canvas, "Settings", false);
        settings.soundIcon = Add<Image>(settingsPanel, "Sound");
        settings.musicIcon = Add<Image>(settingsPanel, "Music");
        settings.notificationIcon = Add<Image>(settingsPanel, "Notification");
        var settingsButton = Child(canvas, "SettingsButton");
        var sleepButton = Child(canvas, "SleepButton");
        var wakeButton = Child(canvas, "WakeButton", false);
        // Each button runs the navigation change first and then the sleep values, in listener
        // order.
        Click(sleepButton, () => navigation.SleepClick(true), () => sleep.AssignSleepValues(true));
        Click(wakeButton, () => navigation.SleepClick(false), () => sleep.AssignSleepValues(false));
        // Night and WakeButton start hidden, and Day and SleepButton start visible.
        sleep.activeObjects = new[] { night, wakeButton };
        sleep.unactiveObjects = new[] { day, sleepButton };

        var menu = Child(canvas, "MiniGames", false);
        var menuMain = menu.AddComponent<MiniGameMain>();
        Wire(menuMain);
        menuMain.doubleCoinsAnim = Add<Animator>(menu, "X2");
        // Only the listed fields of MiniGameTextManager get children here.
        Wire(menu.AddComponent<MiniGameTextManager>(), "roomTitle", "fruitJumpingDescription", "colorJumpingDescription", "swingJumpingDescription",
            "snowHopperDescription", "zigZagDescription", "pipesAnimalsDescription", "recordText", "coinsText", "scoreText");
        var gameLabels = new List<Text>();
        // One SceneLoader per MiniGameName value, named with a capital first letter, so
        // fruitJumping becomes "FruitJumping".
        foreach (MiniGameName game in Enum.GetValues(typeof(MiniGameName)))
        {
            var loader = Add<SceneLoader>(menu, char.ToUpperInvariant(game.ToString()[0]) + game.ToString().Substring(1));
            gameLabels.Add(Add<Text>(loader, "Label"));
        }
        // Back hides the menu and shows the room and the settings button again.
        Click(Child(menu, "Back"), () => menu.SetActive(false), () => room.SetActive(true), () => settingsButton.SetActive(true));

        var play = Child(canvas, "PlayButton");
        var playRoom = play.AddComponent<PlayRoomButton>();
        playRoom.healthAnimator = bars[1];
        playRoom.energyAnimator = bars[2];
        playRoom.satietyAnimator = bars[3];
        playRoom.moodAnimator = bars[4];
        playRoom.hygieneAnimator = bars[5];
        playRoom.foksAnimation = skeleton;
        playRoom.mainRoom = room;
        playRoom.miniGameMenu = menu;
        playRoom.settingsButton = settingsButton;
        playRoom.activeOffObj = play.AddComponent<ActiveOff>();
        // These are the panels handed to ActiveOff on the play button.
        playRoom.activeOffObj.offObjects = new[] { shopPanel, feeding, potions, bath, settingsPanel };
        shopParameter.Shop = shopPanel;
        shopParameter.miniGamesMenu = menu;
        shopParameter.settingsMenu = settingsPanel;

        // Level up: the reward, the foods and clothes that open at this level.
        var levelUp = Child(canvas, "LevelUp", false);
        levelUp.AddComponent<LevelUpMenu>().parameterBar = bar;
        var reward = levelUp.AddComponent<LevelUpReward>();
        reward.coinsCoint = Add<Text>(levelUp, "Coins");
        reward.coinsCoint.gameObject.AddComponent<TriggerActive>();
        var levelUpLabels = new[] { Add<Text>(levelUp, "Title"), Add<Text>(levelUp, "RewardTitle"), Add<Text>(levelUp, "Continue") };
        reward.randomRewards = Add<RandomReward>(levelUp, "Reward", false);
        reward.randomRewards.rewardIcon = Add<Image>(reward.randomRewards, "Icon");
        reward.randomRewards.countText = Add<Text>(reward.randomRewards, "Count");
        // Every food and potion is a possible random reward, each with an icon named after it.
        reward.randomRewards.foodRewards = foods.Select(f => new Rewards { rewardName = f, rewardIcon = Art(f) }).ToArray();
        reward.randomRewards.potionRewards = Potions.Select(p => new Rewards { rewardName = p, rewardIcon = Art(p) }).ToArray();
        var newFoods = Add<OpenLevelElement>(levelUp, "NewFoods");
        newFoods.newElementText = Child(newFoods, "NewText", false);
        newFoods.Elements = foods.Select(f => Child(newFoods, f, false)).ToArray();
        var newClothes = Add<UnlockClothing>(levelUp, "NewClothes");
        newClothes.newElementText = Child(newClothes, "NewText", false);
        // Each clothing icon opens at the same level as its wardrobe item's levelUnlock, so the
        // level-up list and the wardrobe agree.
        newClothes.AllClothing = clothes.Select(c => new Clothing { IconClothing = Child(newClothes, c.name, false), OpenLevel = c.levelUnlock }).ToArray();
        canvasManager.zeroCanvas = room;
        canvasManager.firstCanvas = menu;
        canvasManager.LevelUpCanvas = levelUp;

        var exitMenu = Child(canvas, "ExitMenu", false);
        exit.exitMenu = exitMenu;
        exit.foxCollider = fox;
        exit.exitTitle = Add<Text>(exitMenu, "Title");
        exit.exitText = Add<Text>(exitMenu, "Text");
        // The testing object is created hidden.
        Add<TestingMethods>(canvas, "Debug", false);

        // The label lists are handed over only now, after every panel has added its labels.
        texts.settingsButtons = new[] { Add<Text>(settings.soundIcon, "Label"), Add<Text>(settings.musicIcon, "Label"), Add<Text>(settings.notificationIcon, "Label") };
        texts.shopMain = shopLabels.ToArray();
        texts.foodTabs = foodLabels.ToArray();
        texts.foodCatalogTabs = catalogLabels.ToArray();
        texts.potionButtons = potionNames.ToArray();
        texts.potionDescriptions = potionDescriptions.ToArray();
        // A Label is added to each action button in the order PutOn, TakeOff, Open, Buy.
        texts.clothesButtons = actions.Select(a => Add<Text>(a, "Label")).ToArray();
        texts.coinsButtons = coinLabels.ToArray();
        texts.levelUp = levelUpLabels;
        texts.miniGames = gameLabels.ToArray();
    }

    /// <summary>A mini-game's screen: its HUD and the way back to the room's mini-games menu. The game's own play is not here.</summary>
    private static void BuildGame(int scene)
    {
        var game = EngineLoop.NewRect("Game");
        var main = game.AddComponent<MiniGameMain>();
        Wire(main);
        // Scene 1 gives MiniGameName value 0, scene 2 gives value 1, and so on.
        main.miniGameName = (MiniGameName)(scene - 1);
        main.doubleCoinsAnim = Add<Animator>(game, "X2");
        var texts = game.AddComponent<MiniGameTextManager>();
        // Only these text fields get children on a game screen.
        Wire(texts, "gameOverTitle", "recordText", "coinsText", "scoreText", "withoutAdv", "disableAdv");
        // Only fruitJumping gets the two tip texts.
        if (main.miniGameName == MiniGameName.fruitJumping)
        {
            texts.fruitJumpingText = new[] { Add<Text>(game, "Tip1"), Add<Text>(game, "Tip2") };
        }
        game.AddComponent<ScoresRestarter>();
        // One TempTextScores line per ParameterTypes value, named "Total" plus the type.
        foreach (ParameterTypes type in Enum.GetValues(typeof(ParameterTypes)))
        {
            var line = Add<TempTextScores>(game, "Total" + type);
            line.text = line.gameObject.AddComponent<Text>();
            line.parameterType = type;
        }
        var exit = game.AddComponent<ExitMenuScript>();
        exit.exitMenu = Child(game, "ExitMenu", false);
        exit.exitTitle = Add<Text>(exit.exitMenu, "Title");
        exit.exitText = Add<Text>(exit.exitMenu, "Text");
        var back = Add<SceneLoader>(game, "Back");
        // Back calls LoadCanvas(1) first and then loads the room scene, in listener order.
        Click(back.gameObject, () => back.LoadCanvas(1), () => back.LoadScene(Room));
    }
}
