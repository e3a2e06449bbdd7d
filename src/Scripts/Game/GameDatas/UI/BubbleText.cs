/*
 * Drives an NPC speech bubble: the text is split into lines by a per-language character limit, the
 * frame is sized to the widest line, and a per-frame state machine scales the bubble in, types it
 * out and removes it. BubbleTextUpdate must be called each frame by an owner and does nothing
 * while isActive is false. Two Call overloads show the whole text at once through SkipDialog; the
 * other two type it out character by character, and Skip either finishes the typing or raises
 * OnTextComplete. The bubble opens left or right based on the screen position, or else on the x
 * positions of the nearest NPCs, and each side flips the frame and moves the canvases. The emotion
 * changes the typing delay and can start a shake.
 */
using TMPro;
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;
using NPCEnum;
using AudioEnum;
public class BubbleText : MonoBehaviour
{
    /// <summary>
    /// The side the bubble opens toward; NONE makes the positioned Call overloads fall back to
    /// SetBubblePosition, and SetDialogFrame treats it like RIGHT.
    /// </summary>
    private enum BubblePosition
    {
        NONE,
        RIGHT,
        LEFT
    }
    /// <summary>
    /// Set by Show, Transition and Hide and read through GetBubbleTextMode; BubbleTextUpdate does
    /// not read it.
    /// </summary>
    public enum BubbleTextMode
    {
        HIDE,
        TRANSITION,
        SHOW
    }
    //Animation state
    private enum BubbleTextState
    {
        NONE,
        SCALE_IN,
        SCALE_OUT,
        TYPING,
        TYPING_COMPLETE,
        DELAY_BEFORE_REMOVE,
        INSTANT_TEXT,
        DIALOG_ROOM
    }

    // Inspector Assign
    [SerializeField]
    private BubblePosition bubblePosition;
    [SerializeField]
    private GameObject dialogCanvas;
    [SerializeField]
    private GameObject nameCanvas;
    [SerializeField]
    private TextMeshProUGUI nameTxt;
    [SerializeField]
    private TextMeshProUGUI dialogTxt;
    [SerializeField]
    private GameObject textArrow;
    [SerializeField]
    private GameObject buttonHint;

    //EmotionEnum State
    private DialogEnum.DialogEmotion currentEmotion;

    // Private Purpose
    [SerializeField]
    tk2dSlicedSprite dialogFrame = null;
    [SerializeField]
    tk2dSlicedSprite separator = null;
    [SerializeField]
    tk2dSprite dialogTail = null;
    string dialog;
    /// <summary>
    /// Text typed so far across all lines; TypingAnim appends to it and writes it to dialogTxt.
    /// </summary>
    string currentDialog;
    string completeDialog;
    /// <summary>
    /// Index of the next character in the current line; charLength is that line's length.
    /// </summary>
    int charCnt;
    int charLength;
    float timeElapsed;
    /// <summary>
    /// Length of the current scale phase: 2 after the instant Calls and 0.15 after the typed Calls
    /// and Hide.
    /// </summary>
    float stateLength;
    /// <summary>
    /// Seconds between typing ticks; typeDelayCnt counts down toward the next tick.
    /// </summary>
    float typeDelay;
    float typingSpeed;
    float typeDelayCnt;
    float defaultFontSize;
    float arrowMovementDelay;
    float dialogWidth;
    float dialogHeight;
    /// <summary>
    /// Lines built by SetTypingList, one per row of the bubble, in display order.
    /// </summary>
    List<string> dialogCharList;
    int currentSentenceID;
    string sentence;
    BubbleTextMode bubbleTextMode;
    AudioEnum.SFXID typingSoundID = AudioEnum.SFXID.SFX_UI_Dialogue_Medium;

    // Animation state
    BubbleTextState animationState;

    //Position
    Vector3 modifyScale;
    Vector3 modifyPosition;
    Vector3 defaultDialogPos;
    Vector3 defaultNamePos;
    Vector3 rightPosition;
    Vector3 rightArrowPosition;
    Vector3 leftPosition;
    Vector3 leftArrowPosition;

    //Event
    public System.EventHandler OnTextComplete;

    //Keep Track Status of the textbox
    [HideInInspector]
    public bool isActive;
    bool isShaking;
    float shakeAmount = 10;
    float shakeDuration = 0.3f;
    Vector3 originalPos;
    NPCEnum.NpcID npcID;

    private char[] splitCharAr;

    private void Awake()
    {
        modifyScale = StaticParameter.VECTOR_ONE;
        modifyPosition = new Vector3(-20, 60, -30);
        rightPosition = new Vector3(-20, 60, -30);
        leftPosition = new Vector3(20, 60, -30);
        rightArrowPosition = new Vector3(20, -2, -5);
        leftArrowPosition = new Vector3(-20, -2, -5);
        defaultFontSize = 8;
        originalPos = transform.localPosition;
        isActive = false;
        defaultDialogPos = dialogCanvas.transform.localPosition;
        defaultNamePos = nameCanvas.transform.localPosition;
        bubbleTextMode = BubbleTextMode.HIDE;
        dialogCharList = new List<string>();
        // Words are split on these separators; SetTypingList puts a single space back between
        // words except in ja and zh-CN.
        splitCharAr = new char[] { ' ', 'ÿ', '｜' };

        // The bubble starts hidden; the Call overloads activate it again.
        gameObject.SetActive(false);
        // Keeps the NPC name in the current language.
        LocalizationManager.OnLocalizeEvent += OnLanguageChange;
    }

    public NPCEnum.NpcID GetNpcID
    {
        get { return npcID; }
    }

    public BubbleTextMode GetBubbleTextMode
    {
        get { return bubbleTextMode; }
    }

    public void Set(NPCDatas _data)
    {
        npcID = _data.GetNpcID;
        nameTxt.text = _data.GetNPCName;
        nameTxt.color = StaticParameter.BLUE_TEXT_COLOR;
        typingSpeed = NPCManager.GET_TYPING_SPEED(_data.GetNpcTalkingSpeedLevel);
        typingSoundID = _data.GetDialogTypingSFXID;
    }

    // Called on frame update
    public void BubbleTextUpdate()
    {
        //Disable the text when Bubbletext is deactive
        if (!isActive)
        {
            return;
        }

        // Shaking runs on every active frame, whatever the animation state.
        if (isShaking)
        {
            Shake();
        }

        timeElapsed += Time.deltaTime;
        // timeElapsed is shared by all states and reset at each state change; the tween gets the
        // time capped at stateLength.
        float timeClamp = Mathf.Min(timeElapsed, stateLength);
        switch (animationState)
        {
            // While the state is set to scale in
            // At the beginning of this state
            // It will start to decrease the timer
            // incrementally till more than the stateLength
            // then change the state to typing state
            case BubbleTextState.SCALE_IN:
                float a = (float)Tweening.Linear(timeClamp, 0, 1, stateLength);

                //Scale In
                float anim = (float)Tweening.Linear(timeClamp, 0, 1, stateLength);
                modifyScale.x = anim;
                modifyScale.y = anim;

                // When the phase ends, scale and alpha snap to exactly 1 and typing starts.
                if (timeElapsed >= stateLength)
                {
                    modifyScale.x = 1;
                    modifyScale.y = 1;
                    a = 1;

                    animationState = BubbleTextState.TYPING;
                }

                SetAlpha(a);
                transform.localScale = modifyScale;

                break;

            case BubbleTextState.TYPING:

                TypingAnim();

                break;


            case BubbleTextState.SCALE_OUT:

                // Starts at 1 with a change of -1, the reverse of the scale-in tween.
                float b = (float)Tweening.Linear(timeClamp, 1, -1, stateLength);

                float anim1 = (float)Tweening.Linear(timeClamp, 1, -1, stateLength);
                modifyScale.x = anim1;
                modifyScale.y = anim1;

                if (timeElapsed >= stateLength)
                {
                    // Remove deactivates the object; the alpha and scale below are still set on it
                    // this frame.
                    Remove();
                }

                SetAlpha(b);
                transform.localScale = modifyScale;

                break;

            case BubbleTextState.DELAY_BEFORE_REMOVE:

                // Removes the bubble 2 s after timeElapsed was last reset. TYPING_COMPLETE has no
                // case here, so a finished typed bubble stays until Skip or Hide.
                if (timeElapsed >= 2)
                {
                    Remove();
                }

                break;

            case BubbleTextState.INSTANT_TEXT:

                if (timeElapsed >= 2)
                {
                    Remove();
                }

                break;
        }
    }

    private void SetBubblePosition()
    {
        
        // Each loop pass overwrites the side, so the last NPC in the list decides. Example: this
        // NPC at x 100 and the last nearest at 150 gives LEFT. An empty list leaves RIGHT.
        List<NPC> nearestPlayer = NPCManager.GET_NEAREST_NPC(npcID);
        float npcPosition = NPCManager.GET_NPC(npcID).transform.localPosition.x;
        float nearestPlayerPosition = 0;

        bubblePosition = BubblePosition.RIGHT;
        SetRightPosition();
        for (int i = 0; i < nearestPlayer.Count; i++)
        {
            nearestPlayerPosition = nearestPlayer[i].transform.localPosition.x;
            if (npcPosition < nearestPlayerPosition)
            {
                bubblePosition = BubblePosition.LEFT;
                SetLeftPosition();
            }
            else
            {
                bubblePosition = BubblePosition.RIGHT;
                SetRightPosition();
            }
        }
    }

    private void SetRightPosition()
    {
        dialogFrame.FlipX = false;
        separator.FlipX = false;
        Vector3 dialogCanvasDefaultPos = dialogCanvas.transform.localPosition;
        dialogCanvasDefaultPos.x = 10;
        Vector3 nameCanvasDefaultPos = nameCanvas.transform.localPosition;
        nameCanvasDefaultPos.x = 10;
        Vector3 separatorDefaultPos = separator.transform.localPosition;
        separatorDefaultPos.x = 10;
        dialogCanvas.transform.localPosition = dialogCanvasDefaultPos;
        nameCanvas.transform.localPosition = nameCanvasDefaultPos;
        separator.transform.localPosition = separatorDefaultPos;
        transform.localPosition = rightPosition;
        dialogTail.transform.localPosition = rightArrowPosition;
        Vector3 hintPosition = buttonHint.transform.localPosition;
        // Puts the button hint 5 units inside the frame's right edge.
        hintPosition.x = dialogFrame.dimensions.x - 5;
        buttonHint.transform.localPosition = hintPosition;
        // modifyPosition and originalPos follow the new side, so Show and Shake use it.
        modifyPosition = transform.localPosition;
        originalPos = transform.localPosition;
    }

    private void SetLeftPosition()
    {
        dialogFrame.FlipX = true;
        separator.FlipX = true;
        Vector3 dialogCanvasDefaultPos = dialogCanvas.transform.localPosition;
        // The flipped frame extends left, so the canvases shift by its width; for a width of 120
        // they land at x -110.
        dialogCanvasDefaultPos.x = -dialogFrame.dimensions.x + 10;
        Vector3 nameCanvasDefaultPos = nameCanvas.transform.localPosition;
        nameCanvasDefaultPos.x = -dialogFrame.dimensions.x + 10;
        Vector3 separatorDefaultPos = separator.transform.localPosition;
        separatorDefaultPos.x = -10;
        dialogCanvas.transform.localPosition = dialogCanvasDefaultPos;
        nameCanvas.transform.localPosition = nameCanvasDefaultPos;
        separator.transform.localPosition = separatorDefaultPos;
        transform.localPosition = leftPosition;
        dialogTail.transform.localPosition = leftArrowPosition;
        Vector3 hintPosition = buttonHint.transform.localPosition;
        hintPosition.x = -5;
        buttonHint.transform.localPosition = hintPosition;
        modifyPosition = transform.localPosition;
        originalPos = transform.localPosition;
    }

    private void SetTypingList(string _text)
    {
        if (dialogCharList == null)
        {
            dialogCharList = new List<string>();
        }
        dialogCharList.Clear();

        // A word containing "<#" has colorCodeLength removed from its counted length, so tag
        // markup does not count toward the line limit.
        int colorCodeLength = 17;
        string[] textSplit = _text.Split(splitCharAr);
        string s = "";
        string textConnect = "";
        int cnt = 0;
        int x = 0;

        for (int i = 0; i < textSplit.Length; i++)
        {
            s = textSplit[i];
            if (s.Contains("<#"))
            {
                x = s.Length - colorCodeLength;
            }
            else
            {
                x = s.Length;
            }

            if(I2.Loc.LocalizationManager.CurrentLanguageCode == "ja" || I2.Loc.LocalizationManager.CurrentLanguageCode == "zh-CN")
            {
                textConnect += s;
            }
            else
            {
                textConnect += s + " ";
            }
          
            cnt += x;

            // A line closes once the running count reaches the limit, so it can pass the limit by
            // its last word. Example: limit 20 and words of 8, 7 and 6 give counts 8, 15 and 21,
            // so the line closes after the third word. Spaces are not counted.
            if (cnt >= DialogManager.BUBBLE_TEXT_SETTING.GET_DIALOG_CHAR_LIMIT_BY_LANGUAGE)
            {
                dialogCharList.Add(textConnect);
                cnt = 0;
                textConnect = "";
            }

            // The last word flushes whatever text has not yet been added.
            if (i >= textSplit.Length - 1)
            {
                if(textConnect != "")
                dialogCharList.Add(textConnect);
            }
        }

        // The width starts from the name's width, is raised to the minimum, then widens to the
        // widest line, measured by putting each line into dialogTxt for a moment.
        dialogWidth = nameTxt.preferredWidth; //Max Width

        if(dialogWidth < DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_MIN_WIDTH)
        {
            dialogWidth = DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_MIN_WIDTH;
        }

        for (int i = 0; i < dialogCharList.Count; i++)
        {
            dialogTxt.text = dialogCharList[i];

            if (dialogWidth < dialogTxt.preferredWidth)
            {
                dialogWidth = dialogTxt.preferredWidth;
            }
            dialogTxt.text = "";
        }


        // Expects at least one line; typing starts from the first line at character 0.
        sentence = dialogCharList[0];
        currentSentenceID = 0;
        charCnt = 0;
        charLength = sentence.Length;

        SetDialogFrame();
    }

    /// <summary>
    /// Splits the text per character: each character counts one, and a following full-width
    /// punctuation mark in the list is joined to the character before it.
    /// </summary>
    private void SetTypingList2(string _text)
    {
        int colorCodeLength = StaticParameter.COLOR_CODE_LENGTH;

        if (dialogCharList == null)
        {
            dialogCharList = new List<string>();
        }
        dialogCharList.Clear();

        string[] textSplit = _text.Split(splitCharAr);

        char[] charAr = new char[_text.Length];

        for (int i = 0; i < _text.Length; i++)
        {
            charAr[i] = _text[i];
        }

        string s = "";
        string alphabets = "";
        bool punctuation = false;
        int cnt = 0;


        for (int i = 0; i < charAr.Length; i++)
        {
            punctuation = false;
            s = charAr[i].ToString();

            if (s.Contains("<"))
            {
                // A "<" copies the span up to the first "</color>" in the whole text as one unit,
                // counting its length minus COLOR_CODE_LENGTH.
                int newColorCodeLength = _text.IndexOf("</color>") + 7;
                int newChar = newColorCodeLength - i - colorCodeLength;
                string newColorCode = _text.Substring(i, newColorCodeLength - i);
                alphabets += newColorCode;
                i += newColorCodeLength;
                cnt += newChar;
            }
            else
            {
                alphabets += s;
                cnt += 1;
            }

            if (i + 1 < charAr.Length)
            {
                //Punctuation found
                if (charAr[i + 1].ToString() == "。" || charAr[i + 1].ToString() == "，" ||
                    charAr[i + 1].ToString() == "？" || charAr[i + 1].ToString() == "！" ||
                    charAr[i + 1].ToString() == "、" || charAr[i + 1].ToString() == "…")
                {
                    punctuation = true;
                    alphabets += charAr[i + 1].ToString();
                    charCnt++;
                    i++;
                }
            }

            // When a mark was just joined, the limit check is skipped for this step, so the line
            // grows by at least one more character before it can close.
            if (!punctuation)
            {
                if (cnt >= DialogManager.BUBBLE_TEXT_SETTING.GET_DIALOG_CHAR_LIMIT_BY_LANGUAGE)
                {
                    dialogCharList.Add(alphabets);
                    alphabets = "";
                    cnt = 0;
                }
            }

            if (i >= charAr.Length - 1)
            {
                if (alphabets != "")
                    dialogCharList.Add(alphabets);
            }
        }

        dialogWidth = nameTxt.preferredWidth; //Max Width

        if (dialogWidth < DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_MIN_WIDTH)
        {
            dialogWidth = DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_MIN_WIDTH;
        }

        for (int i = 0; i < dialogCharList.Count; i++)
        {
            dialogTxt.text = dialogCharList[i];

            if (dialogWidth < dialogTxt.preferredWidth)
            {
                dialogWidth = dialogTxt.preferredWidth;
            }
            dialogTxt.text = "";
        }


        sentence = dialogCharList[0];
        currentSentenceID = 0;
        charCnt = 0;
        charLength = sentence.Length;

        SetDialogFrame();
    }

    private void TypingAnim()
    {
        typeDelayCnt -= Time.deltaTime;

        // One step per tick; the typing sound plays on every tick, including ticks that move to
        // the next line or finish.
        if (typeDelayCnt < 0)
        {
            Chemist_SFX.PLAY_SFX_UI(typingSoundID);

            if (charCnt < charLength)
            {
                string s = sentence.Substring(charCnt, 1);
               
                // Tags starting "<#" or "</" are copied 9 or 8 characters at a time, so they never
                // appear half typed.
                if(s == "<")
                {
                    string cchar = sentence.Substring(charCnt + 1, 1);

                   if(cchar == "#")
                    {
                        currentDialog += sentence.Substring(charCnt, 9);
                        charCnt += 9;
                    }
                    else if (cchar == "/")
                    {
                        currentDialog += sentence.Substring(charCnt, 8);
                        charCnt += 8;
                    }
                    else
                    {
                        currentDialog += s;
                        charCnt++;
                    }
                }
                else
                {
                    currentDialog += s;
                    charCnt++;
                }
                dialogTxt.text = currentDialog;
            }
            else
            {
                // At the end of a line the next line follows after a newline and the frame grows.
                // After the last line the state becomes TYPING_COMPLETE, the hint shows and the 2
                // s timer restarts.
                currentSentenceID++;
                if (currentSentenceID < dialogCharList.Count)
                {
                    currentDialog += "\n";
                    sentence = dialogCharList[currentSentenceID];
                    charCnt = 0;
                    charLength = sentence.Length;
                    SetDialogFrame();
                }
                else
                {
                    animationState = BubbleTextState.TYPING_COMPLETE;

                    buttonHint.SetActive(true);
                    timeElapsed = 0;
                }
            }
            // The countdown restarts on every tick; because Call sets it to 0, the first character
            // appears on the first TYPING frame.
            typeDelayCnt = typeDelay;
        }
    }

    private void SetDialogFrame()
    {

        // Height is 45 plus 8 per line index: the first line gives 45 and the third (ID 2) gives
        // 61. Width is the widest line plus padding.
        float height = 45 + (currentSentenceID * 8f);
        Vector2 dimension = dialogFrame.dimensions;
        dimension.x = dialogWidth + DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_PADDING;
        dimension.y = height;
        dialogFrame.dimensions = dimension;
        // ForceBuild applies the new dimensions at once so the frame matches this frame's text.
        dialogFrame.ForceBuild();

        //Separator Line
        float posYForSeparator = dimension.y - DialogManager.BUBBLE_TEXT_SETTING.DIALOG_BOX_OFFSET;

        Vector3 separatorNewPos = separator.transform.localPosition;
        separatorNewPos.y = posYForSeparator;
        separator.transform.localPosition = separatorNewPos;
        // The separator and the name canvas sit at the frame height minus the offset, and the
        // separator is 20 narrower than the frame.
        separator.dimensions = new Vector2(dimension.x - 20, 1);
        separator.ForceBuild();

        //NPCName
        Vector3 newCanvasPos = nameCanvas.transform.localPosition;
        newCanvasPos.y = posYForSeparator;
        nameCanvas.transform.localPosition = newCanvasPos;

        Vector3 hintPosition = buttonHint.transform.localPosition;
        if (bubblePosition == BubblePosition.RIGHT || bubblePosition == BubblePosition.NONE)
        {
            hintPosition.x = dimension.x - 5;
        }
        else
        {
            hintPosition.x = -5;
        }
        buttonHint.transform.localPosition = hintPosition;
    }

    /// <summary>
    /// Shows every line at once joined by newlines, and sets currentSentenceID to the last line so
    /// the frame reaches its full height; currentDialog and charCnt are not changed.
    /// </summary>
    private void SkipDialog()
    {
        string dialog = "";
        for (int i = 0; i < dialogCharList.Count; i++)
        {
            dialog += dialogCharList[i];
            if (i < dialogCharList.Count - 1)
            {
                dialog += "\n";
            }
        }
        dialogTxt.text = dialog;
        currentSentenceID = dialogCharList.Count - 1;
        SetDialogFrame();
    }

    public void Call(int _radiusState, string _text, DialogEnum.DialogEmotion _emotion = DialogEnum.DialogEmotion.NORMAL, bool _OnDialogRoom = false)
    {

        // Returns early while a bubble is active, so a second call cannot replace text already on
        // screen.
        if (isActive)
        {
            return;
        }
        isActive = true;

        timeElapsed = 0;
        stateLength = 2;
        typeDelayCnt = 0; //diaplay type event 

        //Emotion
        SetBubbleTextEmotion(_emotion);

        // INSTANT_TEXT removes itself 2 s later, while DIALOG_ROOM stays until Hide.
        if (!_OnDialogRoom)
        {
            animationState = BubbleTextState.INSTANT_TEXT;
        }
        else
        {
            animationState = BubbleTextState.DIALOG_ROOM;
        }

        //transition
        switch (_radiusState)
        {
            case 0:
                Show();
                break;

            case 1:
                Transition();
                break;

            case 2:
                MoveOff();
                break;
        }

        dialogTxt.text = _text;
        dialog = _text;
        completeDialog = _text;

        // No scale-in happens here, so the scale goes straight to one before the full text is
        // shown.
        transform.localScale = StaticParameter.VECTOR_ONE;
        SetTypingList(completeDialog);
        SkipDialog();
        SetBubblePosition();

        buttonHint.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Call(DialogData _dialogData, bool _OnDialogRoom, float _normalizePos)
    {
        // The same guard as the other instant Call; animationState is left unchanged, and after a
        // Remove it is NONE, which BubbleTextUpdate ignores, so the bubble stays until hidden.
        if (isActive)
        {
            return;
        }
        isActive = true;

        timeElapsed = 0;
        stateLength = 2;
        typeDelayCnt = 0; //diaplay type event 


        transform.localScale = StaticParameter.VECTOR_ONE;
        completeDialog = _dialogData.GetLocalizeDialog;

        SetTypingList(completeDialog);
        SkipDialog();

        buttonHint.SetActive(false);

        SetBubbleTextEmotion(DialogEnum.DialogEmotion.NORMAL);
        SetBubblePosition();

        gameObject.SetActive(true);

        bubblePosition = BubblePosition.NONE;
        // A normalized screen x at or above the right offset opens LEFT and one at or below the
        // left offset opens RIGHT, with the right check winning if both match; otherwise the
        // nearest NPCs decide.
        if (_normalizePos >= DialogManager.BUBBLE_TEXT_SETTING.RIGHT_SCREEN_NORMALIZE_OFFSET)
        {
            bubblePosition = BubblePosition.LEFT;
        }

        if (_normalizePos <= DialogManager.BUBBLE_TEXT_SETTING.LEFT_SCREEN_NORMALIZE_OFFSET)
        {
            bubblePosition = BubblePosition.RIGHT;
        }

        switch (bubblePosition)
        {
            case BubblePosition.NONE:
                SetBubblePosition();
                break;
            case BubblePosition.RIGHT:
                SetRightPosition();
                break;

            case BubblePosition.LEFT:
                SetLeftPosition();
                break;
        }

        // Transition then moves the bubble to its fixed dimmed position at half scale.
        Transition();
    }

    public void Call(DialogData _dialogData, float _normalizePos = 0)
    {
        // Has no isActive guard, so each call replaces the text and restarts typing.
        gameObject.SetActive(true);

        isActive = true;
        typeDelay = 0.05f;
        typeDelayCnt = 0;
        dialog = _dialogData.GetLocalizeDialog;
        completeDialog = _dialogData.GetLocalizeDialog;
        currentDialog = "";
        dialogTxt.text = "";
        timeElapsed = 0;
        stateLength = 0.15f;

        // SetBubbleTextEmotion replaces the 0.05 s typeDelay set above with this NPC's typing
        // speed.
        SetBubbleTextEmotion(_dialogData.dialogEmotion);

        modifyScale = StaticParameter.VECTOR_ONE;
        SetTypingList(completeDialog);


        // From NONE the bubble scales in from zero and invisible; from TYPING_COMPLETE it types
        // the next text at full size. Any other state keeps running.
        if (animationState == BubbleTextState.NONE)
        {
            animationState = BubbleTextState.SCALE_IN;
            modifyScale.x = 0;
            modifyScale.y = 0;
            SetAlpha(0);
        }
        else if (animationState == BubbleTextState.TYPING_COMPLETE)
        {
            animationState = BubbleTextState.TYPING;
            modifyScale = StaticParameter.VECTOR_ONE;
        }

        buttonHint.SetActive(false);
        transform.localScale = modifyScale;

        bubblePosition = BubblePosition.NONE;
        if (_normalizePos >= DialogManager.BUBBLE_TEXT_SETTING.RIGHT_SCREEN_NORMALIZE_OFFSET)
        {
            bubblePosition = BubblePosition.LEFT;
        }

        if (_normalizePos <= DialogManager.BUBBLE_TEXT_SETTING.LEFT_SCREEN_NORMALIZE_OFFSET)
        {
            bubblePosition = BubblePosition.RIGHT;
        }

        switch (bubblePosition)
        {
            case BubblePosition.NONE:
                SetBubblePosition();
                break;
            case BubblePosition.RIGHT:
                SetRightPosition();
                break;

            case BubblePosition.LEFT:
                SetLeftPosition();
                break;
        }
    }

    /// <summary>
    /// Same typing path but without an emotion, so ticks stay at 0.05 s. Alpha is left to the
    /// SCALE_IN case, and the side always comes from the nearest NPCs.
    /// </summary>
    public void Call(string _string)
    {
        gameObject.SetActive(true);

        isActive = true;
        typeDelay = 0.05f;
        typeDelayCnt = 0;
        dialog = _string;
        completeDialog = _string;
        currentDialog = "";
        timeElapsed = 0;
        stateLength = 0.15f;

        if (animationState == BubbleTextState.NONE)
        {
            animationState = BubbleTextState.SCALE_IN;
            modifyScale = StaticParameter.VECTOR_ONE;
            modifyScale.x = 0;
            modifyScale.y = 0;
        }
        else if (animationState == BubbleTextState.TYPING_COMPLETE)
        {
            animationState = BubbleTextState.TYPING;
            modifyScale = StaticParameter.VECTOR_ONE;
        }

        buttonHint.SetActive(false);
        SetTypingList(dialog);
        SetBubblePosition();

        transform.localScale = modifyScale;
    }

    /// <summary>
    /// Full opacity and scale at modifyPosition, which SetRightPosition or SetLeftPosition last
    /// set.
    /// </summary>
    public void Show()
    {
        Color newColor = new Color(1, 1, 1, 1);
        transform.localPosition = modifyPosition;
        transform.localScale = new Vector3(1, 1, 1);
        separator.color = newColor;
        dialogFrame.color = newColor;
        dialogTail.color = newColor;
        nameTxt.color = StaticParameter.BLUE_TEXT_COLOR;
        dialogTxt.color = new Color(0, 0, 0, 1);

        bubbleTextMode = BubbleTextMode.SHOW;
    }

    /// <summary>
    /// The default fades and shrinks over 0.15 s through SCALE_OUT; instant removal deactivates at
    /// once.
    /// </summary>
    public void Hide(bool _instant = false)
    {
        if (!_instant)
        {
            timeElapsed = 0;
            stateLength = 0.15f;
            animationState = BubbleTextState.SCALE_OUT;
        }
        else
        {
            Remove();
        }

        bubbleTextMode = BubbleTextMode.HIDE;
    }

    public void Transition()
    {
        // The frame and tail are dimmed to 0.4 alpha while the name, dialog text and separator
        // become fully transparent.
        Color newColor = new Color(1, 1, 1, 0.4f);

        Color dialogNewColor = dialogTxt.color;
        dialogNewColor.a = 0;
        Color nameNewColor = nameTxt.color;
        nameNewColor.a = 0;

        transform.localPosition = new Vector3(-10, 55, -30);
        transform.localScale = new Vector3(.5f, .5f, .5f);
        separator.color = new Color(1, 1, 1, 0);
        nameTxt.color = nameNewColor;
        dialogTxt.color = dialogNewColor;
        dialogFrame.color = newColor;
        dialogTail.color = newColor;

        bubbleTextMode = BubbleTextMode.TRANSITION;
    }

    public void Skip()
    {
        // Works in two steps: during typing the first call shows all the text, and once typing is
        // complete the next call raises OnTextComplete. Other states ignore it.
        if (animationState == BubbleTextState.TYPING_COMPLETE)
        {
            
            if (OnTextComplete != null)
            {
                OnTextComplete(this, System.EventArgs.Empty);
            }
        }
        else if (animationState == BubbleTextState.TYPING)
        {
            animationState = BubbleTextState.TYPING_COMPLETE;
            buttonHint.SetActive(true);
            SkipDialog();
        }
    }

    public void SkipEvent()
    {
        // Hides at once and drops every OnTextComplete listener.
        Hide(true);
        OnTextComplete = null;
    }

    private void Remove()
    {
        isActive = false;
        timeElapsed = 0;
        gameObject.SetActive(false);
        // NONE makes the next typed Call scale in from zero again.
        animationState = BubbleTextState.NONE;
    }

    public void SetForEvent()
    {
        OnTextComplete = null;
    }

    public void MoveOff()
    {
        // Pushes the bubble 10000 units along x and y while it stays active.
        transform.localPosition = new Vector3(modifyPosition.x + 10000, modifyPosition.y + 10000, modifyPosition.z);
    }

    void Shake()
    {
        // Each frame the bubble sits at a random offset within shakeAmount of originalPos until
        // shakeDuration runs out, then it snaps back.
        transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

        shakeDuration -= Time.deltaTime;
        if (shakeDuration <= 0)
        {
            isShaking = false;
            transform.localPosition = originalPos;
        }
    }

    void SetBubbleTextEmotion(DialogEnum.DialogEmotion _emotion)
    {
        isShaking = false;
        // Every emotion starts from the NPC's typing speed; SAD multiplies it by 0.1, so a 0.05 s
        // delay becomes 0.005 s.
        typeDelay = typingSpeed;

        switch (_emotion)
        {
            case DialogEnum.DialogEmotion.NORMAL:
                currentEmotion = DialogEnum.DialogEmotion.NORMAL;
                break;

            case DialogEnum.DialogEmotion.MAD:
                // MAD restarts a 0.3 s shake of 10 units centred on the bubble's resting position.
                shakeAmount = 10;
                shakeDuration = 0.3f;
                originalPos = modifyPosition;
                isShaking = true;
                break;

            case DialogEnum.DialogEmotion.SAD:
                typeDelay *= 0.1f;
                originalPos = modifyPosition;
                isShaking = true;
                break;
        }
        currentEmotion = _emotion;
    }

    private void SetAlpha(float _a)
    {
        // Changes alpha on copies of the shared colours: the frame, separator and tail share one
        // colour, the name is blue and the dialog text is black.
        Color colorFrame = StaticParameter.DEFAULT_COLOR;
        Color color = StaticParameter.BLUE_TEXT_COLOR;
        Color color2 = StaticParameter.BLACK_COLOR;

        colorFrame.a = _a;
        color.a = _a;
        color2.a = _a;

        dialogFrame.color = colorFrame;
        separator.color = colorFrame;
        dialogTail.color = colorFrame;
        nameTxt.color = color;
        dialogTxt.color = color2;
    }
    public void SetFontStyle(FontStyles _style)
    {
        dialogTxt.fontStyle = _style;
    }

    private void OnLanguageChange()
    {
        // Re-reads only the name from the stored npcID; the dialog text is not changed.
        nameTxt.text = NPCManager.GET_NPC_DATA(npcID).GetNPCName;
    }
}
