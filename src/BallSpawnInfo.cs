/// <summary>
/// How many balls a refill spawns, and how many of them are special.
/// </summary>
public class BallSpawnInfo
{
	public int count;
	public int specialCount;

	public BallSpawnInfo(int count, int specialCount)
	{
		this.count = count;
		this.specialCount = specialCount;
	}
}
