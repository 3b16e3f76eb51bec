// Stand-in for the analytics SDK (namespace GA): no event leaves the machine; each is printed.
namespace GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent (string eventName) { UnityEngine.Engine.Print ("[GA] design " + eventName); }
		}

		public static class Business
		{
			public static void NewEvent (string eventName, string currency, int amount)
			{
				UnityEngine.Engine.Print ("[GA] business " + eventName + " " + currency + " " + amount);
			}
		}
	}
}
