/*
 * Colors six dashboard images by the health of car parts. PartStatusUpdater picks the image from a
 * part tag, and ColorUpdater turns the health into green above 70, orange above 30, red from 0 to
 * 30 and black below 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class DashboardManager : MonoBehaviour
{
    Color32 color;
    public Image CarStatusRear;
    public Image CarStatusCenter;
    public Image CarStatusFront;
    public Image TireStatusFront;
    public Image TireStatusRear;
    public Image EngineStatus;

    /// <summary>
    /// The tag must match a case label exactly, case included; any other tag falls to default and
    /// leaves every image unchanged.
    /// </summary>
    public void PartStatusUpdater(string tag, float health)
    {
        switch (tag)
        {
            case "RearPart":
                CarStatusRear.color = ColorUpdater(health);
                break;
            case "CenterPart":
                CarStatusCenter.color = ColorUpdater(health);
                break;
            case "FrontPart":
                CarStatusFront.color = ColorUpdater(health);
                break;
            case "Motor":
                EngineStatus.color = ColorUpdater(health);
                break;
            case "front_tire":
                TireStatusFront.color = ColorUpdater(health);
                break;
            case "rear_tire":
                TireStatusRear.color = ColorUpdater(health);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Traced: health 80 gives green, 50 orange, 30 red and -5 black. A NaN health matches no
    /// branch, so the color field returns the value left by the previous call.
    /// </summary>
    private Color32 ColorUpdater(float health)
    {
        if (health > 70)
        {
            color = new Color32(0, 255, 0, 255);
        }
        if (health <= 70 && health > 30)
        {
            color = new Color32(255, 150, 0, 255);
        }
        if (health <= 30 && health >= 0)
        {
            color = new Color32(255, 0, 0, 255);
        }
        if (health < 0)
        {
            color = new Color32(0, 0, 0, 255);
        }
        return color;
    }
}
