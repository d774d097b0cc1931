using System;
using System.IO;
using System.Reflection;

namespace BackEnd.Tests
{
	/// <summary>
	/// Runs one static scenario method of the tests assembly in this process, whose executable sits
	/// in the launcher's install folder, so that the launcher's forms see that folder as their own.
	/// Arguments: the tests assembly, the type, the method. Exit code 0 when it passed.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			string strTests = Path.GetDirectoryName(args[0]);
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
			{
				string strPath = Path.Combine(strTests, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(strPath) ? Assembly.LoadFrom(strPath) : null;
			};
			try
			{
				Assembly.LoadFrom(args[0]).GetType(args[1]).GetMethod(args[2]).Invoke(null, null);
				return 0;
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return 1;
			}
		}
	}
}
