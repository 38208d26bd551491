/*
 * Runs one play session. Start loads the saved best score and DataManager settings, positions both
 * spawners, and then either shows the tutorial on first play or calls StartGame. OnTouch forwards
 * taps to the MiniTruck; in tutorial mode it counts taps and starts the game on the second.
 * gameStatus and Time.timeScale together track the running, paused and stopped states. StopGame
 * freezes time, stops scrolling and music, shows the game-over panel, and saves and submits the
 * score.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Game : MonoBehaviour {
    public GameObject panelGameOver, panelTutorial, panelPause, pauseButton;
    public GameObject tutorialTextTv, tutorialAnimationTV, tutorialText1, tutorialText2, tutorialAnimation;
    public GameObject miniTruck_GO;
    private MiniTruck miniTruck;
    public GameObject floor,
                      buildings,
                      mountains;
    private SoundController soundController;
    private int clickTutorial;
    private const int GAME_PAUSED = 0;
    private const int GAME_RUNNING = 1;
    private const int GAME_STOPPED = 2;
    private const int GAME_TUTORIAL = 3;
    /// <summary>
    /// Starting at -120 makes Update wait 130 seconds before the first truck move. StartGame sets
    /// it to 10, which triggers a move on the next frame and then every 10 seconds of scaled time.
    /// </summary>
    private float timeToMoveTruckPosition = -120.0f;
    private int gameStatus = GAME_TUTORIAL;
    public CloudsSpawner cloudSpawner;
    public EnemySpawner enemyspawner;
    private int score, bestScore;
    public Text scoreText;
    public Text bestScoreText;
    public GameObject recordIndicator;
    public GameObject scoreTextTimer;
    private GamePlayIntegration gamePlayIntegration;
    private TouchDetector touchDetector;
    public GameObject buttonRestart, buttonRestartTvOS, buttonResume, buttonShare;

    /// <summary>
    /// These are parallel arrays: SetRandomColors uses one index for all three, so sky, mountains
    /// and buildings come from one set.
    /// </summary>
    private string [] infinitySkyColors = {"#7ECFDD00", "#7FDBFF", "#626265", "#a6fcfc"};
    private string [] infinityMountainColors = {"#FFFFFF", "#7FDBFF", "#626265", "#a6fcfc"};
    private string [] infinityBuildingsColors = {"#FFFFFF", "#7FDBFF", "#626265", "#a6fcfc"};

	void Start () {
        DataManager.HideAdMobBanner();

        // The best score is stored per level under "bestScore" plus InfinityLevel, for example
        // "bestScore2" for NORMAL. It is 0 if nothing is saved.
        bestScore = PlayerPrefs.GetInt ("bestScore" + DataManager.InfinityLevel, 0);

        this.gamePlayIntegration = this.gameObject.GetComponentInParent<GamePlayIntegration>();
        Vector3 initialSpawnerXPosition = DataManager.InitialSpawnerXPosition;

        cloudSpawner.SetInitialXPosition (initialSpawnerXPosition.x);
        enemyspawner.SetInitialXPosition (initialSpawnerXPosition.x);

        miniTruck = this.miniTruck_GO.GetComponent<MiniTruck> ();
        // Start is called on the truck here, before the tutorial branch below calls DownStopped on
        // it.
        miniTruck.Start ();

        // timeScale is global and survives scene loads, so a previous StopGame or pause could
        // leave it at 0.
        if (Time.timeScale == 0.0f) {
            Time.timeScale = 1.0f;
        }

        this.soundController = SoundController.Instance ();
        this.soundController.StopMenuMusic ();

        if (DataManager.GameType == DataManager.GAMETYPE_INFINITY) {
            this.SetRandomColors ();
        }

        // The flag defaults to 1, and 0 is saved at once, so the tutorial shows only until
        // PlayerPrefs are cleared.
        if (this.IsFirstPlay ()) {
            PlayerPrefs.SetInt ("firstPlay", 0);
            PlayerPrefs.Save ();

            this.gameStatus = GAME_TUTORIAL;
            this.ShowTutorial (true);
            this.miniTruck.DownStopped ();

            pauseButton.SetActive (false);
        } else {
            this.gameStatus = GAME_RUNNING;
            StartGame ();
        }
    }

    private void SetRandomColors() {
        Color cSky, cMountain, cBuilding;

        int colorPosition = UnityEngine.Random.Range (0, 4);
        ColorUtility.TryParseHtmlString (this.infinitySkyColors [colorPosition], out cSky);
        Camera.main.backgroundColor = cSky;

        ColorUtility.TryParseHtmlString (this.infinityMountainColors [colorPosition], out cMountain);
        this.mountains.GetComponent<MeshRenderer> ().material.color = cMountain;

        ColorUtility.TryParseHtmlString (this.infinityBuildingsColors [colorPosition], out cBuilding);
        this.buildings.GetComponent<MeshRenderer> ().material.color = cBuilding;
    }

    private bool IsFirstPlay() {
        int firstPlay = PlayerPrefs.GetInt("firstPlay", 1);
        if(firstPlay == 1) {
            return true;
        }
        return false;
    }

    private void ShowTutorial(bool value) {
        this.panelTutorial.SetActive(value);
        this.tutorialAnimationTV.SetActive (false);
        this.tutorialTextTv.SetActive (false);
    }

    IEnumerator PlaySounds(){
        this.soundController.PlayMenuSound ();
        yield return new WaitForSeconds (3);
        this.soundController.PlayMenuMusic ();
    }

    public void OnTouch(){

        if (this.gameStatus == GAME_TUTORIAL) {

            // Pre-increment means the first tap only lifts the truck with UpStopped. The second
            // tap removes the tutorial, starts the game and passes the tap on to the truck.
            if (++this.clickTutorial == 2) {

                this.ShowTutorial (false);

                this.gameStatus = GAME_RUNNING;
                Destroy (this.panelTutorial.gameObject);
                StartGame ();

                miniTruck.OnTouch ();

            } else {
                this.miniTruck.UpStopped ();
            }

        } else if (this.gameStatus == GAME_RUNNING){
            miniTruck.OnTouch ();
        }
    }

    public void StartGame() {
        this.soundController.PlayGameMusic ();
        this.PauseButtonSetActive (true);

        MoveBackground background = this.floor.GetComponentInChildren<MoveBackground> ();
        // Only the floor's scroll speed depends on the level; buildings and mountains keep their
        // own speed.
        background.speed = DataManager.GetFloorVelocity ();
        background.InitMovement ();

        this.buildings.GetComponentInChildren<MoveBackground> ().InitMovement ();
        this.mountains.GetComponentInChildren<MoveBackground> ().InitMovement ();

        this.enemyspawner.gameObject.SetActive (true);

        this.scoreTextTimer.SetActive (true);
        this.scoreTextTimer.GetComponent<Timer> ().StartTimer ();

        this.timeToMoveTruckPosition = 10.0f;
    }

    private void PauseButtonSetActive(bool value) {
        this.pauseButton.SetActive (value);
    }

    public void StopGame() {
		DataManager.ShowAdMobBanner ();

        // With timeScale 0, deltaTime is 0, so this Update's truck timer and both spawners freeze
        // as well.
        Time.timeScale = 0;
        Handheld.Vibrate ();

        this.gameStatus = GAME_STOPPED;

        this.soundController.StopGameMusic ();

        this.floor.GetComponentInChildren<MoveBackground> ().StopMovement ();

        this.buildings.GetComponentInChildren<MoveBackground> ().StopMovement ();
        this.mountains.GetComponentInChildren<MoveBackground> ().StopMovement ();

        panelGameOver.SetActive (true);

        this.pauseButton.SetActive (false);

        Timer timer = this.scoreTextTimer.GetComponent<Timer> ();
        timer.StopTimer ();
        this.score = timer.GetScore();
        this.scoreTextTimer.SetActive (false);

        // A tie keeps the old record. Only a strictly higher score is saved and turns on the
        // record indicator.
        if (score > bestScore) {
            PlayerPrefs.SetInt ("bestScore" + DataManager.InfinityLevel, this.score);
            PlayerPrefs.Save ();

            this.bestScoreText.text = score.ToString ();

            recordIndicator.SetActive (true);
        } else {
            this.bestScoreText.text = this.bestScore.ToString ();
        }

        scoreText.text = score.ToString ();

        // The score is submitted and checked for medals whether or not it is a new best.
        this.gamePlayIntegration.SubmitScore (this.score);
        this.gamePlayIntegration.UnlockMedal (this.score);

    }

    public void SetButtonHighlited(GameObject button) {
    }

    public void PauseGame(bool value) {
        // true sets status to paused, freezes time and music, and shows the pause panel. false
        // restores timeScale 1, resumes music and shows the pause button again.
        if (value) {
            gameStatus = GAME_PAUSED;
            Time.timeScale = 0;

            this.soundController.PauseGameMusic ();

            panelPause.SetActive (true);

            this.pauseButton.SetActive (false);

            SetButtonHighlited (this.buttonResume);
            DisableSwipeTvOS (false);
        } else {
            gameStatus = GAME_RUNNING;
            Time.timeScale = 1;

            this.soundController.UnPauseGameMusic ();

            panelPause.SetActive (false);

            PauseButtonSetActive (true);

            DisableSwipeTvOS (true);
        }
    }

    private void DisableSwipeTvOS(bool value) {
    }

    void Update() {

        timeToMoveTruckPosition += Time.deltaTime;
        // Any value of 10 or more starts the truck coroutine and resets the timer to zero.
        if (this.timeToMoveTruckPosition >= 10) {
            timeToMoveTruckPosition = 0f;
            StartCoroutine (this.miniTruck.SmoothStepToTarget ());
        }

    }
}
