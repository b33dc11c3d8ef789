/// <summary>
/// Touch index of the credit screen back button in the shared 14-rect menu array.
/// </summary>
public enum EM_MenuCredit
{
	BACK = 3
}
