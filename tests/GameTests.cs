using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    private const float ROAD = -3;
    private Play play;

    private Game game => this.play.game;

    private static AudioSource GameMusic => SoundController.Instance().gameMusic;

    private float truckY => this.game.miniTruck_GO.transform.position.y;

    private void Start(int level, bool firstPlay = false, int best = 0) {
        PlayerPrefs.Load(System.IO.Path.GetTempFileName());
        PlayerPrefs.SetInt("firstPlay", firstPlay ? 1 : 0);
        PlayerPrefs.SetInt("bestScore" + level, best);
        Random.InitState(7);
        this.play = new Play(level, DataManager.GAMETYPE_INFINITY);
    }

    private void Dodge() => this.game.miniTruck_GO.GetComponent<BoxCollider2D>().offset = new Vector2(0, 100);

    private static float Offset(GameObject background) => background.GetComponent<MeshRenderer>().material.mainTextureOffset.x;

    [Fact]
    public void StartShowsTheTutorialOnlyOnTheFirstPlay() {
        this.Start(2, true);
        Assert.False(DataManager.AdMobBannerView.shown || SoundController.Instance().menuMusic.isPlaying || GameMusic.isPlaying);
        Assert.Equal(DataManager.InitialSpawnerXPosition.x, this.game.enemyspawner.transform.position.x);
        Assert.Equal(DataManager.InitialSpawnerXPosition.x, this.game.cloudSpawner.transform.position.x);
        Assert.Equal(0.8f, this.game.miniTruck_GO.GetComponent<Animator>().speed);
        Assert.NotEqual(0, Camera.main.backgroundColor.r);
        Assert.True(this.game.panelTutorial.activeSelf && !this.game.enemyspawner.gameObject.activeSelf);

        this.play = new Play(2, DataManager.GAMETYPE_INFINITY);
        Assert.True(!this.game.panelTutorial.activeSelf && this.game.enemyspawner.gameObject.activeSelf && GameMusic.isPlaying);
    }

    [Fact]
    public void TutorialTapsLiftTheTruckThenStartTheGame() {
        this.Start(2, true);
        this.play.Command("wait 1");
        Assert.Equal(ROAD, this.truckY);
        this.play.Command("tap");
        float lifted = this.truckY;
        this.play.Command("wait 1");
        Assert.True(lifted > ROAD && this.truckY == lifted && !GameMusic.isPlaying);

        this.play.Command("tap");
        Assert.DoesNotContain(this.game.panelTutorial, Engine.scene);
        Assert.True(GameMusic.isPlaying && this.game.pauseButton.activeSelf && this.game.enemyspawner.gameObject.activeSelf && this.game.scoreTextTimer.activeSelf);
        this.play.Command("wait 1");
        Assert.Equal(ROAD, this.truckY);
        Assert.Equal(0, PlayerPrefs.GetInt("firstPlay", 1));
    }

    [Fact]
    public void TapsJumpOnlyWhileRunning() {
        this.Start(2);
        this.play.Command("tap");
        Assert.True(this.truckY > ROAD);
        this.play.Command("wait 1.5");
        Assert.Equal(ROAD, this.truckY);

        this.play.Command("pause");
        this.play.Command("tap");
        this.play.Command("resume");
        this.play.Command("wait 0.2");
        Assert.Equal(ROAD, this.truckY);
    }

    [Fact]
    public void RunScrollsCountsAndStepsTheTruckToItsTarget() {
        this.Start(1);
        this.Dodge();
        this.play.Command("wait 12.5");
        Assert.Equal(0.4 * 12.5, Offset(this.game.floor), 0.05);
        Assert.Equal(0.1 * 12.5, Offset(this.game.buildings), 0.05);
        Assert.Equal(0.05 * 12.5, Offset(this.game.mountains), 0.05);
        Assert.Contains("timer=12 ", this.play.Status());
        Assert.Equal(-14, this.game.miniTruck_GO.transform.position.x);
        this.play.Command("wait 30");
        Assert.Equal(-12, this.game.miniTruck_GO.transform.position.x);
    }

    [Fact]
    public void ObstaclesFollowTheSpawnTableAndLeaveTheScreen() {
        this.Start(1);
        this.Dodge();
        float x = DataManager.InitialSpawnerXPosition.x, last = 0, gap = DataManager.GetRateSpawn();
        HashSet<GameObject> known = new(Engine.scene);
        Dictionary<GameObject, float> spawned = new();
        for (int frame = 1; frame < 3600; frame++) {
            this.play.Wait(Play.FRAME);
            foreach (GameObject obj in Engine.scene.Where(obj => obj.name != "cloud" && known.Add(obj)).ToList()) {
                Assert.Equal(DataManager.GetSpeedLevel(), obj.GetComponent<Enemy>().speed);
                // The decoration's prefab sprite is 1 wide.
                Assert.Equal(x + (obj.name == "tunnel" ? 0.5 : obj.name == "decoration" ? 3 : 0), obj.transform.position.x, 0.001);
                if (obj.name != "fakesign" && obj.name != "decoration") {
                    Assert.InRange(frame * Play.FRAME - last, gap - 0.01, gap + 2 * Play.FRAME);
                    gap = obj.name == "tunnel" ? DataManager.GetRateSpawnForLargeObject() : DataManager.GetRateSpawn();
                    last = frame * Play.FRAME;
                }
                spawned.Add(obj, obj.transform.position.x);
            }
        }
        this.play.Wait(Play.FRAME);
        Assert.Equal(8, spawned.Keys.Select(obj => obj.name).Distinct().Count());
        foreach (GameObject obj in spawned.Keys) {
            Assert.True(obj.transform.position.x < spawned[obj]);
            // Bird colour and car type are set; the decoration shows one of its images.
            Assert.InRange(obj.name == "bird" || obj.name == "car" ? obj.GetComponent<Animator>().GetInteger(obj.name == "bird" ? "color" : "Type") : 0, 0, 7);
            Assert.True(obj.name != "decoration" || obj.GetComponent<DecorationObject>().images.Contains(obj.GetComponent<SpriteRenderer>().sprite));
            // In the scene just while its right edge is right of the view's left edge.
            Assert.Equal(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2 > -Camera.main.orthographicSize * Camera.main.aspect, Engine.scene.Contains(obj));
        }
    }

    [Fact]
    public void CloudsComeAtTheSpawnerAtHeightsOneToFour() {
        this.Start(2);
        CloudsSpawner spawner = this.game.cloudSpawner;
        this.play.Wait(spawner.rateSpawn - Play.FRAME);
        Assert.DoesNotContain(Engine.scene, obj => obj.name == "cloud");
        this.play.Wait(2 * Play.FRAME);
        GameObject cloud = Assert.Single(Engine.scene, obj => obj.name == "cloud");
        Assert.Equal(spawner.transform.position.x, cloud.transform.position.x, 0.1);
        Assert.InRange(cloud.transform.position.y, 1, 4);
        Assert.True(cloud.GetComponent<SpriteRenderer>().isVisible);
    }

    [Fact]
    public void CrashEndsTheGameAndSavesOnlyAHigherBest() {
        this.Start(2, false, 1000);
        this.play.Command("wait 20");
        int score = this.game.scoreTextTimer.GetComponent<Timer>().GetScore();
        Assert.True(Time.timeScale == 0 && Handheld.vibrations == 1 && !GameMusic.isPlaying && DataManager.AdMobBannerView.shown);
        Assert.True(this.game.panelGameOver.activeSelf && !this.game.scoreTextTimer.activeSelf && !this.game.recordIndicator.activeSelf);
        Assert.Equal(score + " 1000", this.game.scoreText.text + " " + this.game.bestScoreText.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("bestScore2", 0));
        Assert.Equal(new[] { "best " + score, "bronze 100" }, Social.reported);
        // Time runs again only to show that the backgrounds stopped and a tap starts no jump.
        float floor = Offset(this.game.floor);
        this.play.Command("tap");
        Time.timeScale = 1;
        this.play.Wait(0.5f);
        Assert.True(Offset(this.game.floor) == floor && this.truckY == ROAD);

        this.Start(2);
        this.play.Command("wait 20");
        Assert.True(this.game.bestScoreText.text == score.ToString() && this.game.recordIndicator.activeSelf);
        Assert.Equal(score, PlayerPrefs.GetInt("bestScore2", 0));
    }

    [Fact]
    public void PauseStopsTheGameAndResumeUndoesIt() {
        this.Start(2);
        this.play.Command("pause");
        Assert.True(Time.timeScale == 0 && !GameMusic.isPlaying && this.game.panelPause.activeSelf && !this.game.pauseButton.activeSelf);
        this.play.Command("resume");
        Assert.True(Time.timeScale == 1 && GameMusic.isPlaying && !this.game.panelPause.activeSelf && this.game.pauseButton.activeSelf);
    }

    // Floor velocity, obstacle speed, spawn rate, tunnel rate, tunnel shift, truck animation speed.
    [Theory]
    [InlineData(1, "0.4 4.4 0.9 1.2 0.5 0.8")]
    [InlineData(2, "0.55 6 0.5 1 1.5 0.8")]
    [InlineData(3, "0.76 8.4 0.4 0.8 1.5 1")]
    [InlineData(4, "0.76 8.4 0.4 0.8 1.5 1")]
    public void LevelsGiveTheirSpeedsAndRates(int level, string expected) {
        DataManager.InfinityLevel = level;
        Assert.Equal(expected, string.Join(" ", DataManager.GetFloorVelocity(), DataManager.GetSpeedLevel(), DataManager.GetRateSpawn(),
            DataManager.GetRateSpawnForLargeObject(), DataManager.GetPositionForLargeObject().x, DataManager.GetMiniTruckAnimationSpeed()));
    }
}
