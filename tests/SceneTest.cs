using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        GlobalGameHandler.gameState = default(GlobalGameHandler.GameState);
        GlobalGameHandler.LevelPauseFlag = GlobalGameHandler.LevelSuccessFlag = GlobalGameHandler.LevelOverFlag = GlobalGameHandler.LevelTimesUpFlag = false;
        GlobalGameHandler.damage_player = 100f;
        MoPubAds.shown.Clear();
    }

    protected static void Run(float seconds)
    {
        for (int i = (int)(seconds * 100 + 0.5f); i > 0; i--) Engine.Frame(0.01f);
    }
}
