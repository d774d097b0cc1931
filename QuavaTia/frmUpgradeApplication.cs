using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MeldeVik;
using GIEcgWebService = MeldeVik.GIEcgWebService;

namespace QuavaTia
{
	/// <summary>
	/// Downloads the application (GIHash.xml and each file it names, from eApp) into the
	/// application folder and the plugins (GIPlugins.xml and each file it names, from ePlugins)
	/// into its Plugins folder. Closes with OK once all is downloaded, or with Cancel after it has
	/// reported a failure.
	/// </summary>
	public class frmUpgradeApplication : System.Windows.Forms.Form
	{
		public string m_strDataWebServiceURL = "";
		public string m_strConfigID = "";
		public string m_strApplicationFolder = "";
		// An upgrade that names neither part, after a failed installation check, is of the application.
		public bool m_bDownloadApplication = true;
		public bool m_bDownloadPlugins = false;

		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar prgDownload;

		public frmUpgradeApplication()
		{
			InitializeComponent();
		}

		private void frmUpgradeApplication_Shown(object sender, System.EventArgs e)
		{
			try
			{
				GIEcgWebService.GIDataWebServiceWse webSvcGIData = new GIEcgWebService.GIDataWebServiceWse();
				webSvcGIData.Url = m_strDataWebServiceURL;

				if (m_bDownloadApplication)
				{
					DownloadList(webSvcGIData, "GIHash.xml", GIEcgWebService.eFolder.eApp, m_strApplicationFolder);
				}
				if (m_bDownloadPlugins)
				{
					DownloadList(webSvcGIData, "GIPlugins.xml", GIEcgWebService.eFolder.ePlugins, Path.Combine(m_strApplicationFolder, "Plugins"));
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Upgrade failed: " + ex.Message, "M12A Holter System");
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Downloads the list file, then every file that its children name in their filename
		/// attribute (a path relative to the folder).
		/// </summary>
		private void DownloadList(GIEcgWebService.GIDataWebServiceWse webSvcGIData, string strListFile, GIEcgWebService.eFolder eFolder, string strFolder)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Download(webSvcGIData, strListFile, eFolder, strFolder));
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				Download(webSvcGIData, node.Attributes["filename"].Value, eFolder, strFolder);
			}
		}

		private string Download(GIEcgWebService.GIDataWebServiceWse webSvcGIData, string strFileName, GIEcgWebService.eFolder eFolder, string strFolder)
		{
			lblStatus.Text = "Downloading " + strFileName;
			prgDownload.Value = 0;
			Application.DoEvents();

			string strApplicationData = CGIUtility.ApplicationData(m_strConfigID);
			string strPath = Path.Combine(strFolder, strFileName.Replace('\\', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			long lSize = webSvcGIData.GetFileSize(strApplicationData, strFileName, eFolder);
			using (FileStream fstream = new FileStream(strPath, FileMode.Create, FileAccess.Write))
			{
				long lOffset = 0;
				while (lOffset < lSize)
				{
					int iRead;
					byte[] chunk = webSvcGIData.DownloadChunk(strApplicationData, strFileName, lOffset, 1024000, false, eFolder, out iRead);
					if (iRead == 0)
					{
						throw new IOException(strFileName + " ended before its size");
					}
					fstream.Write(chunk, 0, iRead);
					lOffset += iRead;
					prgDownload.Value = (int)(lOffset * 100 / lSize);
					Application.DoEvents();
				}
			}
			return strPath;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.prgDownload = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 9);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(268, 13);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = "Downloading";
			// 
			// prgDownload
			// 
			this.prgDownload.Location = new System.Drawing.Point(15, 30);
			this.prgDownload.Name = "prgDownload";
			this.prgDownload.Size = new System.Drawing.Size(265, 20);
			this.prgDownload.TabIndex = 1;
			// 
			// frmUpgradeApplication
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 62);
			this.ControlBox = false;
			this.Controls.Add(this.prgDownload);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmUpgradeApplication";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upgrade Application";
			this.Shown += new System.EventHandler(this.frmUpgradeApplication_Shown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
