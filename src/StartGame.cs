/*
 * Runs a match. Awake localizes the menu labels, and Start reads the stored preferences, chooses
 * camera controls and sizes the GUI to the screen. Update opens the pause menu and spawns animals
 * at random free slots among 16 after a random wait. addPoints narrows that wait's range with
 * every score. playerHit dims one heart per hit and ends the game on the fifth, saving the best
 * score. resumePressed undoes the pause, and the audio and controls toggles only change flags,
 * labels and stored preferences.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using SmartLocalization;
using ArabicSupport;

public class StartGame : MonoBehaviour {

    public Font normal, thai,hindi;
    LanguageManager lm;

    public Texture ticked, unticked;

    private GameObject audioTex;

    private bool audioOn;
    private bool gyroscopeOn;
    
    private TextMesh youscored;
    private GUITexture pausebutton;
    /// <summary>
    /// The five heart icons, dimmed in order heart1 to heart5.
    /// </summary>
    private GUITexture[] hearts = new GUITexture[5];
    private GUITexture crosshair;

    private int totalpoints;
	/// <summary>
	/// Counts hits taken, not lives remaining; it indexes the next heart to dim.
	/// </summary>
	private int lives;
    private GUIText points;
    private float waitTime;
    private float counter;
    /// <summary>
    /// Bounds in seconds for the random spawn wait; addPoints shrinks them.
    /// </summary>
    private float upper = 15f;
    private float lower = 5f;
    
    private GameObject gui;

    public GameObject[] butterfly;

    public AudioClip[] hitSounds;

	private GameObject endGame,pauseGame,instanceAnimal,hitscreen,shootbutton;
    public GameObject prefabAnimal;
    private GameObject GUICamera;

    /// <summary>
    /// One flag per Spawn1 to Spawn16 object, true meaning free. A flag is cleared on spawn and set
    /// again through clearSpawnPoint.
    /// </summary>
    bool[] freeSlots = new bool[16];



    void Awake()
    {
        lm = LanguageManager.Instance;
        lm.ChangeLanguage(PlayerPrefs.GetString("language"));

        // A localization key for the current setting; controlsPressed swaps the same two keys.
        string controlmethod = "Gyroscope";

        if (PlayerPrefs.GetInt("gyroscopeOn") != 1)
        {
            controlmethod = "Joystick";
        }

        //0 tryagain
        //1 quit
        //2 game over
        //3 quit2
        //4 joy/gyro
        //5 paused
        //6 resume
        //7 audio
        //FIRST COLUMN CONTAINS VALUE FROM LANGUAGE FILES

        
    
        string[,] words = { {"Try Again","tryagain"},  {"Menu","quit"},{"Game Over","gameover"},{"Menu","quit2"},                            
                            {controlmethod,"controls"},{"Paused","paused"},{"Resume","resume"},{"Audio","audioon"} };
        

        // Only the "th" and "hi" codes get their own fonts; every other non-western code gets the
        // normal font and its material.
        Font f=normal;

        if (PlayerPrefs.GetString("language").Equals("th"))
        {
            f = thai;
        }
        else if (PlayerPrefs.GetString("language").Equals("hi")) {
            f = hindi;
         }
        
        // Each row gives a localization key in column 0 and a scene object name in column 1. The
        // text is looked up, reshaped for "ar" and "fa", and set on that object's TextMesh.
        for (int i = 0; i < words.GetLength(0); i++)
        {
            string info = lm.GetTextValue(words[i, 0]);

            if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa")){
                info= ArabicFixer.Fix(lm.GetTextValue(words[i, 0]));
            }
            
            GameObject textobj=GameObject.Find(words[i, 1]);

            bool western=false;


            string[] westernlanguages={"en","es","it","fr","de","nl","da","no","sv","fi","et"};

            for(int x=0;x<westernlanguages.Length;x++){
                if(westernlanguages[x].Equals(PlayerPrefs.GetString("language"))){
                    western=true;
                }
            }

            // A TextMesh needs the material that matches its font, so the two are swapped
            // together.
            if(!western){
                textobj.GetComponent<TextMesh>().font = f;
                textobj.GetComponent<TextMesh>().GetComponent<Renderer>().material = f.material;
            }
            textobj.GetComponent<TextMesh>().text = info;
            
            // Each row of cases holds a code, an index into words and a scale. "ja" shrinks row 2
            // ("gameover") to 0.012, and "da" and "no" shrink row 5 ("paused") to 0.01.
            float scaleFactor = 1;

            //SCALE VALUES FOR JAPANESE, DANISH AND NORWEGIAN TEXTS
            string[,] cases = { { "ja", "2", "0.012" }, { "da", "5", "0.01" }, {"no","5","0.01" } };

            for (int y = 0; y < cases.GetLength(0); y++ )
            {
                if (PlayerPrefs.GetString("language").Equals(cases[y,0]) && i == int.Parse(cases[y,1]))
                {
                    scaleFactor = float.Parse(cases[y,2]);
                    textobj.transform.localScale = new Vector3(scaleFactor, scaleFactor, 0);
                }
            }
           


        }

    }

	void Start () {

        // Resets the time scale in case an earlier pause or game over left it at 0.
        Time.timeScale = 1;

        GUICamera = GameObject.Find("GUI Camera");
        shootbutton = GameObject.Find("shootbutton");

        if (!PlayerPrefs.HasKey("audioOn"))
        {
            PlayerPrefs.SetInt("audioOn", 1);
			
        }


        audioOn = PlayerPrefs.GetInt("audioOn") == 1;
        gyroscopeOn = PlayerPrefs.GetInt("gyroscopeOn") == 1;


        // Joystick mode turns off Gyro and sets a fixed starting yaw; gyroscope mode turns off
        // JoystickCamera and hides the GUI Camera object.
        if (!gyroscopeOn) {
            GameObject.Find("Main Camera").GetComponent<Gyro>().enabled = false;
           
            GameObject.Find("Main Camera").transform.rotation= Quaternion.Euler(0, 41.08456f, 0);
        }
        else
        {
            GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
            GUICamera.SetActive(false);

        }

        audioTex = GameObject.Find("audioonTex");

        if (audioOn)
        {
            audioTex.GetComponent<Renderer>().material.mainTexture = ticked;
           

        }
        else {
            audioTex.GetComponent<Renderer>().material.mainTexture = unticked;
            AudioListener.volume = 0;
        }

        pausebutton = GameObject.Find("pausebutton").GetComponent<GUITexture>();
        // The pause button is a square with sides 7.5% of the screen width, placed half a screen
        // height up. At 1920x1080 the side is 144 and the inset is (-72, 390.6).
        pausebutton.pixelInset = new Rect(-Screen.width * 0.075f / 2, Screen.height / 2 - Screen.width * 0.075f - Screen.height * 0.005f, Screen.width * 0.075f, Screen.width * 0.075f);


        endGame = GameObject.Find("endGame");
        pauseGame = GameObject.Find("pauseGame");


        crosshair = GameObject.Find("crosshair").GetComponent<GUITexture>();
        // The crosshair is a square with sides 10% of the screen height, centred.
        crosshair.pixelInset = new Rect(-Screen.height * 0.1f / 2, -Screen.height * 0.1f / 2, Screen.height * 0.1f, Screen.height * 0.1f);

        points = GameObject.Find("points").GetComponent<GUIText>();
        points.fontSize = (int)(Screen.width * 0.1f);
        // The font is 10% of the width, with a margin of 15% of the font size in the top-left. At
        // a width of 1920 the font is 192 and the margin 28.8.
        points.pixelOffset = new Vector2(0 - Screen.width / 2 + points.fontSize * 0.15f, Screen.height / 2 - points.fontSize * 0.15f);

        gui = GameObject.Find("gui");


        float heartSize = (Screen.width * 0.05f);
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = GameObject.Find("heart" + (i + 1)).GetComponent<GUITexture>();

            // The hearts are right-aligned along the top, spaced 1.25 sizes apart. At a width of
            // 1920 the size is 96, so heart1 starts at 360 and heart5 at 840.
            hearts[i].pixelInset = new Rect(Screen.width / 2 - heartSize * 1.25f * (hearts.Length - i), Screen.height / 2 - heartSize * 1.25f, heartSize, heartSize);
        }


        youscored = GameObject.Find("youscored").GetComponent<TextMesh>();
        hitscreen = GameObject.Find("hitscreen");
        hitscreen.GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);

        endGame.SetActive(false);
        pauseGame.SetActive(false);

       

        for (int i=0;i<freeSlots.Length;i++){
            freeSlots[i] = true;
        }
        
        
        //in editor use mouse instead of gyroscope to debug which is practical because gyroscope is unavailable
        if (Application.isEditor)
        {
            // Parenting to the camera makes the slingshot and aim points follow MouseLook, raised
            // 0.2 units.
            Transform[] arr = { GameObject.Find("slingshot").transform, GameObject.Find("BulletDirection").transform, GameObject.Find("BulletSpawn").transform };
            for (int i=0;i<arr.Length;i++) {
                arr[i].parent = GameObject.Find("Main Camera").transform;
                arr[i].position = new Vector3(arr[i].position.x, arr[i].position.y + 0.2f, arr[i].position.z);
            }
            
        }
        else {
            GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
        }

        // The first spawn comes after 5 to 15 s.
        waitTime = UnityEngine.Random.Range(lower, upper);

        for (int i = 0; i < butterfly.Length; i++)
        { //INITIALIZE BUTTERFLIES
            Instantiate(butterfly[i], new Vector3(UnityEngine.Random.Range(15f, 80f), UnityEngine.Random.Range(7f, 17f), UnityEngine.Random.Range(15f, 80f)), new Quaternion());
        }
	}

    //Spawns a butterfly of the same kind at the given position upon disappearing
    public void createNewButterfly(Vector3 pos, string name) {

        // A handle's index must match its position in butterfly, so this needs at least four
        // prefabs in that order.
        string[] names = { "butterflyHandle1", "butterflyHandle2", "butterflyHandle3", "butterflyHandle4" };
        
       for (int i = 0; i < names.Length; i++)
        {
            if (name.StartsWith(names[i]))
            {
                Instantiate(butterfly[i], pos, new Quaternion());
            }
        }
    }


    

    public bool getGyro() {
        return gyroscopeOn;
    }


    void OnGUI()
    {

    }


    //change speed of spawn upon kill
    public void addPoints(int p)
    {
        // Each score tightens one bound. upper drops by 1 from 15 to 5 over 10 scores, then lower
        // from 5 to 2 over 3. Then upper drops by 0.25 to 2 over 12, then lower by 0.1 to about 1,
        // after which the range stays fixed.
        if (upper > 5f)
        {
            upper -= 1f;
        }
        else if (lower > 2f)
        {
            lower -= 1f;
        }
        else if (upper > 2f)
        {
            upper -= 0.25f;
        }
        else if (lower > 1f)
        {
            lower -= 0.1f;
        }
        

        // Cancels unfinished fades so quick scores do not stack tweens on the label.
        iTween.Stop(points.gameObject);

        totalpoints += p;
       
        //fade the points out and back in while the text changes
        iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 1, "delay",0.1f, "time", 0.1f, "easetype", iTween.EaseType.linear));
       
        // The new number appears after 0.1 s, when the fade-out has ended and the fade-in begins.
        StartCoroutine(changePoints());
        
    }

    IEnumerator changePoints() {
        yield return new WaitForSeconds(0.1f);
        points.text = totalpoints.ToString();
    }


    public void playerHit()
    {

        // The hit overlay fades in over 0.2 s, then fades out over 0.5 s after a 0.25 s delay.
        iTween.FadeTo(hitscreen, iTween.Hash("alpha", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(hitscreen, iTween.Hash("alpha", 0, "time", 0.5f,"delay",0.25f, "easetype", iTween.EaseType.linear));
        
        GetComponent<AudioSource>().clip = hitSounds[UnityEngine.Random.Range(0, hitSounds.Length)];
        GetComponent<AudioSource>().Play();
        // Dims the heart at index lives, then counts the hit; the fifth call raises lives to 5.
        iTween.FadeTo(hearts[lives++].gameObject,iTween.Hash("alpha",0.1f,"time",0.5f,"easetype",iTween.EaseType.linear));


    
        

        // Game over freezes time, hides the overlays, shows the total and turns off every camera
        // controller. The total is stored when it is at least the saved best.
        if (lives > 4)
        {
			endGame.SetActive (true);
            Time.timeScale = 0;
            
            
            hitscreen.SetActive(false);
            gui.SetActive(false);

            GameObject.Find("youscored").GetComponent<TextMesh>().text = totalpoints.ToString();
            GameObject.Find("Main Camera").GetComponent<Gyro>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
            GUICamera.SetActive(false);
            shootbutton.SetActive(false);


            if (PlayerPrefs.GetInt("points") <= totalpoints)
            {
                PlayerPrefs.SetInt("points", totalpoints);
            }
        }
    }


    /// <summary>
    /// Racoon.Eliminate passes the index it was given at spawn.
    /// </summary>
    public void clearSpawnPoint(int pos)
    {
        freeSlots[pos] = true;
    }

    /// <summary>
    /// Undoes each step of the pause in Update. Joystick mode clears the camera's roll before the
    /// controller is enabled again.
    /// </summary>
    public void resumePressed(){
        hitscreen.SetActive(true);
        pauseGame.SetActive(false);
        Time.timeScale = 1;
        gui.SetActive(true);
        AudioListener.pause = false;

        if (gyroscopeOn)
        {
            GameObject.Find("Main Camera").GetComponent<Gyro>().enabled = true;
        }
        else {
            GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(GameObject.Find("Main Camera").transform.eulerAngles.x, GameObject.Find("Main Camera").transform.eulerAngles.y, 0);
            GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = true;
            GUICamera.SetActive(true);
            shootbutton.SetActive(true);
        }

        if (Application.isEditor) {
            GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = true ;
        }

        if (audioOn)
        {
            AudioListener.volume = 1;
        }
    }

    /// <summary>
    /// The volume is not changed here; resumePressed raises it to 1 only when audioOn is set, and
    /// pausing has already set it to 0.
    /// </summary>
    public void audioPressed()
    {
        audioOn = !audioOn;

        if (audioOn)
        {
            GameObject.Find("audioonTex").GetComponent<Renderer>().material.mainTexture = ticked;
            PlayerPrefs.SetInt("audioOn", 1);
        }
        else
        {
            GameObject.Find("audioonTex").GetComponent<Renderer>().material.mainTexture = unticked;
            PlayerPrefs.SetInt("audioOn", 0);
        }


    }

    /// <summary>
    /// The switch takes effect on resume, which enables the controller that matches gyroscopeOn.
    /// </summary>
    public void controlsPressed()
    {
        gyroscopeOn = !gyroscopeOn;

        if (gyroscopeOn)
        {
            GameObject.Find("controls").GetComponent<TextMesh>().text = lm.GetTextValue("Gyroscope");
            PlayerPrefs.SetInt("gyroscopeOn", 1);
        }
        else
        {
            GameObject.Find("controls").GetComponent<TextMesh>().text = lm.GetTextValue("Joystick");
            PlayerPrefs.SetInt("gyroscopeOn", 0);
        }

        if (PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa"))
        {
            // The looked-up label is reshaped for "ar" and "fa" after it is chosen.
            GameObject.Find("controls").GetComponent<TextMesh>().text = ArabicFixer.Fix(GameObject.Find("controls").GetComponent<TextMesh>().text);
        }
    }
	
    //Main logic for pausing and spawning enemies
	void Update () {
	
        if (Input.GetMouseButton(0))
        {


            // Holding the button repeats this every frame; it is ignored once endGame is shown.
            if (pausebutton.HitTest(Input.mousePosition) && !endGame.activeInHierarchy) {
                pauseGame.SetActive(true);
                Time.timeScale = 0;
                gui.SetActive(false);
                hitscreen.SetActive(false);

                AudioListener.pause = true;
                AudioListener.volume = 0;

                GameObject.Find("Main Camera").GetComponent<Gyro>().enabled = false;
                GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
                GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
                GUICamera.SetActive(false);
                shootbutton.SetActive(false);


            }

        }

		counter += Time.deltaTime;

		if (counter > waitTime) {

          

            // If the first pick is taken, up to 51 more random picks follow. If every pick fails,
            // j ends at 51 and nothing spawns this round.
            int spawnPoint = UnityEngine.Random.Range(0, freeSlots.Length);
            int j = 0;
            while (freeSlots[spawnPoint] != true && j<=50) {
                spawnPoint = UnityEngine.Random.Range(0, freeSlots.Length);
                j++;
            }
            if (j <= 50) {
                // Slot index 0 to 15 maps to the objects Spawn1 to Spawn16.
                GameObject spawnpoint = GameObject.Find("Spawn"+(spawnPoint+1).ToString());

                instanceAnimal = Instantiate(prefabAnimal, spawnpoint.transform.position, spawnpoint.transform.rotation);
                // The Racoon may sit on a child of the prefab; storing the slot lets Eliminate
                // free it.
                instanceAnimal.GetComponentInChildren<Racoon>().spawnPoint=spawnPoint;
                freeSlots[spawnPoint]=false;
            }
			
			// Whether or not an animal spawned, the next wait comes from the current, possibly
			// narrowed, range.
			waitTime = UnityEngine.Random.Range(lower,upper);
			counter = 0;
		}

	}
}
