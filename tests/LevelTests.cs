/*
 * Plays race levels by holding and releasing input and waiting simulated seconds, then checks the
 * spawned racers, countdown sounds, live camera, tracker portraits, saved progress, leaderboard
 * and end buttons. Some tests replace a scene's setup or clear prefs mid-test to check other lane
 * counts and a new player.
 */
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    static List<GameObject> Racers => GameManager.instance.players.Concat(GameManager.instance.finishedPlayers).Distinct().ToList();
    static RectTransform TrackerOf(GameObject racer) => racer.GetComponent<CharacterController>().trackerPortrait.GetComponent<RectTransform>();

    /// <summary>
    /// Orders racers by distance from a point 2 units to the first racer's local right and expects
    /// the racer at index i to sit at y = 0.3·i + 0.3: the nearest at 0.3, the next at 0.6, the
    /// third at 0.9.
    /// </summary>
    static void AssertTrackerRows(List<GameObject> racers)
    {
        Vector3 point = racers[0].transform.TransformPoint(Vector3.right * 2);
        List<GameObject> rows = racers.OrderBy(r => Vector3.Distance(point, r.transform.position)).ToList();
        foreach (GameObject racer in racers) {
            Assert.Equal(0.3f * rows.IndexOf(racer) + 0.3f, TrackerOf(racer).anchorMin.y, 4);
        }
    }

    [Fact]
    public void StartSpawnsOneRacerPerLaneCountsDownAndPlacesTrackers()
    {
        // Discards the start-up output so only this level's sounds are checked below.
        Printed();
        Run("load 1 hold wait 0.5");
        List<GameObject> racers = GameManager.instance.players;
        Assert.Equal(new[] { "Player", "Enemy", "Enemy" }, racers.Select(r => r.tag));
        // Three different x positions mean each racer was placed in its own lane.
        Assert.Equal(3, racers.Select(r => r.transform.position.x).Distinct().Count());
        Assert.Same(racers[0].transform, LiveCamera().m_Follow);
        Run("wait 0.1");
        AssertTrackerRows(racers);

        // By 2.95 s the countdown has printed three, two and one (music lines filtered out) and no
        // racer has moved; "go" follows 0.1 s later.
        Run("wait 2.35");
        Assert.Equal("sound: three\nsound: two\nsound: one", string.Join("\n", Printed().Split('\n').Where(l => l.StartsWith("sound: ") && !l.Contains("music"))).Trim());
        Assert.All(racers, r => Assert.Equal(0f, r.transform.position.z));
        Run("wait 0.1");
        Assert.Contains("sound: go", Printed());
        Run("wait 1");
        // A tracker's x anchor is its racer's z divided by 100, so z 12 would give 0.12.
        Assert.All(racers, r => Assert.Equal(r.transform.position.z / 100, TrackerOf(r).anchorMin.x, 4));
        Assert.True(racers[0].transform.position.z > 10);

        // A level with two lanes: one player, one enemy, both with rows.
        System.Action level = EngineHost.scenes[2];
        // Wraps scene 2's setup so Lane2 is switched off after the level is built, leaving two
        // lanes.
        EngineHost.scenes[2] = () => { level(); GameObject.Find("Lane2").SetActive(false); };
        Run("load 2 wait 0.2");
        Assert.Equal(2, GameManager.instance.players.Count);
        AssertTrackerRows(GameManager.instance.players);
    }

    [Fact]
    public void PlayerRunsOnlyWhileHeldAndSwitchesCamerasOnItsTriggers()
    {
        // Without holding, the player stays at z 0 while the enemies pass z 25 within 6 s, and the
        // Back camera is live.
        Run("load 1 wait 6");
        GameObject player = GameManager.instance.players[0];
        Assert.Equal(0f, player.transform.position.z);
        Assert.All(GameManager.instance.players.Skip(1), enemy => Assert.True(enemy.transform.position.z > 25));
        Assert.Equal("Back", LiveCamera().name);

        // Holding 2.5 s then releasing leaves the player near z 30, and the Side camera takes
        // over.
        Run("hold wait 2.5 release wait 1");
        Assert.Equal(30f, player.transform.position.z, 0);
        Assert.Equal("Side", LiveCamera().name);
    }

    [Fact]
    public void WinningSavesProgressShowsTheBoardAndNextPlaysAnotherLevel()
    {
        Run("load 1 hold wait 14");
        Assert.True(GameManager.instance.playerWon);
        string printed = Printed();
        // Applause must be printed before the win sound.
        Assert.True(printed.IndexOf("sound: applause") < printed.IndexOf("sound: win"));
        // From nothing saved, one win gives playerLevel 2 and levelsCompleted 0; the second win
        // below gives 2 and 1.
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("playerLevel"), PlayerPrefs.GetInt("levelsCompleted")));
        UILeaderInfo first = GameObject.Find("Place1").GetComponentInChildren<UILeaderInfo>();
        Assert.Equal("Player(Clone)", first.nameText.text);
        Assert.Equal(new Color(1, .8f, 0), first.mainPanel.color);
        Assert.Equal("Enemy(Clone)", GameObject.Find("Place3").GetComponentInChildren<UILeaderInfo>().nameText.text);

        // One second after the win the blade has not turned and the spikes are disabled.
        Quaternion blade = Find<Rigidbody>("Blade").rotation;
        Run("wait 1");
        Assert.Equal(blade, Find<Rigidbody>("Blade").rotation);
        Assert.False(Find<Spikes>("Spikes").enabled);

        // Next loads build index 2, which is then won as well.
        Run("click Next hold wait 14");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameManager.instance.playerWon);
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("playerLevel"), PlayerPrefs.GetInt("levelsCompleted")));
    }

    [Fact]
    public void PlayerWhoDoesNotHoldLosesAndTheButtonsLeave()
    {
        // Standing still for 14 s loses: the player finishes third, "lost" plays without applause,
        // playerLevel stays unsaved (the default 1 is read) and the last place gets the highlight
        // colour.
        Run("load 1 wait 14");
        Assert.True(GameManager.instance.playerLost);
        Assert.Equal("Player", GameManager.instance.finishedPlayers[2].tag);
        string printed = Printed();
        Assert.Contains("sound: lost", printed);
        Assert.DoesNotContain("applause", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("playerLevel", 1));
        UILeaderInfo last = GameObject.Find("Place3").GetComponentInChildren<UILeaderInfo>();
        Assert.Equal(new Color(1, .8f, 0), last.mainPanel.color);
        Assert.NotNull(GameObject.Find("DeadImage"));

        // Restart reloads build index 1; after losing again, Home returns to index 0.
        Run("click Restart");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("wait 14 click Home");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ModeTwoLevelPlaysTheSecondBackground()
    {
        // Build index 16 plays the mode 2 music and index 15 does not.
        Printed();
        Run("load 16");
        Assert.Contains("sound: mode 2 music", Printed());
        Run("load 15");
        Assert.DoesNotContain("mode 2", Printed());
    }

    [Fact]
    public void BonusPlayerCollectsCharactersForCoinsTimesLevel()
    {
        PlayerPrefs.SetInt("playerLevel", 3);
        PlayerPrefs.SetInt("coins", 10);
        // With level 3 and 10 coins, collecting 5 characters pays 5 × 3 = 15, saving 25; the
        // camera group ends with 6 targets.
        Run("load 5 wait 1");
        Transform group = Object.FindObjectOfType<CinemachineTargetGroup>().transform;
        Assert.Same(group, LiveCamera().m_LookAt);
        Run("hold wait 13");
        Assert.Equal(5, BonusCharacterController.instance.bonusCharacters.Count);
        Assert.Equal(6, group.GetComponent<CinemachineTargetGroup>().m_Targets.Count);
        Assert.Equal(25, PlayerPrefs.GetInt("coins"));
        Assert.Equal(("15", "5", "3"), (Text("BonusCoins"), Text("Collected"), Text("PlayerLevel")));
        Assert.Contains("sound: win", Printed());

        // A new player is at level 1.
        PlayerPrefs.DeleteAll();
        Run("load 10 hold wait 13");
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.Equal(("5", "1"), (Text("BonusCoins"), Text("PlayerLevel")));
    }

    [Fact]
    public void WaterBillboardAndPanelButtonsAnimate()
    {
        Run("load 1");
        Material water = Find<Projector>("Water").material;
        List<string> frames = new List<string>();
        // Each frame of the water texture lasts two steps and the four frames cycle back to
        // water0.
        for (int i = 0; i < 10; i++) {
            EngineHost.Step();
            frames.Add(water.mainTexture.name);
        }
        Assert.Equal("water0 water0 water1 water1 water2 water2 water3 water3 water0 water0", string.Join(" ", frames));
        Transform sign = GameObject.Find("Sign").transform, waterMove = GameObject.Find("Water").transform;
        // The sign is turned so its forward axis points toward the main camera.
        Assert.True((Camera.main.transform.position - sign.position).normalized == sign.rotation * Vector3.forward);
        float x = waterMove.position.x;
        Run("wait 5");
        // The water moves 3 units along x in 5 s and is back at its start by the end of the test.
        Assert.Equal(x + 3, waterMove.position.x, 1);
        // By now, 15 s after loading, the race has ended and the Home and Next buttons are up.
        Run("wait 9");

        Transform popup = GameObject.Find("Home").transform, pulse = GameObject.Find("Next").transform;
        Assert.Equal(Vector3.zero, popup.localScale);
        float biggest = 0, pulseBiggest = 0;
        for (int i = 0; i < 240; i++) {
            EngineHost.Step();
            biggest = Mathf.Max(biggest, popup.localScale.x);
            pulseBiggest = Mathf.Max(pulseBiggest, pulse.localScale.x);
        }
        // Home pops in from zero scale, overshoots to between 1.1 and 1.2 and settles at exactly
        // 1, while Next pulses up to between 1.2 and 1.25.
        Assert.InRange(biggest, 1.1f, 1.2f);
        Assert.Equal(1f, popup.localScale.x);
        Assert.InRange(pulseBiggest, 1.2f, 1.25f);
        Run("wait 2");
        Assert.Equal(x, waterMove.position.x, 1);
    }
}
