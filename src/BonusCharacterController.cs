using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

/// <summary>
/// The bonus level's player: runs its path like the player and collects the bonus characters it
/// touches; the cameras watch it and them through the scene's target group.
/// </summary>
public class BonusCharacterController : CharacterController {
    public static BonusCharacterController instance;
    [HideInInspector] public List<GameObject> bonusCharacters = new List<GameObject>();

    CinemachineTargetGroup targetGroup;

    private void Awake() {
        instance = this;
        targetGroup = FindObjectOfType<CinemachineTargetGroup>();
    }

    protected override void Join(CharacterInfo skin) {
        targetGroup.AddMember(transform, 1f, 1f);
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Bonus" && !bonusCharacters.Contains(other.gameObject)) {
            bonusCharacters.Add(other.gameObject);
            targetGroup.AddMember(other.transform, 1f, 1f);
        }
    }
}
