using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the skin carousel.
/// </summary>
public class UISkinHolder : MonoBehaviour {
    [SerializeField] Image icon;

    public void SetSkin(CharacterInfo skin) {
        icon.sprite = skin.icon;
    }
}
