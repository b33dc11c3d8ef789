/// <summary>
/// Touch index of the help screen back button in the shared 14-rect menu array.
/// </summary>
public enum EM_MenuHelp
{
	EM_BACK = 3
}
