using System.Collections;
using UnityEngine;

/// <summary>
/// Parachute (or balloon) of a falling box: folds away when the box lands or is collected and
/// comes back when the box is reused.
/// </summary>
public class ToolboxParachute : MonoBehaviour
{
    public float FoldTime = 0.5f;

    private Vector3 initScale;
    private bool hidden;

    void Awake()
    {
        initScale = transform.localScale;
    }

    public void HideParachute(bool instantly)
    {
        if (hidden)
        {
            return;
        }

        hidden = true;
        if (instantly)
        {
            ShowSprites(false);
        }
        else
        {
            StartCoroutine(Fold());
        }
    }

    IEnumerator Fold()
    {
        float time = 0f;
        while (time < FoldTime)
        {
            time += Time.deltaTime;
            transform.localScale = Vector3.Lerp(initScale, Vector3.zero, time / FoldTime);
            yield return null;
        }
        ShowSprites(false);
    }

    public void Reset()
    {
        StopAllCoroutines();
        hidden = false;
        transform.localScale = initScale;
        ShowSprites(true);
    }

    void ShowSprites(bool show)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.enabled = show;
        }
    }
}
