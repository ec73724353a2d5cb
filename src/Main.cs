/*
 * Sets up and runs one driving round. Awake reads the garage choices stored in PlayerPrefs (car,
 * wheels, body tuning, mode, height, checkpoint count) and removes every car, wheel set and part
 * not chosen. It then places the car at a start marker, hitches a trailer in trailer modes and
 * adds car bonuses to the round score. Start caches the drivetrain and its factory power, torque
 * and third gear ratio, which DPlusMinus and Update later scale and restore. The UI buttons call
 * the public methods to pause, shift, toggle drive, respawn or leave. Update drives the
 * speedometer, the race timer and the trailer-loss check that can end the round through FailRoud.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    public GameObject ResetButton, RestartButton;
    GameObject[] Cars;
    /// <summary>
    /// Static so other scripts can read the chosen car and mode. Both are overwritten from
    /// PlayerPrefs in Awake; GetInt returns 0 for a missing key, so an unset choice means car 0 and
    /// mode 0.
    /// </summary>
    public static int CarId = -1, mode = -1;

    public GameObject EndRoundWindow;
    public Text ChangeCamera_text;
    public Text SpeedoText;
    public Text[] EndRoundText;
    public GameObject[] EndRoundStarImage;

    public Sprite[] Wd42Sprite; public Button Wd42Button;
    public Button[] KorobkaButtons; public Sprite[] KorobkaSpriteGray, KorobkaSpriteGreen;
    public Button[] DPlusMinusButton; public Sprite[] DPlusMinusSpriteGray, DPlusMinusSpriteGreen;
    public Sprite[] HandbrakeSprite; public Button HandbrakeButton;
    public Text RaceTimeText;

    /// <summary>
    /// Respawn point used by OpenPage("resetting"). It starts at the start marker of the mode; the
    /// rotation is kept as Euler angles and written back through localEulerAngles.
    /// </summary>
    public static Vector3 LastSavePos, LastSaveRot;
    /// <summary>
    /// The tow hitch between car and trailer. When the joint breaks, Unity destroys it and this
    /// reference compares equal to null, which Update watches.
    /// </summary>
    CharacterJoint CharJoint;
    float Racetime; public static int GlobalScoreRound;

    /// <summary>
    /// Sound setting as last chosen by the player, kept apart from AudioListener.pause so that
    /// unpausing can restore it.
    /// </summary>
    bool staticSound;
    public Button VolumeButton; public Sprite[] VolumeSprite;
    public Text TitlePause, ContinueText, VolumeText, InMenuText, LastCheckpointText, ExitText, RessetingText, InGaragePauseText;
    public GameObject PauseWindow;
    /// <summary>
    /// dplus true is the normal range and wd4 true is all-wheel drive. Both start true, so the
    /// first press of either button switches away from that state.
    /// </summary>
    bool dplus = true, wd4 = true;
    /// <summary>
    /// Original ratio of gearRatios[2], cached in Start so the low range can divide it and later
    /// put it back.
    /// </summary>
    float gearRatioDefault;
    
    float absVelo, speedoMeterVelo, digitalSpeedoVelo;
    public static float maxPowerRPM, maxTorqueRPM; float maxPower, maxTorque; Drivetrain drivetrain;
    public static GameObject Car, WheelFL, WheelFR, WheelRL, WheelRR, WheelRL2, WheelRR2;
    GameObject Canvas;
    bool pause;
    public static bool handbrake, startTimeRound;
    bool resetspeed;
    /// <summary>
    /// Seconds the trailer joint has been missing in a row.
    /// </summary>
    float timeJoint;

    void Awake()
    {
        Time.timeScale = 1;
        CarId = PlayerPrefs.GetInt("CarId");
        mode = PlayerPrefs.GetInt("mode");
        // Index in this array is the CarId stored by the garage, so the order of the names must
        // match it.
        Cars = new GameObject[12];
        Cars[0] = GameObject.Find("NIVA");
        Cars[1] = GameObject.Find("UAZ469");
        Cars[2] = GameObject.Find("UAZ452D");
        Cars[3] = GameObject.Find("URAL");
        Cars[4] = GameObject.Find("KAMAZ");
        Cars[5] = GameObject.Find("PAZ3205");
        Cars[6] = GameObject.Find("ATV");
        Cars[7] = GameObject.Find("HUMMER");
        Cars[8] = GameObject.Find("ZIL");
        Cars[9] = GameObject.Find("TIGER");
        Cars[10] = GameObject.Find("ZIL130");
        Cars[11] = GameObject.Find("GAZ66");
        // Each car but the chosen one is deactivated and destroyed, so later name lookups such as
        // the bonus checks can only find the chosen car.
        for (int c = 0; c <= Cars.Length - 1; c++)
        {
            if (CarId != c)
            {
                Cars[c].SetActive(false);
                Destroy(Cars[c]);
            }

        }
        Car = Cars[CarId];

        // Same scheme for the nine wheel sets "Wheels0".."Wheels8": only the set at WheelId
        // survives. Deactivating first matters because Destroy takes effect only at the end of the
        // frame, and the wheel lookups below would otherwise still match wheels of removed sets.
        int WheelId = PlayerPrefs.GetInt("WheelId");
        for (int i = 0; i < 9; i++)
        {
            if (WheelId != i)
            {
                GameObject temp = GameObject.Find("Wheels" + i);
                temp.SetActive(false);
                Destroy(temp);
            }
        }

        WheelFL = GameObject.Find("WheelFL");
        WheelFR = GameObject.Find("WheelFR");
        WheelRL = GameObject.Find("WheelRL");
        WheelRR = GameObject.Find("WheelRR");
        
        // A second rear pair exists only on cars with three axles; on others WheelRL2 and WheelRR2
        // stay null.
        if (GameObject.Find("WheelRL-2"))
        { WheelRL2 = GameObject.Find("WheelRL-2"); }
        if (GameObject.Find("WheelRR-2"))
        { WheelRR2 = GameObject.Find("WheelRR-2"); }
        

        if (GameObject.Find("WheelFL"))
        { Cars[CarId].GetComponent<Axles>().frontAxle.leftWheel = GameObject.Find("WheelFL").GetComponent<Wheel>();}
        if (GameObject.Find("WheelFR"))
        { Cars[CarId].GetComponent<Axles>().frontAxle.rightWheel = GameObject.Find("WheelFR").GetComponent<Wheel>();}
        if (GameObject.Find("WheelRL"))
        { Cars[CarId].GetComponent<Axles>().rearAxle.leftWheel = GameObject.Find("WheelRL").GetComponent<Wheel>();}
        if (GameObject.Find("WheelRR"))
        { Cars[CarId].GetComponent<Axles>().rearAxle.rightWheel = GameObject.Find("WheelRR").GetComponent<Wheel>();}
        // The extra pair is wired only when its third ancestor is the chosen car, so a leftover
        // pair on another object is not put into otherAxles[0].
        if (GameObject.Find("WheelRL-2") && GameObject.Find("WheelRL-2").gameObject.transform.parent.parent.parent.name == Cars[CarId].gameObject.name)
        { Cars[CarId].GetComponent<Axles>().otherAxles[0].leftWheel = GameObject.Find("WheelRL-2").GetComponent<Wheel>();}
        if (GameObject.Find("WheelRR-2") && GameObject.Find("WheelRR-2").gameObject.transform.parent.parent.parent.name == Cars[CarId].gameObject.name)
        { Cars[CarId].GetComponent<Axles>().otherAxles[0].rightWheel = GameObject.Find("WheelRR-2").GetComponent<Wheel>(); }

        
        // Called after all Wheel references are assigned so the axles are built from the chosen
        // wheel set.
        Cars[CarId].GetComponent<Axles>().SetWheels();

        // GroundWheel receives the same wheel objects through static fields; the extra pair is
        // passed only when it exists.
        GroundWheel.WheelFL = WheelFL; GroundWheel.WheelFR = WheelFR; GroundWheel.WheelRL = WheelRL; GroundWheel.WheelRR = WheelRR;
        if (WheelRL2)
        {
            GroundWheel.WheelRL2 = WheelRL2; GroundWheel.WheelRR2 = WheelRR2;
        }

        GameObject.FindWithTag("MainCamera").GetComponent<CarCameras>().target = Cars[CarId].transform;
        Cars[CarId].GetComponent<Arcader>().enabled = true;

        // Modes 0 to 2 start at "start-up", every other mode at "start-down".
        if (mode == 0 || mode == 1 || mode == 2)
        {
            Cars[CarId].transform.position = GameObject.Find("start-up").transform.position;
            Cars[CarId].transform.rotation = GameObject.Find("start-up").transform.rotation;
        }
        else
        {
            Cars[CarId].transform.position = GameObject.Find("start-down").transform.position;
            Cars[CarId].transform.rotation = GameObject.Find("start-down").transform.rotation;
        }

        // Modes 1 and 3 tow a trailer; in the others the trailer is removed from the scene.
        if (mode == 1 || mode == 3)
        {
            ConnectTrailer();
            // Random.Range with int bounds excludes the upper bound, so this picks 1, 2 or 3. The
            // loop then hides the other two cargo objects, e.g. a pick of 2 hides gryz1 and gryz3.
            int amount_gryz = UnityEngine.Random.Range(1, 4);
            for (int i = 1; i <= 3; i++)
            {
                if (i != amount_gryz)
                {
                    GameObject.Find("gryz" + i).SetActive(false);
                }
            }
        }
        else
        {
            Destroy(GameObject.FindWithTag("Trailer").gameObject);
        }

        int HeightId = PlayerPrefs.GetInt("HeightId");
        // Each height step raises the body by 0.03 units, e.g. HeightId 4 lifts it by 0.12. Values
        // above 5 leave it where it is.
        if (HeightId <= 5)
        {
            float h = HeightId * 0.03f;
            GameObject.Find("body").transform.position = new Vector3(GameObject.Find("body").transform.position.x, GameObject.Find("body").transform.position.y + h, GameObject.Find("body").transform.position.z);        
        }

        // The respawn point starts at the same marker the car was placed on.
        if (mode == 0 || mode == 1 || mode == 2)
        {
            LastSavePos = GameObject.Find("start-up").transform.position;
           LastSaveRot = GameObject.Find("start-up").transform.localEulerAngles;
        }
        else
        {
            LastSavePos = GameObject.Find("start-down").transform.position;
            LastSaveRot = GameObject.Find("start-down").transform.localEulerAngles;
            // Starting from the bottom, the start and finish triggers trade places through a
            // temporary copy of the start pose.
            Vector3 temp_pos = GameObject.Find("startpoint_prefab").transform.position;
            Quaternion temp_rot = GameObject.Find("startpoint_prefab").transform.rotation;
            GameObject.Find("startpoint_prefab").transform.position = GameObject.Find("finishpoint_prefab").transform.position;
            GameObject.Find("startpoint_prefab").transform.rotation = GameObject.Find("finishpoint_prefab").transform.rotation;
            GameObject.Find("finishpoint_prefab").transform.position = temp_pos;
            GameObject.Find("finishpoint_prefab").transform.rotation = temp_rot;
        }

        // Applies the stored sound choice at once and remembers it in staticSound.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            Sound(true);
            staticSound = true;
        }
        else
        {
            Sound(false);
            staticSound = false;
        }

        int BodyId = PlayerPrefs.GetInt("BodyId");
        // Tuning parts "tuning1".."tuning5" above BodyId are removed, e.g. BodyId 3 keeps
        // tuning1..3. They are deactivated first, like the cars, so the bonus Find calls below
        // don't see them.
        for (int j = 1; j <= 5; j++)
        {
            GameObject tuning = GameObject.Find("tuning" + j);
            if (BodyId < j && tuning)
            { tuning.SetActive(false); Destroy(tuning); }
        }

        // Extra body rules for the GAZ66. Its cargo body "kuzov" stays only with BodyId 0, 1 or 5.
        // The loop then removes tuning parts 2 to 4 below BodyId, leaving tuning1 and the top
        // part; e.g. BodyId 4 keeps tuning1 and tuning4.
        if (GameObject.Find("GAZ66"))
        {
            bool destroy_kuzov = true;
            switch (BodyId)
            {
                case 0:
                    destroy_kuzov = false;
                    break;
                case 1:
                    destroy_kuzov = false;
                    break;
                case 5:
                    destroy_kuzov = false;
                    break;
            }
            if (destroy_kuzov)
            {
                Destroy(GameObject.Find("kuzov"));
            }
            for (int j = 1; j <= 5; j++)
            {
                if(BodyId > j && j != 1)
                {Destroy(GameObject.Find("tuning" + j));}
            }
        }

        // With the top URAL body, tuning4 is removed so tuning5 shows alone.
        if (GameObject.Find("URAL") && BodyId == 5)
        {
            Destroy(GameObject.Find("tuning4"));
        }
        
        // Extra checkpoints are named "check0-0" upward and counted by their tag. AmountCheck 0
        // removes them all, 1 removes the even ones, 2 keeps all and any other value quits the
        // app. For example, with six of them, AmountCheck 1 removes check0-0, check0-2 and
        // check0-4.
        int LengthCheck = GameObject.FindGameObjectsWithTag("dop_checkpoint").Length;
        switch (PlayerPrefs.GetInt("AmountCheck"))
        {
            case 0:
                for (int i = 0; i < LengthCheck; i++)
                {
                    Destroy(GameObject.Find("check0-" + i));
                }
                break;
            case 1:
                for (int i = 0; i < LengthCheck; i++)
                {
                    if (i % 2 == 0)
                    {
                        Destroy(GameObject.Find("check0-" + i));
                    }
                }
                break;
            case 2: break;
            default:
                Application.Quit();
                break;
        }

        // Round score is the stored base plus a fixed bonus for some cars and top bodies. For
        // example, a KAMAZ with tuning5 adds 300 and 600, so a base of 100 becomes 1000.
        GlobalScoreRound = PlayerPrefs.GetInt("GlobalScoreRound");
        if (GameObject.Find("UAZ452D") && GameObject.Find("tuning5"))
        { GlobalScoreRound += 300;}
        if (GameObject.Find("URAL") && GameObject.Find("tuning5"))
        { GlobalScoreRound += 500;}
        if (GameObject.Find("ZIL"))
        { GlobalScoreRound += 500;}
        if (GameObject.Find("HUMMER"))
        { GlobalScoreRound += 200; }
        if (GameObject.Find("KAMAZ"))
        {
            GlobalScoreRound += 300;
            if (GameObject.Find("tuning5"))
            { GlobalScoreRound += 600; }
        }
    }

    /// <summary>
    /// Called again on each reset. It snaps the trailer to the "pricep" marker and gives the car a
    /// fresh CharacterJoint in place of one still holding it.
    /// </summary>
    public void ConnectTrailer()
    {
        // Clears the trailer's end-of-round flag before it is hitched again.
        RessetingTrailer.endround = false;
        GameObject.FindWithTag("Trailer").transform.position = GameObject.Find("pricep").transform.position;
        GameObject.FindWithTag("Trailer").transform.rotation = GameObject.Find("pricep").transform.rotation;
        // An intact old joint is removed first so the car never holds two joints to the trailer.
        if (CharJoint != null) { Destroy(CharJoint); }
        CharJoint = Cars[CarId].AddComponent<CharacterJoint>();
        CharJoint.anchor = GameObject.Find("tow_ConnectionPoint").transform.localPosition;

        // The limit types are structs, so each is read into a local, changed and then written back
        // below; changing the local alone would not affect the joint.
        SoftJointLimitSpring limitSpringInit1 = CharJoint.twistLimitSpring;
        limitSpringInit1.damper = 900;
        limitSpringInit1.spring = 900;

        SoftJointLimit lowSoftJointLimit1 = CharJoint.lowTwistLimit;
        lowSoftJointLimit1.limit = 180;
        lowSoftJointLimit1.bounciness = 900;
        lowSoftJointLimit1.contactDistance = 900;

        SoftJointLimit highSoftJointLimit1 = CharJoint.highTwistLimit;
        highSoftJointLimit1.limit = 180;
        highSoftJointLimit1.bounciness = 900;
        highSoftJointLimit1.contactDistance = 900;

        SoftJointLimitSpring limitSpringInit2 = CharJoint.swingLimitSpring;
        limitSpringInit2.damper = 900;
        limitSpringInit2.spring = 900;

        SoftJointLimit lowSoftJointLimit2 = CharJoint.swing1Limit;
        lowSoftJointLimit2.limit = 180;
        lowSoftJointLimit2.bounciness = 900;
        lowSoftJointLimit2.contactDistance = 900;
        SoftJointLimit lowSoftJointLimit3 = CharJoint.swing2Limit;
        lowSoftJointLimit3.limit = 180;
        lowSoftJointLimit3.bounciness = 900;
        lowSoftJointLimit3.contactDistance = 900;
        CharJoint.twistLimitSpring = limitSpringInit1;
        CharJoint.lowTwistLimit = lowSoftJointLimit1;
        CharJoint.highTwistLimit = highSoftJointLimit1;
        CharJoint.swingLimitSpring = limitSpringInit2;
        CharJoint.swing1Limit = lowSoftJointLimit2;
        CharJoint.swing2Limit = lowSoftJointLimit3;

        // Force and torque above these limits break the joint, which Update treats as a lost
        // trailer.
        CharJoint.projectionAngle = 180;
        CharJoint.breakForce = 500000;
        CharJoint.breakTorque = 500000;

        CharJoint.enableCollision = true;
        CharJoint.enablePreprocessing = true;
        // Connecting the body is the last step, after anchor and limits are set.
        CharJoint.connectedBody = GameObject.FindWithTag("Trailer").GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Flips the stored setting, the button sprite and staticSound. AudioListener is not touched
    /// here; the new choice is heard when Sound runs with reset set, such as on resume or respawn.
    /// </summary>
    public void SoundSwitch()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            VolumeButton.image.sprite = VolumeSprite[0];
            staticSound = false;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            VolumeButton.image.sprite = VolumeSprite[1];
            staticSound = true;
        }
        
    }

    /// <summary>
    /// Expects "plus" or "minus". dplus changes only with the drivetrain, so a repeated press or an
    /// unknown action leaves both as they are.
    /// </summary>
    public void DPlusMinus(string action)
    {
        switch(action)
        {
            case "plus":
                if (dplus == false)
                {
                    DPlusMinusButton[1].image.sprite = DPlusMinusSpriteGray[1];
                    DPlusMinusButton[0].image.sprite = DPlusMinusSpriteGreen[0];
                    // Leaving the low range restores the gear ratio and the power and torque
                    // cached in Start.
                    drivetrain.automatic = true;
                    drivetrain.gearRatios[2] = gearRatioDefault;
                    drivetrain.maxPower = maxPower;
                    drivetrain.maxTorque = maxTorque;
                    dplus = true;
                }
                break;
            case "minus":
                if (dplus == true)
                {
                    DPlusMinusButton[0].image.sprite = DPlusMinusSpriteGray[0];
                    DPlusMinusButton[1].image.sprite = DPlusMinusSpriteGreen[1];
                    // Low range turns off the automatic gearbox and forces gear 2 unless the box
                    // is in reverse (0) or neutral (1). Power and torque are doubled from the
                    // cached values, not from the current ones, so they cannot grow on repeat.
                    drivetrain.automatic = false;

                    if (drivetrain.gear == 0 || drivetrain.gear == 1) { }
                    else { drivetrain.gear = 2; }

                    drivetrain.maxPower = maxPower*2;
                    drivetrain.maxTorque = maxTorque*2;
                    dplus = false;
                }
                break;
        }
    }

    /// <summary>
    /// Toggles pause. Time.timeScale 0 freezes physics and timers that use scaled time.
    /// </summary>
    public void Pause()
    {
        pause = !pause;
        if (pause == true)
        {
            Sound(false);
            Time.timeScale = 0f;
            PauseWindow.SetActive(true);  
            // On pausing, the ad banner script on "MAIN(~)" is asked to show its banner.
            GameObject.Find("MAIN(~)").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
        }
        else
        {
            // Resume goes through reset mode, so audio comes back only if the player's sound
            // setting is on.
            Sound(true, true);
            Time.timeScale = 1f;
            PauseWindow.SetActive(false);  
        }
    }

    /// <summary>
    /// With reset false the listener follows sound. With reset true sound is ignored and the
    /// listener follows staticSound instead.
    /// </summary>
    public void Sound(bool sound, bool reset=false)
    {
        if(reset == false)
        {
            if (sound == true)
            {AudioListener.pause = false;}
            else
            {AudioListener.pause = true;}}
        else
        {
            AudioListener.pause = !staticSound;
        }
    }

    public void WD24()
    {
        // Sprite 0 marks all-wheel drive and sprite 1 rear-wheel drive.
        wd4 = !wd4;
        if (wd4 == true)
        {
            Wd42Button.image.sprite = Wd42Sprite[0];
            Cars[CarId].GetComponent<Drivetrain>().SetTransmission(Drivetrain.Transmissions.AWD);
        }
        else
        {
            Wd42Button.image.sprite = Wd42Sprite[1];
            Cars[CarId].GetComponent<Drivetrain>().SetTransmission(Drivetrain.Transmissions.RWD);
        }
    }

    /// <summary>
    /// Mapping of buttons to gears is D to 2, N to 1 and R to 0. All three buttons are grayed
    /// first, so an unknown action leaves every button gray and the gear unchanged.
    /// </summary>
    public void Gear(string action)
    {
        KorobkaButtons[0].image.sprite = KorobkaSpriteGray[0];
        KorobkaButtons[1].image.sprite = KorobkaSpriteGray[1];
        KorobkaButtons[2].image.sprite = KorobkaSpriteGray[2];
        switch (action)
        {
            case "D":
                KorobkaButtons[0].image.sprite = KorobkaSpriteGreen[0];
                Cars[CarId].GetComponent<Drivetrain>().gear = 2;
                break;
            case "N":
                KorobkaButtons[1].image.sprite = KorobkaSpriteGreen[1];
                Cars[CarId].GetComponent<Drivetrain>().gear = 1;
                break;
            case "R":
                KorobkaButtons[2].image.sprite = KorobkaSpriteGreen[2];
                Cars[CarId].GetComponent<Drivetrain>().gear = 0;
                break;
        }
    }
    public void HandbrakeStay()
    {
        // Only the flag and the sprite change here; the flag is public static for other scripts to
        // read.
        handbrake = !handbrake;
        if (handbrake == true)
        {
            HandbrakeButton.image.sprite = HandbrakeSprite[1];
        }
        else
        {
            HandbrakeButton.image.sprite = HandbrakeSprite[0];
        }
    }

    public void ChangeCam()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<CarCamerasController>().SetCam();
        // Shows the camera index that CarCamerasController holds after switching.
        ChangeCamera_text.text = "" + CarCamerasController.i;
    }
    
    void Start()
    {
        Canvas = GameObject.Find("Canvas(~)");
        // Caches the drivetrain and its factory values once. DPlusMinus and Update rely on these
        // being read before any button press or frame.
        drivetrain = Cars[CarId].GetComponent<Drivetrain>();

        gearRatioDefault = drivetrain.gearRatios[2];
        
        maxPower = drivetrain.maxPower;
        maxTorque = drivetrain.maxTorque;

        // Static copies so other scripts can read the engine's peak RPM values.
        maxPowerRPM = drivetrain.maxPowerRPM;
        maxTorqueRPM = drivetrain.maxTorqueRPM;

        // Quality 5 gives masterTextureLimit 0, full-size textures, and each lower step drops one
        // more mip level, down to 5 at quality 0. Values outside 0 to 5 leave the setting
        // unchanged.
        switch (PlayerPrefs.GetInt("QualityTexture"))
        {
            case 5: QualitySettings.masterTextureLimit = 0; break;
            case 4: QualitySettings.masterTextureLimit = 1; break;
            case 3: QualitySettings.masterTextureLimit = 2; break;
            case 2: QualitySettings.masterTextureLimit = 3; break;
            case 1: QualitySettings.masterTextureLimit = 4; break;
            case 0: QualitySettings.masterTextureLimit = 5; break;
        }

        // All labels come from the Lang.mess table by key.
        InGaragePauseText.text = "" + Lang.mess["garage"];
        EndRoundText[3].text = "" + Lang.mess["garage"];
        EndRoundText[4].text = "" + Lang.mess["lastcheckpoint"];
        EndRoundText[5].text = "" + Lang.mess["inmenu"];
        EndRoundText[6].text = "" + Lang.mess["restart"];
        RessetingText.text = "" + Lang.mess["ressetingcheck"];
       
        TitlePause.text = "" + Lang.mess["pause"].ToString().ToUpper();
        ContinueText.text = "" + Lang.mess["continue"];
        VolumeText.text = "" + Lang.mess["sound"];
        
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            VolumeButton.image.sprite = VolumeSprite[1];
        }
        else
        {
            VolumeButton.image.sprite = VolumeSprite[0];      
        }
        InMenuText.text = "" + Lang.mess["inmenu"];
        LastCheckpointText.text = "" + Lang.mess["lastcheckpoint"];
        ExitText.text = "" + Lang.mess["exit"];
        
    }

    /// <summary>
    /// Ends the round as a failure. The action picks the message; an unknown action leaves it
    /// empty. The score shown is always zero, and only the respawn button is offered, not restart.
    /// </summary>
    public void FailRoud(string action)
    {
        string text = string.Empty;
        switch (action)
        {
           case "TrailerRotation":
                text = "" + Lang.mess["failtrailerrotation"];
                break;
            case "TrailerDeJoint":
                text = "" + Lang.mess["trailerdejoint"];
                break;
            case "CarDown":
                text = "" + Lang.mess["cardown"];
                break;
        }
        Sound(false);
        Time.timeScale = 0;
        RaceTimeText.gameObject.SetActive(false);
        float time = Racetime;
        // Example: 3725.4 s gives 1 h, 2 min, 5 s; the fraction 0.4 is not shown.
        int hours = (int)(time / 3600);
        int minutes = (int)((time - hours * 3600) / 60);
        int seconds = (int)(time - hours * 3600 - minutes * 60);

        EndRoundWindow.SetActive(true);
        EndRoundText[0].text = "" + text;
        EndRoundText[1].text = "" + hours + "ч:" + minutes + "м:" + seconds + "с";
        EndRoundText[2].text = "0 ед.";

        RestartButton.SetActive(false);
        ResetButton.SetActive(true);
    }

    /// <summary>
    /// Ends the round as a success. It stops time and audio, saves the best time for this level and
    /// adds the round score to the stored total.
    /// </summary>
    public void EndRound()
    {
        Sound(false);
        Time.timeScale = 0;
        RaceTimeText.gameObject.SetActive(false);
        float time = Racetime;

        RestartButton.SetActive(true);
        ResetButton.SetActive(false);

        int hours = (int)(time / 3600);
        int minutes = (int)((time - hours * 3600) / 60);
        int seconds = (int)(time - hours * 3600 - minutes * 60);
        
        // Best time per level is kept in whole seconds under "RaceTime" plus the level name, and
        // is only replaced by a lower value.
        if (!PlayerPrefs.HasKey("RaceTime" + Application.loadedLevelName))
        {
            PlayerPrefs.SetInt("RaceTime" + Application.loadedLevelName, (int)time);
        }
        else if (PlayerPrefs.GetInt("RaceTime" + Application.loadedLevelName) > (int)time)
        {
            PlayerPrefs.SetInt("RaceTime" + Application.loadedLevelName, (int)time);
        }

        PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") + Main.GlobalScoreRound));

        EndRoundWindow.SetActive(true);
        EndRoundText[0].text = "" + Lang.mess["endroundtitle"];
        EndRoundText[1].text = "" + hours + "ч:" + minutes + "м:" + seconds + "с";
        EndRoundText[2].text = "" + GlobalScoreRound + " ед.";

        // Starts at three stars and loses one for each condition met. For example, AmountCheck 1
        // with WheelId 3 loses two stars and shows one.
        int endcount = 3;
        if (PlayerPrefs.GetInt("AmountCheck") >= 1)
        { endcount -= 1; }
        if (PlayerPrefs.GetInt("GlobalScoreRound") > GlobalScoreRound)
        { endcount -= 1; }
        if (PlayerPrefs.GetInt("WheelId") < 8)
        { endcount -= 1; }

        for (int i = 0; i < endcount; i++)
        {
            EndRoundStarImage[i].SetActive(true);
        }
    }

    /// <summary>
    /// Scene changes all go through "LoadScene", with the target scene stored under "loadlevel"
    /// first.
    /// </summary>
    public void OpenPage(string name_page)
    {
        switch (name_page)
        {
            case "restart":
                PlayerPrefs.SetString("loadlevel", "" + Application.loadedLevelName);
                Application.LoadLevel("LoadScene");
                break;
            case "garage":
                PlayerPrefs.SetString("loadlevel", "map_garage");
                Application.LoadLevel("LoadScene");
                break;
            case "mainmenu":
                PlayerPrefs.SetString("loadlevel", "MainMenu");
                Application.LoadLevel("LoadScene");
                break;
            case "resetting":
                if(pause == true)
                {Pause();}

                // Time is restarted here as well, since the end-round window leaves timeScale at
                // 0.
                Time.timeScale = 1;
                // Respawning at the start position of the mode restarts the timer, which Update
                // then holds at zero.
                if(LastSavePos == GameObject.Find(mode < 3 ? "start-up" : "start-down").transform.position)
                {startTimeRound = false;}
                // Linear velocity is cleared before the car is moved to the saved pose, so it does
                // not keep its old speed after the respawn.
                Cars[CarId].GetComponent<Rigidbody>().velocity = Vector3.zero;
                Cars[CarId].transform.position = LastSavePos;
                Cars[CarId].transform.localEulerAngles = LastSaveRot;
                // In trailer modes the trailer is moved back and hitched again with a fresh joint.
                if (mode == 1 || mode == 3)
                { GameObject.Find("MAIN(~)").GetComponent<Main>().ConnectTrailer(); }
                EndRoundWindow.SetActive(false);
                Sound(true, true);
                break;
            case "exitgame":
                Application.Quit();
                break;
        }
    }
    
        
    void Update ()
    {
       // Speed is taken as an absolute value, so reversing shows a positive reading.
       absVelo = Mathf.Abs(drivetrain.velo);
       digitalSpeedoVelo = absVelo * 3.6f;

        // In low range the third gear ratio is divided by five above 10 on this scale and restored
        // below it. For example, a default ratio of 4 becomes 0.8.
        if(dplus == false)
        {
            if (digitalSpeedoVelo > 10)
            {
                drivetrain.gearRatios[2] = gearRatioDefault / 5;
            }
            else
            {
                drivetrain.gearRatios[2] = gearRatioDefault;
            }
        }

        // Display value is the speed scaled by 1.5 and rounded, e.g. a velo of 10 gives 36 and
        // shows "54 km/h".
        SpeedoText.text = "" + Mathf.Round(digitalSpeedoVelo * 1.5f) + " km/h";

        // In trailer modes, if the joint stays missing for over 3 s the round fails. The timer is
        // cleared once the joint is back.
        if (CharJoint == null)
        {
            if (mode == 1 || mode == 3)
            {
                timeJoint += Time.deltaTime;
                if (timeJoint > 3)
                {
                    FailRoud("TrailerDeJoint");
                    // Reset after failing so the check does not call FailRoud again on the next
                    // frame.
                    timeJoint = 0;
                }
            }
        }
        else
        {
            timeJoint = 0;
        }

        // While startTimeRound is false the timer is held at zero; OpenPage clears the flag on a
        // respawn at the start.
        if(startTimeRound == true)
        {
            Racetime += Time.deltaTime;
            int hours = (int)(Racetime / 3600);
            int minutes = (int)((Racetime - hours * 3600) / 60);
            int seconds = (int)(Racetime - hours * 3600 - minutes * 60);

            RaceTimeText.text = "" + hours + ":" + minutes + ":" + seconds;
        }
        else
        {
            Racetime = 0;
            RaceTimeText.text = "0:0:0";
        }
        
        // R key toggles between drive and reverse: from reverse or neutral it goes to gear 2, from
        // any other gear to 0, with the matching button lit.
        if (Input.GetKeyDown(KeyCode.R))
        {

                KorobkaButtons[0].image.sprite = KorobkaSpriteGray[0];
                KorobkaButtons[1].image.sprite = KorobkaSpriteGray[1];
                KorobkaButtons[2].image.sprite = KorobkaSpriteGray[2];
                if (Cars[CarId].GetComponent<Drivetrain>().gear == 0 || Cars[CarId].GetComponent<Drivetrain>().gear == 1)
                {
                    KorobkaButtons[0].image.sprite = KorobkaSpriteGreen[0];
                    Cars[CarId].GetComponent<Drivetrain>().gear = 2;
                }

                else
                {
                    KorobkaButtons[2].image.sprite = KorobkaSpriteGreen[2];
                    Cars[CarId].GetComponent<Drivetrain>().gear = 0;
                }  
        }  
    }
}
