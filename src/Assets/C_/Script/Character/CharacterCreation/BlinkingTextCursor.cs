/*
 * Blinks a cursor character at the end of the Text on the same GameObject. Once 0.6 s have passed
 * since the timestamp, the character is appended if it is absent; at 1.2 s the last character is
 * removed and the timestamp resets, so each cycle lasts 1.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkingTextCursor : MonoBehaviour
{
    public char cursorChar = '|';
    private float m_TimeStamp;

    private bool cursor;
    
    public Text ownText;

    private void Start() 
    {
        ownText = GetComponent<Text>();
        m_TimeStamp = Time.time + 0.0f; 
    }
     
    void Update() 
    {
        if(Time.time - m_TimeStamp >= 0.6)
        {
            if(ownText.text.Length > 0)
            {
                if(ownText.text[ownText.text.Length - 1] != cursorChar)
                {
                    ownText.text += cursorChar;
                }
                if(Time.time - m_TimeStamp >= 1.2) 
                {
                    ownText.text = ownText.text.Substring(0, ownText.text.Length - 1);
                    m_TimeStamp = Time.time + 0.0f;
                }
            }
            else
            {
                ownText.text += cursorChar;
                if(Time.time - m_TimeStamp >= 1.2) 
                {
                    // With empty text the appended cursor is the only character, so emptying the
                    // string removes it.
                    ownText.text = ownText.text.Substring(0, 0);
                    m_TimeStamp = Time.time + 0.0f;
                }
            }
        } 
    }
}
