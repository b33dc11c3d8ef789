/// <summary>
/// Option screen: EM_BACK and the *_CONTROL knobs are touch indices in the shared menu array;
/// the *_POS values are menu00 sprite indices (the bar fills that move with the knobs).
/// </summary>
public enum EM_MenuOption
{
	EM_BACK = 3,
	EM_BAR01_CONTROL = 4,
	EM_BAR02_CONTROL = 5,
	EM_BAR01_POS = 6,
	EM_BAR02_POS = 7
}
