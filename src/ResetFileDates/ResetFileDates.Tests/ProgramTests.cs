/*
 * Runs the ResetFileDates entry point in-process with console output captured, and checks the
 * messages it prints for a temporary tree of files in different states and for a missing folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace ResetFileDates.Tests
{
	public class ProgramTests
	{
		private static string Run(params string[] args)
		{
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			// Main takes one string array, so the arguments are wrapped in an object array;
			// invoking with null works because the entry point is static.
			Assembly.Load("ResetFileDates").EntryPoint.Invoke(null, new object[] { args });
			return output.ToString();
		}

		[Fact]
		public void DebugRunReportsEveryFileInTree()
		{
			string root = Directory.CreateTempSubdirectory().FullName;
			string changed = Path.Combine(root, "changed.txt");
			string same = Path.Combine(root, "sub", "same.txt");
			string readOnly = Path.Combine(root, "readonly.txt");
			string locked = Path.Combine(root, "locked.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(same));
			File.WriteAllText(changed, "");
			File.WriteAllText(same, "");
			File.WriteAllText(readOnly, "");
			File.WriteAllText(locked, "");
			// A last-write time a day ahead makes these files' dates differ, so the program has
			// something to change.
			File.SetLastWriteTime(changed, DateTime.Now.AddDays(1));
			File.SetLastWriteTime(locked, DateTime.Now.AddDays(1));
			// The chattr immutable flag makes the program's write fail, giving the access-denied
			// message.
			Process.Start("chattr", new[] { "+i", locked }).WaitForExit();
			File.SetAttributes(readOnly, FileAttributes.ReadOnly);

			string output;
			try
			{
				output = Run(root, "/d");
			}
			finally
			{
				// Clearing the flag in finally, even if Run throws, lets the recursive delete at
				// the end remove the file.
				Process.Start("chattr", new[] { "-i", locked }).WaitForExit();
			}

			Assert.Contains("CreationTime synchronized with ModifyTime: " + changed, output);
			Assert.Contains("CreationTime not modified: " + same, output);
			Assert.Contains("File not modified. ReadOnly: " + readOnly, output);
			Assert.Contains("Access to the path '" + locked + "' is denied.", output);
			Directory.Delete(root, true);
		}

		[Fact]
		public void MissingFolderIsReported()
		{
			Assert.Equal("The given Folder does not exist!" + Environment.NewLine, Run("no-such-folder"));
		}
	}
}
