/*
 * Edits a result string of at most 18 characters by inserting text at a cursor position or
 * deleting the character before it.
 */
using UnityEngine;
using TMPro;

public class KeyboardSystem : MonoBehaviour
{
    public string result;
    int maxChar = 18;

    public void addToResult(string c, int _cursorPosition)
    {
        // Insertion is refused once result holds 18 characters or when the cursor lies past its
        // end.
        if(result.Length <= maxChar-1 && _cursorPosition < result.Length + 1)
        {
            result = result.Insert(_cursorPosition, c);
        }
    }
    public void backspaceFromResult(int _position)
    {
        // At position 0 there is no preceding character, so the first character is removed
        // instead.
        if (_position > 0)
        {
            result = result.Remove(_position - 1, 1);
        }
        else
        {
            result = result.Remove(_position, 1);
        }
    } 
}
