/*
 * Runs the options panel with three tabs: general, simulation and in-game. CreateView moves the
 * panel on screen, enables this script and calls ChangeShell, which shows the selected tab's
 * children and places the sliders and on/off buttons from GameManager.instance.optionData. While
 * enabled, Update turns touch drags on objects tagged "Scroll" into slider values. Touch releases
 * become tab switches, toggles and a language swap, written straight into optionData or
 * GameManager.instance. Quit, reached by Escape or the quit button, hides the panel with Disable
 * and sends "OnStart" to the object given to CreateView, so CreateView must run before either
 * exit.
 */
using UnityEngine;

public class OptionScript : MonoBehaviour
{
    /// <summary>
    /// Local x of a slider at value zero. The value-to-position map is linear from here across
    /// INTERVAL units, so full scale sits at SCROLLBAR_LEFT + INTERVAL = 100 + 196 = 296, which is
    /// SCROLLBAR_RIGHT.
    /// </summary>
    private const float SCROLLBAR_LEFT = 100;
    private const float SCROLLBAR_RIGHT = 296;
    private const float INTERVAL = 196.0f;
    /// <summary>
    /// Full-scale value for the two simulation sliders; the game sensitivity slider uses 9.0 in its
    /// place.
    /// </summary>
    private const float INTERVALWIDTH = 10.0f;

    /// <summary>
    /// Indexes into each four-element array given to SetButton: two labels whose colours swap, then
    /// two objects of which only one renderer is shown.
    /// </summary>
    private const int OFF_BUTTON = 0;
    private const int ON_BUTTON = 1;
    private const int OFF_ON = 2;
    private const int ON_ON = 3;

    /// <summary>
    /// Half-transparent colours: ONCOLOR goes to the label of the active choice, OFFCOLOR to the
    /// label of the inactive one.
    /// </summary>
    private Color ONCOLOR = new Color(0.0625f, 0.4648f, 0.4609f, 0.5f);
    private Color OFFCOLOR = new Color(0.2148f, 0.2148f, 0.2148f, 0.5f);

    public Camera m_cCamera;
    /// <summary>
    /// Receives "OnStart" when the panel closes; set by CreateView.
    /// </summary>
    private GameObject m_objControl;
    /// <summary>
    /// Row i holds tab i. Column 0 is the content root, column 1 is shown while the tab is
    /// selected, and column 2 is shown while it is not. Rows are compared with the integer value of
    /// GameManager.instance.m_bSelectOption, so their order must match that enum.
    /// </summary>
    private GameObject[,] m_arrControl = new GameObject[3,3];

    GameObject m_objScrollGameSensitivity;

    GameObject m_objScrollSimHorizontal;
    GameObject m_objScrollSimRotation;

    public GameObject[] m_arrSimVibration;
    public GameObject[] m_arrSimShake;

    public GameObject[] m_arrGameVibration;
    public GameObject[] m_arrGameHandle;

    public GameObject[] m_arrSound;

	// Use this for initialization
	void Start ()
    {   
	    // transform.Find returns null for a missing child, so a renamed child makes .gameObject
	    // throw here, and Start stops before Disable.
	    m_arrControl[0, 0] = transform.Find("General").gameObject;
        m_arrControl[0, 1] = transform.Find("UI_popup_tab11").gameObject;
        m_arrControl[0, 2] = transform.Find("UI_popup_tab12").gameObject;
        m_arrControl[1, 0] = transform.Find("Sim").gameObject;
        m_arrControl[1, 1] = transform.Find("UI_popup_tab21").gameObject;
        m_arrControl[1, 2] = transform.Find("UI_popup_tab22").gameObject;
        m_arrControl[2, 0] = transform.Find("Ingame").gameObject;
        m_arrControl[2, 1] = transform.Find("UI_popup_tab31").gameObject;
        m_arrControl[2, 2] = transform.Find("UI_popup_tab32").gameObject;
       
        m_objScrollSimHorizontal = m_arrControl[1, 0].transform.FindChild("UI_popup_scrollbar_Horizontal").gameObject;     
        m_objScrollSimRotation = m_arrControl[1, 0].transform.FindChild("UI_popup_scrollbar_Rotation").gameObject;     

        m_objScrollGameSensitivity = m_arrControl[2, 0].transform.FindChild("UI_popup_scrollbar_Control").gameObject;  
        
        // The panel starts hidden and disabled, so Update does nothing until CreateView.
        Disable();
	}

    public void Disable()
    {
        // Hides the panel by moving it up 500 units rather than deactivating it; CreateView moves
        // it back to y = 0 at the same depth.
        transform.localPosition = new Vector3(0, 500, 80);
        SetScript(false);
    }

    public void CreateView(GameObject objControl)
	{
        // Kept so Quit can send it "OnStart".
        m_objControl = objControl;
        SetScript(true);

        transform.localPosition = new Vector3(0, 0, 80);
                
        // Rebuilds tab visibility, slider positions and the buttons of the selected tab.
        ChangeShell();
    }

    void SetScript(bool bOn)
    {
        // Looks up this same component by name, so bOn switches this script's Update on or off.
        OptionScript cScript = GetComponent("OptionScript") as OptionScript;
        cScript.enabled = bOn;

        if (bOn)
        {
            // Opening the panel calls Ad and closing it calls DestoryAd, so the two calls stay
            // paired through CreateView and Disable.
            GameSetting.instance.Ad(0f,false);
        }
        else
        {
            GameSetting.instance.DestoryAd();
        }
    }

    /// <summary>
    /// Sets every renderer and collider under objControl, including its own, to bShow. It then
    /// forces the root's own back on, so the root stays visible and touchable while only its
    /// descendants follow bShow.
    /// </summary>
    void SetChildShow(GameObject objControl, bool bShow)
    {
        Transform[] childTransforms = objControl.GetComponentsInChildren<Transform>();
        foreach (Transform transform in childTransforms)
        {
            if (transform.gameObject.renderer)
            {
                transform.gameObject.renderer.enabled = bShow;
            }

            if (transform.gameObject.collider)
            {
                transform.gameObject.collider.enabled = bShow;
            }
        }

        if (objControl.gameObject.renderer)
        {
            objControl.gameObject.renderer.enabled = true;
        }

        if (objControl.gameObject.collider)
        {
            objControl.gameObject.collider.enabled = true;
        }
    }

    void ChangeShell()
    {
        // This is the shared settings object, and Update writes into the same instance.
        OptionData data = GameManager.instance.optionData;

        for (int i = 0; i < 3; ++i)
        {
            bool tabbutton = false;
            // The selected tab gets columns 0 and 1 shown and column 2 hidden; every other tab
            // gets the reverse.
            if ((int)GameManager.instance.m_bSelectOption == i)
            {
                tabbutton = true;
            }

            SetChildShow(m_arrControl[i, 0], tabbutton);
            SetChildShow(m_arrControl[i, 1], tabbutton);
            SetChildShow(m_arrControl[i, 2], !tabbutton);
        }

        Vector3 vChange;

        // 감도
        vChange = m_objScrollSimHorizontal.transform.localPosition;
        // Value to position: x = 100 + 196 * value / 10. For example, SimHorizon 5 puts the knob
        // at x = 198, and 10 puts it at 296.
        float dif = INTERVAL * (data.SimHorizon / INTERVALWIDTH);

        vChange.x = SCROLLBAR_LEFT + dif;
        m_objScrollSimHorizontal.transform.localPosition = vChange;

        // 검출각
        vChange = m_objScrollSimRotation.transform.localPosition;
        dif = INTERVAL * (data.SimRotation / INTERVALWIDTH);

        vChange.x = SCROLLBAR_LEFT + dif;
        m_objScrollSimRotation.transform.localPosition = vChange;

        // 조작감도
        vChange = m_objScrollGameSensitivity.transform.localPosition;
        // Same map with 9.0 as full scale: GameSensitivity 4.5 gives 196 * 0.5 = 98, so x = 198.
        dif = INTERVAL * (data.GameSensitivity / 9.0f);

        vChange.x = SCROLLBAR_LEFT + dif;
        m_objScrollGameSensitivity.transform.localPosition = vChange;
        
        
        // Only the selected tab's buttons are refreshed here. The other tabs are refreshed when
        // chosen, because each tab click calls ChangeShell again.
        switch (GameManager.instance.m_bSelectOption)
        {
            case GameManager.EOption.Option_General:
                SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
                break;
            
            case GameManager.EOption.Option_Simulation:
                {
                    SetButton(m_arrSimVibration, data.SimVibration);
                    SetButton(m_arrSimShake, data.SimShake);
                }
                break;

            case GameManager.EOption.Option_Game:
                {
                    SetButton(m_arrGameVibration, data.GameVibration);
                    SetButton(m_arrGameHandle, data.GameHandler);
                }
                break;
        }
    }

    /// <summary>
    /// arrButton needs at least four entries, in the order OFF_BUTTON, ON_BUTTON, OFF_ON, ON_ON.
    /// With bOn true the ON label takes ONCOLOR and only ON_ON's renderer is shown; false mirrors
    /// this.
    /// </summary>
    void SetButton(GameObject[] arrButton, bool bOn)
    {
        if (bOn)
        {
            arrButton[OFF_BUTTON].GetComponent<ExText>()._defaultColor = OFFCOLOR;
            arrButton[ON_BUTTON].GetComponent<ExText>()._defaultColor = ONCOLOR;
            
            arrButton[OFF_BUTTON].GetComponent<ExText>().SetLanguageText();
            arrButton[ON_BUTTON].GetComponent<ExText>().SetLanguageText();

            arrButton[OFF_ON].renderer.enabled = false;
            arrButton[ON_ON].renderer.enabled = true;
        }
        else
        {
            arrButton[OFF_BUTTON].GetComponent<ExText>()._defaultColor = ONCOLOR;
            arrButton[ON_BUTTON].GetComponent<ExText>()._defaultColor = OFFCOLOR;

            arrButton[OFF_BUTTON].GetComponent<ExText>().SetLanguageText();
            arrButton[ON_BUTTON].GetComponent<ExText>().SetLanguageText();
          
            arrButton[OFF_ON].renderer.enabled = true;
            arrButton[ON_ON].renderer.enabled = false;
        }
    }

    /// <summary>
    /// Hides and disables the panel, then notifies the caller; m_objControl is null unless
    /// CreateView has run.
    /// </summary>
    void Quit()
    {
        Disable();
        m_objControl.SendMessage("OnStart");
    }

	// Update is called once per frame
	void Update () 
    {
        // Escape closes the panel and skips touch handling for this frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
            return;
        }

        // 터치
        if (0 < iPhoneToMouse.touchCount)
        {
            // Only the first touch is read.
            iPhoneToMouse.pos iPTouch = iPhoneToMouse.GetTouch(0);

            if (iPTouch.phase == TouchPhase.Began)
            {
            }

            // Dragging casts a ray from the camera through Input.mousePosition, not the touch's
            // own position. It must hit a collider tagged "Scroll"; the knob then follows only the
            // hit point's world x before its local x is clamped.
            if (iPTouch.phase == TouchPhase.Moved)
            {
                RaycastHit hit;
                Vector3 mousePos = Input.mousePosition;
                Ray ray = m_cCamera.ScreenPointToRay(mousePos);

                // 터치드는곳이 맞으면.
                if (Physics.Raycast(ray, out hit) && hit.collider.CompareTag("Scroll"))
                {
                    GameObject objScroll = hit.collider.gameObject;

                    Vector3 vChange = objScroll.transform.localPosition;
                    Vector3 vPoint = objScroll.transform.position;

                    vPoint.x = hit.point.x;
                    objScroll.transform.position = vPoint;

                    // vChange was read before the move, so the clamp keeps the old local y and z.
                    // The lower bound is 119.6, not SCROLLBAR_LEFT, so a dragged value bottoms out
                    // at (119.6 - 100) / 196 * 10 = 1.0 on the simulation sliders and 0.9 on game
                    // sensitivity.
                    if (119.6f > objScroll.transform.localPosition.x)
                    {
                        vChange.x = 119.6f;
                        objScroll.transform.localPosition = vChange;
                    }
                    else if (SCROLLBAR_RIGHT < objScroll.transform.localPosition.x)
                    {
                        vChange.x = SCROLLBAR_RIGHT;
                        objScroll.transform.localPosition = vChange;
                    }

                    // Position to value, the inverse of ChangeShell's map: x = 198 gives (98 /
                    // 196) * 10 = 5 for Horizontal and Rotation, or (98 / 196) * 9 = 4.5 for
                    // Control. The knob's object name picks which setting is written.
                    OptionData data = GameManager.instance.optionData;
                    switch (hit.collider.gameObject.name)
                    {
                        case "UI_popup_scrollbar_Control":
                            float fControl = ((objScroll.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) * 9.0f;
                            data.GameSensitivity = fControl;
                            break;
                        case "UI_popup_scrollbar_Horizontal":
                            float fHorizontal = ((objScroll.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) * INTERVALWIDTH;
                            data.SimHorizon = fHorizontal;
                            break;
                        case "UI_popup_scrollbar_Rotation":
                            float fRotation = ((objScroll.transform.localPosition.x - SCROLLBAR_LEFT) / INTERVAL) * INTERVALWIDTH;
                            data.SimRotation = fRotation;
                            break;
                    }
                }
            }

            // On release, the name of the object the ray hits picks the action.
            if (iPTouch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 mousePos = Input.mousePosition;
                Ray ray = m_cCamera.ScreenPointToRay(mousePos);
                OptionData data = GameManager.instance.optionData;

                // 터치드는곳이 맞으면.
                if (Physics.Raycast(ray, out hit))
                {
                    if ("UI_popup_quit" == hit.collider.gameObject.name)
                    {
                        // The return stops any further checks once the panel has closed.
                        Quit();
                        return;
                    }

                    else if ("UI_popup_Language" == hit.collider.gameObject.name)
                    {						
						// KO switches to EN, and any other language switches to KO.
						if(Language.CurrentLanguage() == LanguageCode.KO)
						{
							Language.SwitchLanguage(LanguageCode.EN);
						}
						else
						{
							Language.SwitchLanguage(LanguageCode.KO);
						}

						// After the switch, every object tagged "Local" refreshes its text. Each
						// must carry an ExText, because GetComponent's result is used directly.
						LocalizeManager.instance.SetFont();

                        GameObject[] list = GameObject.FindGameObjectsWithTag("Local");
                        foreach (GameObject go in list)
                        {
                            go.GetComponent<ExText>().SetLanguageText();
                        } 
                    }

                    // A tab click hits the column-2 object of an unselected tab, stores the choice
                    // in GameManager.instance and rebuilds the view.
                    if ("UI_popup_tab12" == hit.collider.gameObject.name)
                    {
                        GameManager.instance.m_bSelectOption =  GameManager.EOption.Option_General;
                        ChangeShell();
                    }
                    if ("UI_popup_tab22" == hit.collider.gameObject.name)
                    {
                        GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Simulation;
                        ChangeShell();
                    }
                    if ("UI_popup_tab32" == hit.collider.gameObject.name)
                    {
                        GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Game;
                        ChangeShell();
                    }

                    // Each toggle first writes the setting, then redraws its button pair from the
                    // stored value.
                    if ("UI_popup_SoundOn2" == hit.collider.gameObject.name)
                    {
                        GameManager.instance.SoundOnOFF = true;
                        SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
                    }
                    if ("UI_popup_SoundOff2" == hit.collider.gameObject.name)
                    {
                        GameManager.instance.SoundOnOFF = false;
                        SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
                    }

                    if ("UI_popup_VibrationOn2" == hit.collider.gameObject.name)
                    {
                        data.SimVibration = true;
                        SetButton(m_arrSimVibration, data.SimVibration);
                    }
                    if ("UI_popup_VibrationOff2" == hit.collider.gameObject.name)
                    {
                        data.SimVibration = false;
                        SetButton(m_arrSimVibration, data.SimVibration);
                    }
                    if ("UI_popup_ShootOn2" == hit.collider.gameObject.name)
                    {
                        data.SimShake = true;
                        SetButton(m_arrSimShake, data.SimShake);
                    }
                    if ("UI_popup_ShootOff2" == hit.collider.gameObject.name)
                    {
                        data.SimShake = false;
                        SetButton(m_arrSimShake, data.SimShake);
                    }

                    if ("UI_popup_GameVibrationOn2" == hit.collider.gameObject.name)
                    {
                        data.GameVibration = true;
                        SetButton(m_arrGameVibration, data.GameVibration);
                    }
                    if ("UI_popup_GameVibrationOff2" == hit.collider.gameObject.name)
                    {
                        data.GameVibration = false;
                        SetButton(m_arrGameVibration, data.GameVibration);
                    }
                    // GameHandler false stands for the left choice and true for the right.
                    if ("UI_popup_HandlerLeft2" == hit.collider.gameObject.name)
                    {
                        data.GameHandler = false;
                        SetButton(m_arrGameHandle, data.GameHandler);
                    }
                    if ("UI_popup_HandlerRight2" == hit.collider.gameObject.name)
                    {
                        data.GameHandler = true;
                        SetButton(m_arrGameHandle, data.GameHandler);
                    }
                }
            }
        }
	}

    
}
