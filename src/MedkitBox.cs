/*
 * Health pickup box. Start fills in the inherited sprite and landing-box references if they are
 * unset and records the starting pose. A touch by anything under a "Car Container" root collects
 * it. While the prize magnet is active, a magnet area instead steers the parent LandingBox toward
 * itself.
 */
using UnityEngine;

public class MedkitBox : CollectableBox
{
    void Start()
    {
        if (sprites == null)
        {
            sprites = GetComponentsInChildren<SpriteRenderer>();
        }

        if (landingBox == null)
        {
            landingBox = GetComponentInChildren<LandingBox>();
        }

        initPosition = this.transform.localPosition;
        initRotation = this.transform.rotation;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // A magnet area is excluded here even under the car root, so it reaches only the branch
        // below.
        if(collider.transform.root.CompareTag("Car Container") && !collider.CompareTag("prizeMagnetArea"))
        {
            Collect();
        }
        else if(collider.CompareTag("prizeMagnetArea") && BoosterHandler.prizeMagnet && !collected)
        {
            transform.parent.GetComponent<LandingBox>().target = collider.gameObject;
        }
    }

    public void Collect() {
        // Does nothing while collected is set. Otherwise it hides the box, reports the pickup and
        // adds 10 health.
        if (!collected)
        {
            CollectAndHide();

            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "MedkitBox");
            CarHealth.instance.Health += 10;
            AnimationManager.instance.PlayFeedback(Enums.Feedback.Repair);
        }
    }
}
