/*
 * Level-select button that takes its level number from the digits in its object name. It hides its
 * lock when that number is within the saved unlocked count, and when pressed it starts that level
 * through GrillManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Game_LevelButton : MonoBehaviour
{
    private int Num;
    private GrillManager GM;


    private void Awake()
    {
        GM = FindObjectOfType<GrillManager>();
        // On first run the stored count reads 0, so it is seeded with 1 to unlock the first level.
        if (PlayerPrefs.GetInt("Game_LevelsUnlocked") == 0)
        {
            PlayerPrefs.SetInt("Game_LevelsUnlocked", 1);
        }
    }

    void OnEnable()
    {
        string[] digits = Regex.Split(this.transform.name, @"\D+");

        // Each piece overwrites Num, so only the last piece counts: "Level3" splits to "" and "3",
        // giving 3. A name ending in non-digits leaves an empty last piece, which parses to 0.
        foreach (string value in digits)
        {
            int.TryParse(value, out Num);
        }

        if (Num <= PlayerPrefs.GetInt("Game_LevelsUnlocked"))
        {
            transform.Find("LevelLock").gameObject.SetActive(false);
        }
    }

    public void LevelButtonPressed()
    {

        GM.AM.Play_Click();

        // Only acts when the lock child is hidden, i.e. the level is unlocked.
        if (!transform.Find("LevelLock").gameObject.activeSelf)
        {
            GM.LevelSelection.SetActive(false);
            GM.Paused = false;
            // Names count levels from 1, while CurrentLevel counts from 0.
            GM.CurrentLevel = Num - 1;
            GM.CurrentDish = 0;
            GM.SpawnTray();
        }


    }
}
