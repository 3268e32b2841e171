/*
 * Button handlers that forward level and game loads to the LevelLoader singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoaderButton : MonoBehaviour
{
    void Start()
    {
        
    }

    public void LoadLevel(int levelID)
    {
        LevelLoader.instance.LoadLevel(levelID);
    }

    /// <summary>
    /// Only mode 1 calls LoadGame_M1; every other value, the default 2 included, calls LoadGame_M2.
    /// </summary>
    public void LoadGame(int mode = 2)
    {
        if (mode == 1)
        {
            LevelLoader.instance.LoadGame_M1();
        }
        else
        {
            LevelLoader.instance.LoadGame_M2();
        }
    }
}
