/// <summary>
/// Where the speaker's portrait goes. Single_ hides every portrait first, Multi_ only the one on
/// that side.
/// </summary>
public enum SelectSituation : int
{
	TextOnly = 0,
	Single_Left = 1,
	Single_Right = 2,
	Single_Center = 3,
	Multi_Left = 4,
	Multi_Right = 5,
	Multi_Center = 6,
}
