using LitJson;

public static class JsonExtend
{
	/// <summary>
	/// LitJson writes doubles but not floats, so a float is written as a double.
	/// </summary>
	public static void float2double(float value, JsonWriter writer)
	{
		writer.Write((double)value);
	}
}
