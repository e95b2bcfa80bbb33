/*
 * Declares the class HitInfo in the ZalroRio namespace with no members.
 */
namespace ZalroRio
{
    public class HitInfo
    {
    }
}
