/*
 * Moves EventSystem selection to this object, at once or after a delay.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetFocus : MonoBehaviour
{

    public void GetFocusInstantly()
    {
        EventSystem.current.SetSelectedGameObject(this.gameObject);
    }
    public void GetFocusDelay(float WaitingTime)
    {
        UIManagerGame.instance.Pointer.localPosition = new Vector2(0, -256);
        // Clearing first makes the delayed selection a change, so OnSelect fires.
        EventSystem.current.SetSelectedGameObject(null);
        Invoke("GetFocusInstantly", WaitingTime);
    }
}
