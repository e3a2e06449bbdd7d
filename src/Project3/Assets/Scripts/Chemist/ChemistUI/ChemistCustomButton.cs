using System;
using UnityEngine;

//Base of every button inside a ChemistButtonLayoutData
public class ChemistCustomButton : MonoBehaviour
{
    [SerializeField] protected tk2dBaseSprite buttonFrame;//the frame of the button, a sliced frame gives the button size
    [SerializeField] protected tk2dBaseSprite buttonHoverFrame;//shown only while the cursor is on the button, optional
    [SerializeField] protected Vector2 buttonSize = new Vector2(32f, 32f);//button size if the frame is not a sliced sprite
    [SerializeField] protected AudioEnum.SFXID cursorInSFX = AudioEnum.SFXID.SFX_UI_Button_Select;

    protected int buttonID;//id given by the layout / UI
    protected bool _buttonActive = true;//inactive button can be hovered but not executed
    protected bool onButtonHover;//cursor is on this button

    private bool isInit;

    public EventHandler OnButtonExecuted;//X button
    public EventHandler OnButtonExecuted2;//Square button
    public EventHandler OnButtonHovered;//cursor in

    private void Awake()
    {
        InitButton();
    }

    private void Start()
    {
        InitButton();
    }

    private void InitButton()
    {
        if (isInit) return;

        isInit = true;
        InitChemistButton();
    }

    //Called once, when the button is created
    protected virtual void InitChemistButton()
    {
        if (buttonHoverFrame != null)
        {
            buttonHoverFrame.gameObject.SetActive(false);
        }
    }

    //Called every frame by the layout
    public virtual void ChemistButtonUpdate()
    {
    }

    public virtual void RefreshButton()
    {
        if (buttonHoverFrame != null)
        {
            buttonHoverFrame.gameObject.SetActive(onButtonHover);
        }
    }

    public virtual void OnCursorIn(bool withSFX = true)
    {
        onButtonHover = true;

        if (buttonHoverFrame != null)
        {
            buttonHoverFrame.gameObject.SetActive(true);
        }

        if (withSFX)
        {
            Chemist_SFX.PLAY_SFX_UI(cursorInSFX);
        }

        if (OnButtonHovered != null)
        {
            OnButtonHovered(this, EventArgs.Empty);
        }
    }

    public virtual void OnCursorLeave()
    {
        onButtonHover = false;

        if (buttonHoverFrame != null)
        {
            buttonHoverFrame.gameObject.SetActive(false);
        }
    }

    //Execute the button (X button)
    public virtual void Selected()
    {
        if (!_buttonActive) return;

        if (OnButtonExecuted != null)
        {
            OnButtonExecuted(this, EventArgs.Empty);
        }
    }

    //Execute the second action of the button (Square button)
    public virtual void ExecuteSecondAction()
    {
        if (!_buttonActive) return;

        if (OnButtonExecuted2 != null)
        {
            OnButtonExecuted2(this, EventArgs.Empty);
        }
    }

    public virtual void EnableButton()
    {
        _buttonActive = true;
    }

    public virtual void DisableButton()
    {
        _buttonActive = false;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetButtonID(int _id)
    {
        buttonID = _id;
    }

    public int id { get { return buttonID; } }

    public bool buttonActive
    {
        get { return _buttonActive; }
        set { _buttonActive = value; }
    }

    public Vector3 GetButtonsize
    {
        get
        {
            tk2dSlicedSprite tempFrame = buttonFrame as tk2dSlicedSprite;
            if (tempFrame != null)
            {
                return new Vector3(tempFrame.dimensions.x, tempFrame.dimensions.y, 0f);
            }

            return new Vector3(buttonSize.x, buttonSize.y, 0f);
        }
    }
}
