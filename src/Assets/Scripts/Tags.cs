/// <summary>
/// Description: The tag names that the scripts compare. A vegetable's and a syrup's tag is also what it adds to
/// the plate's or the pancake's items, as the customers' orders name them.
/// </summary>
public static class Tags
{
	public const string Customer = "Customer";
	public const string Plate = "Plate";
	public const string PanCake = "PanCake";
	public const string TrashCan = "TrashCan";
	public const string AppleJuice = "AppleJuice";
	public const string OrangeJuice = "OrangeJuice";
	public const string Bakery = "Bakery";
	public const string Bacon = "Bacon";
	public const string Sandwich = "Sandwich";
	public const string Tomato = "tomato";
	public const string Brocolli = "broccoli";
	public const string Potato = "potato";
	public const string StrawberryExtra = "StrawberryExtra";
	public const string BlueberryExtra = "BlueberryExtra";
	public const string PineappleExtra = "PineappleExtra";
	public const string ChocoSyrup = "choco-syrup";
	public const string HoneySyrup = "honey-syrup";
}
