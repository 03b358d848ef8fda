using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Select button base class for both task buttons and level buttons.
/// </summary>
public abstract class SelectButton : MonoBehaviour
{

    /// <summary>
    /// This delegate is used both for selectable- and group buttons to handle the same event.
    /// </summary>
    public delegate void SelectButtonEventHandler(bool isLocked, SelectButton sender);

    //Event that gets triggered when button is clicked
    public event SelectButtonEventHandler OnSelectButtonClick;

    public Sprite enabledSprite;
    public Sprite disabledSprite;

    /// <summary>
    /// Progress bar size
    /// </summary>
    protected const float PROGRESS_BAR_SIZE = 58f;

    /// <summary>
    /// Reference to Progress bar transform.
    /// </summary>
    protected RectTransform progressBar;

    /// <summary>
    /// Reference to animating Progress bar transform (when it gets filled.).
    /// </summary>
    protected RectTransform progressBarAdd;

    /// <summary>
    /// Reference to Level count text.
    /// </summary>
    protected Text levelCountText;

    /// <summary>
    /// Reference to Progress Bar text ex: 3 / 10
    /// </summary>
    protected Text progressbarText;

    /// <summary>
    /// Reference to button image.
    /// </summary>
    protected Image activeImage;

    /// <summary>
    /// Lock icon.
    /// </summary>
    protected Image lockIcon;

    /// <summary>
    /// Defines current status of the button
    /// </summary>
    public abstract bool IsLocked { get; }

    /// <summary>
    /// Registering event handling methods.
    /// </summary>
    protected void OnEnable()
    {
        // Listener is added on every enable and removed on every disable, so toggling the object
        // never stacks duplicate click handlers.
        GetComponent<Button>().onClick.AddListener(this.OnClick);
    }

    /// <summary>
    /// Removing event handlers.
    /// </summary>
    protected void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(this.OnClick);
    }

    /// <summary>
    /// Event handling method which raises the click event with the current locked state.
    /// </summary>
    public void OnClick()
    {
        // Raises the event with no null check, so a click with no subscriber throws.
        OnSelectButtonClick(IsLocked, this);
    }

    /// <summary>
    /// Searching for all references.
    /// </summary>
    protected void Awake()
    {
        // Child names must match exactly; a missing child makes GetComponent run on null and
        // throws during Awake.
        activeImage = transform.FindChild("Image").GetComponent<Image>();
        lockIcon = transform.FindChild("Lock Icon").GetComponent<Image>();
        progressBarAdd = transform.FindChild("Progress Bar Add").GetComponent<RectTransform>();
        progressBar = transform.FindChild("Progress Bar").GetComponent<RectTransform>();
        progressbarText = transform.FindChild("Progress Bar Text").GetComponent<Text>();
        levelCountText = transform.FindChild("Level Count Text").GetComponent<Text>();
    }

    /// <summary>
    /// Changes card style based on locked state
    /// </summary>
    /// <param name="value"></param>
    protected virtual void SetLocked(bool value)
    {
        // Only the lock icon and sprite change here; progress bar and texts are left to derived
        // classes.
        if (value)
        {
            lockIcon.gameObject.SetActive(true);
            activeImage.sprite = disabledSprite;
        }
        else
        {
            lockIcon.gameObject.SetActive(false); 
            activeImage.sprite = enabledSprite;
        }
    }
}
