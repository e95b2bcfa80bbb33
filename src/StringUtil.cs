using System.Collections.Generic;

public static class StringUtil
{
	/// <summary>
	/// The names in a comma-separated list, trimmed; empty entries are left out.
	/// </summary>
	public static string[] ParseNames(string names)
	{
		List<string> result = new List<string>();
		if (string.IsNullOrEmpty(names))
			return result.ToArray();
		foreach (string name in names.Split(','))
		{
			if (name.Trim().Length > 0)
				result.Add(name.Trim());
		}
		return result.ToArray();
	}
}
