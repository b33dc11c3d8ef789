// Only the layer list is used: members in draw order (higher draws on top).
public class GUIManager
{
	public enum Layers
	{
		background		= 0,
		UI_Center1		= 1,
		UI_Down_Left	= 2,
		middle			= 3,
		panel			= 4,
		touch_backghost	= 5,
		touch			= 6,
		TOUCH			= 7,
		TOUCH_NEXT		= 8,
		ui				= 9,
		LAYER10			= 10,
		LAYER11			= 11,
		text			= 12,
		help			= 13,
		result			= 14,
		P3				= 15,
		P5				= 16,
		BLACKEST		= 17
	}
}
