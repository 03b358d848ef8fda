using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attention notices that AnimationManager.animAttention plays; holds the texts they show.
/// </summary>
public class AttentionPanel : MonoBehaviour
{
    private static AttentionPanel _instance;
    public static AttentionPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AttentionPanel>();
            }
            return _instance;
        }
    }

    public Text CollectedGiftsText;
}
