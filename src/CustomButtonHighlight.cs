/*
 * Draws one shared pointer frame around a control when it is selected in gamepad mode, sizing and
 * placing it from this component's settings. A mouse hover hides that frame and switches gamepad
 * mode off globally, so later selections leave it hidden until the flag is true again.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CustomButtonHighlight : MonoBehaviour, IPointerEnterHandler, ISelectHandler
{
    public Transform PointerTarget;
    public float PointerX;
    public float PointerY;
    public float PointerWidth;
    public float PointerHeight;
    public float PaddingX;
    public float PaddingY;
    public bool ShowArrows;
    public void OnPointerEnter(PointerEventData eventData)
    {
        UIManagerGame.instance.Pointer.gameObject.SetActive(false);
        GameManager.GamePadEnabled = false;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (GameManager.GamePadEnabled)
        {
            UpdatePointer();
        }
        else
        {
            UIManagerGame.instance.Pointer.gameObject.SetActive(false);
        }

    }

    public void UpdatePointer()
    {
        UIManagerGame.instance.Pointer.gameObject.SetActive(true);

        if (PointerTarget == null)
        {
            PointerTarget = this.transform;
        }
        // Zero means auto-size once: the target's rect size minus padding is written back, e.g.
        // width 200 with PaddingX 20 stores 180, which later calls reuse even if the rect changes.
        if (PointerWidth == 0)
        {
            PointerWidth = PointerTarget.GetComponent<RectTransform>().rect.width - PaddingX;
        }
        if (PointerHeight == 0)
        {
            PointerHeight = PointerTarget.GetComponent<RectTransform>().rect.height - PaddingY;
        }
        UIManagerGame.instance.Pointer.localPosition = new Vector2(PointerTarget.transform.localPosition.x + PointerX, PointerTarget.transform.localPosition.y + PointerY);
        // The pointer needs children named Frame, Arrow Up and Arrow Down.
        UIManagerGame.instance.Pointer.FindChild("Frame").GetComponent<RectTransform>().sizeDelta = new Vector2(PointerWidth, PointerHeight);
        UIManagerGame.instance.Pointer.FindChild("Arrow Up").GetComponent<Image>().enabled = ShowArrows;
        UIManagerGame.instance.Pointer.FindChild("Arrow Down").GetComponent<Image>().enabled = ShowArrows;
    }
    
}
