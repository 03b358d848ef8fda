using UnityEngine.EventSystems;

/// <summary>
/// Stores which scroll menu it belongs to; OnSelect takes no action.
/// </summary>
public class RandomSelectionHandler : UnityEngine.MonoBehaviour, ISelectHandler
{
    public Enums.SelectedScrollMenu selectedMenu;

    public void OnSelect(BaseEventData eventData)
    {
    }
}
