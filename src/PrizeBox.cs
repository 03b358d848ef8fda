/*
 * A gift box that counts as collected when the player's car touches it; when the prize magnet
 * booster is on, the car's magnet area becomes its parent LandingBox's target. Start fills unset
 * references and records the starting local position and rotation.
 */
using UnityEngine;

public class Prizebox : CollectableBox {

    void Start() {
        if (sprites == null) {
            sprites = GetComponentsInChildren<SpriteRenderer>();
        }

        if (landingBox == null) {
            landingBox = GetComponentInChildren<LandingBox>();
        }

        initPosition = transform.localPosition;
        initRotation = transform.rotation;
    }

    void OnTriggerEnter2D(Collider2D collider) {
        // Magnet-area colliders on the player car are excluded here, so only contact with other
        // parts of the car collects.
        if (collider.transform.root.CompareTag("Car Container") && !collider.CompareTag("prizeMagnetArea")) {
            Collect();
        } else if (collider.CompareTag("prizeMagnetArea") && BoosterHandler.prizeMagnet && !collected) {
            //Attract the giftbox to special car
            transform.parent.GetComponent<LandingBox>().target = collider.gameObject;
        }
    }

    public void Collect() {
        // Does nothing once collected is set.
        if (!collected) {
            Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "Prize");

            PlayerProgression.PacketCount++;
            Car.instance.CollectedBoxesThisSession++;
            target = null;
            CollectAndHide();

            AnimationManager.instance.PlayFeedback(Enums.Feedback.Giftbox);
        }
    }
}
