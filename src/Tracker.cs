/*
 * A progress marker on a UI bar. Each frame it anchors horizontally at the target's normalized
 * position and vertically at the row that SetY sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tracker : MonoBehaviour {

    [SerializeField] Image image;

    float value;
    Vector2 minAnchor, maxAnchor;
    CharacterController target;
    RectTransform rectTransform;
    private void Awake() {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Update() {
        // SetUp must run before the first Update, because target is null until then.
        value = target.GetCurrentPosNormilized();
        minAnchor.x = value;
        maxAnchor.x = value;
        rectTransform.anchorMin = minAnchor;
        rectTransform.anchorMax = maxAnchor;
        // Zeroing the offset makes the marker sit exactly on its anchor point.
        rectTransform.anchoredPosition = Vector2.zero;
    }

    public void SetUp(CharacterController newTarget, CharacterInfo skin, float sizeMultiplyier) {
        target = newTarget;
        image.sprite = skin.icon;
        image.color = skin.skinMaterial.GetColor("_ColorHigh");
        rectTransform.localScale = Vector3.one * sizeMultiplyier;
        
    }

    public void SetY(int i) {
 
        // Rows are 0.3 apart starting at 0.3, so row 2 gives y 0.9. The new row takes effect on
        // the next Update.
        minAnchor.y =0.3f*i+0.3f;
        maxAnchor.y = 0.3f*i+0.3f;
    }
}
