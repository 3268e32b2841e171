/*
 * Fills one leaderboard row from a place, name, dead flag and player flag, choosing which icon to
 * show and which colour set to apply. First place shows the first-place image whatever the dead
 * flag says, while other places show either the dead image or the place number. The player colour
 * set is applied last, so it overrides the panel and text colours chosen by the branches above.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeaderInfo : MonoBehaviour
{
    [Header("UI parts")]
    public Image mainPanel;
    public Text placeText;
    public Text nameText;
    public Image firstImage;
    public Image deadImage;

    public Animator lineAnim;

    [Space]
    public ColorSets colorSets;

    public void SetLeaderInfo(int place, string playerName, bool dead, bool isPlayer)
    {
        if(place == 1)
        {
            firstImage.gameObject.SetActive(true);
            placeText.gameObject.SetActive(false);
            deadImage.gameObject.SetActive(false);

            // This branch leaves nameText.color as it was, keeping whatever an earlier call set.
            mainPanel.color = colorSets.place.panelColor;

            nameText.text = playerName;
        }
        else
        {
            if (dead)
            {
                firstImage.gameObject.SetActive(false);
                placeText.gameObject.SetActive(false);
                deadImage.gameObject.SetActive(true);
                // Only this branch touches lineAnim; the other branches leave its active state
                // unchanged.
                lineAnim.gameObject.SetActive(true);

                mainPanel.color = colorSets.dead.panelColor;
                nameText.color = colorSets.dead.textColor;

                nameText.text = playerName;
            }
            else
            {
                firstImage.gameObject.SetActive(false);
                placeText.gameObject.SetActive(true);
                deadImage.gameObject.SetActive(false);

                mainPanel.color = colorSets.place.panelColor;
                nameText.color = colorSets.place.textColor;

                nameText.text = playerName;
                placeText.text = place.ToString();
            }
        }

        if (isPlayer)
        {
            mainPanel.color = colorSets.player.panelColor;
            nameText.color = colorSets.player.textColor;
        }
    }

    [System.Serializable]
    public class ColorSet
    {
        public Color panelColor;
        public Color textColor;
    }

    [System.Serializable]
    public class ColorSets
    {
        public ColorSet player;
        public ColorSet place;
        public ColorSet dead;
    }

}
