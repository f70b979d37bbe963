// The game state every scene reads or writes; static, so it outlives scene loads.
public static class GlobalGameHandler
{
    // 0 until a scene sets a state.
    public enum GameState { GameStart = 1 }

    public static int envSelection;
    public static int LevelNo;
    public static GameState gameState;
    public static bool inCar;
    public static bool nearCar;
    public static int playerNo;
    public static float damage_player = 100f;
    public static bool LevelPauseFlag;
    public static bool LevelSuccessFlag;
    public static bool LevelOverFlag;
    public static bool LevelTimesUpFlag;
}
