/*
 * Shows the saved coin count on load. UpdateCoins changes only the text, not the coins field or
 * the saved prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinsDisplay : MonoBehaviour {
    public static UICoinsDisplay instance;
    public Text coinsText;
    int coins;

    private void Awake() {
        instance = this;
        coins = PlayerPrefs.GetInt("coins", 0);
        UpdateCoins(coins);
    }

    public void UpdateCoins(int amount) { 
        coinsText.text = amount.ToString();
    }
}
