using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Scripts.Commom;

/// <summary>
/// Loads scenes: build index 0 is home, 1-15 are mode 1's levels and 16 up are mode 2's. Kept
/// across scenes.
/// </summary>
public class LevelLoader : MonoBehaviour {
    public static LevelLoader instance;
    public static EscapeType escapeType;

    private void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }

    public void LoadLevel(int id) {
        SceneManager.LoadScene(id);
    }

    public void LoadGame_M1() {
        LoadMode(1, 15);
    }

    public void LoadGame_M2() {
        LoadMode(16, SceneManager.sceneCountInBuildSettings - 16);
    }

    /// <summary>
    /// The saved "playerLevel" picks the mode's level, wrapping round its count, e.g. level 17 of
    /// mode 1 loads index 2.
    /// </summary>
    void LoadMode(int firstIndex, int count) {
        int playerLevel = PlayerPrefs.GetInt("playerLevel", 1);
        LoadLevel(firstIndex + (playerLevel - 1) % count);
    }
}
