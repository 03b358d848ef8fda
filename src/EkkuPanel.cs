using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The payment lure shown once in the menu (the animMenu bool PaymentLure). The slider picks a
/// support tier (Ekku's picture and the price follow it); the lure then thanks for a purchase or
/// answers a tier of none, and closes back to the main menu.
/// </summary>
public class EkkuPanel : MonoBehaviour
{
    public enum States
    {
        Lure,
        Foo,
        Thanks
    }

    public Image Ekku;
    public Sprite[] EkkuSprites = new Sprite[0];
    public Text PriceText;

    /// <summary>
    /// One object per state, in the order of States.
    /// </summary>
    public GameObject[] StateObjects = new GameObject[0];
    public float CloseDelay = 2f;

    /// <summary>
    /// Only while the lure is shown; the states after Lure close it after CloseDelay seconds.
    /// </summary>
    public void NextState(States state)
    {
        if (!AnimationManager.instance.animMenu.GetBool("PaymentLure"))
            return;
        ShowState(state);
        if (state != States.Lure)
            Invoke("CloseLure", CloseDelay);
    }

    void CloseLure()
    {
        AnimationManager.instance.animMenu.SetBool("PaymentLure", false);
        ShowState(States.Lure);
        AnimationManager.instance.PlayMainMenu();
        MenuEvents.instance.FocusOnPlayButton();
    }

    void ShowState(States state)
    {
        for (int i = 0; i < StateObjects.Length; i++)
            StateObjects[i].SetActive(i == (int)state);
    }
}
