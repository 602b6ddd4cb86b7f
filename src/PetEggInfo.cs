/// <summary>
/// Holds one pet's id and name, with a version that starts at 1.
/// </summary>
public class PetEggInfo
{
	public string petId = string.Empty;

	public string petName = string.Empty;

	public int petVersion = 1;
}
