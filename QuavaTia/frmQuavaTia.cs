using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Xml;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Text;
using System.Security.Cryptography;
using System.Net;
using MeldeVik;
using GIEcgWebService = MeldeVik.GIEcgWebService;
    
namespace QuavaTia
{
	public class frmQuavaTia : System.Windows.Forms.Form
	{
		private bool m_bLaunchOffline, m_bOverRideOffline;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.ComboBox cboStudyList;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblSelectStudy;
        private System.Windows.Forms.Button cmdConnect;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button cmdRemove;
        private CGIMutex m_Mutex = new CGIMutex();
        private bool m_bDoNotContinue = false;

		public frmQuavaTia()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        private void cmdConnect_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            string strApplicationPath = ((GIStudyStruct)cboStudyList.SelectedItem).m_strApplicationPath;
            ConfirmBackSlash(ref strApplicationPath);
            if (false == m_bOverRideOffline)
            {
                checkServer();
            }
            if (m_bDoNotContinue == true)
            {
                return;
            }
            if (((GIStudyStruct)cboStudyList.SelectedItem).m_strAccess == "4")
            {
                if (false == m_bLaunchOffline)
                {
                    try
                    {
                        string strLocalFile = Path.Combine(((GIStudyStruct)cboStudyList.SelectedItem).m_strApplicationPath, "GIHash.xml");
                        string strLocalPluginsFile = Path.Combine(((GIStudyStruct)cboStudyList.SelectedItem).m_strApplicationPath, "Plugins\\GIPlugins.xml");

                        GIEcgWebService.GIDataWebServiceWse webSvcGIData = new GIEcgWebService.GIDataWebServiceWse();
                        webSvcGIData.Url = ((GIStudyStruct)cboStudyList.SelectedItem).m_strDataWebServiceURL + "/GIDataWebService.asmx";
                        webSvcGIData.Credentials = CredentialCache.DefaultCredentials;

                        string strServerHash = webSvcGIData.CheckFileHash(this.ApplicationData(((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID), "GIHash.xml", GIEcgWebService.eFolder.eApp);
                        string strServerPluginsHash = "";
                        if (webSvcGIData.IsFileExists(this.ApplicationData(((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID), "GIPlugins.xml", GIEcgWebService.eFolder.ePlugins))
                        {
                            strServerPluginsHash = webSvcGIData.CheckFileHash(this.ApplicationData(((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID), "GIPlugins.xml", GIEcgWebService.eFolder.ePlugins);
                        }
                        
                        string strClientHash = "";
                        string strClientPluginsHash = "";

                        if (File.Exists(strLocalFile))
                        {
                            System.Security.Cryptography.MD5CryptoServiceProvider crypt = new System.Security.Cryptography.MD5CryptoServiceProvider();
                            byte[] hash;
                            using (System.IO.FileStream file = new System.IO.FileStream(strLocalFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 4096))
                            {
                                hash = crypt.ComputeHash(file);
                            }
                            strClientHash = System.BitConverter.ToString(hash);
                        }
                        if (File.Exists(strLocalPluginsFile))
                        {
                            System.Security.Cryptography.MD5CryptoServiceProvider crypt = new System.Security.Cryptography.MD5CryptoServiceProvider();
                            byte[] hash;
                            using (System.IO.FileStream file = new System.IO.FileStream(strLocalPluginsFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 4096))
                            {
                                hash = crypt.ComputeHash(file);
                            }
                            strClientPluginsHash = System.BitConverter.ToString(hash);
                        }

                        if ((strClientHash != strServerHash) || (strClientPluginsHash != strServerPluginsHash))
                        {
                            frmUpgradeApplication objFrmUpgradeApplication = new frmUpgradeApplication();
                            objFrmUpgradeApplication.m_strDataWebServiceURL = ((GIStudyStruct)cboStudyList.SelectedItem).m_strDataWebServiceURL + "/GIDataWebService.asmx";
                            objFrmUpgradeApplication.m_strConfigID = ((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID;
                            objFrmUpgradeApplication.m_strApplicationFolder = strApplicationPath;

                            if (strClientHash != strServerHash)
                            {
                                objFrmUpgradeApplication.m_bDownloadApplication = true;
                            }
                            else
                            {
                                objFrmUpgradeApplication.m_bDownloadApplication = false;
                            }
                            if (strClientPluginsHash != strServerPluginsHash)
                            {
                                objFrmUpgradeApplication.m_bDownloadPlugins = true;
                            }
                            else
                            {
                                objFrmUpgradeApplication.m_bDownloadPlugins = false;
                            }

                            if (DialogResult.OK != objFrmUpgradeApplication.ShowDialog(this))
                            {
                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show(ex.Message, "M12A Holter System");
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
            }
            else
            {
                MessageBox.Show("Invalid Configuration, Please contact customer support", "M12A Holter System");
                this.Cursor = Cursors.Default;
                return;
            }

            RegisterApplicationFiles();
            
            RegistryKey LMregkey = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\", true);
            string strConfigGUID = ((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID;
            LMregkey.SetValue("LastUsed", strConfigGUID);

            string strInstallationFile = Path.Combine(strApplicationPath, "GIHash.xml");
            if (false == File.Exists(strInstallationFile))
            {
                if (false == m_bLaunchOffline)
                {
                    if (DialogResult.Yes == MessageBox.Show("Software Validation Failed, Do you wish to upgrade?", "M12A Holter System", MessageBoxButtons.YesNo))
                    {
                        if (false == upgradeSoftware(strApplicationPath))
                        {
                            this.Cursor = Cursors.Default;
                            return;
                        }
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Software Validation Failed. Offline Mode cannot check back to the server. Please Try again later.", "M12A Holter System");
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strInstallationFile);
            XmlNodeList nodes = doc.SelectSingleNode("Hash").ChildNodes;
            bool bHashMatch = true;

            for (int inx = 0; inx < nodes.Count; inx++)
            {
                string strFullPath = Path.Combine(strApplicationPath, nodes[inx].Attributes["filename"].Value);
                string strHash = nodes[inx].Attributes["hash"].Value;

                if (false == File.Exists(strFullPath))
                {
                    bHashMatch = false;
                    break;
                }
                else
                {
                    System.Security.Cryptography.MD5CryptoServiceProvider crypt = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] hash;
                    using (System.IO.FileStream file = new System.IO.FileStream(strFullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 4096))
                    {
                        hash = crypt.ComputeHash(file);
                    }
                    if (System.BitConverter.ToString(hash) != strHash)
                    {
                        bHashMatch = false;
                        break;
                    }
                }
            }
            if (false == bHashMatch)
            {
                if (DialogResult.Yes == MessageBox.Show("Software Validation Failed, Do you wish to upgrade?", "M12A Holter System", MessageBoxButtons.YesNo))
                {
                    if (false == upgradeSoftware(strApplicationPath))
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            // Check all server files to see if they are up to date
            if (false == VerifyComponentIntegrity())
            {
                this.Cursor = Cursors.Default;
                return;
            }
            
            // Start the client main application
            Process application = new Process();
            application.StartInfo.FileName = strApplicationPath + "PellaRaSystem.exe";
            application.StartInfo.Arguments = ((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID + " " + m_bLaunchOffline.ToString();
            // Started directly, not through the shell, which under Mono cannot resolve the backslash path.
            application.StartInfo.UseShellExecute = false;
            application.Start();
            
            this.Cursor = Cursors.Default;
            Close();
        }
		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuavaTia));
            this.lblProductName = new System.Windows.Forms.Label();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.cboStudyList = new System.Windows.Forms.ComboBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.lblSelectStudy = new System.Windows.Forms.Label();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(0, 0);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(367, 45);
            this.lblProductName.TabIndex = 1;
            this.lblProductName.Text = "M12A Enterprise Holter System Client";
            this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(12, 55);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(83, 23);
            this.cmdBrowse.TabIndex = 4;
            this.cmdBrowse.Text = "Add Study";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cboStudyList
            // 
            this.cboStudyList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStudyList.FormattingEnabled = true;
            this.cboStudyList.Location = new System.Drawing.Point(12, 28);
            this.cboStudyList.Name = "cboStudyList";
            this.cboStudyList.Size = new System.Drawing.Size(256, 21);
            this.cboStudyList.Sorted = true;
            this.cboStudyList.TabIndex = 1;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(274, 55);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlMain.Controls.Add(this.cmdRemove);
            this.pnlMain.Controls.Add(this.cmdBrowse);
            this.pnlMain.Controls.Add(this.cboStudyList);
            this.pnlMain.Controls.Add(this.lblSelectStudy);
            this.pnlMain.Controls.Add(this.cmdCancel);
            this.pnlMain.Controls.Add(this.cmdConnect);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 49);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(371, 88);
            this.pnlMain.TabIndex = 8;
            // 
            // cmdRemove
            // 
            this.cmdRemove.Location = new System.Drawing.Point(101, 55);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(75, 23);
            this.cmdRemove.TabIndex = 5;
            this.cmdRemove.Text = "Remove";
            this.cmdRemove.UseVisualStyleBackColor = true;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // lblSelectStudy
            // 
            this.lblSelectStudy.AutoSize = true;
            this.lblSelectStudy.Location = new System.Drawing.Point(9, 12);
            this.lblSelectStudy.Name = "lblSelectStudy";
            this.lblSelectStudy.Size = new System.Drawing.Size(70, 13);
            this.lblSelectStudy.TabIndex = 0;
            this.lblSelectStudy.Text = "Select Study:";
            // 
            // cmdConnect
            // 
            this.cmdConnect.Location = new System.Drawing.Point(274, 26);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(75, 23);
            this.cmdConnect.TabIndex = 3;
            this.cmdConnect.Text = "Ok";
            this.cmdConnect.UseVisualStyleBackColor = true;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTop.Controls.Add(this.lblProductName);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(371, 49);
            this.pnlTop.TabIndex = 7;
            // 
            // frmQuavaTia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 137);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmQuavaTia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "M12A Enterprise";
            this.Load += new System.EventHandler(this.frmQuavaTia_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }		
        #endregion

        private bool VerifyComponentIntegrity()
        {
            string strAppPath = ((GIStudyStruct)cboStudyList.SelectedItem).m_strApplicationPath;            
            string strServerVersioningFile = Path.Combine(strAppPath, "GIVersioning.xml");
            if (false == File.Exists(strServerVersioningFile))
            {
                return true;
            }

            XmlDocument objServerDoc = new XmlDocument();
            objServerDoc.Load(strServerVersioningFile);
            XmlNode objVersions = objServerDoc.SelectSingleNode("Versioning").SelectSingleNode("PellaRaSystem");
            string strServerApplication = Path.Combine(strAppPath, "PellaRaSystem.exe");
            
            if (objVersions == null)
            {
                return true;
            }
            string strDBVersion = objVersions.SelectSingleNode("QuavaTia").Attributes["version"].Value;

            if (false == CompareVersion(Application.ProductVersion, strDBVersion))
            {
                MessageBox.Show("Please install the latest application launcher to continue", "M12A Holter System");
                return false;
            }
            string strFTPVersion = objVersions.SelectSingleNode("NorveRia").Attributes["version"].Value;
            FileVersionInfo objFTPVersion = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, "NorveRia\\NorveRia.exe"));
            if (false == CompareVersion(objFTPVersion.FileVersion, strFTPVersion))
            {
                MessageBox.Show("Please install the latest file transfer service to continue", "M12A Holter System");
                return false;
            }

            return true;
        }
		
		/// <summary>
		/// Compare Version from DB with that of configuration
		/// </summary>
		/// <param name="strFileVersion"></param>
		/// <param name="strDBVersion"></param>
		/// <returns></returns>
		private bool CompareVersion(string strFileVersion, string strDBVersion)
		{
			
			int iStart = 0, iEnd = 0, iStart1 = 0, iEnd1 = 0;
			
			try
			{
				iEnd = strDBVersion.IndexOf(".",0);
				iEnd1 = strFileVersion.IndexOf(".",0);

				if (Convert.ToInt32(strFileVersion.Substring(0, iEnd1)) < Convert.ToInt32(strDBVersion.Substring(0, iEnd)))
				{
					return false;
				}
				else if (Convert.ToInt32(strFileVersion.Substring(0,iEnd1)) > Convert.ToInt32(strDBVersion.Substring(0, iEnd)))
				{
					return true;
				}

				iStart = iEnd + 1; 
				iStart1 = iEnd1 + 1;

				iEnd = strDBVersion.IndexOf(".",iStart);
				iEnd1 = strFileVersion.IndexOf(".",iStart1);

				if (Convert.ToInt32(strFileVersion.Substring(iStart1, iEnd1 - iStart1)) < Convert.ToInt32(strDBVersion.Substring(iStart, iEnd - iStart)))
				{
					return false;
				}
				else if (Convert.ToInt32(strFileVersion.Substring(iStart1, iEnd1 - iStart1)) > Convert.ToInt32(strDBVersion.Substring(iStart, iEnd - iStart)))
				{
					return true;
				}
				
				iStart = iEnd + 1; 
				iStart1 = iEnd1 + 1;

				iEnd = strDBVersion.IndexOf(".",iStart);
				iEnd1 = strFileVersion.IndexOf(".",iStart1);

				if (Convert.ToInt32(strFileVersion.Substring(iStart1, iEnd1 - iStart1)) < Convert.ToInt32(strDBVersion.Substring(iStart, iEnd - iStart)))
				{
					return false;
				}
				else if (Convert.ToInt32(strFileVersion.Substring(iStart1, iEnd1 - iStart1)) > Convert.ToInt32(strDBVersion.Substring(iStart, iEnd - iStart)))
				{
					return true;
				}

				iStart = iEnd + 1; 
				iStart1 = iEnd1 + 1;
				
				if (Convert.ToInt32(strFileVersion.Substring(iStart1, strFileVersion.Length - iStart1)) < Convert.ToInt32(strDBVersion.Substring(iStart, strDBVersion.Length - iStart)))
				{
					return false;
				}
			}
			catch (System.Exception objExp)
			{
				MessageBox.Show(objExp.Message, "M12A Holter System");			
				return false;
			}

			return true;
		}
        public void RegisterApplicationFiles()
        {    
        }

        private void ConfirmBackSlash(ref string strPath)
        {
            try
            {
                if (strPath.Length > 0)
                {
                    strPath = strPath.Trim();

                    if ("\"" == strPath.Substring(strPath.Length - 1, 1))
                    {
                        strPath = strPath.Substring(0, strPath.Length - 1);
                    }
                    if (@"\" != strPath.Substring(strPath.Length - 1, 1))
                    {
                        strPath = strPath + @"\";
                    }
                }

            }
            catch
            {
            }

        }
	
	#region Key Press
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.H))
            {
                MessageBox.Show("Application Version: " + Application.ProductVersion, "M12A Enterprise Holter System");
                return true;
            }
            else if (keyData == (Keys.Control | Keys.O))
            {
                if (true == m_bLaunchOffline)
                {
                    m_bLaunchOffline = false;
                    m_bOverRideOffline = false;
                    MessageBox.Show("Application will be launched in ONLINE mode", "M12A Enterprise Holter System");
                    return true;
                }
                else
                {
                    m_bLaunchOffline = true;
                    m_bOverRideOffline = true;
                    MessageBox.Show("Application will be launched in OFFLINE mode", "M12A Enterprise Holter System");
                    return true;
                }
            }
            return false;
        }
        #endregion // Key Press
		
        private void frmQuavaTia_Load(object sender, System.EventArgs e)
        {
            Control.CheckForIllegalCrossThreadCalls = false;

            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa", true);

            string strPath = Path.GetDirectoryName(Application.ExecutablePath);
            ConfirmBackSlash(ref strPath);
            regkey.SetValue("FileTransferPath", strPath);

            LoadConfigurationKey();

			this.Text = "M12A Enterprise Holter System";
        }
		
		/// <summary>
		/// Load the list of configuration and the one configuration is highlighted
		/// </summary>
        public void LoadConfigurationKey()
        {
            try
            {
                cboStudyList.Items.Clear();

                RegistryKey regkeyConfigurations = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\");
                string strLastUsedGUID = "";

                if (regkeyConfigurations != null)
                {
                    if (null != regkeyConfigurations.GetValue("LastUsed"))
                    {
                        strLastUsedGUID = (string)regkeyConfigurations.GetValue("LastUsed");
                    }
                    string[] strConfigurations = regkeyConfigurations.GetSubKeyNames();
                    for (int inx = 0; inx < strConfigurations.Length; ++inx)
                    {
                        GIStudyStruct objGIStudy = new GIStudyStruct();
                        RegistryKey regkeyConfig = regkeyConfigurations.OpenSubKey(strConfigurations[inx]);
                        if (regkeyConfig.GetValue("Name") != null)
                        {
                            objGIStudy.m_strName = (string)regkeyConfig.GetValue("Name");
                            objGIStudy.m_strLastUser = (string)regkeyConfig.GetValue("UserName");
                            objGIStudy.m_strApplicationPath = (string)regkeyConfig.GetValue("Path");
                            objGIStudy.m_strAccess = (string)regkeyConfig.GetValue("Access");
                            objGIStudy.m_strDBName = (string)regkeyConfig.GetValue("DBName");
                            objGIStudy.m_strConfigurationGUID = strConfigurations[inx];
                            objGIStudy.m_strDataWebServiceURL = (string)regkeyConfig.GetValue("DataWebServiceURL");
                            try
                            {
                                objGIStudy.m_dtLastOnlineLogin = DateTime.Parse((string)regkeyConfig.GetValue("LastFullDisclosureTime", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                            }
                            catch { }
                            objGIStudy.m_iNumberOfOfflineLoginLeft = Convert.ToInt32(regkeyConfig.GetValue("NumberOfReportsProcessed", 50));

                            if (objGIStudy.m_strAccess == "4")
                            {
                                cboStudyList.Items.Add(objGIStudy);
                            }
                        }
                    }
                    if (cboStudyList.Items.Count > 0)
                    {
                        cmdConnect.Enabled = true;
                        cboStudyList.Enabled = true;
                        cboStudyList.SelectedIndex = 0;
                        for (int inx = 0; inx < cboStudyList.Items.Count; ++inx)
                        {
                            if (((GIStudyStruct)cboStudyList.Items[inx]).m_strConfigurationGUID == strLastUsedGUID)
                            {
                                cboStudyList.SelectedIndex = inx;
                                break;
                            }
                        }
                    }
                }
                if ((regkeyConfigurations == null) ||
                    (cboStudyList.Items.Count == 0))
                {
                    cmdConnect.Enabled = false;
                    cboStudyList.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmdBrowse_Click(object sender, System.EventArgs e)
        {
            if (true == IsServerAppInstalled())
            {
                MessageBox.Show("Detected M12A Enterprise Holter System Server installation. Please uninstall to continue.", "M12A Holter System");
                return;
            }
            
            frmAddWANConfiguration objFrmAddWANConfiguration = new frmAddWANConfiguration();
            if (DialogResult.OK == objFrmAddWANConfiguration.ShowDialog())
            {
                LoadConfigurationKey();
            }
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void cmdRemove_Click(object sender, System.EventArgs e)
        {
            if (cboStudyList.Items.Count == 0)
            {
                return;
            }

            if (true == IsServerAppInstalled())
            {
                MessageBox.Show("Detected M12A Enterprise Holter System Server installation. Please uninstall to continue.", "M12A Holter System");
                return;
            }

            if (true == IsPendingTransferForStudy(((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID))
            {
                return;
            }

            if (DialogResult.Yes == MessageBox.Show("Are you sure you want to remove the selected study?", "M12A Holter System", MessageBoxButtons.YesNo))
            {
                RegistryKey regkeyConfigurations = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\", true);
                regkeyConfigurations.DeleteSubKey(((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID, false);
                LoadConfigurationKey();
            }
        }

        private bool IsServerAppInstalled()
        {
            bool bFound = false;

            RegistryKey objUninstallKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            if (objUninstallKey != null)
            {
                string[] astrSubKeyNames = objUninstallKey.GetSubKeyNames();
                foreach (string subKeyName in astrSubKeyNames)
                {
                    RegistryKey objUninstallProductKey = objUninstallKey.OpenSubKey(subKeyName);
                    string strDisplayName = objUninstallProductKey.GetValue("DisplayName") as string;
                    if ((strDisplayName != null) && (false == bFound))
                    {
                        if (true == strDisplayName.Equals("M12A Enterprise Holter System Server"))
                        {
                            bFound = true;
                            break;
                        }
                    }
                }
            }

            return bFound;
        }

        private bool IsPendingTransferForStudy(string strConfigID)
        {
            try
            {
                m_Mutex.WaitOne();

                RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa", false);
                if (objRegistryKey.GetValue("FileTransferPath") != null)
                {
                    StreamReader srFile = new StreamReader(Path.Combine((string)objRegistryKey.GetValue("FileTransferPath"), "FileTransfer.xml"));

                    if (srFile.ReadToEnd().Contains(strConfigID))
                    {
                        srFile.Close();
                        m_Mutex.ReleaseMutex();
                        MessageBox.Show("Study has pending uploads, please complete before removing study", "M12A Holter System");
                        return true;
                    }
                    srFile.Close();
                }

                m_Mutex.ReleaseMutex();
            }
            catch
            {
                MessageBox.Show("Study could not be removed, please try again", "M12A Holter System");
                m_Mutex.ReleaseMutex();
                return true;
            }

            return false;
        }

        public string ApplicationData(string strConfigID)
        {
            string strInfo = "{00000000-0000-0000-0000-000000000000};" + strConfigID;
            return Encrypt(strInfo, "PASSWORD_PLACEHOLDER");
        }

        //Encrypting a block of data 
        public byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            //Create A Memory Stream
            MemoryStream ms = new MemoryStream();

            //Create our Symmetric Algorithm Object 
            //Rijndael/AES Block Cipher 
            Rijndael alg = Rijndael.Create();

            //set the Key and Intilization Vector (IV) 
            alg.Key = Key;
            alg.IV = IV;

            //Create a crypto stream writing to our memory stream 
            //converting clear data into encrypted data 
            CryptoStream encStream = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);

            //write out our info 
            encStream.Write(clearData, 0, clearData.Length);

            //close the stream 
            encStream.Close();

            //return byte array for encrypted data in memory stream 
            return ms.ToArray();
        }

        //Encrypt a string based on a password. 
        public string Encrypt(string clearText, string Password)
        {
            //Convert plain text to byte array 
            byte[] clearData = Encoding.Unicode.GetBytes(clearText);

            // Forces the key byte array and initialization vector to be a constant size 
            //Create our Derive Bytes Object using our Password and Salt 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, new byte[]{0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                                                0x00, 0x00, 0x00, 0x00});

            //return encrypted data 
            return Convert.ToBase64String(Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16)));
        }

        private void checkServer()
        {

            try
            {
                GIEcgWebService.GIDataWebServiceWse webSvcGIData = new GIEcgWebService.GIDataWebServiceWse();
                webSvcGIData.Url = ((GIStudyStruct)(cboStudyList.SelectedItem)).m_strDataWebServiceURL + "/GIDataWebService.asmx";
                webSvcGIData.Credentials = CredentialCache.DefaultCredentials;

                string strPath;
                webSvcGIData.CheckServerStatus(ApplicationData(((GIStudyStruct)(cboStudyList.SelectedItem)).m_strConfigurationGUID), out strPath);


                RegistryKey regkeyConfiguration = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\" + ((GIStudyStruct)(cboStudyList.SelectedItem)).m_strConfigurationGUID, true);
                if (regkeyConfiguration != null)
                {
                    regkeyConfiguration.SetValue("LastFullDisclosureTime", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    regkeyConfiguration.SetValue("NumberOfReportsProcessed", 50);
                    regkeyConfiguration.Close();
                    regkeyConfiguration = null;
                }
                m_bDoNotContinue = false;
            }
            catch (Microsoft.Web.Services3.ResponseProcessingException)
            {
                MessageBox.Show("Could not connect to the server. Please confirm that your computer time is correct.", "M12A Holter System");
                m_bDoNotContinue = true;
                return;
            }
            catch
            {
                int iDays = 0;
                int iOfflineLogins = 0;
                RegistryKey regkeyConfiguration = Registry.LocalMachine.OpenSubKey(@"Software\SelviRia\PellaRa\1.0\Configurations\" + ((GIStudyStruct)(cboStudyList.SelectedItem)).m_strConfigurationGUID, true);

                if (regkeyConfiguration != null)
                {
                    DateTime currentTime = DateTime.Now;
                    DateTime savedTime = DateTime.Parse((string)regkeyConfiguration.GetValue("LastFullDisclosureTime", currentTime.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                    iOfflineLogins = Convert.ToInt32(regkeyConfiguration.GetValue("NumberOfReportsProcessed", 50));
                    iDays = (int)((currentTime.Subtract(savedTime)).TotalDays);
                }

                if (iOfflineLogins > 0)
                {
                    string strMessage = "No network access. Would you like to work in offline mode?";
                    strMessage = strMessage + System.Environment.NewLine + System.Environment.NewLine;
                    strMessage = strMessage + "Note: You have " + iOfflineLogins.ToString() + " offline logins remaining. ";
                    if (iDays > 0)
                    {
                        strMessage = strMessage + "It has been " + iDays.ToString() + " day(s) since the last online login";
                    }

                    if (DialogResult.Yes == MessageBox.Show(strMessage, "M12A Holter System", MessageBoxButtons.YesNo))
                    {
                        m_bLaunchOffline = true;
                        m_bDoNotContinue = false;
                        iOfflineLogins--;
                        regkeyConfiguration.SetValue("NumberOfReportsProcessed", iOfflineLogins);
                        regkeyConfiguration.Close();
                        regkeyConfiguration = null;
                    }
                    else
                    {
                        m_bDoNotContinue = true;
                        this.Cursor = Cursors.Default;
                        regkeyConfiguration.Close();
                        regkeyConfiguration = null;
                        return;
                    }
                }
                else
                {
                    regkeyConfiguration.Close();
                    regkeyConfiguration = null;
                    MessageBox.Show("Could not connect to the server. Offline mode not supported since you have exceeded 50 offline logins", "M12A Holter System");
                    m_bDoNotContinue = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private bool upgradeSoftware(string strAppPath)
        {
            frmUpgradeApplication objFrmUpgradeApplication = new frmUpgradeApplication();
            objFrmUpgradeApplication.m_strDataWebServiceURL = ((GIStudyStruct)cboStudyList.SelectedItem).m_strDataWebServiceURL + "/GIDataWebService.asmx";
            objFrmUpgradeApplication.m_strConfigID = ((GIStudyStruct)cboStudyList.SelectedItem).m_strConfigurationGUID;
            objFrmUpgradeApplication.m_strApplicationFolder = strAppPath;

            if (DialogResult.OK != objFrmUpgradeApplication.ShowDialog(this))
            {
                this.Cursor = Cursors.Default;
                return false;
            }
            return true;
        }
    }
}
