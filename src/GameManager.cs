/*
 * Runs one level. Awake gathers racing paths, spawns the sound manager and the ad receiver. Start
 * spawns the racers, then after three seconds enters Gameplay and raises OnStart. GetAPath hands
 * out paths. Each arrival reported to PlayerArrived moves a racer from players to finishedPlayers
 * and settles a win or a loss. StartGameOver acts once per Gameplay phase: it raises OnGameOver
 * and saves progress or coins, then two seconds later plays a result sound and shows the game-over
 * UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathCreation;
using UnityEngine.SceneManagement;
using UnityEngine.Playables;
using Assets.Scripts.Commom;

public class GameManager : MonoBehaviour {

    public delegate void StartAction();
    /// <summary>
    /// Raised when gameplay begins, three seconds after spawning.
    /// </summary>
    public static event StartAction OnStart;

    public delegate void GameOverAction();
    /// <summary>
    /// Raised at the start of both game-over coroutines; Obstacle listens to it to disable its
    /// behaviours.
    /// </summary>
    public static event GameOverAction OnGameOver;

    public static GameManager instance;
    [Header("Prefabs")]
    [SerializeField] GameObject playerBonusPrefab;
    [SerializeField] GameObject playerPrefab;
    [SerializeField] GameObject enemyPrefab;
    [SerializeField] GameObject soundManager;
    [SerializeField] AndroidUtil adObject;
    /// <summary>
    /// Holds each scene PathCreator except those named "Event Path". Race levels remove paths from
    /// this list as they are handed out.
    /// </summary>
    List<PathCreator> pathList = new List<PathCreator>();
    /// <summary>
    /// Holds the racers still running; PlayerArrived removes them as they finish.
    /// </summary>
    [HideInInspector] public List<GameObject> players = new List<GameObject>();
    /// <summary>
    /// Holds the finishing order with the winner at index 0; UILeaderBoard reads it by rank.
    /// </summary>
    [HideInInspector] public List<GameObject> finishedPlayers = new List<GameObject>();
    public bool playerWon;
    public bool playerLost;
    /// <summary>
    /// Stops a second bonus arrival from starting game over again.
    /// </summary>
    bool bonusFinished;
    public Transform comment;

    [HideInInspector] public GameState gameState;
    public LevelType levelType;

    [System.Serializable]
    public enum LevelType
    {
        Race,
        Bonus
    }

    public enum GameState
    {
        Pause,
        Gameplay
    }

    AndroidUtil androidUtil;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
        // Paths must be gathered here, before Start, because SpawnPlayers creates one racer per
        // path.
        FindPaths();
        // Scenes above build index 15 use the second background clip; it is set on the prefab
        // before instantiating, so the spawned copy plays it, and then put back.
        AudioClip firstClip = soundManager.transform.GetChild(0).GetComponent<AudioSource>().clip;
        if (SceneManager.GetActiveScene().buildIndex > 15) {
            soundManager.transform.GetChild(0).GetComponent<AudioSource>().clip = SoundManager.instance.M2_BG;
        }
        Instantiate(soundManager);
        soundManager.transform.GetChild(0).GetComponent<AudioSource>().clip = firstClip;

        // The copy is renamed so that Start and HomeUI can find it with GameObject.Find.
        androidUtil= Instantiate(adObject);
        androidUtil.name = "androidReceiverObj";
    }
    private void Start() {
        try
        {
            // Looks the receiver up by name; if the lookup fails, the error is only logged.
            androidUtil = GameObject.Find("androidReceiverObj").GetComponent<AndroidUtil>();
        }
        catch(System.Exception)
        {
            Debug.Log("获取sdk脚本失败");
        }

        StartCoroutine(StartGame());
    }

    IEnumerator StartGame() {
        SpawnPlayers();
        // gameState stays at its default, Pause, during this wait, so StartGameOver does nothing
        // until gameplay begins.
        yield return new WaitForSeconds(3f);
        gameState = GameState.Gameplay;
        OnStart?.Invoke();
    }

    void SpawnPlayers() {
        if (levelType == LevelType.Race) {
            // Spawns one racer per path: the player first at index 0, then pathCount - 1 enemies.
            // For example, 3 paths give a player and two enemies.
            int pathCount = pathList.Count;
            GameObject player = Instantiate(playerPrefab);
            CameraController.instance.SetTarget(player.transform);
            players.Add(player);
            pathCount --;
            for (; pathCount > 0; pathCount--) {
                GameObject enemy = Instantiate(enemyPrefab);
                players.Add(enemy);
            }
            StartCoroutine(TrackerShowSequence(players));
        } else {
            GameObject bonusPlayer = Instantiate(playerBonusPrefab);
            players.Add(bonusPlayer);
        }
    }

    /// <summary>
    /// Orders the racers' tracker portraits into rows by each racer's distance to a point two local
    /// units right of the first racer. The nearest racer gets row 0. Lists with fewer than two
    /// racers are skipped.
    /// </summary>
    IEnumerator TrackerShowSequence(List<GameObject> list) {
        if (list.Count <= 1) {
            yield break;
        }

        // The wait lets positions be read a few frames after spawning, not on the spawn frame.
        yield return new WaitForSeconds(0.1f);
        List<float> xList = new List<float>();
        Vector3 point = list[0].transform.TransformPoint(Vector3.right * 2);
        float xDistance = Vector3.Distance(point, list[0].transform.position);
        xList.Add(xDistance);
        float xDistance1 = Vector3.Distance(point, list[1].transform.position);
        xList.Add(xDistance1);
        // A third racer is measured only when there is one; NaN matches no row.
        float xDistance2 = float.NaN;
        if (list.Count > 2) {
            xDistance2 = Vector3.Distance(point, list[2].transform.position);
            xList.Add(xDistance2);
        }
        xList.Sort();
        // Each racer gets the index of its distance in the sorted list. For example, distances 2,
        // 1.5 and 3.1 sort to 1.5, 2, 3.1, giving racer 0 row 1, racer 1 row 0 and racer 2 row 2.
        for (int i = 0; i < xList.Count; i++) {
            if (xDistance == xList[i]) {
              list[0].GetComponent<CharacterController>().trackerPortrait.GetComponent<Tracker>().SetY(i);
            }
            if (xDistance1 == xList[i]) {
                list[1].GetComponent<CharacterController>().trackerPortrait.GetComponent<Tracker>().SetY(i);
            }
            if (xDistance2 == xList[i]) {
                list[2].GetComponent<CharacterController>().trackerPortrait.GetComponent<Tracker>().SetY(i);
            }
        }
    }

    void FindPaths() {
        PathCreator[] pathCreators = FindObjectsOfType<PathCreator>();
        for (int i = 0; i < pathCreators.Length; i++) {
            if (pathCreators[i].name != "Event Path") {
                pathList.Add(pathCreators[i]);
            }
        }
    }

    /// <summary>
    /// Returns a random path, or null when none remain. Race levels remove the path so no two
    /// racers share one; Bonus levels reuse paths.
    /// </summary>
    public PathCreator GetAPath() {
        if (pathList.Count <= 0) {
            return null;
        }
        int randomPathIndex = Random.Range(0, pathList.Count);
        PathCreator path = pathList[randomPathIndex];
        if (levelType == LevelType.Race) {
            pathList.RemoveAt(randomPathIndex);
        }
        return path;
    }

    void SavePlayerProgress() {
        int levelsCompleted = PlayerPrefs.GetInt("levelsCompleted", 0);
        levelsCompleted++;
        PlayerPrefs.SetInt("levelsCompleted", levelsCompleted);

        int playerLevel = PlayerPrefs.GetInt("playerLevel", 1);
        // The levels needed to rank up grow with the player level: level 1 needs 1 and level 4
        // needs 3. Reaching the number raises the level and resets the count to 0.
        int levelsToPass = (playerLevel / 2) + 1;
        if (levelsCompleted >= levelsToPass) {
            PlayerPrefs.SetInt("playerLevel", playerLevel + 1);
            PlayerPrefs.SetInt("levelsCompleted", 0);
        }
    }

    public void PlayerArrived(GameObject player) {
        if (levelType == LevelType.Race) {
            players.Remove(player);
            finishedPlayers.Add(player);
            // The player wins only by finishing while at least two racers are still running and no
            // loss is set, that is, first of three.
            if (player.tag == "Player" && players.Count > 1 && !playerLost) {
                SoundManager.instance.PlaySound(SoundManager.instance.applaud);
                playerWon = true;
            }
            // When one or no racer is left, the race ends. The remaining racer is appended as last
            // place, and without a win the player has lost.
            if (players.Count <= 1) {
                if (players.Count > 0) {
                    finishedPlayers.Add(players[0]);
                }
                if (!playerWon) {
                    playerLost = true;
                }
                StartGameOver();
            }
        } else {
            if (bonusFinished) {
                return;
            }
            bonusFinished = true;
            StartGameOver();
        }
    }

    public void StartGameOver() {
        // Does nothing outside Gameplay, so it acts once and never during the opening countdown.
        if (gameState != GameState.Gameplay) {
            return;
        }

        // A null target clears Follow and LookAt on the first three cameras.
        CameraController.instance.SetTarget(null);
        gameState = GameState.Pause;
        if (levelType == LevelType.Race) {
            StartCoroutine(GameOver());
        } else {
            StartCoroutine(BonusGameOver());
        }
        
    }

    IEnumerator GameOver() {
        OnGameOver?.Invoke();
        if (playerWon) {
            SavePlayerProgress();
        }

        yield return new WaitForSeconds(2f);
        if (playerWon) {
            SoundManager.instance.PlaySound(SoundManager.instance.win);
        } else {
            SoundManager.instance.PlaySound(SoundManager.instance.lost);
        }

        UIManager.instance.GameOver();
    }

    IEnumerator BonusGameOver() {
        OnGameOver?.Invoke();
        // The bonus reward is the number of bonus characters times the player level; for example,
        // 5 characters at level 3 adds 15 coins.
        int coins = PlayerPrefs.GetInt("coins", 0) + (BonusCharacterController.instance.bonusCharacters.Count * PlayerPrefs.GetInt("playerLevel", 1));
        PlayerPrefs.SetInt("coins", coins);
        yield return new WaitForSeconds(2f);

        // This tests the new saved total, which is above zero whenever any coins are held.
        if (coins > 0) {
            SoundManager.instance.PlaySound(SoundManager.instance.win);
        } else {
            SoundManager.instance.PlaySound(SoundManager.instance.lost);
        }

        UIManager.instance.GameOver();
    }
}
