/// <summary>
/// Gender codes with explicit values, male 1 and female 2.
/// </summary>
public enum FB_Gender {
	Male = 1,
	Female = 2
}
