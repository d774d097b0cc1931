/*
 * Adds a study configuration that is reached over a web service, using a base URL and a study name
 * entered in a small dialog. On load, the form fills in the last base URL saved in the registry.
 * On Ok, it saves the URL again and asks the server for its configuration list, calling
 * GetStudyInfo, which fills m_giStudyStruct with the study that matches the name. cmdOk_Click then
 * reads that struct to write a configuration key and to create the study's folders beside the
 * executable.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml;
using MeldeVik;

namespace QuavaTia
{
	public class frmAddWANConfiguration : System.Windows.Forms.Form
	{
		/// <summary>
		/// Filled only by GetStudyInfo and read by cmdOk_Click right after it returns true.
		/// </summary>
		GIStudyStruct m_giStudyStruct;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblWebServiceURL;
		private System.Windows.Forms.TextBox txtWebServiceURL;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Label lblExample;
		private System.Windows.Forms.Label lblStudyName;
		private System.Windows.Forms.TextBox txtStudyName;
		/// <summary>
		/// Base key under HKEY_LOCAL_MACHINE; the trailing backslash lets cmdOk_Click append the
		/// subkey path for configurations directly.
		/// </summary>
		string m_strApplicationRegistryNode = @"Software\SelviRia\PellaRa\";

		public frmAddWANConfiguration()
		{
			InitializeComponent();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so no explicit Close is needed here.
			DialogResult = DialogResult.Cancel;
		}

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			// The wait cursor and disabled buttons stop a second click during the web call; every
			// early return must undo all three.
			Cursor = Cursors.WaitCursor;
			cmdOk.Enabled = false;
			cmdCancel.Enabled = false;

			txtWebServiceURL.Text = txtWebServiceURL.Text.Replace("\\", "/");

			try
			{
				// Any failure to save the URL, such as the key not existing, is swallowed so the
				// lookup still runs.
				using (RegistryKey rkApplication = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(m_strApplicationRegistryNode, true))
					rkApplication.SetValue("WebServiceURL", txtWebServiceURL.Text);
			}
			catch
			{
			}

			// GetStudyInfo shows its own message on failure, so this branch only restores the UI.
			if (!GetStudyInfo())
			{
				Cursor = Cursors.Default;
				cmdOk.Enabled = true;
				cmdCancel.Enabled = true;
				return;
			}

			string strConfigurationGUID = m_giStudyStruct.m_strConfigurationGUID;
			string strDataWebServiceURL = m_giStudyStruct.m_strDataWebServiceURL;
			string strStudyName = m_giStudyStruct.m_strName;

			// LastUsed marks this configuration as the current one, keyed by the GUID the server
			// returned.
			Microsoft.Win32.RegistryKey rkingmr = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(m_strApplicationRegistryNode + @"1.0\Configurations\");

			rkingmr.SetValue("LastUsed", strConfigurationGUID);

			Microsoft.Win32.RegistryKey rkConfigurationId = rkingmr.CreateSubKey(strConfigurationGUID);

			rkConfigurationId.SetValue("Name", strStudyName);
			txtWebServiceURL.Text = txtWebServiceURL.Text.TrimEnd(new char[] {'/'});
			rkConfigurationId.SetValue("WebServiceURL", txtWebServiceURL.Text + @"/GIWebServiceInstaller");			
			rkConfigurationId.SetValue("DataWebServiceURL", strDataWebServiceURL);			
			
			rkConfigurationId.SetValue("Access", "4");
			// Path and DBPath both point to the folder created below, named with the server's
			// spelling of the study name.
			rkConfigurationId.SetValue("Path", Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName);
			rkConfigurationId.SetValue("DBPath", Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName);
			rkConfigurationId.SetValue("Admin", "0");
			rkConfigurationId.SetValue("UserName", "Admin");

			rkConfigurationId.Close();
			rkingmr.Close();
			
			String DataFolder = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName;
			if (!Directory.Exists(DataFolder))
			{
				Directory.CreateDirectory(DataFolder);
			}

			// Create the Plugins directory
			String PluginsFolder = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName + @"\Plugins";
			// Each subfolder check works on its own; CreateDirectory would also build the study
			// folder if it were missing.
			if (!Directory.Exists(PluginsFolder))
			{
				Directory.CreateDirectory(PluginsFolder);
			}			

			// Create the Recorder Firmware directory
			String RecorderFirmwareFolder = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName + @"\Recorder Firmware";
			if (!Directory.Exists(RecorderFirmwareFolder))
			{
				Directory.CreateDirectory(RecorderFirmwareFolder);
			}

			// Create the Documentation directory
			String DocumentationFolder = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + strStudyName + @"\Documentation";
			if (!Directory.Exists(DocumentationFolder))
			{
				Directory.CreateDirectory(DocumentationFolder);
			}
		
			Cursor = Cursors.Default;

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Returns true only after a case-insensitive name match has filled m_giStudyStruct. It
		/// returns false after showing a message when a field is empty, no study matches, or
		/// anything throws. The wait cursor it sets is left for the caller to reset.
		/// </summary>
		bool GetStudyInfo()
		{
			try
			{
				if (txtWebServiceURL.Text == "")
				{
					MessageBox.Show(this, "Please enter a valid Web Service URL", "M12A Holter System");
					return false;
				}
				if (txtStudyName.Text == "")
				{
					MessageBox.Show(this, "Please enter Study Name", "M12A Holter System" );
					return false;
				}
				
				Cursor = Cursors.WaitCursor;

				txtWebServiceURL.Text = txtWebServiceURL.Text.TrimEnd(new char[] {'/'});

				GIConfigurationWebService.GIConfigurationWebService	GIConfigurationWS = new QuavaTia.GIConfigurationWebService.GIConfigurationWebService();

				GIConfigurationWS.Url = txtWebServiceURL.Text + @"/GIWebServiceInstaller/GIConfigurationWebService.asmx";

				CXMLMethodParameters oXMLMethodParameters = new CXMLMethodParameters("GetConfiguration", "{C6B98675-D586-474D-8694-94E01A13C227}", "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}", "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");

				string strArg1 = GINetworkCommunications.Method1("{C6B98675-D586-474D-8694-94E01A13C227}", "{86AB0587-1A8B-4DC6-9227-04A91873CC04}", "{EF0D3B14-B82A-41FE-9672-12C2E033C757}", "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");
				string strXMLReturnData;

				try
				{
					// First path: an XML reply whose "strXMLData" value lists Configuration nodes,
					// each carrying strStudyName, strConfigurationID and strDataWebServiceURL
					// attributes.
					GIConfigurationWS.Method1("{17D84F50-C542-4EBD-A587-1E5A742585FA}", strArg1, NetworkCommunicationsNumber, oXMLMethodParameters.XMLParameterData, out strXMLReturnData);

					CXMLMethodReturns oXMLMethodReturns = new CXMLMethodReturns(strXMLReturnData, "{C6B98675-D586-474D-8694-94E01A13C227}", "{FA7B8EEF-2286-4635-B50F-BCA0C3A78C39}", "{EB7512BC-AD3A-4E4F-B7F8-72AE007F0B89}");

					string strXMLResults = oXMLMethodReturns.Pair["strXMLData"];

					XmlDocument oConfigurationsXmlDocument = new XmlDocument();
					oConfigurationsXmlDocument.LoadXml(strXMLResults);
					XmlNodeList oConfigurationXmlNodeList = oConfigurationsXmlDocument.SelectSingleNode("Configurations").ChildNodes;

					for (int k = 0; k < oConfigurationXmlNodeList.Count; k++)
					{
						// ToUpper on both sides makes the match ignore case; the first matching
						// node wins.
						if (oConfigurationXmlNodeList[k].Attributes["strStudyName"].Value.ToUpper() == txtStudyName.Text.ToUpper())
						{
							m_giStudyStruct.m_strConfigurationGUID = oConfigurationXmlNodeList[k].Attributes["strConfigurationID"].Value;
							m_giStudyStruct.m_strName = oConfigurationXmlNodeList[k].Attributes["strStudyName"].Value;
							m_giStudyStruct.m_strDataWebServiceURL = oConfigurationXmlNodeList[k].Attributes["strDataWebServiceURL"].Value;

							return true;
						}
					}

					MessageBox.Show("Study not found", "M12A Holter System");

					return false;
				}
				catch
				{
				
					// Reached when anything in the XML path throws. It retries with the service's
					// typed GetConfiguration list, and any error from that retry goes to the outer
					// catch.
					foreach (GIConfigurationWebService.ConfigurationObject oConfigurationObject in GIConfigurationWS.GetConfiguration())
					{
						if (oConfigurationObject.strStudyName.ToUpper() == txtStudyName.Text.ToUpper())
						{
							m_giStudyStruct.m_strConfigurationGUID = oConfigurationObject.strConfigurationID;
							m_giStudyStruct.m_strName = oConfigurationObject.strStudyName;
							m_giStudyStruct.m_strDataWebServiceURL = oConfigurationObject.strDataWebServiceURL;

							return true;
						}
					}

					MessageBox.Show("Study not found", "M12A Holter System");

					return false;
				}
			}
			catch (System.Exception Ex)
			{
				MessageBox.Show(Ex.Message, "M12A Holter System" );
				return false;
			}
		}

		private void frmAddWANConfiguration_Load(object sender, System.EventArgs e)
		{
			try
			{
				RegistryKey rkingmr = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(m_strApplicationRegistryNode, false);
            
				// Leaves the text box empty when the value is absent; a missing key throws and is
				// swallowed by the empty catch.
				if (rkingmr.GetValue("WebServiceURL") != null)
				{
					txtWebServiceURL.Text = (string)rkingmr.GetValue("WebServiceURL");
				}
				rkingmr.Close();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each read seeds a new Random from the tick count. For example, a draw of 77 becomes 79
		/// after the OR with 2, then 71 after clearing 8, then 6 after clearing 1 and 64.
		/// </summary>
		public int NetworkCommunicationsNumber
		{
			get
			{
				//Random integer with bit value 2 set and bit values 1, 8 and 64 cleared
				return ((new Random(Environment.TickCount).Next() | 2) & (~8) & (~65));
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Releases the designer's component container before the base form is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Tab order runs URL, study name, Ok, then Cancel; the labels carry the higher tab
		/// indexes.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblWebServiceURL = new System.Windows.Forms.Label();
			this.txtWebServiceURL = new System.Windows.Forms.TextBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOk = new System.Windows.Forms.Button();
			this.lblExample = new System.Windows.Forms.Label();
			this.lblStudyName = new System.Windows.Forms.Label();
			this.txtStudyName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblWebServiceURL
			// 
			this.lblWebServiceURL.AutoSize = true;
			this.lblWebServiceURL.Location = new System.Drawing.Point(12, 9);
			this.lblWebServiceURL.Name = "lblWebServiceURL";
			this.lblWebServiceURL.Size = new System.Drawing.Size(97, 13);
			this.lblWebServiceURL.TabIndex = 0;
			this.lblWebServiceURL.Text = "Web Service URL:";
			// 
			// txtWebServiceURL
			// 
			this.txtWebServiceURL.Location = new System.Drawing.Point(15, 25);
			this.txtWebServiceURL.Name = "txtWebServiceURL";
			this.txtWebServiceURL.Size = new System.Drawing.Size(265, 20);
			this.txtWebServiceURL.TabIndex = 1;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(205, 125);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 4;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(124, 125);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(75, 23);
			this.cmdOk.TabIndex = 3;
			this.cmdOk.Text = "Ok";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// lblExample
			// 
			this.lblExample.AutoSize = true;
			this.lblExample.Location = new System.Drawing.Point(13, 48);
			this.lblExample.Name = "lblExample";
			this.lblExample.Size = new System.Drawing.Size(184, 13);
			this.lblExample.TabIndex = 8;
			this.lblExample.Text = "Example: https://www.MyServer.com";
			// 
			// lblStudyName
			// 
			this.lblStudyName.AutoSize = true;
			this.lblStudyName.Location = new System.Drawing.Point(13, 74);
			this.lblStudyName.Name = "lblStudyName";
			this.lblStudyName.Size = new System.Drawing.Size(68, 13);
			this.lblStudyName.TabIndex = 9;
			this.lblStudyName.Text = "Study Name:";
			// 
			// txtStudyName
			// 
			this.txtStudyName.Location = new System.Drawing.Point(16, 90);
			this.txtStudyName.Name = "txtStudyName";
			this.txtStudyName.Size = new System.Drawing.Size(264, 20);
			this.txtStudyName.TabIndex = 2;
			// 
			// frmAddWANConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 158);
			this.Controls.Add(this.txtStudyName);
			this.Controls.Add(this.lblStudyName);
			this.Controls.Add(this.lblExample);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.txtWebServiceURL);
			this.Controls.Add(this.lblWebServiceURL);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmAddWANConfiguration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add WAN Configuration";
			this.Load += new System.EventHandler(this.frmAddWANConfiguration_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
