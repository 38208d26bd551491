using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part: plays the menu's part, builds the game scene in code, runs its frames and takes
// typed commands, printing what the screen shows.
public class Play {
    public const float FRAME = 1 / 60f;
    public readonly Game game;
    private float elapsed;

    public Play(int level, int gameType) {
        Engine.Reset();
        Camera.main = new GameObject("camera").AddComponent<Camera>();
        Camera.main.orthographicSize = 10;

        DataManager.InfinityLevel = level;
        DataManager.GameType = gameType;
        DataManager.InitialSpawnerXPosition = new Vector3(Camera.main.orthographicSize * Camera.main.aspect + 1, 0);
        DataManager.AdMobBannerView = new BannerView();
        DataManager.ShowAdMobBanner();

        SoundController sound = Make("sound").AddComponent<SoundController>();
        sound.menuMusic = Make("menumusic", sound.gameObject).AddComponent<AudioSource>();
        sound.menuSound = Make("menusound", sound.gameObject).AddComponent<AudioSource>();
        sound.gameMusic = Make("gamemusic", sound.gameObject).AddComponent<AudioSource>();
        sound.menuMusic.Play();

        GameObject holder = Make("game");
        Game game = this.game = holder.AddComponent<Game>();
        holder.AddComponent<TouchDetector>();
        GamePlayIntegration integration = holder.AddComponent<GamePlayIntegration>();
        integration.leaderboardId = "best";
        integration.medalIds = new[] { "bronze", "silver", "gold" };
        integration.medalMinScores = new[] { 5, 20, 50 };

        game.panelGameOver = Make("gameover", null, false);
        game.scoreText = Make("score", game.panelGameOver).AddComponent<Text>();
        game.bestScoreText = Make("best", game.panelGameOver).AddComponent<Text>();
        game.recordIndicator = Make("record", game.panelGameOver, false);
        game.buttonRestart = Make("restart", game.panelGameOver);
        game.buttonRestartTvOS = Make("restarttv", game.panelGameOver);
        game.buttonShare = Make("share", game.panelGameOver);
        game.panelTutorial = Make("tutorial", null, false);
        game.tutorialTextTv = Make("texttv", game.panelTutorial);
        game.tutorialAnimationTV = Make("animationtv", game.panelTutorial);
        game.panelPause = Make("pause", null, false);
        game.buttonResume = Make("resume", game.panelPause);
        game.pauseButton = Make("pausebutton");
        game.scoreTextTimer = Make("timer", null, false);
        game.scoreTextTimer.AddComponent<Text>();
        game.scoreTextTimer.AddComponent<Timer>();

        game.miniTruck_GO = Make("truck");
        game.miniTruck_GO.transform.position = new Vector3(-16, -3);
        game.miniTruck_GO.AddComponent<Animator>();
        game.miniTruck_GO.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        MiniTruck truck = game.miniTruck_GO.AddComponent<MiniTruck>();
        truck.game = game;
        truck.targetX = -12;

        game.floor = Background("floor", 0);
        game.buildings = Background("buildings", 0.1f);
        game.mountains = Background("mountains", 0.05f);

        game.cloudSpawner = Make("clouds").AddComponent<CloudsSpawner>();
        game.cloudSpawner.rateSpawn = 4;
        game.cloudSpawner.clouds = Enumerable.Range(2, 3).Select(width => Prefab<Enemy>("cloud", 0, width, 1.5f, false, 2)).ToArray();

        // In the order of EnemySpawner's constants; road obstacles are cleared by a jump, the bird and the
        // tunnel's top only hit a jumping truck.
        game.enemyspawner = Make("enemies", null, false).AddComponent<EnemySpawner>();
        GameObject tunnel = Prefab<Enemy>("tunnel", -0.5f, 4, 2, true);
        tunnel.tag = "TUNNEL";
        GameObject decoration = Prefab<DecorationObject>("decoration", -2, 1, 1, false);
        decoration.GetComponent<DecorationObject>().images = Enumerable.Range(1, 5).Select(i => new Sprite { size = new Vector2(1, i * 0.4f) }).ToArray();
        game.enemyspawner.enemies = new[] {
            Prefab<Enemy>("manhole", -3.3f, 1, 0.4f, true), Prefab<Bird>("bird", -1, 1, 1, true), tunnel, Prefab<Car>("car", -3, 1, 1, true),
            Prefab<Enemy>("sign", -3, 1, 1, true), Prefab<Enemy>("semaphore", -3, 1, 1, true), Prefab<Enemy>("fakesign", -2, 1, 1, false), decoration
        };
        this.Wait(FRAME);
    }

    private static GameObject Make(string name, GameObject parent = null, bool active = true) {
        GameObject obj = new GameObject(name) { activeSelf = active };
        obj.transform.parent = parent?.transform;
        return obj;
    }

    private static GameObject Background(string name, float speed) {
        GameObject obj = Make(name);
        obj.AddComponent<MeshRenderer>();
        obj.AddComponent<MoveBackground>().speed = speed;
        return obj;
    }

    private static GameObject Prefab<T>(string name, float y, float width, float height, bool collider, float speed = 0) where T : Enemy, new() {
        GameObject obj = new GameObject(name, false);
        obj.transform.position = new Vector3(0, y);
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite { size = new Vector2(width, height) };
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<Animator>();
        obj.AddComponent<T>().speed = speed;
        if (collider) {
            obj.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        return obj;
    }

    public void Wait(float seconds) {
        for (int frame = (int)Math.Round(seconds / FRAME); frame > 0; frame--) {
            Engine.Frame(FRAME);
            this.elapsed += FRAME;
        }
    }

    public string Command(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()) {
            case "tap":
                Input.Tap();
                this.Wait(FRAME);
                break;
            case "pause":
            case "resume":
                this.game.PauseGame(words[0] == "pause");
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out float seconds) && float.IsFinite(seconds):
                this.Wait(seconds);
                break;
            case "wait":
                return "bad number: " + line;
            default:
                return "unknown command: " + line;
        }
        return this.Status();
    }

    public string Status() {
        Game game = this.game;
        Vector3 truck = game.miniTruck_GO.transform.position;
        string shown = string.Join(",", new[] { game.panelTutorial, game.panelPause, game.pauseButton, game.panelGameOver, game.recordIndicator }.Where(obj => obj.activeInHierarchy).Select(obj => obj.name));
        string seen = string.Join(" ", Engine.scene.Where(obj => obj.GetComponent<SpriteRenderer>()?.isVisible == true).OrderBy(obj => obj.transform.position.x).Select(obj => $"{obj.name}@{obj.transform.position.x:0.0}"));
        string music = string.Join(",", Engine.scene.Where(obj => obj.GetComponent<AudioSource>()?.isPlaying == true).Select(obj => obj.name));
        string timer = game.scoreTextTimer.activeSelf ? game.scoreTextTimer.GetComponent<Text>().text : "-";
        return $"t={this.elapsed:0.00} shown={shown} timer={timer} score={game.scoreText.text} best={game.bestScoreText.text} truck={truck.x:0.00},{truck.y:0.00} "
            + $"on screen: {seen} | music={music} banner={(DataManager.AdMobBannerView.shown ? "shown" : "hidden")} timeScale={Time.timeScale}";
    }

    public static int Main(string[] args) {
        int level = 0, gameType = DataManager.GAMETYPE_INFINITY;
        if (args.Length == 0 || !int.TryParse(args[0], out level) || (args.Length > 1 && !int.TryParse(args[1], out gameType))) {
            Console.WriteLine("usage: dotnet run --project play -- LEVEL [GAMETYPE]");
            return 1;
        }
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Load("playerprefs.txt");
        Play play = new Play(level, gameType);
        Console.WriteLine(play.Status());
        for (string line; (line = Console.ReadLine()) != null; ) {
            Console.WriteLine(play.Command(line));
        }
        return 0;
    }
}
