/*
 * Holds the pet's stats (health, energy, satiety, mood, hygiene), coins, level and experience in
 * static fields so any script can read or change them, and keeps one instance alive across scenes.
 * Awake parses the XML database and restores saved values, and Start pushes the sleep state out
 * and saves once. Every fixed step it catches up on time spent away, clamps the stats, checks for
 * a level-up, applies the half-second drain and refreshes the 0–1 display fractions. Pausing or
 * quitting writes everything back through DataSaver and PlayerPrefs, including the last-seen time
 * that drives the catch-up on the next launch.
 */
using UnityEngine;
using Spine.Unity;
using System.Xml.Linq;

public class ParameterManager : MonoBehaviour
{
    /// <summary>
    /// The Index* statics hold each stat as a fraction of its maximum. ResetIndex recomputes them
    /// every fixed step.
    /// </summary>
    public static float IndexHealth;
    [Header("Здоровье")]
    [SerializeField]
    public static float Health = 0;
    public float MaxHealth = 100;

    /// <summary>
    /// Sleep selects the sleeping or awake rates in Fixed and ReProgress. It is stored under the
    /// "Sleep" key as 1 or 0.
    /// </summary>
    [Header("Энергия")]
    [SerializeField]
    public static bool Sleep;
    public static float Energy = 0;
    public float MaxEnergy = 100;
    public static float IndexEnergy;

    [Header("Сытость")]
    [SerializeField]
    public static float Satiety = 0;
    public float MaxSatiety = 100;
    public static float IndexSatiety;

    [Header("Настроение")]
    [SerializeField]
    public static float Mood = 0;
    public float MaxMood = 100;
    public static float IndexMood;

    [Header("Гигиена")]
    [SerializeField]
    public static float Hygiene = 0;
    public float MaxHygiene = 100;
    public static float IndexHygiene;

    [Header("Монетки")]
    [SerializeField]
    public static int Coins = 0;

    [Header("Уровень")]
    [SerializeField]
    public static int Level;

    [Header("Коэф.")]
    public int Index = 0;

    [SerializeField]
    public static int Experience;
    /// <summary>
    /// Experience is cumulative. The current level covers the range from MinExperience to
    /// MaxExperience.
    /// </summary>
    public static int MaxExperience;
    public static int MinExperience;
    public static float IndexExperience;

    [Header("Прочее")]
    public System.DateTime NextDate;
    [Header("Прочее")]
    public System.DateTime CurrentDate;
    /// <summary>
    /// Whole seconds since CurrentDate. Fixed replays one tick for each of them.
    /// </summary>
    public int i;
    public float Timer = 0;
    public float TimerXML = 0;
    public bool Shop = false;

    /// <summary>
    /// The first instance to wake claims this field, and any later copy destroys itself.
    /// </summary>
    private static ParameterManager parameterManagerInstance;
    /// <summary>
    /// Parsed database shared by the static shop lookups. ConnectXML must run before any of them
    /// are called.
    /// </summary>
    private static XDocument Data;

    /// <summary>
    /// Marks a level-up that happened while no CanvasManager was in the scene, so the popup could
    /// not be shown then.
    /// </summary>
    public static bool levelUp = false;

    private void Awake()
    {
        // The early return keeps a duplicate from reloading the XML and overwriting the static
        // stats with saved values.
        if (parameterManagerInstance == null)
        {
            parameterManagerInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        // Loading in Awake means other scripts already see the restored stats by the time their
        // Start methods run.
        ConnectXML();
        SearchKey();
    }

    private void Start()
    {
        // Hands the restored Sleep flag to SleepManager, then saves once so the keys exist right
        // away.
        SleepManager sleepManager = FindObjectOfType<SleepManager>();
        sleepManager.AssignSleepValues(Sleep);
        EntryKey();
    }

    private void FixedUpdate()
    {
        // Order matters here. The offline catch-up and clamping run before the level check, the
        // periodic drain and the fraction refresh.
        DateReset();
        CheckingOverIndicators();
        CheckingLevelUp();
        TimerNow();
        ResetIndex();
    }

    #region Останов приложухи и сохранение данных

    /// <summary>
    /// Runs on both pause and resume because the flag is ignored, so state is saved each time the
    /// app leaves the foreground.
    /// </summary>
    private void OnApplicationPause(bool Pause)
    {
        EntryKey();
        DataSaver.SaveAll();
    }

    private void OnApplicationQuit()
    {
        EntryKey();
        DataSaver.SaveAll();
    }
    #endregion

    #region XML
    private void ConnectXML()
    {
        // Reads the "DataBase" text asset from Resources and parses it once into Data.
        TextAsset dataBaseAsset = Resources.Load("DataBase", typeof(TextAsset)) as TextAsset;
        Data = XDocument.Parse(dataBaseAsset.text);
    }

    public static int HasFoodToInt(string Name, string Attribute)
    {
        int temp = 0;
        // Scans root/shop/food/component elements whose text equals Name. If several match, the
        // last one wins, and if none match the result is 0. A missing or non-integer attribute
        // throws.
        foreach (XElement component in Data.Element("root").Element("shop").Element("food").Elements("component"))
        {
            if (component.Value == Name)
            {
                temp = int.Parse(component.Attribute(Attribute).Value);
            }
        }
        return temp;
    }

    public static int HasPotion(string Name, string Attribute)
    {
        int temp = 0;
        foreach (XElement component in Data.Element("root").Element("shop").Element("potion").Elements("component"))
        {
            if (component.Value == Name)
            {
                temp = int.Parse(component.Attribute(Attribute).Value);
            }
        }
        return temp;
    }

    public static int HasCoin(string Name, string Attribute)
    {
        int temp = 0;
        foreach (XElement component in Data.Element("root").Element("shop").Element("coin").Elements("component"))
        {
            if (component.Value == Name)
            {
                temp = int.Parse(component.Attribute(Attribute).Value);
            }
        }
        return temp;
    }

    /// <summary>
    /// Same lookup over the coin section, but parsed as a float with invariant culture, so "1.5"
    /// reads the same in every locale.
    /// </summary>
    public static float HasCoeff(string Name, string Attribute)
    {
        float temp = 0;
        foreach (XElement component in Data.Element("root").Element("shop").Element("coin").Elements("component"))
        {
            if (component.Value == Name)
            {
                temp = float.Parse(component.Attribute(Attribute).Value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return temp;
    }
    #endregion

    #region Система времени

    private void DateReset()
    {
        NextDate = System.DateTime.Now;
        // Example: if the last save was at 12:00:00 and the app reopens at 12:02:00, i is 120.
        // Between ordinary fixed steps the gap stays under 60, so no catch-up happens.
        i = (int)(NextDate.ToUniversalTime() - CurrentDate.ToUniversalTime()).TotalSeconds;
        if (i >= 60)
        {
            Fixed();
        }
        else
            i = 0;

        // Moving CurrentDate forward every step means each stretch of elapsed time is only
        // replayed once.
        CurrentDate = System.DateTime.Now;
    }

    private void Fixed()
    {
        // The loop runs i + 1 times, so i = 120 applies 121 ticks. Index is recomputed on each
        // pass so the health drain tracks the falling stats.
        for (int o = 0; o <= i; o++)
        {
            CheckingIndex();
            if (Sleep == true)
            {
                Energy += 0.01f;
                Satiety -= 0.0016f;
                Mood -= 0.001f;
            }
            else
            {
                Energy -= 0.0015f;
                Satiety -= 0.005f;
                Mood -= 0.003f;
            }
            Hygiene -= 0.001f;
            if (Index > 0)
            {
                Health -= 0.001f * Index;
            }
        }

        // Clamps only after the whole replay, so stats can go below 0 while it runs.
        i = 0;
        CheckingOverIndicators();
    }
    #endregion

    #region Взаимодействие с PlayerPrefs
    private void SearchKey()
    {
        // With no saved year (first launch), the date starts at now, so there is no catch-up.
        if (PlayerPrefs.HasKey("Year"))
        {
            CurrentDate = new System.DateTime(PlayerPrefs.GetInt("Year"),
                                              PlayerPrefs.GetInt("Month"),
                                              PlayerPrefs.GetInt("Day"),
                                              PlayerPrefs.GetInt("Hour"),
                                              PlayerPrefs.GetInt("Minute"),
                                              PlayerPrefs.GetInt("Second"));
        }
        else
        {
            CurrentDate = System.DateTime.Now;
        }

        // DataSaver keys are initialized before any value is read.
        DataSaver.InitializationKeys();
        Health = DataSaver.GetValueToFloat("Health");
        Energy = DataSaver.GetValueToFloat("Energy");
        Satiety = DataSaver.GetValueToFloat("Satiety");
        Mood = DataSaver.GetValueToFloat("Mood");
        Hygiene = DataSaver.GetValueToFloat("Hygiene");
        Coins = DataSaver.GetValueToInt("Coins");
        Level = DataSaver.GetValueToInt("Level");
        Experience = DataSaver.GetValueToInt("Experience");
        MaxExperience = DataSaver.GetValueToInt("MaxExperience");
        MinExperience = DataSaver.GetValueToInt("MinExperience");

        if (PlayerPrefs.GetInt("Sleep") == 1) { Sleep = true; }
        else { Sleep = false; }
    }

    private void EntryKey()
    {
        DataSaver.Save("Health", Health);
        DataSaver.Save("Energy", Energy);
        DataSaver.Save("Satiety", Satiety);
        DataSaver.Save("Mood", Mood);
        DataSaver.Save("Hygiene", Hygiene);
        DataSaver.Save("Coins", Coins);
        DataSaver.Save("Level", Level);
        DataSaver.Save("Experience", Experience);
        DataSaver.Save("MaxExperience", MaxExperience);
        DataSaver.Save("MinExperience", MinExperience);

        // EntryDate then stores CurrentDate, which becomes the reference point for the next
        // launch's catch-up.
        if (Sleep == true) { DataSaver.Save("Sleep", 1); }
        else { DataSaver.Save("Sleep", 0); }

        EntryDate();
    }

    private void EntryDate()
    {
        // Each date part is saved as its own PlayerPrefs int. SearchKey rebuilds the date from the
        // same six keys.
        PlayerPrefs.SetInt("Year", CurrentDate.Year);
        PlayerPrefs.SetInt("Month", CurrentDate.Month);
        PlayerPrefs.SetInt("Day", CurrentDate.Day);
        PlayerPrefs.SetInt("Hour", CurrentDate.Hour);
        PlayerPrefs.SetInt("Minute", CurrentDate.Minute);
        PlayerPrefs.SetInt("Second", CurrentDate.Second);
    }
    #endregion

    #region Логика изменений индикаторов
    public void ResetIndex()
    {
        IndexHealth = Health / MaxHealth;
        IndexEnergy = Energy / MaxEnergy;
        IndexHygiene = Hygiene / MaxHygiene;
        IndexSatiety = Satiety / MaxSatiety;
        IndexMood = Mood / MaxMood;
        // This works out to (Experience − MinExperience) / (MaxExperience − MinExperience).
        // Example: Min 10, Max 80, Experience 45 gives 1 − 35/70 = 0.5. It is capped at 1.
        IndexExperience = 1 - (float)(MaxExperience - MinExperience - (Experience - MinExperience)) / (MaxExperience - MinExperience);
        if (IndexExperience > 1)
            IndexExperience = 1;
    }

    private void TimerNow()
    {
        // Runs the drain every 0.5 s. Because this runs inside FixedUpdate, deltaTime is the fixed
        // step.
        if (Timer >= 0.5)
        {
            Timer = 0;
            CheckingIndex();
            ReProgress();
        }
        else
        {
            Timer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Resets Index to 0 and rebuilds it from the five current stats.
    /// </summary>
    private void CheckingIndex()
    {
        Index = 0;
        CheckingIndicators(Health);
        CheckingIndicators(Mood);
        CheckingIndicators(Satiety);
        CheckingIndicators(Hygiene);
        CheckingIndicators(Energy);
    }

    private void CheckingOverIndicators()
    {
        Health = OverIndicators(Health, MaxHealth);
        Mood = OverIndicators(Mood, MaxMood);
        Satiety = OverIndicators(Satiety, MaxSatiety);
        Hygiene = OverIndicators(Hygiene, MaxHygiene);
        Energy = OverIndicators(Energy, MaxEnergy);
    }

    private void CheckingLevelUp()
    {
        if(Experience >= MaxExperience)
        {
            // Advances one level per step. If Experience still exceeds the new maximum, the next
            // fixed step levels up again.
            Level += 1;
            MinExperience = MaxExperience;
            // The old maximum becomes the new floor. Example: reaching level 2 sets MaxExperience
            // to 2·2·2·10 = 80.
            MaxExperience = Level * Level * Level * 10;
            Timer = 0;
            // Saves immediately so a level-up survives a crash.
            EntryKey();
            DataSaver.SaveAll();
            CanvasManager canvasManager = FindObjectOfType<CanvasManager>();
            if (canvasManager != null)
            {
                canvasManager.ActivateLevelUp();
                MainSoundManager.MakeNewLevelSound();
            }
            else
            {
                levelUp = true;
            }
        }
    }

    /// <summary>
    /// Adds one to Index when the value is below 30. Negative values count as well.
    /// </summary>
    private void CheckingIndicators(double Indicators)
    {
        if (Indicators < 0)
        {
            Indicators = 0;
        }

        if (Indicators < 30)
        {
            Index += 1;
        }
    }

    /// <summary>
    /// Clamps to the range 0 to MaxIndicators. Example: 105 with a maximum of 100 returns 100, and
    /// −3 returns 0.
    /// </summary>
    private float OverIndicators(float Indicators, float MaxIndicators)
    {
        if (Indicators >= MaxIndicators)
        {
            Indicators = MaxIndicators;
        }

        if (Indicators < 0)
        {
            Indicators = 0;
        }
        return Indicators;
    }

    private void ReProgress()
    {
        // Per-tick rates. Sleeping restores 0.01 energy and slows the satiety and mood drain.
        // Hygiene always drops 0.001.
        if (Sleep == true)
        {
            Energy += 0.01f;
            Satiety -= 0.0020f;
            Mood -= 0.001f;
        }
        else
        {
            Energy -= 0.0015f;
            Satiety -= 0.005f;
            Mood -= 0.003f;
        }
        Hygiene -= 0.001f;
        if (Index > 0)
        {
            Health -= 0.001f * Index;
        }
        CheckingOverIndicators();
    }
    #endregion

    #region Логика уровня
    /// <summary>
    /// The reward shrinks with counter. Example: at level 1, 1.5^1.83 ≈ 2.10, times 1.65 ≈ 3.47,
    /// divided by 1.5·counter gives 2 for counter 1.
    /// </summary>
    public static int ExperienceForAction(int counter)
    {
        GameObject experienceIconObject = GameObject.FindWithTag("experienceIcon");
        if (experienceIconObject != null)
        {
            Animator iconAnimator = experienceIconObject.GetComponent<Animator>();
            iconAnimator.SetTrigger("increaseIndicate");
        }
        return (int)(System.Math.Pow(Level + 0.5, 1.83) * 1.65 / (1.5f * counter));
    }

    public static void IncreaseExperience()
    {
        GameObject experienceIconObject = GameObject.FindWithTag("experienceIcon");
        if (experienceIconObject != null)
        {
            Animator iconAnimator = experienceIconObject.GetComponent<Animator>();
            iconAnimator.SetTrigger("increaseIndicate");
        }
        // Adds the undivided amount. At level 1 that is 3.47, truncated to 3.
        Experience += (int)(System.Math.Pow(Level + 0.5, 1.83) * 1.65);
    }
    #endregion
}
