using System.ServiceProcess;
using Microsoft.Web.Services3;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Management;

namespace MeldeVik
{
	/// <summary>
	/// Runs the process under the Windows service control manager rather than as a console
	/// application.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			ServiceBase[] ServicesToRun;
			ServicesToRun = new ServiceBase[] { new NorveRia() };
			ServiceBase.Run(ServicesToRun);
		}
	}
}
