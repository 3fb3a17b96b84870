/*
 * Persistent singleton that moves the game between scenes. shift starts an asynchronous load that
 * is held back from activating, and Update counts down the delay. When the delay ends, the scene
 * may activate, with the player parented under this surviving object and a blocker shown. Once
 * loading finishes, OnSceneLoaded resets the player, gravity, timer and level name, and the
 * blocker is hidden two frames later. A negative goal scene quits the application instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneShifter : MonoBehaviour {
    public PlayerMovement player;
    public CameraZoom cameraZoom;
    public PlayerGravityRotate gravityRotate;
    public GameObject completeText;
    public PlayerTimer timer;
    public GameObject blocker;

    public const float resetShiftTime = 0.5f;

    public static SceneShifter instance;

    /// <summary>
    /// Static guard: while it is true, further shift calls are ignored until OnSceneLoaded clears
    /// it.
    /// </summary>
    public static bool shifting;

    float shiftTime;
    int goalScene;
    AsyncOperation loadingScene;
    bool firstSceneLoaded;

    /// <summary>
    /// Counts the frames left before the blocker is hidden; OnSceneLoaded sets it to 2, so the
    /// blocker disappears on the second Update afterwards.
    /// </summary>
    int blockerBuffer;

    void Awake () {
        // singleton pattern
        if (instance != null) {
            Destroy(gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }

        shiftTime = 0;
    }
    
    void Update () {
        if (blockerBuffer > 0) {
            blockerBuffer--;
            if (blockerBuffer <= 0) {
                blocker.SetActive(false);
            }
        }
        if (shiftTime > 0) {
            shiftTime -= Time.deltaTime;
            if (shiftTime <= 0) {
                if (goalScene < 0) {
                    Application.Quit();
                    return;
                }

                shiftTime = 0;
                loadingScene.allowSceneActivation = true;
                // Parenting to this DontDestroyOnLoad object keeps the player alive through the
                // scene change.
                player.transform.parent = transform;
                blocker.SetActive(true);

                // Subscribes only once, because this object persists and a second subscription
                // would run the reset twice per load.
                if (!firstSceneLoaded) {
                    SceneManager.sceneLoaded += OnSceneLoaded;
                    firstSceneLoaded = true;
                }

                cameraZoom.enabled = true;
            }
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        player.ResetPlayer();
        player.enabled = true;
        transform.position = player.transform.position = Vector3.zero;

        shifting = false;
        player.playerAnimation.enabled = true;

        gravityRotate.goalAngle = 0;
        gravityRotate.angle = MathHelper.trueMod(gravityRotate.angle, 360);

        completeText.SetActive(false);

        timer.reset();

        blockerBuffer = 2;

        LevelName.instance.reset(scene);
    }

    public void shift(float time, int goalScene = -1) {
        if (shifting) {
            return;
        }

        shifting = true;

        shiftTime = time;
        this.goalScene = goalScene;
        if (goalScene >= 0) {
            loadingScene = SceneManager.LoadSceneAsync(goalScene);
            loadingScene.allowSceneActivation = false;
        }
    }
}
