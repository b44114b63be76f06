using System.Globalization;
using System.Xml;

namespace XML.Extensions {
	// XML読み込み用の補助
	public static class XMLExtension {

		public static string StringBuild(params object[] objects) {
			return PublicMethod.StringBuild(objects);
		}

		/// <summary>
		/// A missing node throws, which the loader catches and answers with its defaults.
		/// </summary>
		public static string StringParse(XmlDocument doc, string xpath) {
			return doc.SelectSingleNode(xpath).InnerText;
		}

		public static int IntParse(XmlDocument doc, string xpath) {
			return int.Parse(StringParse(doc, xpath), CultureInfo.InvariantCulture);
		}

		public static float SingleParse(XmlDocument doc, string xpath) {
			return float.Parse(StringParse(doc, xpath), CultureInfo.InvariantCulture);
		}
	}
}
