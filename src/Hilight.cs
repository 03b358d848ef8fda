/*
 * Pulses the object's scale. SmoothDamp pulls it toward the start scale reduced by MinSize until
 * the x scale is at most MinSize plus 0.01, then back toward the start scale until it reaches
 * MaxSize minus 0.01, repeating.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Hilight : MonoBehaviour
{
    public float MinSize;
    public float MaxSize;

    private Vector2 startSize;

    private Vector2 endSize;
    private bool shrinking = true;

    private Vector2 velocity;
    /// <summary>
    /// Each direction keeps its own SmoothDamp velocity, so switching never inherits the other
    /// phase's speed.
    /// </summary>
    private Vector2 velocity2;
    private TextMesh textItem;

    void Start()
    {
        startSize = this.transform.localScale;
        endSize = startSize + new Vector2(-MinSize, -MinSize);
        textItem = transform.GetComponentInChildren<TextMesh>();

        if (textItem != null)
            textItem.GetComponent<Renderer>().sortingOrder = 1;
    }

    void Update()
    {
        if (shrinking)
        {
            transform.localScale = Vector2.SmoothDamp(transform.localScale, endSize, ref velocity, 0.2f, 100, Time.deltaTime);
            if (transform.localScale.x <= MinSize + 0.01f)
            {
                shrinking = false;
            }
        }
        else
        {
            transform.localScale = Vector2.SmoothDamp(transform.localScale, startSize ,ref velocity2, 0.2f, 100, Time.deltaTime);
            if (transform.localScale.x >= MaxSize - 0.01f)
            {
                shrinking = true;
            }
        }
    }

    /// <summary>
    /// Drops the child text's sorting order from 1, set in Start, back to 0.
    /// </summary>
    void OnMouseUp()
    {
        if (textItem != null)
            textItem.GetComponent<Renderer>().sortingOrder = 0;
    }
}
