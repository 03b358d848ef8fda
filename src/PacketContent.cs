/*
 * Fills in the reveal card for one opened packet: header, icon, progress bar and texts. It then
 * sets an animator bool that picks the card's layout. For episode and vehicle packets it finds the
 * matching menu button among the panel partitions to borrow its sprites, and reads progress from
 * PlayerProgression. The bar shows progress before and after this packet. Completing or upgrading
 * sets unlock flags on PlayerProgression.Statsit. The character, color, sticker and hubcap
 * variants hide the level widgets and turn the progress text into a centred caption.
 */
using UnityEngine;
using UnityEngine.UI;
using Enums;
using System.Linq;
using Bellaria.Localization;

public class PacketContent : MonoBehaviour
{

    public Image icon;
    public Image iconUnlocked;
    public Image lockIcon;

    public Sprite ColorIcon;
    public Sprite HubcapIcon;
    public Sprite StickerIcon;

    public RectTransform progressBar;

    public RectTransform progressBarAdd;

    public Text headerText;
    public Text levelText;
    public Text levelCountText;
    public Text progressBarText;
    public Text upgradeText;

    public Animator anim;

    /// <summary>
    /// Width of a full bar; both bars scale their width by a fraction of this.
    /// </summary>
    float PROGRESS_BAR_SIZE = 58;


    void Awake()
    {
        anim = this.GetComponent<Animator>();
    }

    public void setEpisodePacketContent(EpisodePacket packet)
    {

        // The loop starts at 1, so partition 0 is never matched against the packet.
        for (int i = 1; i < UIManagerGame.instance.episodesPanel.GetComponent<SwipeScrollSnapMenu>().partitions.Length; i++)
        {

            if (UIManagerGame.instance.episodesPanel.GetComponent<SwipeScrollSnapMenu>().partitions[i].GetComponent<EpisodeButton>().EpisodeCode == packet.EpisodeCode)
            {

                EpisodeButton temp = UIManagerGame.instance.episodesPanel.GetComponent<SwipeScrollSnapMenu>().partitions[i].GetComponent<EpisodeButton>();

                // level is the packets already collected and maxLevel the packets needed, so this
                // packet adds one.
                float level = PlayerProgression.Episodes.Where(x => x.Code == packet.EpisodeCode).FirstOrDefault().PacketCount;
                float maxLevel = PlayerProgression.Episodes.Where(x => x.Code == packet.EpisodeCode).FirstOrDefault().PacketsNeeded;
                 
                headerText.text = PlayerProgression.Episodes.Where(x => x.Code == packet.EpisodeCode).FirstOrDefault().Name;
                // For level 2 and maxLevel 5 this shows "3/5". The base bar becomes 2/5*58 = 23.2
                // wide and the added bar 3/5*58 = 34.8. Both bars take the base bar's height.
                progressBarText.text = 1 + level + "/" + maxLevel;
                  
                progressBar.sizeDelta = new Vector2(level / maxLevel * PROGRESS_BAR_SIZE, progressBar.rect.height);
                progressBarAdd.sizeDelta = new Vector2((1 + level) / maxLevel * PROGRESS_BAR_SIZE, progressBar.rect.height);

                icon.sprite = temp.disabledSprite;

                // The episode unlocks only when this packet brings the count exactly to the number
                // needed, such as 4 + 1 == 5. The Statsit flag is set only for the five listed
                // episodes.
                if (1+level == maxLevel)
                {
                    lockIcon.enabled = false;
                    iconUnlocked.sprite = temp.enabledSprite;
                    upgradeText.text = BellariaLanguageManager.GetText("Common.Unlocked");
                    levelCountText.text = "0";
                    anim.SetBool("Upgrade", true);

                    switch (packet.EpisodeCode){
                        case Enums.Episode.CanyonOne:
                            PlayerProgression.Statsit.UnlockCanyon = true;
                            break;
                        case Enums.Episode.WinterOne:
                            PlayerProgression.Statsit.UnlockWinter = true;
                            break;
                        case Enums.Episode.BeachOne:
                            PlayerProgression.Statsit.UnlockBeach = true;
                            break;
                        case Enums.Episode.SuzhouOne:
                            PlayerProgression.Statsit.UnlockSuzhou = true;
                            break;
                        case Enums.Episode.AfricaOne:
                            PlayerProgression.Statsit.UnlockAfrica = true;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        // Set even when no partition matched, in which case the card keeps whatever texts and
        // sprites it already had.
        anim.SetBool("Episode", true);
    }

    public void setVehiclePacketContent(CarPacket packet)
    {
        for (int i = 1; i < UIManagerGame.instance.vehiclesPanel.GetComponent<SwipeScrollSnapMenu>().partitions.Length; i++)
        {
            if (UIManagerGame.instance.vehiclesPanel.GetComponent<SwipeScrollSnapMenu>().partitions[i].GetComponent<VehicleButton>().VehicleCode == packet.VehicleCode)
            {
                VehicleButton temp = UIManagerGame.instance.vehiclesPanel.GetComponent<SwipeScrollSnapMenu>().partitions[i].GetComponent<VehicleButton>();

                float level;
                float maxLevel;
                // Upgrade packets measure the vehicle's UILevel against a fixed cap of 99. Key
                // packets measure collected packets against those needed.
                if (packet.PacketCode == CarPacketType.CarUpdate)
                {
                    level = PlayerProgression.Vehicles.Where(x => x.GetID() == packet.VehicleCode).FirstOrDefault().UILevel;
                    maxLevel = 99;
                }
                else
                {
                    level = PlayerProgression.Vehicles.Where(x => x.GetID() == packet.VehicleCode).FirstOrDefault().PacketCount;
                    maxLevel = PlayerProgression.Vehicles.Where(x => x.GetID() == packet.VehicleCode).FirstOrDefault().PacketsNeeded;
                }


                headerText.text = PlayerProgression.Vehicles.Where(x => x.GetID() == packet.VehicleCode).FirstOrDefault().Name + "";
                progressBarText.text = 1 + level + "/" + maxLevel;
                
                progressBar.sizeDelta = new Vector2(level / maxLevel * PROGRESS_BAR_SIZE, progressBar.rect.height);
                progressBarAdd.sizeDelta = new Vector2((1 + level) / maxLevel * PROGRESS_BAR_SIZE, progressBar.rect.height);

                // Every upgrade packet shows the enabled sprite and the new level, and sets the
                // Statsit flag for vehicles Second to Sixth, not only on the final upgrade.
                if (packet.PacketCode == CarPacketType.CarUpdate)
                {
                    lockIcon.enabled = false;
                    icon.sprite = temp.enabledSprite;
                    levelCountText.text = (1 + level).ToString();

                    switch (packet.VehicleCode){
                        case Enums.Vehicle.Second:
                            PlayerProgression.Statsit.UnlockMonster = true;
                            break;
                        case Enums.Vehicle.Third:
                            PlayerProgression.Statsit.UnlockThunder = true;
                            break;
                        case Enums.Vehicle.Fourth:
                            PlayerProgression.Statsit.UnlockRally = true;
                            break;
                        case Enums.Vehicle.Fifth:
                            PlayerProgression.Statsit.UnlockBeachBuggy = true;
                            break;
                        case Enums.Vehicle.Sixth:
                            PlayerProgression.Statsit.UnlockTriforce = true;
                            break;
                        default:
                            break;
                    }


				}
				else
				{                    
					icon.sprite = temp.disabledSprite;
				}

                // Reaching the cap shows "Common.Max". For example, an upgrade at UILevel 98 gives
                // 99 == 99. A key packet that completes its set shows "Common.Unlocked" instead,
                // with the unlocked sprite.
                if (1+level == maxLevel)
                {
                    upgradeText.text = BellariaLanguageManager.GetText("Common.Max");
                    anim.SetBool("Upgrade", true);
                    if (packet.PacketCode == CarPacketType.CarKey)
                    {
                        lockIcon.enabled = false;
                        iconUnlocked.sprite = temp.enabledSprite;
                        upgradeText.text = BellariaLanguageManager.GetText("Common.Unlocked");
                    }
                }
                
            }
        }

        anim.SetBool("Vehicle", true);
    }

    public void setCharacterPacketContent(CharacterPacket packet)
    {
        // The icon is left as it is here, unlike the other customization variants, and this
        // variant uses the "Character" animator bool.
        headerText.text = BellariaLanguageManager.GetText("Menu.Character");
        levelText.enabled = false;
        levelCountText.enabled = false;
        lockIcon.enabled = false;

        progressBarText.text = BellariaLanguageManager.GetText("Menu.GiftsNewCustomPart");
        // GetComponentInParent checks the object itself first, so this returns the text's own
        // RectTransform, which is then moved below centre and narrowed to 80 units.
        RectTransform progressBarTextRect = progressBarText.GetComponentInParent<RectTransform>();
        progressBarTextRect.localPosition = new Vector2(0, -25);
        progressBarTextRect.sizeDelta = new Vector2(80, progressBarTextRect.rect.height);


        anim.SetBool("Character", true);
    }

    public void SetColorPacketContent(ColorPacket packet)
    {
        headerText.text = BellariaLanguageManager.GetText("Menu.Color");
        icon.sprite = ColorIcon;
        levelText.enabled = false;
        levelCountText.enabled = false;
        lockIcon.enabled = false;

        progressBarText.text = BellariaLanguageManager.GetText("Menu.GiftsNewCustomPart");
        RectTransform progressBarTextRect = progressBarText.GetComponentInParent<RectTransform>();
        progressBarTextRect.localPosition = new Vector2(0, -25);
        progressBarTextRect.sizeDelta = new Vector2(80, progressBarTextRect.rect.height);


        // The color, sticker and hubcap cards reuse the "Vehicle" layout bool.
        anim.SetBool("Vehicle", true);
    }

    public void SetStickerPacketContent(StickerPacket packet)
    {
        headerText.text = BellariaLanguageManager.GetText("Menu.Sticker");
        icon.sprite = StickerIcon;

        levelText.enabled = false;
        levelCountText.enabled = false;
        lockIcon.enabled = false;

        progressBarText.text = BellariaLanguageManager.GetText("Menu.GiftsNewCustomPart");
        RectTransform progressBarTextRect = progressBarText.GetComponentInParent<RectTransform>();
        progressBarTextRect.localPosition = new Vector2(0, -25);
        progressBarTextRect.sizeDelta = new Vector2(80, progressBarTextRect.rect.height);


        anim.SetBool("Vehicle", true);

    }

    public void SetHubcapPacketContent(HubcapPacket packet)
    {
        headerText.text = BellariaLanguageManager.GetText("Menu.Hubcap");
        icon.sprite = HubcapIcon;

        levelText.enabled = false;
        levelCountText.enabled = false;
        lockIcon.enabled = false;

        progressBarText.text = BellariaLanguageManager.GetText("Menu.GiftsNewCustomPart");
        RectTransform progressBarTextRect = progressBarText.GetComponentInParent<RectTransform>();
        progressBarTextRect.localPosition = new Vector2(0, -25);
        progressBarTextRect.sizeDelta = new Vector2(80, progressBarTextRect.rect.height);


        anim.SetBool("Vehicle", true);
    }

    public void selfDestruction()
    {        
        // Destroys the whole card object, not just this component.
        Destroy(gameObject);
    }
}
