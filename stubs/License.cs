// Stand-in for the licence and trial component, which can't be had here. It stays in force: no
// licence number is accepted on any machine, and the trial is a real count kept for the user
// between runs.
using System;
using System.IO;

namespace License
{
	public class License
	{
		public static string CompanyName;
		public static string ProductName;
		public static int Key1;
		public static int Key2;
		public static int Key3;

		public static bool CheckLicense()
		{
			return false;
		}

		public static bool Register(string licenseNumber)
		{
			return false;
		}

		public static bool CheckTrial(short limit)
		{
			return TrialCount() < limit;
		}

		public static void AddTrial()
		{
			File.WriteAllText(TrialFile(), (TrialCount() + 1).ToString());
		}

		private static int TrialCount()
		{
			return File.Exists(TrialFile()) ? int.Parse(File.ReadAllText(TrialFile())) : 0;
		}

		private static string TrialFile()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName);
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, ProductName + ".trial");
		}
	}
}
