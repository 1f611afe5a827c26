/*
 * Gives each subclass T one lazily created static instance; Clear swaps in a fresh T, not null.
 */
namespace Hot_Project
{
	public class HotSingleton<T>
		where T : new()
	{
		protected HotSingleton()
		{

		}
		private static T _instance = default;
		public static T Instance
		{
			get
			{
				if (null == _instance)
				{
					_instance = new T();
				}
				return _instance;
			}
		}

		public static void Clear()
		{
			_instance = new T();
		}
	}
}
