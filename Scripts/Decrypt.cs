/// <summary>
/// Both methods return the text unchanged, and the key is ignored.
/// </summary>
public static class Decrypt
{
	public static string Destlit(string text)
	{
		return text;
	}

	public static string Dealstca(this string text, int key)
	{
		return text;
	}
}
