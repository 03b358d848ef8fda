/// <summary>
/// Product kinds for in-app purchase: consumable, non-consumable or subscription.
/// </summary>
public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}
