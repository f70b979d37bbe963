/*
 * Runs a mission briefing screen. Start picks a day or night skybox from
 * GlobalGameHandler.envSelection, works out a one-based level number and types that level's
 * mission into missionText one character at a time, playing a sound with each step. The typing is
 * a chain of coroutines: each pass waits, plays the clip, appends one letter through missionOne,
 * then starts the next pass, until missionOne sets isMissionTyping. Back and OnButtonOK stop the
 * typing, hide the panel, start the fade flag and load another scene.
 */
using UnityEngine;
using System.Collections;

public class AnimSceneController : MonoBehaviour {

    public AmbientColors ambientColors;
    public Material daySky;
    public Material nightSky;
	public GameObject missionPanel;
    public GameObject loadingPanel;

    public UnityEngine.UI.Text missionText;
   
    public string mission1;
    

    public AudioClip clip;
    public AudioClip btnPress;
    public bool isMissionTyping;
    public bool isFade;
	/// <summary>
	/// One-based level number: GlobalGameHandler.LevelNo 0 gives 1. A value outside 1 to 10 opens
	/// the panel but types nothing.
	/// </summary>
	private int lvlNo;
	/// <summary>
	/// Index of the next character to append. It starts at 0 and only ever grows.
	/// </summary>
	private int lettersShown;


    /// <summary>
    /// Holds separate day and night RGBA components, set in the inspector.
    /// </summary>
    [System.Serializable]
    public class AmbientColors
    {
        [System.Serializable]
        public class ColorDay
        {
            public float r1;
            public float b1;
            public float g1;
            public float a1;
        }
        public ColorDay colorDay;

        [System.Serializable]
        public class ColorNight
        {
            public float r2;
            public float b2;
            public float g2;
            public float a2;
        }
        public ColorNight colorNight;
    }

    // Use this for initialization
    void Awake () {
        // Clears the label so the typing starts from empty text.
        missionText.text = string.Empty; 

        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        MoPubAds.showBanner();
    }

    void Start()
    {
        if (GlobalGameHandler.envSelection == 0)
        {
            RenderSettings.skybox = daySky;
        }
        else
        {
            RenderSettings.skybox = nightSky;
        }


        lvlNo = GlobalGameHandler.LevelNo + 1;
        // WaitForSeconds uses scaled time, so at a timeScale of 0 the typing would never advance.
        Time.timeScale = 1;
        Starter();
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
    }

    public void Starter()
    {
        missionPanel.SetActive(true);
        if (lvlNo == 1)
        {
            mission1 = "Find and defeat the mafia boss Oz, kill all enemies in your way!" +
             "    Hint : find hidden weapons and use them against your enemies";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 2)
        {
            mission1 = "Defeat all enemies, watch out for the GunMen!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 3)
        {
            mission1 = "Kill all gangsters!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 4)
        {
            mission1 = "Kill 6 enemies!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 5)
        {
            mission1 = "Kill remaining gangsters";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 6)
        {
            mission1 = "Kill 4 gangsters!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 7)
        {
            mission1 = "Kill the machinegun enemies!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 8)
        {
            mission1 = "Kill all sword fighters!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 9)
        {
            mission1 = "Kill all AxeMen!";
            StartMissionMessage(0.1f, mission1);
        }
        else if (lvlNo == 10)
        {
            mission1 = "Defeat Oz!";
            StartMissionMessage(0.1f, mission1);
        }
    }


    public void StartMissionMessage(float showtime, string str)
    {
        // Ends any earlier typing chain, and any fade, on this behaviour. Clearing the flag lets
        // the new chain run.
        StopAllCoroutines();
       

        isMissionTyping = false;
       
        StartCoroutine(MissionCorutine(showtime, str));
    }

    /// <summary>
    /// Example: for "Kill all gangsters!" (19 characters) at 0.1 s, 19 passes add one letter each.
    /// A 20th pass plays the clip once more and sets isMissionTyping. The coroutine it starts then
    /// ends at once.
    /// </summary>
    IEnumerator MissionCorutine(float t, string str)
    {
        if (!isMissionTyping)
        {
            yield return new WaitForSeconds(t);
            GetComponent<AudioSource>()
            .PlayOneShot(clip);
            missionOne(str);
            // Each pass starts a fresh coroutine instead of looping, so StopAllCoroutines is what
            // ends the chain early.
            StartCoroutine(MissionCorutine(t, str));
           
        }
    }

    /// <summary>
    /// lettersShown is not reset here.
    /// </summary>
    public void missionOne(string st)
    {
        if (lettersShown < st.Length)
        {
           
            // A different string passed later is indexed from the old position, not from its
            // start.
            missionText.text = missionText.text + st[lettersShown]; lettersShown++;
        }
        else
        {
            isMissionTyping = true;
           
        }
    }


   


    public void Back()
    {
        
        GetComponent<AudioSource>()
            .PlayOneShot(btnPress);
        Time.timeScale = 1;
        // The typing is stopped before the text is cleared, so no letter is appended afterwards.
        StopAllCoroutines();
        missionText.text = string.Empty;
        missionPanel.SetActive(false);
        missionText.gameObject.SetActive(false);
       
        // The fade is started after StopAllCoroutines so that call does not end it.
        OnFade();
        loadingPanel.SetActive(true);
        Application.LoadLevel("Main");
      
    }

    public void OnButtonOK()
    {
        GetComponent<AudioSource>()
            .PlayOneShot(btnPress);
        Time.timeScale = 1;
        StopAllCoroutines();
        missionText.text = string.Empty;
        missionPanel.SetActive(false);
        missionText.gameObject.SetActive(false);
        OnFade();
        loadingPanel.SetActive(true);
        // The game state is set before the "Loading" scene is requested.
        GlobalGameHandler.gameState = GlobalGameHandler.GameState.GameStart;
        Application.LoadLevel("Loading");
    }
  

    // Update is called once per frame
    void Update()
    {

    }

    public void OnFade()
    {
        StartCoroutine(StartFade());
    }

    IEnumerator StartFade()
    {
        // isFade is true for 0.55 s. The later 0.9 s wait changes nothing.
        isFade = true;
        yield return new WaitForSeconds(0.55f);
        isFade = false;
        yield return new WaitForSeconds(0.9f);

    }

}
