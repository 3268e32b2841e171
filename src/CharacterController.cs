using UnityEngine;
using PathCreation;

/// <summary>
/// A racer on the player and enemy prefabs: takes a path from GameManager and runs it from OnStart
/// until game over, the player only while the screen is held, an enemy on its own.
/// </summary>
public class CharacterController : MonoBehaviour {
    [SerializeField] float speed = 10f;
    [SerializeField] float trackerSize = 1f;
    [HideInInspector] public GameObject trackerPortrait;

    PathCreator pathCreator;
    float distance;
    bool running;

    private void OnEnable() {
        GameManager.OnStart += Run;
        GameManager.OnGameOver += Stop;
    }

    private void OnDisable() {
        GameManager.OnStart -= Run;
        GameManager.OnGameOver -= Stop;
    }

    private void Start() {
        pathCreator = GameManager.instance.GetAPath();
        Move(0f);
        CharacterSkin skin = GetComponent<CharacterSkin>();
        // Enemies keep the skin their prefab sets.
        if (tag == "Player") {
            skin.Init();
        }
        Join(skin.characterInfo);
    }

    protected virtual void Join(CharacterInfo skin) {
        trackerPortrait = UIManager.instance.InitTracker(this, skin, trackerSize);
    }

    private void Update() {
        if (running && (tag != "Player" || Input.GetMouseButton(0))) {
            Move(speed * Time.deltaTime);
        }
    }

    void Move(float step) {
        distance += step;
        transform.position = pathCreator.path.GetPointAtDistance(distance, EndOfPathInstruction.Stop);
        transform.rotation = pathCreator.path.GetRotationAtDistance(distance, EndOfPathInstruction.Stop);
    }

    void Run() {
        running = true;
    }

    void Stop() {
        running = false;
    }

    /// <summary>
    /// Progress along the path, 0 at its start and 1 at its end.
    /// </summary>
    public float GetCurrentPosNormilized() {
        return Mathf.Min(distance / pathCreator.path.length, 1f);
    }
}
