/// <summary>
/// Concatenates the arguments' string forms in order; a null argument adds nothing.
/// </summary>
public static class PublicMethod {

	public static string StringBuild(params object[] objects) {
		var b = new System.Text.StringBuilder();
		for (int i = 0; i < objects.Length; ++i) {
			b.Append(objects[i]);
		}
		return b.ToString();
	}
}
