using System;
using System.IO;

namespace ResetFileDates
{
	class Program
	{
		private static bool debug;

		static void Main(string[] args)
		{
			string start = null;

			if (args.Length == 1)
			{
				start = args[0];
				start = start.Replace("/", string.Empty);
			}
			else
				if (args.Length == 2)
				{
					start = args[0];
					if (args[1] == "/d")
						debug = true;
				}

			if (Directory.Exists(start))
			{
				DirectoryInfo start_folder = new DirectoryInfo(start);
				WalkDirectoryTree(start_folder);
			}
			else
				Console.Out.WriteLine("The given Folder does not exist!");
		}

		private static void WalkDirectoryTree(DirectoryInfo root)
		{
			FileInfo[] files = null;
			DirectoryInfo[] subDirs = null;

			// First, process all the files directly under this folder 
			try
			{
				files = root.GetFiles("*.*");
			}
			// This is thrown if even one of the files requires permissions greater 
			// than the application provides. 
			catch (UnauthorizedAccessException e)
			{
				Console.Out.WriteLine(e.Message);
			}

			catch (System.IO.DirectoryNotFoundException e)
			{
				Console.WriteLine(e.Message);
			}

			// sync datetime of files in folder
			if (files != null)
			{
				foreach (FileInfo fi in files)
				{
					if (!fi.IsReadOnly)
					{
						if (fi.CreationTime != fi.LastWriteTime)
						{
							try
							{
								fi.CreationTime = fi.LastWriteTime;
								if (debug)
									Console.Out.WriteLine("CreationTime synchronized with ModifyTime: " + fi.FullName);
							}
							// The file is locked or its times may not be set.
							catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
							{
								Console.Out.WriteLine(e.Message);
							}
						}
						else
							if (debug)
								Console.Out.WriteLine("CreationTime not modified: " + fi.FullName);
					}
					else
						if (debug)
							Console.Out.WriteLine("File not modified. ReadOnly: " + fi.FullName);
				}

				// recurse processing for subDirs
				subDirs = root.GetDirectories();
				foreach (DirectoryInfo dirInfo in subDirs)
				{
					// Resursive call for each subdirectory.
					WalkDirectoryTree(dirInfo);
				}
			}
		}
	}
}
