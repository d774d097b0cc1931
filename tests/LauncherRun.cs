using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// Runs a launcher scenario (a static method of the tests) in its own process, started from a
	/// copy of the launcher's install folder with a registry of its own, as QuavaTia.exe runs.
	/// </summary>
	public static class LauncherRun
	{
		public static void Run(GIServer server, string strScenario)
		{
			string strTests = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
			string strRoot = Path.Combine(strTests, "..", "..", "..", "..");
			string strConfiguration = Path.GetFileName(Path.GetDirectoryName(strTests));
			string strFolder = GIServer.TempFolder();
			string strInstall = Path.Combine(strFolder, "install");
			try
			{
				CopyFolder(Path.Combine(strRoot, "QuavaTia", "bin", strConfiguration, "net48"), strInstall);
				File.Copy(Path.Combine(strTests, "LauncherHost.exe"), Path.Combine(strInstall, "LauncherHost.exe"));
				ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(strInstall, "LauncherHost.exe") + "\" \"" +
					Path.Combine(strTests, "Tests.dll") + "\" " + typeof(LauncherTests).FullName + " " + strScenario);
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(strFolder, "registry");
				start.EnvironmentVariables["MONO_IOMAP"] = "all";
				start.EnvironmentVariables["GISERVER_PORT"] = server.Port.ToString();
				start.EnvironmentVariables["GISERVER_DATA"] = server.DataFolder;
				start.EnvironmentVariables["PELLARA_SYSTEM"] = Path.GetFullPath(Path.Combine(strRoot, "stubs", "PellaRaSystem", "bin", strConfiguration, "net48", "PellaRaSystem.exe"));
				using (Process host = Process.Start(start))
				{
					string strOutput = host.StandardOutput.ReadToEnd();
					if (!host.WaitForExit(120000))
						host.Kill();
					Assert.True(host.ExitCode == 0, strOutput);
				}
			}
			finally
			{
				Directory.Delete(strFolder, true);
			}
		}

		private static void CopyFolder(string strSource, string strTarget)
		{
			Directory.CreateDirectory(strTarget);
			foreach (string strFile in Directory.GetFiles(strSource))
				File.Copy(strFile, Path.Combine(strTarget, Path.GetFileName(strFile)));
			foreach (string strDirectory in Directory.GetDirectories(strSource))
				CopyFolder(strDirectory, Path.Combine(strTarget, Path.GetFileName(strDirectory)));
		}
	}

	/// <summary>
	/// What a scenario needs inside the launcher's process: the install folder, the installer's
	/// registry key, the launcher's private members, and someone to answer its message boxes.
	/// </summary>
	public static class Launcher
	{
		public const string RootKey = @"Software\SelviRia\PellaRa";
		public const string ConfigurationsKey = @"Software\SelviRia\PellaRa\1.0\Configurations\";

		public static string InstallFolder { get { return Path.GetDirectoryName(Application.ExecutablePath); } }
		public static string StudyFolder { get { return Path.Combine(InstallFolder, GIServer.StudyName); } }
		public static string ServerURL { get { return "http://127.0.0.1:" + Environment.GetEnvironmentVariable("GISERVER_PORT"); } }
		public static string ServerConfigFolder { get { return Path.Combine(Environment.GetEnvironmentVariable("GISERVER_DATA"), GIServer.ConfigID); } }

		/// <summary>
		/// The installer's key, and the study's key as Add Study writes it.
		/// </summary>
		public static RegistryKey Study(string strDataWebServiceURL)
		{
			Registry.LocalMachine.CreateSubKey(RootKey).Close();
			RegistryKey study = Registry.LocalMachine.CreateSubKey(ConfigurationsKey + GIServer.ConfigID);
			study.SetValue("Name", GIServer.StudyName);
			study.SetValue("WebServiceURL", ServerURL + "/GIWebServiceInstaller");
			study.SetValue("DataWebServiceURL", strDataWebServiceURL);
			study.SetValue("Access", "4");
			study.SetValue("Path", InstallFolder + "\\" + GIServer.StudyName);
			return study;
		}

		public static T Field<T>(object target, string strName)
		{
			return (T)target.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		public static void Click(Form form, string strButton)
		{
			Field<Button>(form, strButton).PerformClick();
		}

		public static void Keys(Form form, Keys keys)
		{
			object[] args = { new Message(), keys };
			form.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		/// <summary>
		/// The client that the launcher started, as its stand-in logged it, once it has.
		/// </summary>
		public static string[] Started()
		{
			string strLog = Path.Combine(StudyFolder, "PellaRaSystem.log");
			for (int i = 0; i < 100 && !File.Exists(strLog); i++)
				System.Threading.Thread.Sleep(100);
			return File.Exists(strLog) ? File.ReadAllLines(strLog) : new string[0];
		}
	}

	/// <summary>
	/// Answers each message box the launcher shows with the next of the given answers (OK when
	/// none is left), and keeps its text.
	/// </summary>
	public sealed class MessageBoxes : IDisposable
	{
		public readonly List<string> Shown = new List<string>();
		private readonly Queue<DialogResult> m_answers;
		private readonly Timer m_timer = new Timer();
		private Form m_answered;

		public MessageBoxes(params DialogResult[] answers)
		{
			m_answers = new Queue<DialogResult>(answers);
			m_timer.Interval = 50;
			m_timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && form.Visible);
				if (box != null && box != m_answered)
				{
					m_answered = box;
					Shown.Add(Launcher.Field<string>(box, "msgbox_text"));
					box.DialogResult = m_answers.Count > 0 ? m_answers.Dequeue() : DialogResult.OK;
				}
			};
			m_timer.Start();
		}

		public void Dispose()
		{
			m_timer.Dispose();
		}
	}
}
