/*
 * Shows the stored player level and the next level, and fills a bar with the share of completed
 * levels out of a segment count derived from the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBar : MonoBehaviour
{
    public Image fillImage;

    public Text currentLevelText;
    public Text nextLevelText;

    public GameObject spliterPrefab;
    public bool useSplitters;

    private void Awake()
    {
        UpdateProgressBar();
    }

    public void UpdateProgressBar()
    {
        int currentLevel = PlayerPrefs.GetInt("playerLevel", 1);
        currentLevelText.text = currentLevel.ToString();
        nextLevelText.text = (currentLevel + 1).ToString();

        int currentProgress = PlayerPrefs.GetInt("levelsCompleted", 0);

        // Integer division makes level 1 give 1 segment, and levels 4 and 5 both give 3.
        int numberOfProgress = currentLevel / 2 + 1;

        if (useSplitters)
        {
            for (int i = 0; i < numberOfProgress; i++)
            {
                Instantiate(spliterPrefab, fillImage.transform);
            }
        }

        fillImage.fillAmount = (float)currentProgress / numberOfProgress;
    }
}
