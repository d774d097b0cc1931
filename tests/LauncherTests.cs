using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using MeldeVik;
using Microsoft.Win32;
using QuavaTia;
using Xunit;

namespace BackEnd.Tests
{
	/// <summary>
	/// The launcher's jobs. Each fact runs its scenario (the public static method of the same name
	/// with "Scenario" in front) in the launcher's own process; see LauncherRun.
	/// </summary>
	[Collection("server")]
	public class LauncherTests
	{
		private readonly GIServer m_server;

		public LauncherTests(GIServer server)
		{
			m_server = server;
		}

		[Fact]
		public void OpensWithTheStudiesAndTheLastUsedSelected()
		{
			LauncherRun.Run(m_server, "ScenarioOpens");
		}

		public static void ScenarioOpens()
		{
			Launcher.Study("http://127.0.0.1:1/GIData").Close();
			RegistryKey other = Registry.LocalMachine.CreateSubKey(Launcher.ConfigurationsKey + "{00000000-0000-0000-0000-00000000000A}");
			other.SetValue("Name", "Alpha");
			other.SetValue("Access", "4");
			other.Close();
			other = Registry.LocalMachine.CreateSubKey(Launcher.ConfigurationsKey + "{00000000-0000-0000-0000-00000000000B}");
			other.SetValue("Name", "Beta");
			other.SetValue("Access", "2");
			other.Close();
			Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey, true).SetValue("LastUsed", GIServer.ConfigID.ToLowerInvariant());

			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				ComboBox list = Launcher.Field<ComboBox>(form, "cboStudyList");
				Assert.Equal(new[] { "Alpha", GIServer.StudyName }, list.Items.Cast<object>().Select(item => item.ToString()));
				Assert.Equal(GIServer.StudyName, list.SelectedItem.ToString());
				Assert.Equal(Launcher.InstallFolder + "\\", Registry.LocalMachine.OpenSubKey(Launcher.RootKey).GetValue("FileTransferPath"));
			}
		}

		[Fact]
		public void AddStudyWritesTheStudyFoundOnTheServer()
		{
			LauncherRun.Run(m_server, "ScenarioAddStudy");
		}

		public static void ScenarioAddStudy()
		{
			Registry.LocalMachine.CreateSubKey(Launcher.RootKey).Close();
			using (MessageBoxes boxes = new MessageBoxes())
			using (frmAddWANConfiguration dialog = new frmAddWANConfiguration())
			{
				dialog.Show();
				TextBox url = Launcher.Field<TextBox>(dialog, "txtWebServiceURL"), name = Launcher.Field<TextBox>(dialog, "txtStudyName");
				name.Text = GIServer.StudyName;
				Launcher.Click(dialog, "cmdOk");
				url.Text = Launcher.ServerURL + "/";
				name.Text = "";
				Launcher.Click(dialog, "cmdOk");
				name.Text = "No Such Study";
				Launcher.Click(dialog, "cmdOk");
				Assert.Equal(new[] { "Please enter a valid Web Service URL", "Please enter Study Name", "Study not found" }, boxes.Shown);
				Assert.Null(Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID));
			}

			using (frmQuavaTia form = new frmQuavaTia())
			using (Timer user = new Timer())
			{
				form.Show();
				// The user fills the dialog that Add Study opens, in upper case, and presses Ok.
				user.Interval = 50;
				user.Tick += delegate
				{
					Form dialog = Application.OpenForms.OfType<frmAddWANConfiguration>().FirstOrDefault(open => open.Visible);
					if (dialog == null)
						return;
					user.Stop();
					Launcher.Field<TextBox>(dialog, "txtWebServiceURL").Text = Launcher.ServerURL;
					Launcher.Field<TextBox>(dialog, "txtStudyName").Text = GIServer.StudyName.ToUpperInvariant();
					Launcher.Click(dialog, "cmdOk");
				};
				user.Start();
				Launcher.Click(form, "cmdBrowse");

				Assert.Equal(GIServer.StudyName, Launcher.Field<ComboBox>(form, "cboStudyList").SelectedItem.ToString());
			}
			RegistryKey study = Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID);
			Assert.Equal(GIServer.StudyName, study.GetValue("Name"));
			Assert.Equal(Launcher.ServerURL + "/GIWebServiceInstaller", study.GetValue("WebServiceURL"));
			Assert.Equal(Launcher.ServerURL + "/GIData", study.GetValue("DataWebServiceURL"));
			Assert.Equal("4", study.GetValue("Access"));
			Assert.Equal(Launcher.InstallFolder + "\\" + GIServer.StudyName, study.GetValue("Path"));
			Assert.True(new[] { "Plugins", "Recorder Firmware", "Documentation" }.All(folder => Directory.Exists(Path.Combine(Launcher.StudyFolder, folder))));
		}

		[Fact]
		public void RemoveWaitsForPendingTransfersAndAsks()
		{
			LauncherRun.Run(m_server, "ScenarioRemove");
		}

		public static void ScenarioRemove()
		{
			Launcher.Study(Launcher.ServerURL + "/GIData").Close();
			string strQueue = Path.Combine(Launcher.InstallFolder, "FileTransfer.xml");
			File.WriteAllText(strQueue, "<Scheduler><Background><file configid=\"" + GIServer.ConfigID.ToLowerInvariant() + "\" /></Background></Scheduler>");
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK, DialogResult.No, DialogResult.Yes))
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Click(form, "cmdRemove");
				Assert.NotNull(Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID));

				File.WriteAllText(strQueue, "<Scheduler><Background /></Scheduler>");
				Launcher.Click(form, "cmdRemove");
				Assert.NotNull(Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID));
				Launcher.Click(form, "cmdRemove");

				Assert.Null(Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID));
				Assert.Empty(Launcher.Field<ComboBox>(form, "cboStudyList").Items);
				Assert.Equal(new[] { "Study has pending uploads, please complete before removing study",
					"Are you sure you want to remove the selected study?", "Are you sure you want to remove the selected study?" }, boxes.Shown);
			}
		}

		[Fact]
		public void OkUpgradesFromTheServerAndStartsTheClient()
		{
			LauncherRun.Run(m_server, "ScenarioOkOnline");
		}

		public static void ScenarioOkOnline()
		{
			string strApp = Directory.CreateDirectory(Path.Combine(Launcher.ServerConfigFolder, "App", "bin")).Parent.FullName;
			string strPlugins = Directory.CreateDirectory(Path.Combine(Launcher.ServerConfigFolder, "Plugins")).FullName;
			File.Copy(Environment.GetEnvironmentVariable("PELLARA_SYSTEM"), Path.Combine(strApp, "PellaRaSystem.exe"), true);
			File.WriteAllText(Path.Combine(strApp, "bin", "tool.dat"), "tool");
			File.WriteAllText(Path.Combine(strApp, "GIHash.xml"), "<Hash><File filename=\"PellaRaSystem.exe\" hash=\"" +
				FileTransferBase.CalcFileHash(Path.Combine(strApp, "PellaRaSystem.exe")) + "\" /><File filename=\"bin\\tool.dat\" hash=\"" +
				FileTransferBase.CalcFileHash(Path.Combine(strApp, "bin", "tool.dat")) + "\" /></Hash>");
			File.WriteAllText(Path.Combine(strPlugins, "plug.dll"), "plugin");
			File.WriteAllText(Path.Combine(strPlugins, "GIPlugins.xml"), "<Plugins><Plugin filename=\"plug.dll\" /></Plugins>");
			RegistryKey study = Launcher.Study(Launcher.ServerURL + "/GIData");
			study.SetValue("NumberOfReportsProcessed", 3);
			study.Close();

			using (MessageBoxes boxes = new MessageBoxes())
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Click(form, "cmdConnect");
				Assert.Empty(boxes.Shown);
			}
			Assert.Equal(new[] { GIServer.ConfigID + " False" }, Launcher.Started(), StringComparer.OrdinalIgnoreCase);
			Assert.Equal("tool", File.ReadAllText(Path.Combine(Launcher.StudyFolder, "bin", "tool.dat")));
			Assert.Equal("plugin", File.ReadAllText(Path.Combine(Launcher.StudyFolder, "Plugins", "plug.dll")));
			study = Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID);
			Assert.Equal(50, study.GetValue("NumberOfReportsProcessed"));
			Assert.NotNull(study.GetValue("LastFullDisclosureTime"));
		}

		/// <summary>
		/// The client and its GIHash.xml in the study folder, as an earlier upgrade left them.
		/// </summary>
		private static void Installed(string strHash)
		{
			Directory.CreateDirectory(Launcher.StudyFolder);
			string strClient = Path.Combine(Launcher.StudyFolder, "PellaRaSystem.exe");
			File.Copy(Environment.GetEnvironmentVariable("PELLARA_SYSTEM"), strClient, true);
			File.WriteAllText(Path.Combine(Launcher.StudyFolder, "GIHash.xml"), "<Hash><File filename=\"PellaRaSystem.exe\" hash=\"" +
				(strHash ?? FileTransferBase.CalcFileHash(strClient)) + "\" /></Hash>");
		}

		[Fact]
		public void UnreachableServerOffersOfflineModeWhileLoginsRemain()
		{
			LauncherRun.Run(m_server, "ScenarioOkOffline");
		}

		public static void ScenarioOkOffline()
		{
			Installed(null);
			RegistryKey study = Launcher.Study("http://127.0.0.1:1/GIData");
			study.SetValue("NumberOfReportsProcessed", 1);
			study.Close();

			using (MessageBoxes boxes = new MessageBoxes(DialogResult.Yes))
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Click(form, "cmdConnect");
				Assert.StartsWith("No network access. Would you like to work in offline mode?", boxes.Shown.Single());
				Assert.Contains("You have 1 offline logins remaining.", boxes.Shown.Single());
			}
			Assert.Equal(new[] { GIServer.ConfigID + " True" }, Launcher.Started(), StringComparer.OrdinalIgnoreCase);
			Assert.Equal(0, Registry.LocalMachine.OpenSubKey(Launcher.ConfigurationsKey + GIServer.ConfigID).GetValue("NumberOfReportsProcessed"));

			using (MessageBoxes boxes = new MessageBoxes())
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Click(form, "cmdConnect");
				Assert.Equal(new[] { "Could not connect to the server. Offline mode not supported since you have exceeded 50 offline logins" }, boxes.Shown);
			}
			Assert.Single(Launcher.Started());
		}

		[Fact]
		public void OfflineStartChecksTheInstallationAndTheVersions()
		{
			LauncherRun.Run(m_server, "ScenarioChecks");
		}

		public static void ScenarioChecks()
		{
			Installed("00-11");
			Launcher.Study("http://127.0.0.1:1/GIData").Close();
			string strVersions = Path.Combine(Launcher.StudyFolder, "GIVersioning.xml");
			using (MessageBoxes boxes = new MessageBoxes(DialogResult.OK, DialogResult.No))
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Keys(form, Keys.Control | Keys.O);
				Launcher.Click(form, "cmdConnect");
				Assert.Equal("Software Validation Failed, Do you wish to upgrade?", boxes.Shown.Last());

				Installed(null);
				File.WriteAllText(strVersions, "<Versioning><PellaRaSystem><QuavaTia version=\"1.0.1.0\" /><NorveRia version=\"1.0.0.0\" /></PellaRaSystem></Versioning>");
				Launcher.Click(form, "cmdConnect");
				Assert.Equal("Please install the latest application launcher to continue", boxes.Shown.Last());

				File.WriteAllText(strVersions, "<Versioning><PellaRaSystem><QuavaTia version=\"1.0.0.0\" /><NorveRia version=\"1.0.0.1\" /></PellaRaSystem></Versioning>");
				Launcher.Click(form, "cmdConnect");
				Assert.Equal("Please install the latest file transfer service to continue", boxes.Shown.Last());
				Assert.Empty(Launcher.Started());

				File.WriteAllText(strVersions, "<Versioning><PellaRaSystem><QuavaTia version=\"0.9.0.0\" /><NorveRia version=\"1.0.0.0\" /></PellaRaSystem></Versioning>");
				Launcher.Click(form, "cmdConnect");
				Assert.Equal(4, boxes.Shown.Count);
			}
			Assert.Equal(new[] { GIServer.ConfigID + " True" }, Launcher.Started(), StringComparer.OrdinalIgnoreCase);
		}

		[Fact]
		public void KeysShowTheVersionAndSwitchOfflineMode()
		{
			LauncherRun.Run(m_server, "ScenarioKeys");
		}

		public static void ScenarioKeys()
		{
			Launcher.Study("http://127.0.0.1:1/GIData").Close();
			using (MessageBoxes boxes = new MessageBoxes())
			using (frmQuavaTia form = new frmQuavaTia())
			{
				form.Show();
				Launcher.Keys(form, Keys.Control | Keys.H);
				Launcher.Keys(form, Keys.Control | Keys.O);
				Launcher.Keys(form, Keys.Control | Keys.O);
				Assert.Equal(new[] { "Application Version: 1.0.0.0", "Application will be launched in OFFLINE mode",
					"Application will be launched in ONLINE mode" }, boxes.Shown);
			}
		}

		[Fact]
		public void CancelClosesTheLauncher()
		{
			LauncherRun.Run(m_server, "ScenarioCancel");
		}

		public static void ScenarioCancel()
		{
			Registry.LocalMachine.CreateSubKey(Launcher.RootKey).Close();
			frmQuavaTia form = new frmQuavaTia();
			form.Show();
			Launcher.Click(form, "cmdCancel");
			Assert.True(form.IsDisposed);
		}

		[Theory]
		[InlineData("1.0.0.0", "1.0.0.0", true)]
		[InlineData("1.10.0.0", "1.9.0.0", true)]
		[InlineData("1.2.0.0", "1.10.0.0", false)]
		[InlineData("2.0.0.0", "1.9.9.9", true)]
		[InlineData("1.0.3.0", "1.0.4.0", false)]
		[InlineData("1.0.0.10", "1.0.0.9", true)]
		[InlineData("1.0.0.9", "1.0.0.10", false)]
		public void VersionsCompareByNumberPartByPart(string strFileVersion, string strServerVersion, bool bCurrent)
		{
			object launcher = FormatterServices.GetUninitializedObject(typeof(frmQuavaTia));
			object result = typeof(frmQuavaTia).GetMethod("CompareVersion", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(launcher, new object[] { strFileVersion, strServerVersion });
			Assert.Equal(bCurrent, result);
		}
	}
}
