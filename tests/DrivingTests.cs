/*
 * Checks getting in and out of the car through BuutonFunctionHandler's buttons in the scene from
 * Program.StartGameplay: the cars stopped at start, what entering hands to the driver and the
 * camera, where the hero is put, what leaving restores, the control mode passed to the car, and
 * that every control hides when the game stops. Some effects are checked at once, others only
 * after one more frame, once deferred destroys have happened.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : SceneTest
{
    /// <summary>
    /// The extra frame lets Destroy calls and other end-of-frame work land before the test looks.
    /// </summary>
    static BuutonFunctionHandler EnterCar(string carName)
    {
        BuutonFunctionHandler handler = Program.StartGameplay(carName);
        handler.CarSelectButton();
        Engine.Frame(0.01f);
        return handler;
    }

    [Fact]
    public void SceneStartStopsEveryCarAndShowsTheFootControls()
    {
        BuutonFunctionHandler handler = Program.StartGameplay("Car");
        RCCCarControllerV2 car = handler.rccCarControllerV2;
        Assert.False(car.canControl || car.runEngineAtAwake || car.engineRunning || BuutonFunctionHandler.carButton.activeSelf);
        Assert.True(handler.rccCarChange.robotControls.activeSelf);
    }

    [Fact]
    public void EnteringTakesOverTheCarAndShowsTheCarControls()
    {
        BuutonFunctionHandler handler = Program.StartGameplay("Car");
        GameObject car = handler.rccCarControllerV2.gameObject;
        RCCCarChange change = handler.rccCarChange;
        handler.CarSelectButton();
        Assert.False(car.transform.GetChild(0).gameObject.activeSelf);
        RCCCarControllerV2 controller = handler.rccCarControllerV2;
        Assert.True(controller.enabled && controller.canControl && controller.engineRunning && GlobalGameHandler.inCar);
        Assert.Equal("Player", car.tag);
        Assert.Same(car.transform, change.GetComponent<RCCCarCamera>().playerCar);
        // Destroy here waits for the frame's end, so hoMove's Update still runs in the frame
        // below; the car stays put only if the walker no longer moves it by then.
        Vector3 stopped = car.transform.position;
        Engine.Frame(0.01f);
        Assert.Equal(stopped, car.transform.position);
        Assert.False(car.GetComponent<hoMove>() || car.GetComponent<TyerRotation>());
        Assert.True(change.carControls[0].activeSelf && change.carSittingButton.activeSelf && change.GetComponent<RCCCamManager>().enabled);
        Assert.False(change.robotControls.activeSelf || handler.player.activeSelf);
        // The hero is expected 0.5 up and 7 behind the car: a car at (3, 0, 2) gives (3, 0.5, -5).
        Assert.Equal(stopped + new Vector3(0f, 0.5f, -7f), handler.player.transform.position);
    }

    [Fact]
    public void TheHeroStandsLevelBehindABus()
    {
        BuutonFunctionHandler handler = EnterCar("Bus");
        // For a Bus the same 7 behind is expected, but no lift.
        Assert.Equal(handler.rccCarControllerV2.transform.position + new Vector3(0f, 0f, -7f), handler.player.transform.position);
    }

    [Fact]
    public void LeavingStopsTheCarAndBringsBackTheHero()
    {
        BuutonFunctionHandler handler = EnterCar("Car");
        RCCCarChange change = handler.rccCarChange;
        // With nearCar false the car is expected to be dropped, CarObject becoming null; the next
        // test leaves it true and the car stays chosen.
        GlobalGameHandler.nearCar = false;
        handler.PlayerSelect();
        Assert.True(handler.player.activeSelf);
        Assert.False(handler.rccCarControllerV2.canControl || handler.rccCarControllerV2.engineRunning || change.carSittingButton.activeSelf || GlobalGameHandler.inCar);
        // The foot and car controls are expected to swap only after a frame, while the hero,
        // engine and seat button change at once.
        Engine.Frame(0.01f);
        Assert.True(change.robotControls.activeSelf);
        Assert.False(change.carControls[0].activeSelf);
        Assert.Null(change.GetComponent<RCCCarCamera>().playerCar);
        Assert.Null(BuutonFunctionHandler.CarObject);
    }

    [Fact]
    public void ACarLeftNearbyStaysChosenAndStartsAgain()
    {
        BuutonFunctionHandler handler = EnterCar("Car");
        handler.PlayerSelect();
        Engine.Frame(0.01f);
        Assert.Same(handler.rccCarControllerV2.gameObject, BuutonFunctionHandler.CarObject);
        handler.CarSelectButton();
        Assert.True(handler.rccCarControllerV2.canControl && handler.rccCarControllerV2.engineRunning);
    }

    [Fact]
    public void TheCarTakesTheControlModeChosen()
    {
        BuutonFunctionHandler handler = EnterCar("Car");
        RCCCarControllerV2 controller = handler.rccCarControllerV2;
        handler.UseAccelometer();
        Assert.True(BuutonFunctionHandler.accelometer && controller.accelerometerMode && !controller.steeringWheelMode);
        handler.UseSteering();
        Assert.True(BuutonFunctionHandler.steering && controller.steeringWheelMode && !controller.accelerometerMode);
    }

    [Theory]
    [InlineData(true, "health")]
    [InlineData(true, "pause")]
    [InlineData(false, "health")]
    [InlineData(false, "success")]
    [InlineData(false, "over")]
    [InlineData(false, "timesUp")]
    public void EveryControlHidesWhenTheGameStops(bool inCar, string cause)
    {
        // Health at 0 or any one of the four level flags is expected to hide every control, on
        // foot or in the car; SceneTest resets these statics for the next case.
        BuutonFunctionHandler handler = inCar ? EnterCar("Car") : Program.StartGameplay("Car");
        if (cause == "health") GlobalGameHandler.damage_player = 0f;
        GlobalGameHandler.LevelPauseFlag = cause == "pause";
        GlobalGameHandler.LevelSuccessFlag = cause == "success";
        GlobalGameHandler.LevelOverFlag = cause == "over";
        GlobalGameHandler.LevelTimesUpFlag = cause == "timesUp";
        Engine.Frame(0.01f);
        RCCCarChange change = handler.rccCarChange;
        Assert.False(change.robotControls.activeSelf || change.carControls[0].activeSelf || change.carSittingButton.activeSelf || change.carUseButton.activeSelf);
    }
}
