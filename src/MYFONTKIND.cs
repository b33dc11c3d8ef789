// Font kinds stored in FONTINFO.type.
public enum MYFONTKIND
{
	_Normal,
	_Number_1,
	_Number_2
}
