/*
 * Holds game-wide settings as static state shared across scenes: the difficulty level, the game
 * type, the spawner start position and the AdMob banner. Game and EnemySpawner read InfinityLevel
 * through the Get methods. These map EASY, NORMAL and HARD to fixed speeds, spawn intervals and
 * offsets. Any other level value falls back to the HARD values.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public static class DataManager {
    /// <summary>
    /// Starts at 0, which matches no level constant, so until a level is set every getter returns
    /// its HARD value, for example speed 8.4.
    /// </summary>
    private static int infinityLevel = 0;
    private static int gameType = GAMETYPE_INFINITY;
    private static Vector3 initialSpawnerXPosition = new Vector3(0.0f, 0.0f, 0.0f);

    public const int GAMETYPE_INFINITY = 1;
    public const int GAMETYPE_WORLD_TOUR = 2;

    public const int GAME_LEVEL_EASY = 1;
    public const int GAME_LEVEL_NORMAL = 2;
    public const int GAME_LEVEL_HARD = 3;

	public static BannerView AdMobBannerView {
		get; set;
	}

    public static string AdUnitId {
        get; set;
    }

	/// <summary>
	/// Both banner helpers do nothing until AdMobBannerView has been assigned.
	/// </summary>
	public static void HideAdMobBanner() {
		if (DataManager.AdMobBannerView != null) {
			DataManager.AdMobBannerView.Hide ();
		}
	}

	public static void ShowAdMobBanner() {
		if (DataManager.AdMobBannerView != null) {
			DataManager.AdMobBannerView.Show ();
		}
	}

    public static int InfinityLevel {
        set{
            infinityLevel = value;
        }
        get{
            return infinityLevel;
        }
    }

    public static int GameType {
        set{
            gameType = value;
        }
        get{
            return gameType;
        }
    }

    public static Vector3 InitialSpawnerXPosition {
        set{
            initialSpawnerXPosition = value;
        }
        get{
            return initialSpawnerXPosition;
        }
    }

    /// <summary>
    /// Scroll speed that Game gives the floor's MoveBackground in StartGame.
    /// </summary>
    public static float GetFloorVelocity() {
        switch(InfinityLevel) {
            case GAME_LEVEL_EASY:
                return 0.4f;
            case GAME_LEVEL_NORMAL:
                return 0.55f;
            case GAME_LEVEL_HARD:
                return 0.76f;
        }
        return 0.76f;
    }

    /// <summary>
    /// EnemySpawner passes this to SetSpeed on every object it spawns.
    /// </summary>
    public static float GetSpeedLevel() {
        switch(InfinityLevel) {
            case GAME_LEVEL_EASY:
                return 4.4f;
            case GAME_LEVEL_NORMAL:
                return 6.0f;
            case GAME_LEVEL_HARD:
                return 8.4f;
        }
        return 8.4f;
    }

    /// <summary>
    /// Seconds between enemy spawns. It is smaller on harder levels, so enemies come faster: 0.9 on
    /// EASY, 0.4 on HARD.
    /// </summary>
    public static float GetRateSpawn() {
        switch(InfinityLevel) {
            case GAME_LEVEL_EASY:
                return 0.9f;
            case GAME_LEVEL_NORMAL:
                return 0.5f;
            case GAME_LEVEL_HARD:
                return 0.4f;
        }
        return 0.4f;
    }

    /// <summary>
    /// EnemySpawner uses this wait after a TUNNEL-tagged spawn, for example 1.0 s on NORMAL instead
    /// of the usual 0.5 s.
    /// </summary>
    public static float GetRateSpawnForLargeObject() {
        switch (InfinityLevel) {
            case GAME_LEVEL_EASY:
                return 1.2f;
            case GAME_LEVEL_NORMAL:
                return 1.0f;
            case GAME_LEVEL_HARD:
                return 0.8f;
        }
        return 0.8f;
    }

    /// <summary>
    /// Offset added to a tunnel's spawn position: 0.5 on EASY and 1.5 on every other level value.
    /// </summary>
    public static Vector3 GetPositionForLargeObject() {
        switch (InfinityLevel) {
            case GAME_LEVEL_EASY:
                return new Vector3 (0.5f, 0.0f, 0.0f);
            default:
                return new Vector3 (1.5f, 0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Returns 0.8 on EASY and NORMAL and 1.0 otherwise.
    /// </summary>
    public static float GetMiniTruckAnimationSpeed() {
        switch (InfinityLevel) {
            case GAME_LEVEL_EASY:
                return 0.8f;
            case GAME_LEVEL_NORMAL:
                return 0.8f;
            case GAME_LEVEL_HARD:
                return 1.0f;
        }
        return 1.0f;
    }
}
