using UnityEngine;

/// <summary>
/// A skin: its icon for the shop and trackers, and the material put on the character. The game
/// loads them from Resources "Skins".
/// </summary>
public class CharacterInfo : ScriptableObject {
    public Sprite icon;
    public Material skinMaterial;
    public bool isPreUnlocked;
}
