/*
 * On-screen keyboard handlers that edit the assigned InputField's text, appending key strings and
 * removing the last character.
 */
using UnityEngine;
using UnityEngine.UI;

public class BellariaKeyboard : MonoBehaviour
{
    public InputField TextArea;

    public void KeyAdd(string key)
    {
        TextArea.text += key;
    }

    public void KeyDelete()
    {
        string _textAreaText = TextArea.text;

        // Guards against empty text, where Remove would throw.
        if (_textAreaText.Length > 0)
        {
            TextArea.text = _textAreaText.Remove(_textAreaText.Length - 1);
        }
    }

    public void KeyEnter()
    {

    }

    public void KeyShift()
    {
 
    }

    public void KeySpace()
    {
 
    }
}
