// Stand-in for the RCC car package (RCCCarControllerV2, RCCCarCamera, RCCCamManager); no driving.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool runEngineAtAwake = true;
    public bool engineRunning;
    public bool accelerometerMode;
    public bool steeringWheelMode;

    void Start()
    {
        if (runEngineAtAwake) engineRunning = true;
    }

    public void KillOrStartEngine() { engineRunning = !engineRunning; }

    // Keeps the mode chosen with BuutonFunctionHandler's buttons.
    public void CarControlGui()
    {
        accelerometerMode = BuutonFunctionHandler.accelometer;
        steeringWheelMode = BuutonFunctionHandler.steering;
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCCamManager : MonoBehaviour { }
