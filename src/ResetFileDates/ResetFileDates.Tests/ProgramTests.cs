using System;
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
			Directory.CreateDirectory(Path.GetDirectoryName(same));
			File.WriteAllText(changed, "");
			File.WriteAllText(same, "");
			File.WriteAllText(readOnly, "");
			File.SetLastWriteTime(changed, DateTime.Now.AddDays(1));
			File.SetAttributes(readOnly, FileAttributes.ReadOnly);

			string output = Run(root, "/d");

			Assert.Contains("CreationTime synchronized with ModifyTime: " + changed, output);
			Assert.Contains("CreationTime not modified: " + same, output);
			Assert.Contains("File not modified. ReadOnly: " + readOnly, output);
			Directory.Delete(root, true);
		}

		[Fact]
		public void MissingFolderIsReported()
		{
			Assert.Equal("The given Folder does not exist!" + Environment.NewLine, Run("no-such-folder"));
		}
	}
}
