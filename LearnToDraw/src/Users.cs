/*
 * Keeps the list of User objects and saves it as tab-separated lines in an isolated storage file
 * scoped to the user and the assembly. FromStorage reads each line as a name, an id and two tab
 * indices. It always returns at least one user, adding "Guest" when none were read. ToStorage
 * rewrites the whole file. Select moves a user to the front, and Remove never removes the last
 * user.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;

namespace Learn_To_Draw
{
	public class Users : CollectionBase
	{
		private const string ISOLATED_FILE_NAME = "LearnToDrawUsers.txt";

		public Users()
		{
		}


		public void ToStorage()
		{
			//open file
			IsolatedStorageFile isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
			// FileMode.Create replaces any earlier file, so the file holds exactly the current
			// list.
			IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(ISOLATED_FILE_NAME, FileMode.Create, isoStore);

			//create stream
			StreamWriter sw = new StreamWriter(isoStream);

			try
			{
				//write; a tab in a name would split the name's field, so it is written as a space
				for(int i = 0; i < Count; i++)
					sw.WriteLine(Item(i).GetName().Replace('\t', ' ') + "\t" + Item(i).GetId() + "\t" + Item(i).GetMainTabId().ToString() + "\t" + Item(i).GetTabId().ToString());
			}
			finally
			{
				//close stream
				sw.Close();
				isoStore.Close();
			}
		}

		public static Users FromStorage()
		{
			Users users = new Users();

			//isolated storage
			IsolatedStorageFile isoStore = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
			string[] filesInIsolation;

			filesInIsolation = isoStore.GetFileNames(ISOLATED_FILE_NAME);

			if(filesInIsolation.GetLength(0) > 0)
			{
				IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(ISOLATED_FILE_NAME, FileMode.Open, isoStore);

				if((isoStream != null) && (isoStream.CanRead))
				{
					StreamReader sr = new StreamReader(isoStream);

					try
					{
						string line;
						while((line = sr.ReadLine()) != null)
						{
							string[] words = line.Split('\t');
							// A line with fewer than four fields becomes a new User with a fresh
							// random id. A field that int.Parse cannot read throws out of this
							// method.
							if(words.GetLength(0) >= 4)
								users.Add(new User(words[0], words[1], int.Parse(words[2]), int.Parse(words[3])));
							else
								users.Add(new User(words[0]));
						}
					}
					finally
					{
						sr.Close();
					}
				}
			}
			isoStore.Close();
                        // An empty or missing file still yields one user.
                        if(users.Count == 0)
				users.Add(new User("Guest"));

			return users;
		}

		public void Select(int index)
		{
			// Inserting at 0 shifts the chosen user to index + 1, where the old copy is removed.
			// For A, B, C, Select(2) gives C, A, B, C and then C, A, B.
			List.Insert(0, Item(index));
			List.RemoveAt(index + 1);
		}

		public void Add(User user)
		{
			List.Add(user);
		}

		public void Remove(int index)
		{
			if (index > Count - 1 || index < 0)
			{
				throw new ArgumentOutOfRangeException("index");
			}
			// An index in range is still ignored when only one user is left.
			if(Count > 1)
			{
				List.RemoveAt(index);
			}
		}

		public User Item(int index)
		{
			return (User)List[index];
		}

		public void Rename(int index, string name)
		{
			Item(index).Rename(name);
		}
	}
}
