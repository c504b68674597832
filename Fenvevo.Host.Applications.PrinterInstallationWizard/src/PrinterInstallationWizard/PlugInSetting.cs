/*
 * Shows a dialog for four per-printer plug-in options: colour optimizer, output to PDF, security
 * watermark and the KNPM box. The options are kept in the shared PrinterInstallParameter held in
 * plparameters. The caller fills plparameters and sets HostName, PrinterName and DeviceIP before
 * the form loads, because Load reads them. Load enables only the options the driver supports,
 * using CheckForColor or Multi_checkcolor and Multi_PMsupport, and sets the boxes from stored
 * values. OK copies the box states back into the matching host entries and records which ones
 * differ from the Org_* values. The isLoaded flag keeps the watermark warning quiet until loading
 * has finished.
 */
using Fenvevo.Core.Services.Configuration;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	/// <summary>
	/// Modal options dialog. DialogResult becomes OK only after buttonOk_Click has written the
	/// values back; the Cancel button carries DialogResult.Cancel from the designer.
	/// </summary>
	public class PlugInSetting : Form
	{
		/// <summary>
		/// Shared state for Load, OK and every lookup below. hostproperty is indexed by host and
		/// then by Host_PrinterProperty, and printerPropertyNames by printer index. It must be
		/// filled before Load runs, because Load indexes into it.
		/// </summary>
		public PrinterInstallParameter plparameters = new PrinterInstallParameter();

		private ILog logger = LogManager.GetLogger("fenvevo.log");

		/// <summary>
		/// Setting Checked in code raises CheckedChanged, so this flag stays false while Load fills
		/// the boxes, which keeps the warning from appearing during loading.
		/// </summary>
		private bool isLoaded;

		private string printername;

		private string hostname;

		private string deviceip;

		/// <summary>
		/// Reference states that callers set through the Org_* properties. OK compares each one
		/// with the current box to set the matching SettingChanged_* flag.
		/// </summary>
		private bool org_col;

		private bool org_sec;

		private bool org_opt;

		private bool org_knpm;

		private IContainer components;

		private GroupBox groupBox1;

		private CheckBox checkBoxOutput;

		private CheckBox checkboxSecurity;

		private CheckBox checkboxColorOptimizier;

		private Button buttonCancel;

		private Button buttonOk;

		private Label label1;

		private CheckBox cbx_knpm;

		public string PrinterName
		{
			get
			{
				return printername;
			}
			set
			{
				printername = value;
			}
		}

		public string DeviceIP
		{
			get
			{
				return deviceip;
			}
			set
			{
				deviceip = value;
			}
		}

		public string HostName
		{
			get
			{
				return hostname;
			}
			set
			{
				hostname = value;
			}
		}

		/// <summary>
		/// Exposes the control itself rather than its Checked value, so callers and this class read
		/// and set the same box.
		/// </summary>
		public CheckBox ColorOptimizer
		{
			get
			{
				return checkboxColorOptimizier;
			}
			set
			{
				checkboxColorOptimizier = value;
			}
		}

		public CheckBox Output
		{
			get
			{
				return checkBoxOutput;
			}
			set
			{
				checkBoxOutput = value;
			}
		}

		public CheckBox SecurityWaterMark
		{
			get
			{
				return checkboxSecurity;
			}
			set
			{
				checkboxSecurity = value;
			}
		}

		public CheckBox KNPM
		{
			get
			{
				return cbx_knpm;
			}
			set
			{
				cbx_knpm = value;
			}
		}

		public bool Org_Col
		{
			get
			{
				return org_col;
			}
			set
			{
				org_col = value;
			}
		}

		public bool Org_Knpm
		{
			get
			{
				return org_knpm;
			}
			set
			{
				org_knpm = value;
			}
		}

		public bool Org_Opt
		{
			get
			{
				return org_opt;
			}
			set
			{
				org_opt = value;
			}
		}

		public bool Org_Sec
		{
			get
			{
				return org_sec;
			}
			set
			{
				org_sec = value;
			}
		}

		public string DriverVersion { get; set; }

		public PlugInSetting(DeviceSettingsHelper.DriverManufacturer manufacturer)
		{
			InitializeComponent();
			// Stays disabled unless Load enables it. Every path in Load sets Enabled from a driver
			// check or from a stored ColorEnabled, so a printer with no matching entry leaves it
			// off.
			checkboxColorOptimizier.Enabled = false;
			SetNetManagerCbxText(manufacturer);
			// Fires on every Checked change, including the ones Load makes, and the handler's
			// isLoaded test filters those out.
			checkboxSecurity.CheckedChanged += checkboxSecurity_CheckedChanged;
		}

		/// <summary>
		/// Uses the knpm_oem resource text for TaCalsania drivers, and for Unknown drivers only
		/// when Configuration.Oem is set. Any other manufacturer keeps the text applied from the
		/// form resources.
		/// </summary>
		private void SetNetManagerCbxText(DeviceSettingsHelper.DriverManufacturer manufacturer)
		{
			if (manufacturer == DeviceSettingsHelper.DriverManufacturer.TaCalsania)
			{
				cbx_knpm.Text = StringResources.knpm_oem;
			}
			else if (manufacturer == DeviceSettingsHelper.DriverManufacturer.Unknown && Configuration.Oem)
			{
				cbx_knpm.Text = StringResources.knpm_oem;
			}
		}

		private void checkboxSecurity_CheckedChanged(object sender, EventArgs e)
		{
			// Only user toggles after Load show the warning. Load's Checked assignments happen
			// while isLoaded is false, and its direct call passes a null sender.
			if (sender != null && checkboxSecurity.Checked && isLoaded)
			{
				// Right-to-left UI cultures need RightAlign and RtlReading so the message box lays
				// out its text in reading order.
				if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
				{
					MessageBox.Show(StringResources.SW_toner_warning_message, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
				}
				else
				{
					MessageBox.Show(StringResources.SW_toner_warning_message, StringResources.driver_installation_msg_title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// OK writes the checkbox states back into plparameters, and only for entries on the
			// host named by HostName. Output and watermark are also mirrored into DeviceSettings.
			// KnpmPlg and ColorOptimizer go to PlugInValues only.
			for (int i = 0; i < plparameters.hostproperty.Count; i++)
			{
				// Entries for other hosts are left untouched. If no host matches HostName, nothing
				// is written, but the dialog still closes with OK.
				if (plparameters.hostproperty[i].HostName != HostName)
				{
					continue;
				}
				for (int j = 0; j < plparameters.hostproperty[i].Host_PrinterProperty.Count; j++)
				{
					// Entries flagged ChangeSetting are matched by printer name alone and also get
					// their SettingChanged_* flags. Other entries need both the name and DeviceIP
					// to match, and only have their values copied.
					if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ChangeSetting)
					{
						if (PrinterName != plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName)
						{
							continue;
						}
						// Each flag records whether the box differs from its Org_* value. For
						// example, Org_Col false with the box checked gives SettingChanged_Col
						// true, and unchecking it again before OK gives false. Load later uses
						// these flags to decide whether stored values override the boxes.
						if (Org_Col != ColorOptimizer.Checked)
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Col = true;
						}
						else
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Col = false;
						}
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer = ColorOptimizer.Checked;
						if (Org_Opt != Output.Checked)
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Opt = true;
						}
						else
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Opt = false;
						}
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output = Output.Checked;
						// Both branches also write Output and the watermark into DeviceSettings,
						// which keeps those fields equal to the PlugInValues copies.
						plparameters.hostproperty[i].Host_PrinterProperty[j].DeviceSettings.IsOutputToPdfEnabled = Output.Checked;
						if (Org_Sec != SecurityWaterMark.Checked)
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Sec = true;
						}
						else
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Sec = false;
						}
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark = SecurityWaterMark.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].DeviceSettings.IsSecurityWaterMarkEnabled = SecurityWaterMark.Checked;
						if (Org_Knpm != cbx_knpm.Checked)
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Knpm = true;
						}
						else
						{
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Knpm = false;
						}
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg = cbx_knpm.Checked;
					}
					else if (PrinterName == plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName && DeviceIP == plparameters.hostproperty[i].Host_PrinterProperty[j].Key_DeviceIP)
					{
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer = ColorOptimizer.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output = Output.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark = SecurityWaterMark.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg = cbx_knpm.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].DeviceSettings.IsOutputToPdfEnabled = Output.Checked;
						plparameters.hostproperty[i].Host_PrinterProperty[j].DeviceSettings.IsSecurityWaterMarkEnabled = SecurityWaterMark.Checked;
					}
				}
			}
			// Setting DialogResult before Close lets the caller tell OK apart from Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Writes nothing back. However, Load may already have copied the current box states
			// into PlugInValues for ChangeSetting entries, and those writes remain.
			Close();
		}

		/// <summary>
		/// printerIndex indexes printerPropertyNames and must be in range. Returns the colour capability of
		/// the first host entry matching that printer's name and IP, using the driver path and name
		/// for that host's bitness.
		/// </summary>
		public bool Multi_checkcolor(int printerIndex)
		{
			for (int i = 0; i < plparameters.hostproperty.Count; i++)
			{
				for (int j = 0; j < plparameters.hostproperty[i].Host_PrinterProperty.Count; j++)
				{
					if (plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName == plparameters.printerPropertyNames[printerIndex].PrinterName && plparameters.hostproperty[i].Host_PrinterProperty[j].Key_DeviceIP == plparameters.printerPropertyNames[printerIndex].DeviceIp)
					{
						// If Bit_Type matches neither resource string, break leaves only the inner
						// loop, so the search moves on to the next host instead of returning.
						if (plparameters.hostproperty[i].Bit_Type == StringResources.x_thirtytwo_bit)
						{
							return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[printerIndex].FilePath_32Bit, plparameters.printerPropertyNames[printerIndex].DriverName_32Bit);
						}
						if (plparameters.hostproperty[i].Bit_Type == StringResources.x_sixtyfour_bit)
						{
							return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[printerIndex].FilePath_64Bit, plparameters.printerPropertyNames[printerIndex].DriverName_64Bit);
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same search as Multi_checkcolor but answers with IsVersionUP on the matching
		/// bitness's driver version against "5.3". Returns false when no entry matches or when no
		/// matching entry has a recognised Bit_Type.
		/// </summary>
		public bool Multi_PMsupport(int printerIndex)
		{
			for (int i = 0; i < plparameters.hostproperty.Count; i++)
			{
				for (int j = 0; j < plparameters.hostproperty[i].Host_PrinterProperty.Count; j++)
				{
					if (plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName == plparameters.printerPropertyNames[printerIndex].PrinterName && plparameters.hostproperty[i].Host_PrinterProperty[j].Key_DeviceIP == plparameters.printerPropertyNames[printerIndex].DeviceIp)
					{
						if (plparameters.hostproperty[i].Bit_Type == StringResources.x_thirtytwo_bit)
						{
							return plparameters.IsVersionUP(plparameters.printerPropertyNames[printerIndex].DriverVer_32Bit, "5.3");
						}
						if (plparameters.hostproperty[i].Bit_Type == StringResources.x_sixtyfour_bit)
						{
							return plparameters.IsVersionUP(plparameters.printerPropertyNames[printerIndex].DriverVer_64Bit, "5.3");
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Looks up driver data for the printer at hostproperty[j].Host_PrinterProperty[hp]. Type 0
		/// matches printerPropertyNames by name and IP, type 1 by name only, and any other type
		/// finds nothing, giving false. The host's Bit_Type picks the 32- or 64-bit path, name and
		/// version. The result is true only if IsVersionUP passes against "5.0" and IsKxModelColor
		/// then reports colour.
		/// </summary>
		public bool CheckForColor(int type, int j, int hp)
		{
			for (int i = 0; i < plparameters.printerPropertyNames.Count; i++)
			{
				if (type == 0)
				{
					if (plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName != plparameters.printerPropertyNames[i].PrinterName || plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_DeviceIP != plparameters.printerPropertyNames[i].DeviceIp)
					{
						continue;
					}
					logger.Debug("HM Plugin settingsprintername" + plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName + "IP" + plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_DeviceIP);
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_thirtytwo_bit)
					{
						// This debug line calls IsKxModelColor itself, so on this path the check
						// runs once for the log and again for the return value.
						logger.Debug("HM Plugin settings printername result" + HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_32Bit, plparameters.printerPropertyNames[i].DriverName_32Bit));
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_32Bit, "5.0"))
						{
							return false;
						}
						return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_32Bit, plparameters.printerPropertyNames[i].DriverName_32Bit);
					}
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_sixtyfour_bit)
					{
						logger.Debug("HM Plugin settings printername result" + HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_64Bit, plparameters.printerPropertyNames[i].DriverName_64Bit));
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_64Bit, "5.0"))
						{
							return false;
						}
						return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_64Bit, plparameters.printerPropertyNames[i].DriverName_64Bit);
					}
					// An unrecognised Bit_Type stops the search at the first matching printer and
					// returns false.
					break;
				}
				else if (type == 1 && plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName == plparameters.printerPropertyNames[i].PrinterName)
				{
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_thirtytwo_bit)
					{
						logger.Debug("HM Plugin settings printername result" + HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_32Bit, plparameters.printerPropertyNames[i].DriverName_32Bit));
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_32Bit, "5.0"))
						{
							return false;
						}
						return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_32Bit, plparameters.printerPropertyNames[i].DriverName_32Bit);
					}
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_sixtyfour_bit)
					{
						logger.Debug("HM Plugin settings printername result" + HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_64Bit, plparameters.printerPropertyNames[i].DriverName_64Bit));
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_64Bit, "5.0"))
						{
							return false;
						}
						return HostController.HostController.Instance.IsKxModelColor(plparameters.printerPropertyNames[i].FilePath_64Bit, plparameters.printerPropertyNames[i].DriverName_64Bit);
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same lookup as CheckForColor, with threshold "5.3" and no IsKxModelColor call,
		/// but its default is the opposite. No matching printer, an unrecognised type or an
		/// unrecognised Bit_Type all give true, and only a failed IsVersionUP gives false.
		/// </summary>
		public bool CheckForPMsupport(int type, int j, int hp)
		{
			for (int i = 0; i < plparameters.printerPropertyNames.Count; i++)
			{
				if (type == 0)
				{
					if (plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName != plparameters.printerPropertyNames[i].PrinterName || plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_DeviceIP != plparameters.printerPropertyNames[i].DeviceIp)
					{
						continue;
					}
					logger.Debug("HM Plugin settingsprintername" + plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName + "IP" + plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_DeviceIP);
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_thirtytwo_bit)
					{
						logger.Debug("HM Plugin settings printername result" + plparameters.printerPropertyNames[i].DriverVer_32Bit);
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_32Bit, "5.3"))
						{
							return false;
						}
						return true;
					}
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_sixtyfour_bit)
					{
						logger.Debug("HM Plugin settings printername result" + plparameters.printerPropertyNames[i].DriverVer_64Bit);
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_64Bit, "5.3"))
						{
							return false;
						}
						return true;
					}
					break;
				}
				else if (type == 1 && plparameters.hostproperty[j].Host_PrinterProperty[hp].Key_PrinterName == plparameters.printerPropertyNames[i].PrinterName)
				{
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_thirtytwo_bit)
					{
						logger.Debug("HM Plugin settings printername result" + plparameters.printerPropertyNames[i].DriverVer_32Bit);
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_32Bit, "5.3"))
						{
							return false;
						}
						return true;
					}
					if (plparameters.hostproperty[j].Bit_Type == StringResources.x_sixtyfour_bit)
					{
						logger.Debug("HM Plugin settings printername result" + plparameters.printerPropertyNames[i].DriverVer_64Bit);
						if (!plparameters.IsVersionUP(plparameters.printerPropertyNames[i].DriverVer_64Bit, "5.3"))
						{
							return false;
						}
						return true;
					}
					break;
				}
			}
			return true;
		}

		private void PlugInSetting_Load(object sender, EventArgs e)
		{
			// Single-printer path: only entries on HostName are considered, matched the same way
			// as in buttonOk_Click.
			if (!plparameters.MultiSet)
			{
				for (int i = 0; i < plparameters.hostproperty.Count; i++)
				{
					if (plparameters.hostproperty[i].HostName != HostName)
					{
						continue;
					}
					for (int j = 0; j < plparameters.hostproperty[i].Host_PrinterProperty.Count; j++)
					{
						// ChangeSetting entries take their enablement from the stored ColorEnabled
						// and KNPMEnabled instead of rechecking the driver. Where a
						// SettingChanged_* flag is set, the stored value wins over the box.
						// Otherwise the box's current state is written into PlugInValues, so the
						// stored value follows the designer default.
						if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ChangeSetting)
						{
							if (PrinterName != plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName)
							{
								continue;
							}
							ColorOptimizer.Enabled = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorEnabled;
							KNPM.Enabled = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KNPMEnabled;
							if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Col)
							{
								if (ColorOptimizer.Enabled)
								{
									ColorOptimizer.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer;
								}
							}
							else if (ColorOptimizer.Enabled)
							{
								plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer = ColorOptimizer.Checked;
							}
							if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Opt)
							{
								Output.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output;
							}
							else
							{
								plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output = Output.Checked;
							}
							// For example, SettingChanged_Sec true with SecurityWatermark true
							// checks the box, and isLoaded keeps the warning quiet. With the flag
							// false, the box's state overwrites SecurityWatermark.
							if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Sec)
							{
								SecurityWaterMark.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark;
							}
							else
							{
								plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark = SecurityWaterMark.Checked;
							}
							if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SettingChanged_Knpm)
							{
								if (KNPM.Enabled)
								{
									KNPM.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg;
								}
							}
							else if (KNPM.Enabled)
							{
								// When KNPM has no recorded change, a stored true checks the box,
								// while a stored false is replaced by the box's state, so a
								// checked default survives.
								if (plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg)
								{
									KNPM.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg;
								}
								else
								{
									plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg = KNPM.Checked;
								}
							}
							// Skips the source-type checks below, so ChangeSetting entries never
							// call CheckForColor here.
							continue;
						}
						// Entries without ChangeSetting refresh ColorEnabled from CheckForColor,
						// which is evaluated twice: once for the control and once for the stored
						// flag that later ChangeSetting loads reuse. Device sources match by name
						// and IP, as in type 0.
						if (plparameters.SourceType == SourceType.Device && PrinterName == plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName && DeviceIP == plparameters.hostproperty[i].Host_PrinterProperty[j].Key_DeviceIP)
						{
							ColorOptimizer.Enabled = CheckForColor(0, i, j);
							KNPM.Enabled = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KNPMEnabled;
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorEnabled = CheckForColor(0, i, j);
							if (ColorOptimizer.Enabled)
							{
								ColorOptimizer.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer;
							}
							// Output and watermark are set unconditionally, unlike the colour and
							// KNPM boxes, which take stored values only while enabled.
							Output.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output;
							SecurityWaterMark.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark;
							if (KNPM.Enabled)
							{
								cbx_knpm.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg;
							}
						}
						// NoDevice sources match by printer name alone and use type 1, so DeviceIP
						// plays no part here.
						if (plparameters.SourceType == SourceType.NoDevice && PrinterName == plparameters.hostproperty[i].Host_PrinterProperty[j].Key_PrinterName)
						{
							KNPM.Enabled = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KNPMEnabled;
							ColorOptimizer.Enabled = CheckForColor(1, i, j);
							plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorEnabled = CheckForColor(1, i, j);
							if (ColorOptimizer.Enabled)
							{
								ColorOptimizer.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.ColorOptimizer;
							}
							Output.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.Output;
							SecurityWaterMark.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.SecurityWatermark;
							if (KNPM.Enabled)
							{
								cbx_knpm.Checked = plparameters.hostproperty[i].Host_PrinterProperty[j].PlugInValues.KnpmPlg;
							}
						}
					}
				}
			}
			else
			{
				// Multi-set path: each printer's MultiPlugInValue gets its own KNPMEnabled and
				// ColorEnabled. The shared boxes are reassigned on every pass, so they end up
				// showing the last printer's values, and an empty list leaves them at their
				// constructor state.
				for (int k = 0; k < plparameters.printerPropertyNames.Count; k++)
				{
					// Multi_checkcolor runs twice per printer, once for the control and once for
					// the stored ColorEnabled.
					ColorOptimizer.Enabled = Multi_checkcolor(k);
					KNPM.Enabled = Multi_PMsupport(k);
					plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.KNPMEnabled = KNPM.Enabled;
					plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.ColorEnabled = Multi_checkcolor(k);
					if (ColorOptimizer.Enabled)
					{
						ColorOptimizer.Checked = plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.ColorOptimizer;
					}
					Output.Checked = plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.OutputToPDF;
					SecurityWaterMark.Checked = plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.SecurityWaterMark;
					if (KNPM.Enabled)
					{
						cbx_knpm.Checked = plparameters.printerPropertyNames[k].MultiSetParameters.MultiPlugInValue.KnpmPlg;
					}
				}
			}
			// Set only after all programmatic Checked changes, so the warning appears only for
			// changes the user makes afterwards.
			isLoaded = true;
			// Passes a null sender, which the handler's first condition rejects, so this call
			// shows no message.
			checkboxSecurity_CheckedChanged(null, null);
		}

		/// <summary>
		/// Releases the designer component container, if one exists, before the base form disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: text, size and position come from the form resources through
		/// ApplyResources, which is also where localised strings enter. The buttons and the Load
		/// handler are wired here, and Cancel gets DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Fenvevo.Host.Applications.PrinterInstallationWizard.PlugInSetting));
			groupBox1 = new System.Windows.Forms.GroupBox();
			checkBoxOutput = new System.Windows.Forms.CheckBox();
			checkboxSecurity = new System.Windows.Forms.CheckBox();
			checkboxColorOptimizier = new System.Windows.Forms.CheckBox();
			buttonCancel = new System.Windows.Forms.Button();
			buttonOk = new System.Windows.Forms.Button();
			label1 = new System.Windows.Forms.Label();
			cbx_knpm = new System.Windows.Forms.CheckBox();
			SuspendLayout();
			componentResourceManager.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			componentResourceManager.ApplyResources(checkBoxOutput, "checkBoxOutput");
			checkBoxOutput.Name = "checkBoxOutput";
			checkBoxOutput.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(checkboxSecurity, "checkboxSecurity");
			checkboxSecurity.Name = "checkboxSecurity";
			checkboxSecurity.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(checkboxColorOptimizier, "checkboxColorOptimizier");
			checkboxColorOptimizier.Name = "checkboxColorOptimizier";
			checkboxColorOptimizier.UseVisualStyleBackColor = true;
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			componentResourceManager.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			componentResourceManager.ApplyResources(buttonOk, "buttonOk");
			buttonOk.Name = "buttonOk";
			buttonOk.UseVisualStyleBackColor = true;
			buttonOk.Click += new System.EventHandler(buttonOk_Click);
			componentResourceManager.ApplyResources(label1, "label1");
			label1.BackColor = System.Drawing.SystemColors.Control;
			label1.Name = "label1";
			componentResourceManager.ApplyResources(cbx_knpm, "cbx_knpm");
			cbx_knpm.Name = "cbx_knpm";
			cbx_knpm.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(cbx_knpm);
			Controls.Add(label1);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOk);
			Controls.Add(groupBox1);
			Controls.Add(checkBoxOutput);
			Controls.Add(checkboxSecurity);
			Controls.Add(checkboxColorOptimizier);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			base.Name = "PlugInSetting";
			ShowIcon = false;
			ShowInTaskbar = false;
			base.Load += new System.EventHandler(PlugInSetting_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
