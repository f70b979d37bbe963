/*
 * Switches each frame between on-foot robot controls and car controls, driven by static flags and
 * by GlobalGameHandler and BuutonFunctionHandler state. Awake gathers the scene's cars, stops them
 * all and resets the static flags. Update chooses a mode: while selectScreen is set it enables car
 * controls or hides every control, and places the player beside BuutonFunctionHandler.CarObject;
 * otherwise it shows robot controls unless the level has ended or the player's damage value is
 * zero or below.
 */
using UnityEngine;

public class RCCCarChange : MonoBehaviour {

    GameObject[] objects;
    GameObject activeObject;
    int activeObjectIdx;
    public Vector3 cameraOffset = new Vector3(10.0f, -70.0f, 0.0f);
    Camera mainCamera;

    public GameObject carSittingButton;
    public GameObject carUseButton;
    /// <summary>
    /// Static fields keep their values across scene loads, so Awake resets these three.
    /// </summary>
    public static bool carSelectButton;
    public static bool selectScreen;
    public GameObject[] players;
    public GameObject[] carControls;
    public GameObject robotControls;
    public static bool hulkSelected = true;

    private RCCCarCamera rccCarCamera;


    void Awake()
    {
        // FindObjectsOfType returns only active objects, so a car that is inactive at Awake is not
        // stopped here.
        RCCCarControllerV2[] tempObjects = FindObjectsOfType<RCCCarControllerV2>();
        objects = new GameObject[tempObjects.Length];
        for(int i = 0; i < tempObjects.Length; i++)
        {
            objects[i] = tempObjects[i].gameObject;
        }

        foreach(GameObject obj in objects)
        {
            // No car can be driven or run its engine until car controls are enabled.
            obj.GetComponent<RCCCarControllerV2>().canControl = false;
            obj.GetComponent<RCCCarControllerV2>().runEngineAtAwake = false;
            obj.GetComponent<RCCCarControllerV2>().engineRunning = false;
        }

        mainCamera = FindObjectOfType<RCCCarCamera>().GetComponent<Camera>();
        carSelectButton = false;
        selectScreen = false;
        hulkSelected = true;
    }

	void Start () {
        // RCCCarCamera must be on this same GameObject, or ChangeControls throws when it clears
        // playerCar.
        rccCarCamera = GetComponent<RCCCarCamera>();
	}
	
	void Update () {
		// Car mode change function
        if (!hulkSelected && selectScreen)
        {
            if (carSelectButton && GlobalGameHandler.damage_player > 0.0f && !GlobalGameHandler.LevelPauseFlag)
            {
                CarContorlEnabled();
                carSittingButton.SetActive(true);
            }
            else
            {
                DisableAllControls();
            }
        }
        // Car enter function
        if (selectScreen)
        {
            hulkSelected = false;
            if (carSelectButton && !BuutonFunctionHandler.playerLeaveCar)
            {
                // Decide how far the player should be relative to the car
                if (BuutonFunctionHandler.CarObject.name == "Bus")
                {
                    players[GlobalGameHandler.playerNo].transform.position = BuutonFunctionHandler.CarObject.transform.position + new Vector3(0, 0, -7.0f);
                }
                else
                {
                    players[GlobalGameHandler.playerNo].transform.position = BuutonFunctionHandler.CarObject.transform.position + new Vector3(0, 0.5f, -7.0f);
                }
            }
        }
        else
        {
            // Any end-of-level flag, or a damage value of zero or below, hides every control set.
            if (GlobalGameHandler.LevelSuccessFlag || GlobalGameHandler.LevelOverFlag || GlobalGameHandler.LevelTimesUpFlag || (GlobalGameHandler.damage_player <= 0.0f))
            {
                DisableAllControls();
            }
            else
            {
                ChangeControls();
            }
        }
	}

    public void ChangeControls()
    {
        // Unity's null check also treats a destroyed player as missing, and then the car use
        // button is hidden.
        if (!players[GlobalGameHandler.playerNo])
        {
            carUseButton.SetActive(false);
        }
        robotControls.SetActive(true);
        foreach (GameObject carControlSet in carControls)
        {
            carControlSet.SetActive(false);
        }
        rccCarCamera.playerCar = null;
        
        // The car reference is kept while the player is near a car, so the enter step can still
        // read its position.
        if (!GlobalGameHandler.nearCar)
        {
            BuutonFunctionHandler.CarObject = null;
        }
    }

    public void DisableAllControls()
    {
        robotControls.SetActive(false);
        foreach (GameObject carControlSet in carControls)
        {
            carControlSet.SetActive(false);
        }
        carSittingButton.SetActive(false);
        carUseButton.SetActive(false);
    }

    public void CarContorlEnabled()
    {
        Debug.Log(GameObject.Find("Players"));
        // GameObject.Find skips inactive objects, so after the first call this finds nothing and
        // the check avoids a null dereference.
        if(GameObject.Find("Main Player") != null)
        {
            GameObject.Find("Main Player").SetActive(false);
        }
        GetComponent<RCCCamManager>().enabled = true;
        robotControls.SetActive(false);
        foreach (GameObject carControlSet in carControls)
        {
            carControlSet.SetActive(true);
        }
    }
}
