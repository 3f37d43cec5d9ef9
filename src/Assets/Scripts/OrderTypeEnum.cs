/// <summary>
/// Description: The kinds of order a customer places, one icon each in the customer's order box.
/// </summary>
public enum OrderTypeEnum
{
	/// <summary>
	/// These names double as scene object names in drag commands, e.g. AppleJuice.
	/// </summary>
	CookedPlate,
	PanCake,
	AppleJuice,
	OrangeJuice,
	Bakery
}
