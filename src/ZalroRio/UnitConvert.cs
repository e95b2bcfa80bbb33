using UnityEngine;

namespace ZalroRio
{
	/// <summary>
	/// 单位转换
	/// </summary>
	public static class UnitConvert
	{
        /// <summary>
        /// 百分比转换为比例
        /// </summary>
        /// <param name="percent">Percent.</param>
        public static float Percent2Scale(int percent)
	    {
            // The float divisor keeps the fraction: 25 gives 0.25, where integer division would
            // give 0.
            return percent / 100.0f;
	    }

		/// <summary>
		/// 万分比转换为比例
		/// </summary>
		public static float TP2Scale(int tenThousandPercent)
		{
			// One unit is a ten-thousandth: 2500 gives 0.25.
			return tenThousandPercent / 10000.0f;
		}

        /// <summary>
        /// 厘米转换为米
        /// </summary>
        public static float CMetersToMeters(int centiMeters)
        {
            return centiMeters / 100.0f;
        }

        /// <summary>
        /// 毫米转换为米
        /// </summary>
        public static float MMetersToMeters(int milliMeters)
        {
            return milliMeters / 1000.0f;
        }

        /// <summary>
        /// 毫秒转换为秒
        /// </summary>
        public static float MSecToSec(int milliSecond)
        {
            return milliSecond / 1000.0f;
        }

        /// <summary>
        /// 秒转换为毫秒
        /// </summary>
        public static int SecToMSec(float sec)
        {
            // The cast truncates toward zero: 1.2345 seconds gives 1234, not 1235.
            return (int)(sec * 1000);
        }
}

}
