// Stand-in for the client main application (PellaRaSystem.exe), which is not part of this
// project: the launcher starts it with "<configuration> <offline>", and it appends its arguments
// as one line to PellaRaSystem.log beside itself.
using System;
using System.IO;

namespace PellaRaSystem
{
	static class Program
	{
		static void Main(string[] args)
		{
			// The launcher names it with a Windows path, so its folder is found from either separator.
			string strSelf = typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
			string strLog = Path.Combine(Path.GetDirectoryName(strSelf), "PellaRaSystem.log");
			File.AppendAllText(strLog, string.Join(" ", args) + Environment.NewLine);
		}
	}
}
