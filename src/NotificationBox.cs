using UnityEngine;

public class NotificationBox : MonoBehaviour
{
    public TextMesh Header;
    public TextMesh Description;
    private Transform myTransform;
    private float depth = -13f;

    // Use this for initialization
    void Start()
    {
        myTransform = this.transform;
    }

    public void ShowNotification(string headerText, string descriptionText)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        // Hides the box three seconds after this call; an earlier call's hide is dropped.
        CancelInvoke("HideNotification");
        Invoke("HideNotification", 3f);
        Header.text = headerText;
        Description.text = descriptionText;
    }

    private void HideNotification()
    {
        gameObject.SetActive(false);
    }

    void LateUpdate()
    {
        // Runs after Update, so this fixed depth wins over any z set this frame; x and y are kept.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, depth);
    }
}
