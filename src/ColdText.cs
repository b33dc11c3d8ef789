using System;

// Fills values into caption templates. Placeholders are String.Format style: {0}, {1}, ... stand
// for the values in order; a template without placeholders comes back unchanged.
public static class ColdText
{
	public static string Combine(string template, params object[] values)
	{
		string s = template ?? "";
		for (int i = 0; i < values.Length; i++)
			s = s.Replace("{" + i + "}", "" + values[i]);
		return s;
	}

	// An int[] is not expanded by params object[].
	public static string Combine(string template, int[] values)
	{
		object[] o = new object[values.Length];
		for (int i = 0; i < values.Length; i++)
			o[i] = values[i];
		return Combine(template, o);
	}
}
