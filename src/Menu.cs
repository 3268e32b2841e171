/*
 * Adds 100 coins to the PlayerPrefs "coins" count and shows the new total; the no-ads action only
 * logs a message.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    public void BuyGold()
    {
        Debug.Log("[Game Manager] Trying to buy coins");

        int currentCoins = PlayerPrefs.GetInt("coins", 0);
        currentCoins += 100;

        UICoinsDisplay.instance.UpdateCoins(currentCoins);
        PlayerPrefs.SetInt("coins", currentCoins);
    }

    public void BuyNoAds()
    {
        Debug.Log("[GameManager] Bought No Ads.");
    }
}
