/// <summary>
/// Menu screens; the value is the ManagerMenu.SelectUI slot and the screen keyState.
/// </summary>
public enum EM_MenuState
{
	begin = 0,
	option = 1,
	credit = 2,
	help = 3
}
