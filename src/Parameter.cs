/*
 * Mirrors ParameterManager onto the HUD on every FixedUpdate: six stat indices become Image fill
 * amounts and the level and coin counts become text.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class Parameter : MonoBehaviour {

    [Header("Иконки Параметров")]
    public Image ExperienceIcon;
    public Image HealthIcon;
    public Image EnergyIcon;
    public Image SatietyIcon;
    public Image MoodIcon;
    public Image HygieneIcon;
    public Text LevelText;
    public Text CoinText;


    void FixedUpdate()
    {
        // Called on every physics step, so the HUD follows changes made anywhere without any event
        // wiring.
        CreatIcons();
    }

    private void CreatIcons()
    {
        // Image.fillAmount is clamped by Unity to 0–1, so indices outside that range show as empty
        // or full.
        ExperienceIcon.fillAmount = ParameterManager.IndexExperience;
        HealthIcon.fillAmount = ParameterManager.IndexHealth;
        EnergyIcon.fillAmount = ParameterManager.IndexEnergy;
        SatietyIcon.fillAmount = ParameterManager.IndexSatiety;
        MoodIcon.fillAmount = ParameterManager.IndexMood;
        HygieneIcon.fillAmount = ParameterManager.IndexHygiene;
        LevelText.text = ParameterManager.Level.ToString();
        CoinText.text = ParameterManager.Coins.ToString();
    }
}
