using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Screen that holds several layouts. It routes controller buttons and navigation to the active
/// layout and its current button.
/// </summary>
public class ChemistCustomUI : MonoBehaviour, IControllableUI //UI container
{
    //default layout ID, always initialize at index[0]
    private const int DEFAULT_LAYOUT_ID = 0;
    
    [SerializeField] protected bool _canInput = true;//canInput() just check this variable
    [SerializeField] protected bool _canNavigate = true;//canNavigate() just check this variable
    
    protected bool _active;//ChemistCustomUI open / not
    
    [SerializeField] protected bool controlHUD; //not using HUD / using HUD
    [SerializeField] protected bool useBlackscreen;//not using blackscreen in this UI / use blackscreen in this UI
    private bool buttonCursorActive;//UI visible / not
    
    protected ChemistCustomButton currentActiveButton;//The current active button
    
    private ChemistUITransition UITransition;//UI transition, optional
    
    private void Awake()
    {
        UIManager.REGISTER_CHEMIST_CUSTOM_UI(this);

        UITransition = GetComponent<ChemistUITransition>();
    }

    [Header("UI LAYOUT")]
    [SerializeField] protected System.Collections.Generic.List<ChemistButtonLayoutData> layoutList;//layout inside the UI
    protected ChemistButtonLayoutData currentActiveLayout;//the current layout
    
    protected int layoutID;//layout ID
    protected int totalLayout;//total layout
    
    protected bool onLayoutChange;

    protected int forceButtonCol;
    protected int forceButtonRow;
    
    /// <summary>
    /// 
    /// 
    /// This is the inherited function from IControllableUI INTERFACE!
    /// 
    /// 
    /// </summary>

    
    //To initialize this class
    public virtual void InitChemistCustomUI()
    {
        // totalLayout is fixed here. The loops that use it will not see layouts added to
        // layoutList later.
        totalLayout = layoutList.Count;
        
        //Initialize current active layout as default layout
        if(totalLayout > 0)
        {
            currentActiveLayout = layoutList[DEFAULT_LAYOUT_ID];
            
            //Looping inside layout list
            for(int i = 0; i < totalLayout; i++)
            {
                layoutList[i].InitChemistCustomLayout();
                    
                //Event Handler
                layoutList[i].EnableControl = EnableControl;
                layoutList[i].DisableControl = DisableControl;
            }
        }
        
        
        // Unity's overloaded comparison makes this false once the object has been destroyed.
        if(this != null)
        {
            UIManager.REGISTER_CHEMIST_CUSTOM_UI(this);
            // The screen starts hidden and is only shown through Call and SHOW_UI.
            this.gameObject.SetActive(false);
            
            I2.Loc.LocalizationManager.OnLocalizeEvent += OnLanguageChange;
        }
    }

    public virtual void OnXButtonPress()
    {
        if(currentActiveButton != null)
        {
            currentActiveButton.Selected();
        }
    }

    public virtual void OnCircleButtonPress()
    {
        // Input is turned off first, so no further presses are handled during the 0.1 s wait
        // before Remove.
        DisableControl();

        if(World.GET_GAME_CAMERA != null)
        {
            World.GET_GAME_CAMERA.ResetCamera();
            // Unpausing happens only when a game camera exists.
            World.PAUSE = false;
        }
        
        //Stall function a millisecond, to cover some event did not catch on next frame calculation
        LeanTween.value(0f,1f,0.1f)
            .setOnComplete(Remove);
    }

    public virtual void OnSquareButtonPress()
    {
        if(currentActiveButton != null)
        {
            currentActiveButton.ExecuteSecondAction();
        }
    }

    public virtual void OnTriangleButtonPress()
    {
        
    }

    public virtual void OnSelectButtonPress()
    {
        
    }

    public virtual void OnStartButtonPress()
    {
        
    }
    
    public virtual void OnAnyButtonPress()
    {
        
    }

    public virtual void Navigate(int _x, int _y)
    {
        if(currentActiveLayout != null)
        {
            // After a forced position is set, the first Navigate applies it and returns. That
            // press does not move the cursor.
            if (onLayoutChange)
            {
                currentActiveLayout.SetLayoutColumnAndRow(forceButtonCol, forceButtonRow);
                currentActiveButton = currentActiveLayout.GetButtonOnNavigate(0, 0);
                
                onLayoutChange = false;
                return;
            }
            var tempButton = currentActiveLayout.GetButtonOnNavigate(_x, _y);//get current active button from CURRENT ACTIVE LAYOUT
            // A null result keeps the previously active button.
            if(tempButton != null)
            {
                currentActiveButton = tempButton;
            }
        }
    }

    public virtual void ChangeUIPage(int _pageDir)
    {
        
    }

    public virtual bool canInput()
    {
        return _canInput;
    }
    
    public virtual bool canNavigate()
    {
        return _canNavigate;
    }
    
    /// <summary>
    /// 
    /// 
    /// END OF INHERITED * IControllableUI * FUNCTION
    /// 
    /// 
    /// </summary>
    
    public virtual void Call(bool _pause = true)
    {
        // Calls are ignored during the frame delay and while the screen is already open, so a
        // second Call cannot pause twice.
        if(UIManager.ON_FRAME_DELAY) return;

        if(this._active) return;

        if(_pause == true)
        {
            // This pause is undone by StopPause at the end of Remove.
            Chemist_Snapshot.PlayPause();
        }
        
        //Turn off SubQuest in HUD
        UIManager.GAME_HUD.GetLeftBot.SetActive(false);

        ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.UI,this);

        // Input stays off until the show transition finishes and EnableControl runs from SHOW_UI.
        DisableControl();
        
        SetDefault();
        
        if(controlHUD == true)
        {
            // With controlHUD set, the screen continues only once the HUD has finished hiding.
            UIManager.GAME_HUD.Hide(TRANSITION_PHASE);
        }
        else
        {
            TRANSITION_PHASE();//transition
        }
    }

    //Action after HUD;s transition over
    //this function that will call after HUD fade animation over
    private void TRANSITION_PHASE()
    {
        if(useBlackscreen == true)
        {
            //User blackscreen transition first
            UIManager.UI_BLACKSCREEN.Call(SHOW_UI);
        }
        else
        {
            //Use normal transition (reveal)
            SHOW_UI();
        }
    }
    
    //Show Quest UI and set Quest UI position to on screen
    //In default this function is automatically call at Call() function
    protected virtual void SHOW_UI()
    {
        this.gameObject.SetActive(true);
        
        //Set UI on screen visible position
        Vector3 tempVector = UIManager.SORT_UI_LAYER_POSITION;
        // This moves the screen on-screen; Remove moves it back out.
        transform.localPosition = tempVector;

        this._active = true;
        World.PAUSE = true;
        
        //Check if we use transition or not
        if(UITransition != null)
        {
            // Input is enabled only after the transition finishes.
            UITransition.Play(EnableControl);
        }
        else
        {
            EnableControl();
        }
    }

    //hide UI
    protected virtual void Remove()
    {
        // Teardown order: hide and lock this screen, return control, restore the HUD and
        // blackscreen, fire OnRemove, then stop the pause.
        transform.localPosition = StaticParameter.VECTOR_OUT_FROM_SCREEN;
        _active = false;
        _canInput = false;
        DisableControl();
            
        this.gameObject.SetActive(false);
        ControllerManager.BACK_TO_PREVIOUS_MENU(this);
        
        if(controlHUD == true)
        {
            UIManager.GAME_HUD.Show();
        }
        
        if(useBlackscreen == true)
        {
            UIManager.UI_BLACKSCREEN.Remove();
        }
        
        if(OnRemove != null)
        {
            OnRemove(this, System.EventArgs.Empty);
            // The handler is cleared after firing, so it runs once per subscription and the next
            // opening starts with none.
            OnRemove = null;
        }
        
        Chemist_Snapshot.StopPause();
    }
    
    public System.EventHandler OnRemove;//On remove UI event

    //Set every static variable in here
    public virtual void SetDefault()
    {
        // With no layouts there is nothing to reset or select.
        if(totalLayout <= 0) return;

        for(int i = 0; i < totalLayout; i++)
        {
            if(layoutList[i] != null)
            {
                layoutList[i].ResetLayout();
            }
        }
        if(totalLayout > 0)
        {
            // Each opening starts on layout 0 and its default button.
            currentActiveLayout = GetLayoutByID(0);

            if(currentActiveLayout.GetDefaultButton != null)
            {
                currentActiveButton = currentActiveLayout.GetDefaultButton;
            }
        }
    }

    public virtual void EnableControl()
    {
        _canInput = true;
        _canNavigate = true;
        if(currentActiveLayout != null)
        {
            currentActiveLayout.ShowCursor();
        }
    }
    
    public virtual void DisableControl()
    {
        _canInput = false;
        _canNavigate = false;
    }

    protected virtual void EnableControl(object sender, System.EventArgs e)
    {
        EnableControl();
    }
    
    protected virtual void DisableControl(object sender,System.EventArgs e)
    {
        DisableControl();
    }

    public virtual void ChemistCustomUIUpdate()
    {
        for(int i = 0; i < totalLayout; i++)
        {
            if(layoutList[i] != null)
            {
                layoutList[i].ChemistLayoutUpdate(); //Update current layout button object
            }
        }
    }

    public virtual void EmergencyExit(object sender, System.EventArgs e)
    {
        OnCircleButtonPress();
    }

    public virtual void SetInputState(object sender, System.EventArgs e)
    {
        // The new state arrives as the sender, as a boxed bool. Any other type throws
        // InvalidCastException on the cast.
        bool tempState = (bool) sender;
        _canInput = tempState;
    }
    
    public virtual void SetNavigationState(object sender, System.EventArgs e)
    {
        bool tempState = (bool) sender;
        _canNavigate = tempState;
    }
    
    protected virtual ChemistButtonLayoutData GetLayoutByID(int _id)
    {
        return layoutList[_id];
    }

    protected virtual void ShowLayout(int _id = -1) //-1 is to show everything from the list
    {
        if(_id != -1)
        {
            layoutList[_id].Show();
        }
        else
        {
            for(int i = 0; i < totalLayout; i++)
            {
                //display everything
                layoutList[i].Show();
            }
        }
    }

    protected virtual void HideLayout(int _id = -1)//-1 is to hide everything from the list
    {
        if(_id != -1)
        {
            //Hide only the layout
            layoutList[_id].Hide();
        }
        else
        {
            //hide everything
            for(int i = 0; i < totalLayout; i++)
            {
                layoutList[i].Hide();
            }
        }
    }

    protected virtual void ChangeLayout(int _id)
    {
        // The old layout is disabled only when switching to a different one.
        if(currentActiveLayout != null && currentActiveLayout != layoutList[_id])
        {
            currentActiveLayout.DisableLayout();
        }

        currentActiveLayout = layoutList[_id];
        currentActiveLayout.SetLegend();
        currentActiveButton = currentActiveLayout.GetCurrentActiveButton;

        if(currentActiveButton != null)
        {
            currentActiveButton.OnCursorIn(false);
        }
    }

    public bool isActive { get { return _active; } }

    protected virtual void SetAlpha(float _a)
    {
        currentActiveLayout.SetComponentAlpha(_a);
    }

    //NEW FINAL RELEASE WITH CONTROLLER DEVICE
    public virtual void ChangeControllerDisplay(ControllerEnum.ControllerDevice _device)
    {
        Debug.Log("WE CAN CHANGE EVERYTHING HERE!");
    }

    private void OnLanguageChange()
    {
        // This loop uses layoutList.Count, not totalLayout.
        for (int i = 0; i < layoutList.Count; i++)
        {
            layoutList[i].OnLanguageChange();
        }
    }
}
