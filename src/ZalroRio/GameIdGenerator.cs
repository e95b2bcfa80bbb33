/*
 * Hands out sequential ids starting at 1, with separate counters for int and long ids.
 */
using System;

namespace ZalroRio
{
	public static class GameIdGenerator
	{
		static long int64Id;		
		static int intId = 0;
		public static int GetIntNew ()
		{			
			return ++intId;
		}
		
		public static Int64 GetInt64New ()
		{
			return ++int64Id;
		}
	}
}
