/// <summary>
/// Purchase states in declared order: purchased, canceled, refunded.
/// </summary>
public enum GooglePurchaseState {
	PURCHASED,
	CANCELED,
	REFUNDED
}
