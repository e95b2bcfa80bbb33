namespace ZalroRio
{
	/// <summary>
	/// A projectile a weapon can be loaded with.
	/// </summary>
	public interface IBullet
	{
		bool IsFlying();
	}
}
