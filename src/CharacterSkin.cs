using UnityEngine;

/// <summary>
/// Puts a skin's material on the character's renderer.
/// </summary>
public class CharacterSkin : MonoBehaviour {
    [SerializeField] Renderer skinRenderer;
    public CharacterInfo characterInfo;

    /// <summary>
    /// Applies the saved skin ("Skin Selected"), or the first skin when none is saved.
    /// </summary>
    public void Init() {
        Object[] skins = Resources.LoadAll("Skins");
        string selected = PlayerPrefs.GetString("Skin Selected", skins[0].name);
        foreach (Object skin in skins) {
            if (skin.name == selected) {
                SetUp((CharacterInfo)skin);
            }
        }
    }

    public void SetUp(CharacterInfo skin) {
        characterInfo = skin;
        skinRenderer.material = skin.skinMaterial;
    }
}
