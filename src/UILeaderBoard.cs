/*
 * Fills the leaderboard slots from GameManager.finishedPlayers in finishing order. Bonus levels
 * skip this.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILeaderBoard : MonoBehaviour {
    public GameObject leaderInfoPrefab;
    public Transform[] infoPlaces;

    private void Awake() {
        if (GameManager.instance.levelType == GameManager.LevelType.Bonus) {
            return;
        }
        // Needs at least as many finished players as slots. The third slot gets enemy colouring,
        // and the player's row is flagged.
        for (int i = 0; i < infoPlaces.Length; i++) {
            UILeaderInfo info = Instantiate(leaderInfoPrefab, infoPlaces[i].transform).GetComponent<UILeaderInfo>();
            bool isPlayer = false;
            bool enemyColor = false;
            if (i == 2) {
                enemyColor = true;
            }
            if (GameManager.instance.finishedPlayers[i].tag == "Player") {
                isPlayer = true;
            }
            info.SetLeaderInfo(i + 1, GameManager.instance.finishedPlayers[i].name, enemyColor, isPlayer);
        }
    }
}
