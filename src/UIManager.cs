/*
 * Singleton HUD controller that spawns trackers under the HUD panel and opens the game-over
 * screen. Awake keeps the first instance and destroys the game object of any later copy, so other
 * code reaches it through instance. On game over in bonus levels it first fills the coin,
 * finished-count and level texts from the bonus controller and PlayerPrefs, then fires the Open
 * animation trigger for every level type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    // UI parts

    public GameObject restartButton;
    public GameObject nextLevelButton;
    public GameObject restartForAdsButton;

    [Header("Panels")]
    [SerializeField]
    private GameObject HUDPanel;
    [SerializeField]
    private Text bonusCoins;
    [SerializeField]
    private Text playerLevel;
    [SerializeField]
    private Text finished;
    [Header("Animators")]
    [SerializeField]
    private Animator gameOverAnim;
    [Header("Prefabs")]
    [SerializeField]
    private GameObject trackerPrefab;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            // This destroys the whole GameObject rather than just this component, so a duplicate
            // disappears along with its other components.
            Destroy(this.gameObject);
        }
    }

    public GameObject InitTracker(CharacterController newTarget, CharacterInfo skin, float sizeMultiplyier)
    {
        GameObject tracker = Instantiate(trackerPrefab, HUDPanel.transform);
        tracker.GetComponent<Tracker>().SetUp(newTarget, skin, sizeMultiplyier);

        return tracker;
    }

    public void GameOver()
    {
        if (GameManager.instance.levelType == GameManager.LevelType.Bonus)
        {
            // Coins are finished bonus characters times the stored player level, e.g. 4 × 3 = 12.
            // With no stored level the player is at level 1.
            int coin = BonusCharacterController.instance.bonusCharacters.Count * PlayerPrefs.GetInt("playerLevel", 1);

            bonusCoins.text = coin.ToString();
            finished.text = BonusCharacterController.instance.bonusCharacters.Count.ToString();
            playerLevel.text = PlayerPrefs.GetInt("playerLevel", 1).ToString();
        }

        gameOverAnim.SetTrigger("Open");
    }
}
