using System;

namespace Learn_To_Draw
{
	public class User
	{
		private string name;
		private string id;
		private int mainTabId;
		private int tabId;
		// One generator for all ids: generators made close together from the clock repeat.
		private static Random random = new Random();

		public User(string name)
		{
			this.name = name;
			id = GetRandom(6);
			mainTabId = 0;
			tabId = 0;
		}
		public User(string name, string id, int mainTabId, int tabId)
		{
			this.name = name;
			this.id = id;
			this.mainTabId = mainTabId;
			this.tabId = tabId;
		}
		public void Rename(string name)
		{
			this.name  = name;
		}

		public string GetName()
		{
			return name;
		}
		public string GetId()
		{
			return id;
		}
		public int GetMainTabId()
		{
			return mainTabId;
		}
		public int GetTabId()
		{
			return tabId;
		}
		public void SetTabIds(int mainTabId, int tabId)
		{
			this.mainTabId = mainTabId;
			this.tabId = tabId;
		}

		public static string GetRandom(int numChars)
		{
			string[] chars = {"A","B","C","D","E","F","G","H","I","J","K","L","M","N","P","Q","R","S","T","U","V","W","X","Y","Z","2","3","4","5","6","7","8","9"};
			string id = string.Empty;
			for(int i = 0; i < numChars; i++){
				// The upper bound of Next is exclusive, so the index covers the whole list. The
				// letter O and the digits 0 and 1 are left out of the list.
				id += chars[random.Next(0, chars.Length)];
			}

			return id;
		}
	}
}
