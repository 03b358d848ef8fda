/*
 * Handles a pickup box that the car collects on contact or that a prize magnet draws in. Collect
 * acts only once and picks its effect by the root's tag: ToolBox repairs vital car parts,
 * MedkitBox adds 10 health and refreshes the health text, and any other tag only hides the box.
 */
using UnityEngine;

public class Toolbox : CollectableBox {

	// Use this for initialization
	void Start () {
        if (sprites == null)
        {
            sprites = GetComponentsInChildren<SpriteRenderer>();
        }
        if (landingBox == null){
            landingBox = GetComponentInChildren<LandingBox>();
        }
        // Records the starting pose, kept in fields that the base class supplies.
        initPosition = transform.localPosition;
        initRotation = transform.rotation;
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Car colliders collect the box, except the magnet area, which only retargets the parent
        // LandingBox while the magnet booster is active.
        if (collider.transform.root.CompareTag("Car Container") && !collider.CompareTag("prizeMagnetArea")) {
            Collect();
        } else if (collider.CompareTag("prizeMagnetArea") && BoosterHandler.prizeMagnet && !collected) {
            transform.parent.GetComponent<LandingBox>().target = collider.gameObject;
        }
    }
    public void Collect() {
        if (!collected) {
            CollectAndHide();
            if (gameObject.transform.root.tag == "ToolBox") {
                Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "ToolBox");
                int healValue = EccuGenerator.instance.ToolFixValue;
                CarHealth.instance.FixVitalCarParts(healValue);
                AnimationManager.instance.PlayFeedback(Enums.Feedback.Repair);
            }
            else if (gameObject.transform.root.tag == "MedkitBox") {
                Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "MedkitBox");
                CarHealth.instance.Health += 10;
                UIManagerGame.instance.UpdateHealthText(CarHealth.instance.Health, 0);
                AnimationManager.instance.PlayFeedback(Enums.Feedback.Medkit);
            }
        }        
    }
}
