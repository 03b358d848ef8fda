/// <summary>
/// Gender codes with unknown as 0, male 1, female 2.
/// </summary>
public enum GoogleGender {
		Unknown	= 0,
		Male	= 1,
		Female	= 2
}
