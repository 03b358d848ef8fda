/*
 * Runs the button that opens reward packets one at a time. It keeps a count of packets left in the
 * current showing. OnEnable and ResetPacket set that count from the active reward mode. Each
 * OpenPacket click plays the Open animation, lowers the count and asks GameEvents for the next
 * packet, passing back the one it returned last time. The modes are set by SetRewardOpen,
 * SetBoxRewardOpen and CustomizationRewardOpen before the object is enabled, and OnDisable clears
 * them. When the ordinary count runs out, OpenPacket stamps PlayerProgression.LastPacketSession
 * unless a comeback or video reset flag is set, and then clears those flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PacketButton : MonoBehaviour {

    public Text packetsCountText;
    public int packetsAvailable;
    public GameObject CloseButton;

    /// <summary>
    /// Holds the last result of GameEvents.OnPacketButtonClick, which is fed into the next call.
    /// Nothing here clears it, so it carries over between showings.
    /// </summary>
    private Packet previousPackage;
    private CustomizationPacket previousCustomizationPackage;
    /// <summary>
    /// Single-packet mode: ResetPacket sets the count to 1, and OpenPacket grants one packet and
    /// then clears the flag.
    /// </summary>
    private bool rewardOpen;
    private bool customizationRewardOpen;
    /// <summary>
    /// Video mode: the count is forced to 3.
    /// </summary>
    private bool videoRewardOpen;

    public delegate void OpenStuff();
    /// <summary>
    /// Raised at the start of every click that grants a packet; it is static, so listeners
    /// subscribe without a reference to the button.
    /// </summary>
    public static event OpenStuff OnOpenSound;

    public Animator anim;

    void OnEnable()
    {
        ResetPacket();
        // The normal count is capped at five or at the items left to unlock, so 3 items left gives
        // 3. A video reward then forces 3, a single reward forces 1 and a customization reward
        // takes its capped event amount again.
        if (BellariaUtils.HowManyItemsThereAreLeftToUnlock() >= 5)
        {
            packetsAvailable = 5;
        }
        else
        {
            packetsAvailable = BellariaUtils.HowManyItemsThereAreLeftToUnlock();
        }

        if (videoRewardOpen)
        {
            packetsAvailable = 3;
        }
        else if (rewardOpen)
        {
            packetsAvailable = 1;
        }
        else if (customizationRewardOpen)
        {
            CustomizationRewardOpen();
    	}
    }
    /// <summary>
    /// ResetPacket runs before the flags are cleared, so the count still reflects the mode being
    /// closed. The next enable starts in normal mode unless a setter is called first.
    /// </summary>
    void OnDisable()
    {
        ResetPacket();
        rewardOpen = false;
        customizationRewardOpen = false;
        videoRewardOpen = false;
        anim.SetBool("Empty", false);
    }

    public void OpenPacket() {
        // This path ignores packetsAvailable and leaves PlayerProgression.PacketCount untouched.
        // Clearing rewardOpen sends any later click to the branches below.
        if (rewardOpen)
        {
            OnOpenSound();
            anim.SetTrigger("Open");
            packetsAvailable--;
            packetsCountText.text = packetsAvailable.ToString();
            previousPackage = GameEvents.instance.OnPacketButtonClick(previousPackage);
            rewardOpen = false;
            anim.SetBool("Empty", true);
        }
        else if (GameInfo.EventGoingOn)
        {
            // While an event is running, an empty count only replays the Open animation in its
            // empty state and grants nothing. Outside customization mode a click here does
            // nothing.
            if (GameInfo.EventGoingOn && packetsAvailable == 0)
            {
                anim.SetTrigger("Open");
                anim.SetBool("Empty", true);
            }
            else if (customizationRewardOpen && packetsAvailable > 0)
            {
                OnOpenSound();
                anim.SetTrigger("Open");
                packetsAvailable--;
                packetsCountText.text = packetsAvailable.ToString();
                previousCustomizationPackage = GameEvents.instance.OnCustomizationPacketButtonClick(previousCustomizationPackage);
                if (packetsAvailable <= 0)
                {
                    anim.SetBool("Empty", true);
                }
            }
        }
        else if (packetsAvailable > 0 && !GameInfo.EventGoingOn) {
            OnOpenSound();
            anim.SetTrigger("Open");
            // Only the normal path spends the stored packets in PlayerProgression.PacketCount.
            PlayerProgression.PacketCount--;
            packetsAvailable--;
            packetsCountText.text = packetsAvailable.ToString();
			previousPackage = GameEvents.instance.OnPacketButtonClick(previousPackage);
            if (packetsAvailable <= 0)
            {
                anim.SetBool("Empty", true);
                // With ads enabled, the stamp is skipped when either the comeback reset or the box
                // reward video flag is set. All three flags are then cleared, whichever branch
                // ran.
                if (GameManager.AdsEnabled){
                    if (TimeManager.instance.ComebackChestResetTimer || Bellaria.AdsSystem.AdsSystem.adsSystem.BoxRewardVideo)
                    {
                    }
                    else
                    {
                        PlayerProgression.LastPacketSession = System.DateTime.Now;
                    }
                	videoRewardOpen = false;
                	Bellaria.AdsSystem.AdsSystem.adsSystem.BoxRewardVideo = false;
                	TimeManager.instance.ComebackChestResetTimer = false;
                }
                else{
                	if (TimeManager.instance.ComebackChestResetTimer)
                    {
                    }
                    else
                    {	
                        PlayerProgression.LastPacketSession = System.DateTime.Now;
                    }
					TimeManager.instance.ComebackChestResetTimer = false;
                }
            }
        }
    }

    /// <summary>
    /// The count is picked by precedence: rewardOpen, then videoRewardOpen, then customization,
    /// then normal. Customization takes the smaller of EventRewardAmount and the customization
    /// items left, so 4 and 2 give 2. Normal mode takes the smaller of 5 and the items left.
    /// </summary>
    public void ResetPacket()
    {
        anim.SetBool("Empty", false);
        if (rewardOpen)
        {
            packetsAvailable = 1;
            packetsCountText.text = packetsAvailable.ToString();
        }
        else if (videoRewardOpen)
        {
            packetsAvailable = 3;
            packetsCountText.text = packetsAvailable.ToString();
        }
        else if (customizationRewardOpen) {
            packetsAvailable = GameInfo.EventRewardAmount;
            if (GameInfo.EventRewardAmount > BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock())
            {
                packetsAvailable = BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock();
            }
            packetsCountText.text = packetsAvailable.ToString();
        }
        else
        {
            packetsAvailable = 5;
            if (BellariaUtils.HowManyItemsThereAreLeftToUnlock() < 5)
            {
                packetsAvailable = BellariaUtils.HowManyItemsThereAreLeftToUnlock();
            }
            packetsCountText.text = packetsAvailable.ToString();
        }
    }

    public void DisappearPacket()
    {
        this.gameObject.SetActive(false);
    }

    public void SetRewardOpen()
    {
        rewardOpen = true;
    }

    public void SetBoxRewardOpen()
    {
        videoRewardOpen = true;
    }

    /// <summary>
    /// Unlike ResetPacket, this also sets the flag, so calling it on an active button switches it
    /// to customization mode at once.
    /// </summary>
    public void CustomizationRewardOpen() {
        packetsAvailable = GameInfo.EventRewardAmount;
        if (GameInfo.EventRewardAmount > BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock())
        {
            packetsAvailable = BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock();
        }
        packetsCountText.text = packetsAvailable.ToString();
        customizationRewardOpen = true;
    }

    public void FrameAnimation() {
        anim.SetTrigger("Frame");
    }

    public void FocusOnCloseButton()
    {
        CloseButton.GetComponent<Button>().interactable = true;
        // Focus moves to the close button after a 0.5 second delay.
        CloseButton.GetComponent<GetFocus>().GetFocusDelay(0.5f);
    }

    public void FocusOnPacketButton()
    {
        GetComponent<Button>().interactable = true;
        // Focus is taken at once, but only while IANotification is not shown, so the notification
        // keeps focus.
        if(!UIManagerGame.instance.IANotification.activeInHierarchy)
        {
            GetComponent<GetFocus>().GetFocusInstantly();
        }
    }
}
