// Stand-in for the studio's ad settings (AdSetting, AdSettings.*): plain settings objects, test mode on, empty IDs.
using System;
using AdSettings.Admob;
using AdSettings.Five;
using AdSettings.Imobile;
using AdSettings.Maio;
using AdSettings.Nend;
using AdSettings.Zucks;

[Serializable]
public class AdSetting
{
	public AdAdmobSettings GetAdmobInfo { get; } = new AdAdmobSettings();
	public AdFiveSettings GetFiveInfo { get; } = new AdFiveSettings();
	public AdImobileSettings GetImobileInfo { get; } = new AdImobileSettings();
	public AdMaioSettings GetMaioInfo { get; } = new AdMaioSettings();
	public AdNendSettings GetNendInfo { get; } = new AdNendSettings();
	public AdZucksSettings GetZucksInfo { get; } = new AdZucksSettings();
}

namespace AdSettings.Admob
{
	public class AdAdmobSettings
	{
		public class TestIDInfo { }
		public class InterstitialInfo { }

		public TestIDInfo GetTestIDInfo { get; } = new TestIDInfo();
		public InterstitialInfo GetInterstitialInfo { get; } = new InterstitialInfo();
	}
}

namespace AdSettings.Five
{
	public class AdFiveSettings
	{
		public class InterInfo
		{
			public bool IsTestMode { get { return true; } }
			public FiveAdFormat GetDeviceOrientation { get { return default(FiveAdFormat); } }
			public string GetSlotID { get { return ""; } }
		}

		public class OSInfo
		{
			public string GetAppID { get { return ""; } }
			public InterInfo GetInterInfo { get; } = new InterInfo();
		}

		public OSInfo GetAndroid { get; } = new OSInfo();
		public OSInfo GetIOS { get; } = new OSInfo();
	}
}

namespace AdSettings.Imobile
{
	public class AdImobileSettings { }
}

namespace AdSettings.Maio
{
	public class AdMaioSettings
	{
		public class Account
		{
			public string GetMediaID { get { return ""; } }
			public string GetOtherSpotID(string spottag) { return ""; }
		}

		public Account GetAccount { get; } = new Account();
	}
}

namespace AdSettings.Nend
{
	public class AdNendSettings
	{
		public enum TestMode { ON }

		public class OSInfo
		{
			public string GetApiKey { get { return ""; } }
			public int GetSpotID { get { return 0; } }
		}

		public class AdFullScreenInfo
		{
			public TestMode GetTestMode { get { return TestMode.ON; } }
			public OSInfo GetOSInfo { get; } = new OSInfo();
		}

		public AdFullScreenInfo GetInterstitialInfo { get; } = new AdFullScreenInfo();
	}
}

namespace AdSettings.Zucks
{
	public class AdZucksSettings
	{
		public class SpotInfo { }

		public SpotInfo インターステイシャル { get; } = new SpotInfo();
	}
}
