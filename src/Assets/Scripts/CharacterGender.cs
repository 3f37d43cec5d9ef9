/// <summary>
/// Description: A customer's gender, which picks the voices.
/// </summary>
public enum CharacterGender
{
	Male,
	Female
}
