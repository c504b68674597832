/*
 * Lets the user pick shared settings (comment, default profile, plug-in check boxes) once and
 * apply them to every printer in mparameters.printerPropertyNames. MultiSettingLoad enables or
 * disables each option by driver category and version, then fills the controls from each printer's
 * MultiSetParameters. Apply copies the control values back into every printer's
 * MultiSetParameters. Save and Open move the same values through a zip archive, which is built
 * from or unpacked into a Properties folder under the workspace directory; that folder is deleted
 * afterwards. The default-profile combo box switches between the yes/no entries and the profile
 * names read from a chosen profile file, and its handlers widen the box to fit its longest entry.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using Fenvevo.Core.Services.Configuration;
using Fenvevo.Host.Commonctrl;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;
using log4net;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	public partial class MultiSetting : Form
	{
		/// <summary>
		/// Shared with the caller: it is filled before the form loads, read by MultiSettingLoad,
		/// and written by ButtonApplyClick and the combo handler.
		/// </summary>
		public PrinterInstallParameter mparameters = new PrinterInstallParameter();
		PrinterInstallationController pic = new PrinterInstallationController();
		PrinterInstallParameter parameters = new PrinterInstallParameter();
		BaseHostViewControl baseview = new BaseHostViewControl();
		private string directorypath;
        private string directorypath2;
		private bool fileOpened;
		private bool isLoaded;
		private string openFileName;
		
		/// <summary>
		/// DEFAULT_PROFILE, COMMENT and PLUGIN_KNPM are used as keys in the saved properties. The
		/// color optimizer, PDF output and watermark values are stored under the literal keys in
		/// ButtonSaveSettingClick, not under these constants' values, so the two places must be
		/// kept in step.
		/// </summary>
		public const string DEFAULT_PROFILE = "DefaultProfile";
		public const string COMMENT = "Comment";
		public const string PLUGIN_COLOROPTIMIZER = "PluginColorOptimizer";
		public const string PLUGIN_OUTPUT_TO_PDF = "PluginOutputToPdf";
		public const string PLUGIN_SECURITYWM = "PluginSecurityWatermark";
        public const string PLUGIN_KNPM = "Pluginknpm";
		private string profilepath;

        private log4net.ILog logger = log4net.LogManager.GetLogger("fenvevo.log");

        private System.Windows.Forms.CheckBox cbx_knpm;

		/// <summary>
		/// InitializeComponent must run first because it creates the controls that the next lines
		/// configure.
		/// </summary>
		public MultiSetting()
		{
			InitializeComponent();
			folderBrowserKPX.ShowNewFolderButton  = false;
            // Must follow InitializeComponent so that cbx_knpm exists before its text is replaced.
            SetNetManagerString();
			folderBrowserKPX.RootFolder = System.Environment.SpecialFolder.Personal;
			comboBoxDefault.DropDown += AdjustWidthComboBoxDropDown; 
			checkboxSecurity.CheckedChanged += CheckboxSecurityCheckedChanged;
		}

        /// <summary>
        /// Only in OEM configurations does the knpm check box get its alternative caption;
        /// otherwise the designer text stays.
        /// </summary>
        private void SetNetManagerString()
        {
            if (Configuration.Oem)
            {
                cbx_knpm.Text = StringResources.knpm_oem;
            }
        }  
		
		public string ProfilePath
		{
			get { return profilepath; }
			set { profilepath = value; }
		}
		
		public string Comments
		{
			get { return textBoxComments.Text; }
			set { textBoxComments.Text = value;}
		}
		
		/// <summary>
		/// Returns null when nothing is selected, so callers that call ToString on the selection
		/// need a selection first.
		/// </summary>
		public string Selecteditem
		{
			get { return (string)comboBoxDefault.SelectedItem;}
			set { comboBoxDefault.SelectedItem = value;}
		}
		
		/// <summary>
		/// The setter only swaps the field reference; it does not add the new box to the form's
		/// controls or attach its handlers.
		/// </summary>
		public ComboBox MultiCombo
		{
			get { return comboBoxDefault;}
			set { comboBoxDefault = value;}
		}		
		
		/// <summary>
		/// Runs before the OK dialog result closes the form. Each printer gets the same comment,
		/// profile and plug-in flags; only the shared name and the color result differ per index,
		/// for example index 2 gets the jalrovik string with "2" appended.
		/// </summary>
		void ButtonApplyClick(object sender, EventArgs e)
		{
			mparameters.MultiSet = true;
			for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
			{
				mparameters.printerPropertyNames[i].MultiSetParameters.SharedName = StringResources.jalrovik+i.ToString();
				mparameters.printerPropertyNames[i].MultiSetParameters.AddDrivers = StringResources.no;
				mparameters.printerPropertyNames[i].MultiSetParameters.DefaultValues = StringResources.no;
				mparameters.printerPropertyNames[i].MultiSetParameters.Comment = Comments;
				mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile = Selecteditem;
				// A new PlugInSetting is built for each printer and pointed at the whole parameter
				// set, so that Multi_checkcolor(i) can work out the color value for printer i.
				PlugInSetting plugInSetting = new PlugInSetting(DeviceSettingsHelper.DriverManufacturer.Unknown);
				plugInSetting.plparameters = this.mparameters;
				mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.ColorEnabled = plugInSetting.Multi_checkcolor(i);
				mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.ColorOptimizer = checkboxColorOptimizier.Checked;
				mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.OutputToPDF = checkBoxOutput.Checked;
				mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.SecurityWaterMark = checkboxSecurity.Checked;
                mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.KnpmPlg = cbx_knpm.Checked;
                // Records whether the knpm option was available, so a stored KnpmPlg value can be
                // told apart from one chosen on a disabled box.
                mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.KNPMEnabled = cbx_knpm.Enabled;
			}
		}
		/// <summary>
		/// Returns true as soon as any printer has a KX driver that HostController does not report
		/// as UPD. It returns false for an empty list or when every KX printer is UPD, and
		/// MultiSettingLoad then disables all options.
		/// </summary>
		public bool CheckForUPD()
		{
			foreach (PrinterParameters param in mparameters.printerPropertyNames)
			{
                if (param.DriverCategory == HostController.HostController.EDriverCategory.KX && !HostController.HostController.Instance.IsUPD(param.PrinterName))
                return true;
			}
			return false;
		}


        /// <summary>
        /// Returns true if any KX printer's driver version passes IsVersionUP against the given
        /// version. The 32-bit version is checked when it is non-empty, and the 64-bit version only
        /// otherwise. Non-KX printers and printers with neither version are skipped.
        /// </summary>
        public bool CheckForKXDriver(String version)
        {
            foreach (PrinterParameters param in mparameters.printerPropertyNames)
            {
                if (param.DriverCategory == HostController.HostController.EDriverCategory.KX)
                {
                    if (param.DriverVer_32Bit != null && param.DriverVer_32Bit != "")
                    {
                        if (pic.IsVersionUP(param.DriverVer_32Bit, version) == true)
                            return true;
                    }
                    else if (param.DriverVer_64Bit != null && param.DriverVer_64Bit != "")
                        if (pic.IsVersionUP(param.DriverVer_64Bit, version) == true)
                        return true;
                }
            }
            return false;
        }

		/// <summary>
		/// The checks run in this order and only ever disable controls. For example, a KX driver
		/// that passes the 4.4 and 5.0 checks but fails 5.3 leaves everything enabled except the
		/// knpm box. The Enabled flags set here decide which stored values are restored below and
		/// in ButtonOpenSettingClick.
		/// </summary>
		void MultiSettingLoad(object sender, EventArgs e)
		{
            if (CheckForKXDriver("4.4") == false)
            {
                logger.Debug("HM printer installation multiset not a kx driver");
                checkboxColorOptimizier.Enabled = false;
                checkBoxOutput.Enabled = false;
                checkboxSecurity.Enabled = false;
                comboBoxDefault.Enabled = false;
                cbx_knpm.Enabled = false;
            }
            if (CheckForKXDriver("5.0") == false)
            {
                checkboxColorOptimizier.Enabled = false;
            }
            if (CheckForKXDriver("5.3") == false)
            {
                cbx_knpm.Enabled = false;
            }
			if(CheckForUPD() == false)
			{
                logger.Debug("HM printer installation multiset not a kx driver");
				checkboxColorOptimizier.Enabled = false;
				checkBoxOutput.Enabled = false;
				checkboxSecurity.Enabled = false;
				comboBoxDefault.Enabled = false;
                cbx_knpm.Enabled = false;
			}
			
			// Each printer's values overwrite the controls in turn, so when printers differ, the
			// last printer that has a value is what the form shows.
			for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
			{
				if (mparameters.printerPropertyNames[i].MultiSetParameters.Comment != null)
				{
					Comments = mparameters.printerPropertyNames[i].MultiSetParameters.Comment;
				}
				if (mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile != null && mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile != "")
				{
					if (mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList != null)
					{
						if (MultiCombo.Enabled == true )
						{
                            logger.Debug("HM printer installation multisetprofile:" + mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Count.ToString() + "selected profile:" + mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile);
							// The list is rebuilt as profile names followed by the yes and no
							// entries. FindString matches by prefix and returns -1 when nothing
							// matches, which leaves no selection. Setting SelectedIndex raises
							// ComboBoxDefaultSelectedIndexChanged.
							if (mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Count >0)
							{

								MultiCombo.Items.Clear();
								for (int j = 0; j<mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Count; j++)
								{
									MultiCombo.Items.Add(mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList[j]);
								}
								MultiCombo.Items.Add(StringResources.yes);
								MultiCombo.Items.Add(StringResources.no);
								MultiCombo.SelectedIndex = MultiCombo.FindString(mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile);
								ProfilePath = mparameters.printerPropertyNames[i].MultiSetParameters.Filepath;
								
							}
							else{
								MultiCombo.SelectedIndex = MultiCombo.FindString(mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile);
							}
						}

					}
					else
					MultiCombo.SelectedIndex = MultiCombo.FindString(mparameters.printerPropertyNames[i].MultiSetParameters.SelectedProfile);
				}
				else
				MultiCombo.SelectedIndex = MultiCombo.FindString(StringResources.no);
				// Each box is restored only while enabled, so a disabled option keeps its designer
				// default.
				if (mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue != null)
				{
					if (checkboxColorOptimizier.Enabled == true )
					{
                        logger.Debug("HM printer installation multiset checkboxColorOptimizier" + mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.ColorOptimizer.ToString());
						checkboxColorOptimizier.Checked = mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.ColorOptimizer;
					}
					if (checkBoxOutput.Enabled == true )
					{
                        logger.Debug("HM printer installation multiset checkBoxOutput" + mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.OutputToPDF.ToString());
						checkBoxOutput.Checked = mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.OutputToPDF;
					}
					if (checkboxSecurity.Enabled == true )
					{
                        logger.Debug("HM printer installation multiset SecurityWaterMark" + mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.SecurityWaterMark.ToString());
						checkboxSecurity.Checked = mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.SecurityWaterMark;
					}
                    if (cbx_knpm.Enabled == true)
                    {
                        logger.Debug("HM printer installation multiset SecurityWaterMark" + mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.KnpmPlg.ToString());
                        cbx_knpm.Checked = mparameters.printerPropertyNames[i].MultiSetParameters.MultiPlugInValue.KnpmPlg;
                    }
					
				}
				
			}
            // Set last so that CheckboxSecurityCheckedChanged does not show its warning while
            // stored values are being restored above.
            isLoaded = true;
		}
		
		/// <summary>
		/// Writes the settings to a MultiSetProperties file in a Properties folder under the
		/// workspace. If a profile is chosen, it copies that profile next to the file, then zips
		/// the folder into the file the user picked. The finally block removes the folder even when
		/// the dialog was cancelled or saving failed.
		/// </summary>
		void ButtonSaveSettingClick(object sender, EventArgs e)
		{
			SaveFileDialog saveSettingsFileDlg = new SaveFileDialog();
			saveSettingsFileDlg.Title  = StringResources.multi_save_button_title;
			DialogResult result = DialogResult.None;
			saveSettingsFileDlg.CheckFileExists = false;
			saveSettingsFileDlg.DefaultExt = ".kvp";
			saveSettingsFileDlg.Filter = StringResources.kvp_dialog_filter;
			saveSettingsFileDlg.FilterIndex = 0;
			saveSettingsFileDlg.RestoreDirectory = true;
			result = saveSettingsFileDlg.ShowDialog();
            directorypath = Path.Combine(Configuration.WorkspaceDirectory, "Properties");
            try
			{
				if (result == DialogResult.OK)
				{
					Directory.CreateDirectory(directorypath);
					PropertyXml properties = new PropertyXml();
					properties.Initialize(directorypath, "MultiSetProperties");
					
					if(ProfilePath != null && ProfilePath !="")
					{
                        // SelectedItem must be set here; a null item throws, and the catch below
                        // reports it.
                        logger.Debug("HM printer installation multiset save a kvp file" + ProfilePath + comboBoxDefault.SelectedItem.ToString() + checkboxColorOptimizier.Checked.ToString() + checkBoxOutput.Checked.ToString() + checkboxSecurity.Checked.ToString());
						FileInfo fileInfo = new FileInfo(ProfilePath);
						string filename = Path.GetFileName(ProfilePath);
						
						string filepath = @Path.Combine(directorypath,filename);
						// Clears the attributes before deleting, so that a read-only copy left
						// from an earlier run cannot block the copy below.
						if (System.IO.File.Exists(filepath))
						{
							System.IO.File.SetAttributes(filepath, System.IO.FileAttributes.Normal);
							System.IO.File.Delete(filepath);
						}
						fileInfo.CopyTo(filepath,true);
						properties.Set<string>(DEFAULT_PROFILE,comboBoxDefault.SelectedItem.ToString());
					}
					// Check-box states are stored as bool.ToString() text, which
					// ButtonOpenSettingClick compares with "True" on load.
					properties.Set<string>(COMMENT,Comments);
					properties.Set<string>("ColorOptimizerPlugin",checkboxColorOptimizier.Checked.ToString());
					properties.Set<string>("OutputToPdfPlugin",checkBoxOutput.Checked.ToString());
					properties.Set<string>("SecurityWatermarkPlugin",checkboxSecurity.Checked.ToString());
                    properties.Set<string>(PLUGIN_KNPM, cbx_knpm.Checked.ToString());
					// The properties must be saved before CreateZip so that the XML file is part
					// of the archive.
					properties.Save();
					
					FastZip zip = new FastZip();
                    logger.Debug("HM printer installation multiset save a kvp file" + directorypath);
					zip.CreateZip(saveSettingsFileDlg.FileName, directorypath, true, "");
				}
			}
			catch(Exception ex)
			{
                // Save failures are logged and shown to the user.
                logger.Debug("HM printer installation multiset save a kvp file" + ex.Message);
				MessageBox.Show(StringResources.kvp_export_failed, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				// Files are set to normal attributes and deleted one by one before the recursive
				// delete; any failure during cleanup is ignored.
				if (Directory.Exists(directorypath))
				{
					try
					{
						string[] deletefile = Directory.GetFiles(directorypath);
						if (deletefile.Length != 0)
						{
							for (int b = 0; b < deletefile.Length; b++)
							{
								System.IO.File.SetAttributes(deletefile[b], System.IO.FileAttributes.Normal);
								System.IO.File.Delete(deletefile[b]);
							}

						}
						
						Directory.Delete(directorypath, true);
					}
					catch (Exception)
					{
					}
				}
			}
		}
		/// <summary>
		/// Unpacks a saved archive into the workspace Properties folder and rejects it if it has no
		/// properties or no .xml file. It then restores the comment, the enabled check boxes and
		/// the default profile. The folder is deleted in the finally block, including after the
		/// early returns.
		/// </summary>
		void ButtonOpenSettingClick(object sender, EventArgs e)
		{
			BrowseINF browseDlg = new BrowseINF();
			browseDlg.Text = StringResources.mulit_open_dlg_title;
			browseDlg.OpenDlg.Filter = StringResources.kvp_dialog_filter;
			browseDlg.OpenDlg.DefaultExt = ".kvp";
			browseDlg.OpenDlg.Title = StringResources.mulit_open_dlg_title;
			if (DialogResult.OK == browseDlg.ShowDialog())
			{
                string path = Path.Combine(Configuration.WorkspaceDirectory, "Properties");
                logger.Debug("HM printer installation multiset opena kvp file path" + path);
				try
				{
					FastZip zip = new FastZip();
					zip.ExtractZip(browseDlg.OpenDlg.FileName, path, "");
                	
					PropertyXml properties = new PropertyXml();
					properties.Initialize(path, "MultiSetProperties");
					properties.Load();
					if (properties.Properties.Count == 0)
                    {
                        logger.Debug("HM printer installation multiset open count is zero");
						MessageBox.Show( StringResources.select_app_driverinf, StringResources.driver_installation_msg_title,MessageBoxButtons.OK , MessageBoxIcon.Hand);
						return;
					}
					String[] deletefile = Directory.GetFiles(path);
					if(deletefile.Length <0)
					{
						MessageBox.Show( StringResources.select_app_driverinf, StringResources.driver_installation_msg_title,MessageBoxButtons.OK , MessageBoxIcon.Hand);
						return;
					}
					if(deletefile.Length !=0)
					{
						if(deletefile.All(file => Path.GetExtension(file)!=".xml"))
						{
							MessageBox.Show( StringResources.select_app_driverinf, StringResources.driver_installation_msg_title,MessageBoxButtons.OK , MessageBoxIcon.Hand);
							return;
						}
					}
					// Check boxes are changed only while enabled; checking the watermark box here
					// shows its warning, since isLoaded is already true.
					Comments = properties.Get<string>(COMMENT,"");
					
					if (checkboxColorOptimizier.Enabled == true )
					{
						if (properties.Get<string>("ColorOptimizerPlugin","") == "True")
						{
							checkboxColorOptimizier.Checked = true;
						}
						else
						{
							checkboxColorOptimizier.Checked = false;
						}
					}
					if (checkBoxOutput.Enabled == true )
					{
						if (properties.Get<string>("OutputToPdfPlugin","") == "True")
						{
							checkBoxOutput.Checked = true;
						}
						else
						{
							checkBoxOutput.Checked = false;
						}
					}
                    if (cbx_knpm.Enabled == true)
                    {
                        if (properties.Get<string>(PLUGIN_KNPM, "") == "True")
                        {
                            cbx_knpm.Checked = true;
                        }
                        else
                        {
                            cbx_knpm.Checked = false;
                        }
                        
                    }
                    if (checkboxSecurity.Enabled == true )
					{
						if (properties.Get<string>("SecurityWatermarkPlugin","") == "True")
						{
							checkboxSecurity.Checked = true;
						}
						else
						{
							checkboxSecurity.Checked = false;
						}
					}
					String[] filenames = Directory.GetFiles(path);

					// Only the first file with a .kxp extension (compared in lower case) is used
					// as the profile.
					int index = -1;
					for (int i = 0; i < filenames.Length; i++)
					{
						string extensionCheck = Path.GetExtension(filenames[i]);
						if (extensionCheck.ToLower() == ".kxp")
						{
                            logger.Debug("HM printer installation multiset opena kvp file -profile path" + extensionCheck + i.ToString()+filenames.Length.ToString());
							index = i;
							break;
						}
					}
					if (index != -1)
					{
						ProfilePath = filenames[index];
						string defaultprofile = "";
						// The profile list is read with an empty driver name, so the same list is
						// used for every printer.
						ArrayList alList = pic.getDefaultList("",ProfilePath);
                        logger.Debug("HM printer installation multiset opena kvp file  -alList.Count" + alList.Count.ToString());
						for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
						{
							if (alList.Count>0)
                            {
							// The extracted profile is removed with the Properties folder in the
							// finally block, so it is copied to a temporary .kxp file that will
							// still exist later. ProfilePath is moved each time, so each printer
							// gets its own copy, made from the previous one.
							string temp = Path.GetTempFileName();
							File.Delete(temp);
							temp = Path.ChangeExtension(temp, ".kxp");
							File.Copy(ProfilePath, temp);
							ProfilePath = temp;
							mparameters.printerPropertyNames[i].MultiSetParameters.Filepath = temp;
						
							// Every printer receives the same ArrayList instance, so clearing it
							// for one printer empties it for all.
							mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList = alList;
                            }
						}
						if (alList.Count > 0)
						{
							// Here the yes and no entries come first and the profile names after,
							// which is the reverse of the order used in MultiSettingLoad. When the
							// box is disabled, only yes and no are added.
							comboBoxDefault.Items.Clear();
							comboBoxDefault.Items.Add(StringResources.yes);
							comboBoxDefault.Items.Add(StringResources.no);
							if (comboBoxDefault.Enabled == true)
							{
								for (int i = 0; i < alList.Count; i++)
								{
									defaultprofile = properties.Get<string>(DEFAULT_PROFILE,"");
                                    logger.Debug("HM printer installation multiset opena kvp file temp" + defaultprofile);
									comboBoxDefault.Items.Add(alList[i]);
								}
								comboBoxDefault.SelectedIndex = comboBoxDefault.FindString(defaultprofile);
							}
						}
						else
                        {
                            // Selecting the no entry runs the no branch of
                            // ComboBoxDefaultSelectedIndexChanged, which clears every printer's
                            // Filepath and profile list.
                            comboBoxDefault.SelectedItem = StringResources.no;
						}
					}
					else
					{
						comboBoxDefault.SelectedItem = StringResources.no;
					}
				}
				catch (XmlException)
				{
					MessageBox.Show(StringResources.xml_warningmsg, StringResources.driver_installation_msg_title,MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				catch(Exception ex)
				{
                    logger.Debug("HM printer installation multiset open exception for the kvp file" + ex.Message);
					MessageBox.Show( StringResources.select_app_driverinf, StringResources.driver_installation_msg_title,MessageBoxButtons.OK , MessageBoxIcon.Hand);
				}
				finally
				{
					// Cleanup errors are logged and otherwise ignored, so a locked file does not
					// mask the result of the open.
					if (Directory.Exists(path))
					{
						try
						{
							string[] deletefile = Directory.GetFiles(path);
							if (deletefile.Length != 0)
							{
								for (int a = 0; a < deletefile.Length; a++)
								{
									System.IO.File.SetAttributes(deletefile[a], System.IO.FileAttributes.Normal);
									System.IO.File.Delete(deletefile[a]);
								}
							}
							Directory.Delete(path, true);
						}
						catch (Exception exc)
						{
                            logger.Debug("HM printer installation multiset opena kvp file ex2" + exc.Message);
						}
					}
				}
			}
		}
		/// <summary>
		/// Choosing yes asks for a profile file and fills the box with the profiles read from it.
		/// Choosing no clears the profile path and list of every printer. Any other entry, meaning
		/// a profile name, only resizes the box. Selections made in code also come through here.
		/// </summary>
		void ComboBoxDefaultSelectedIndexChanged(object sender, EventArgs e)
		{
			if (sender is ComboBox)
			{
				ComboBox cb = (ComboBox)sender;
				ArrayList alList = new ArrayList();
                if (cb.Text == StringResources.yes)
                {
					// Leaves early when a printer already has a profile path and its list contains
					// the yes entry; this return also skips the resize at the end.
					for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
					{
						if ((mparameters.printerPropertyNames[i].MultiSetParameters.Filepath != null && mparameters.printerPropertyNames[i].MultiSetParameters.Filepath !="") && mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Contains(StringResources.yes) )
						{
							return;
						}
					}
                    BrowseINF browseDlg = new BrowseINF();
					browseDlg.Helptext.Visible = true;
					browseDlg.Text = StringResources.select_profile;
                    browseDlg.OpenDlg.Title = StringResources.default_profile_dialog_caption;
                    browseDlg.OpenDlg.Filter = StringResources.kxp_dialog_filter;
                    browseDlg.OpenDlg.DefaultExt = ".kxp";

                    if (browseDlg.ShowDialog() == DialogResult.OK)
                    {
						// With no profile loaded yet, lists are read per printer using its 32-bit
						// driver name, stopping at the first printer whose list is empty. alList
						// then holds the last list read.
						if(ProfilePath == string.Empty || ProfilePath ==null )
						{
							cb.Text = StringResources.yes;
						comboBoxDefault.SelectedText = StringResources.yes;
	
							for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
							{
								alList = pic.getDefaultList(mparameters.printerPropertyNames[i].DriverName_32Bit,browseDlg.FilePath);
								if (alList.Count>0)
								{
									mparameters.printerPropertyNames[i].MultiSetParameters.Filepath = browseDlg.FilePath;
									ProfilePath = browseDlg.FilePath;
                                    logger.Debug("HM printer installation multiset combo box selection" + ProfilePath + mparameters.printerPropertyNames[i].DriverName_32Bit + alList.ToString());
									mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList = alList;
								}
								else
									break;
							}
						}
						else{
							// With a profile already loaded, every printer is pointed at the new
							// file and given its own list, with no early stop.
							for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
							{
								cb.Text = StringResources.yes;
						comboBoxDefault.SelectedText = StringResources.yes;
                                {
                                    mparameters.printerPropertyNames[i].MultiSetParameters.Filepath = browseDlg.FilePath;
                                    ProfilePath = browseDlg.FilePath;
                                    alList = pic.getDefaultList(mparameters.printerPropertyNames[i].DriverName_32Bit, mparameters.printerPropertyNames[i].MultiSetParameters.Filepath);
                                    mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList = alList;
                                    logger.Debug("HM printer installation multiset combo box selection" + ProfilePath + mparameters.printerPropertyNames[i].DriverName_32Bit + alList.ToString());
                                }
							}
						}
                        if (alList.Count > 0)
                        {
                            cb.Items.Clear();
                            cb.Items.Add(StringResources.yes);
                            cb.Items.Add(StringResources.no);
                            // ArrayList.Reverse works in place, so the list stored in the last
                            // printer's ProfileList is reversed too. For a list A, B, C the items
                            // become yes, no, C, B, A, and C is selected.
                            alList.Reverse();
                            {
                                for (int i = 0; i < alList.Count; i++)
                                {
                                    cb.Items.Add(alList[i]);
                                }
                            }
                            cb.SelectedItem = alList[0];
                        }
                        else
                        {
							MessageBox.Show( StringResources.select_app_driverinf, StringResources.driver_installation_msg_title,MessageBoxButtons.OK , MessageBoxIcon.Hand);
							cb.Text = StringResources.no;
						comboBoxDefault.SelectedText = StringResources.no;
						comboBoxDefault.Text = StringResources.no;
                        }
                    }
                    else
                    {
                        cb.Text = StringResources.no;
						comboBoxDefault.SelectedText = StringResources.no;
						comboBoxDefault.Text = StringResources.no;
                    }

                }
                else if (cb.Text == StringResources.no)
                {
                    // Only printers with a non-empty list reset the items. After Open, all
                    // printers share one list, so only the first printer gets this reset; the rest
                    // see it already empty.
                    for (int i = 0; i < mparameters.printerPropertyNames.Count; i++)
                    {
						mparameters.printerPropertyNames[i].MultiSetParameters.Filepath = "";
						if (mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList != null && mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Count > 0)
						{
                            cb.Items.Clear();
							mparameters.printerPropertyNames[i].MultiSetParameters.ProfileList.Clear();
                            cb.Items.Add(StringResources.yes);
                            cb.Items.Add(StringResources.no);
							cb.Text = StringResources.no;
						comboBoxDefault.SelectedText = StringResources.no;
						
						}
					}
				}
			}
			// The box only grows: it takes the width of its widest text, plus the scroll bar width
			// when there are more items than MaxDropDownItems. For example, with a width of 121,
			// ten items against a maximum of eight, a widest text of 140 pixels and a 17-pixel
			// scroll bar, the width becomes 157.
			ComboBox senderComboBox = (ComboBox)sender;

			int width = senderComboBox.Width;
			Graphics g = senderComboBox.CreateGraphics();
			Font font = senderComboBox.Font;
			int vertScrollBarWidth =
				(senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0;

			foreach (string s in senderComboBox.Items)
			{
				int newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;

				if (width < newWidth)
				{
					width = newWidth;
				}
			}
			g.Dispose();

			senderComboBox.Width = width;
		}
		/// <summary>
		/// Marks Delete and Space as handled so that these keys do not act on the selection.
		/// </summary>
		void ComboBoxDefaultKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
			}
			if (e.KeyCode == Keys.Space)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Runs when the list opens. It starts from the current drop-down width and applies the
		/// measured width to both the list and the box itself.
		/// </summary>
		void AdjustWidthComboBoxDropDown(object sender, System.EventArgs e)
		{
			ComboBox senderComboBox = (ComboBox)sender;

			int width = senderComboBox.DropDownWidth;
			Graphics g = senderComboBox.CreateGraphics();
			Font font = senderComboBox.Font;
			int vertScrollBarWidth =
				(senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
				? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0;

			foreach (string s in senderComboBox.Items)
			{
				int newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;

				if (width < newWidth)
				{
					width = newWidth;
				}
			}
			g.Dispose();

			senderComboBox.DropDownWidth = width;
			senderComboBox.Width = width;
		}		
		
		/// <summary>
		/// Shows the toner warning only when the box becomes checked after MultiSettingLoad has
		/// finished; unchecking and load-time changes are only logged.
		/// </summary>
		void CheckboxSecurityCheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && checkboxSecurity.Checked && isLoaded == true)
            {
                MessageBox.Show(StringResources.SW_toner_warning_message,StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            logger.Debug("HM Multiset: The checkedchanged event called for the SW check box." + checkboxSecurity.Checked.ToString());
		}
	}
}
