/// <summary>
/// Each value is a distinct power of two, so they combine bitwise.
/// </summary>
[System.Flags]
public enum AdInterstitialType : int
{
	Nend = 1,
	Imobile = 2,
	ImobileText = 4,
	GoodAd = 8,
	Zucks = 16,
	UnityAds = 32,
	Five = 64,
	Admob = 128,
	ImobileBig = 256,
	Maio = 512,
}
