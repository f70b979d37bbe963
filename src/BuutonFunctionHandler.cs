/*
 * Switches control between an on-foot player and a drivable car through UI button callbacks,
 * keeping the shared state in public static fields. Awake resets that state and finds the car
 * button, which Start then hides. CarSelectButton needs CarObject to be assigned beforehand. It
 * strips the path-following components, enables the car controller, tags the car as the player and
 * points the camera at it. PlayerSelect reverses those flags and stops the engine. The two input
 * handlers set mutually exclusive control modes and then refresh the controller's GUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuutonFunctionHandler : MonoBehaviour
{
    public GameObject player;
    public static GameObject CarObject;
    public static GameObject carButton;

    public GameObject accelometerButton;
    public GameObject steeringButton;

    /// <summary>
    /// Static values survive scene reloads, so Awake resets them.
    /// </summary>
    public static bool playerLeaveCar = true;
    public static bool accelometer = false;
    public static bool steering = false;

    public GameObject scriptReferenceVariable;
    public RCCCarChange rccCarChange;
    public RCCCarControllerV2  rccCarControllerV2;
    void Awake()
    {
       
        Debug.Log(this.gameObject.name);
        playerLeaveCar = true;
        CarObject = null;
        // GameObject.Find returns null when no active object is named Car_select, and Start would
        // then throw.
        carButton = GameObject.Find("Car_select");
  
    }
    // Start is called before the first frame update
    void Start() 
    {
        carButton.SetActive(false);
    }

  

    public void  CarSelectButton()
    {
        if (CarObject.GetComponent<hoMove>() != null && CarObject.GetComponent<TyerRotation>() != null)
        {
            CarObject.transform.GetChild(0).gameObject.SetActive(false);
            // hoMove is stopped before Destroy, because Destroy only removes the component at the
            // end of the frame.
            CarObject.GetComponent<hoMove>().Stop();
            Destroy(CarObject.GetComponent<hoMove>());
            Destroy(CarObject.GetComponent<TyerRotation>());
            CarObject.GetComponent<RCCCarControllerV2>().enabled = true;
        }
        GlobalGameHandler.inCar = true;
        CarObject.tag = "Player";
        playerLeaveCar = false;
        RCCCarChange.carSelectButton = true;
        RCCCarChange.selectScreen = true;
        RCCCarChange.hulkSelected = false;
        rccCarChange.carSittingButton.SetActive(true);

        

        GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = CarObject.transform;
        CarObject.GetComponent<RCCCarControllerV2>().canControl = true;
        CarObject.GetComponent<RCCCarControllerV2>().KillOrStartEngine();

    }

    public void PlayerSelect()
    {

        GlobalGameHandler.inCar = false;
        player.SetActive(true);
        RCCCarChange.carSelectButton = false;
        playerLeaveCar = true;
        RCCCarChange.selectScreen = false;
        RCCCarChange.hulkSelected = true;

        CarObject.GetComponent<RCCCarControllerV2>().canControl = false;
        CarObject.GetComponent<RCCCarControllerV2>().runEngineAtAwake = false;
        CarObject.GetComponent<RCCCarControllerV2>().engineRunning = false;
        rccCarChange.carSittingButton.SetActive(false);
        Debug.Log("Car Leave");


    }

   public void UseAccelometer()
    {
        // After either handler runs, exactly one of accelometer and steering is true.
        accelometer = true;
        steering = false;
        rccCarControllerV2.CarControlGui();
    }
    public void UseSteering()
    {
        steering = true;
        accelometer = false;
        rccCarControllerV2.CarControlGui();

    }


}
