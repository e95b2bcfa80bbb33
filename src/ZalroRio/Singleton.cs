using ZalroRio;
/*
 * 简易版的C#单例对象
 * 若要使用单例对象，继承该类，如下所示:SoundMgr类就拥有了此单例
 * 
 * public class SoundMgr : Singleton<SoundMgr>　{　　}
*/
namespace ZalroRio
{
	/// <summary>
	/// 简易版的C#单例对象.若要使用单例对象，继承该类，如下所示:SoundMgr类就拥有了此单例
	/// 
	/// public class SoundMgr : Singleton<SoundMgr>　{　　}
	/// </summary>
    public class Singleton<T> where T : class, new()
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; the new() constraint lets
        /// this base construct T itself.
        /// </summary>
        private static T _Instance;

        public static T Instance
        {
            get
            {
				//新建改类型
				MakeInstance();
				//返回该单例
				return _Instance;
            }
        }

		/// <summary>
		///	新建该类型
		/// </summary>
		public static void MakeInstance()
		{
            if (_Instance == null)
            {
                _Instance = new T();
            }
		}

    }
}
