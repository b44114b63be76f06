/// <summary>
/// Sequential integer codes from 0 to 15; End is zero, the enum's default value.
/// </summary>
public enum SelectCharacter : int
{
	End = 0,
	System = 1,
	Event = 2,
	Unknown = 3,
	Jin = 4,
	Aya = 5,
	Girl = 6,
	Woman = 7,
	Satoru = 8,
	Kanezaki = 9,
	Kajiwara = 10,
	Mito = 11,
	Wakui = 12,
	Yamagishi = 13,
	Yamagishi_Unknown = 14,
	Koga = 15,
}
