/*
 * Reads and summarises driver and device settings for printers on a remote host, for the printer
 * installation wizard. Most methods first fetch the host's stored login from HostInfoManager and
 * pass that user name, password and domain to the HostController singleton with the printer name.
 * GetDeviceSettings and GetAdministrationSettings build settings objects from live host queries.
 * GetAdministrationSettingParams fills model capabilities from the driver's .mdx or .inf file for
 * the host's bitness. LogDeviceSettings turns a settings object into debug text, borrowing
 * GetPdlOption and AdministratorSettingsToString. The rest are small stateless helpers for PDL
 * lists, version checks, password protection and localisation.
 */
using System;
using System.Collections.Generic;
using Fenvevo.Host.Applications.HostInfo;
using Fenvevo.Host.HostController;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Core.Security.Protection;
using log4net;
using System.Text;


namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    public class DeviceSettingsHelper
    {
        public const String BigSpace = "                      ";
        public const String SmallSpace = "                ";
        public const String BiggerSpace = "                            ";
        public const String MostBiggerSpace = "                                  ";


        /// <summary>
        /// One shared log4net logger, fetched by name, used by every method here that logs.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger("fenvevo.log");

        /// <summary>
        /// Result of GetDriverManufacturer: two recognised manufacturer strings map to the first
        /// two members, and any other string maps to Unknown.
        /// </summary>
        public enum DriverManufacturer { Jalrovik, TaCalsania, Unknown };

        /// <summary>
        /// Finds the installed driver record that the printer uses, by matching the printer's
        /// driver name against the driver list for the host's bitness. The first match wins; with
        /// no match, a default-constructed DriverObject comes back instead of null.
        /// </summary>
        public static DriverObject GetDriverVersion(string hostName, string printerName)
        {

            var driverInstallManager = new PrinterInstallationController();
            // The driver list is filtered by architecture, so the string picked here must agree
            // with the host's bitness or the printer's driver will not be found.
            string bitType = driverInstallManager.isHost32bit(hostName)? "x86" : "x64";
            var driverList = driverInstallManager.DriverList(hostName, bitType);
            var printer = driverInstallManager.GetPrinterInfo(printerName, hostName);

            for (int i = 0; i < driverList.Count; i++)
            {
                if (printer.DriverName == driverList[i].DriverName)
                {
                    return driverList[i];
                }
            }
            // Callers get an empty object rather than null when the printer's driver is absent
            // from the list.
            return new DriverObject();
        }

        /// <summary>
        /// Sends the host login plus the candidate password to the host controller and returns only
        /// the Status flag of the result, so any other detail in the HostResult is dropped.
        /// </summary>
        public static bool CheckAdministratorPassword(string hostName, string printerName, string password)
        {
            var loginData = HostInfoManager.Instance.GetHostLoginInfo(hostName);
            return HostController.HostController.Instance.CheckDeviceSettingsAdministratorPassword(hostName, loginData.UserName, loginData.Password, loginData.Domain, printerName, password).Status;
        }

        /// <summary>
        /// Same flow as CheckAdministratorPassword, but checks the lock-settings password through
        /// its own host controller call.
        /// </summary>
        public static bool CheckLockSettingsPassword(string hostName, string printerName, string password)
        {
            var loginData = HostInfoManager.Instance.GetHostLoginInfo(hostName);
            return HostController.HostController.Instance.CheckDeviceSettingsAdministratorLockSettingsPassword(hostName, loginData.UserName, loginData.Password,
                                                                                                               loginData.Domain, printerName, password).Status;
        }

        /// <summary>
        /// Compares the category string against enum member names, so the input must be spelled
        /// exactly as EDriverCategory.ToString() gives it. Six categories are excluded: fax, PC
        /// fax, three mini-driver kinds and UNKNOWN. Any other string, including one that matches
        /// no enum member, counts as supported.
        /// </summary>
        public static bool IsDriverSupportDeviceSettings(string driverCategory)
        {
            return (driverCategory != HostController.HostController.EDriverCategory.FAX_DRIVER.ToString() && driverCategory != HostController.HostController.EDriverCategory.V3_EMF_MINI_DRIVER.ToString() &&
                driverCategory != HostController.HostController.EDriverCategory.V4_DPLIST_MINI_DRIVER.ToString() && driverCategory != HostController.HostController.EDriverCategory.PC_FAX_DRIVER.ToString() &&
                driverCategory != HostController.HostController.EDriverCategory.V2_DPLIST_MINI_DRIVER.ToString() && driverCategory != HostController.HostController.EDriverCategory.UNKNOWN.ToString()) ? true : false;
        }

        /// <summary>
        /// A narrower test than IsDriverSupportDeviceSettings: only V3 EMF mini, V4 DPLIST mini and
        /// FAX_DRIVER return true. V2_DPLIST_MINI_DRIVER, PC_FAX_DRIVER and UNKNOWN return false
        /// here.
        /// </summary>
        public static bool IsMiniDriver(string driverCategory)
        {
            if (driverCategory == HostController.HostController.EDriverCategory.V3_EMF_MINI_DRIVER.ToString() || driverCategory == HostController.HostController.EDriverCategory.FAX_DRIVER.ToString() ||
                driverCategory == HostController.HostController.EDriverCategory.V4_DPLIST_MINI_DRIVER.ToString())
            {
                return true;
            }

            return false;
        }


        public static bool IsDriverVersionNotLessMinimum(string driverVersion, string minimum)
        {
            log.DebugFormat("DeviceSettingsHelper.IsDriverVersionNotLessMinimum() started. Driver version: {0}", driverVersion);
            try
          {

            // Starts as true, so versions equal in every compared fragment pass; "1.2.0" against
            // "1.2.0" gives true.
            bool result=true;

            // v.1.0.0.1
            string[] drVerFrags = driverVersion.Split('.');
            string[] minFrags = minimum.Split('.');

            // The driver version must have at least as many fragments as the minimum. "1.2"
            // against "1.2.0" indexes past the end, and the catch below then yields false.
            for(int i=0; i<minFrags.Length; ++i)
            {
                // int.Parse throws on an empty or non-numeric fragment such as "1.a"; the throw
                // lands in the catch and the method returns false.
                if(int.Parse(drVerFrags[i])>int.Parse(minFrags[i]))
                    break;

                if(int.Parse(drVerFrags[i])<int.Parse(minFrags[i]))
                {
                    result = false;
                    break;
                }
            }

            return result;
          }
          catch(Exception) {}


          // Reached only after an exception: null input, a non-numeric fragment, a fragment too
          // large for int, or too few driver fragments. Every such failure counts as "below
          // minimum".
          return false;
        }


        /// <summary>
        /// Builds a DeviceSettings from two host queries: the full settings object and whether the
        /// output plug-in is on. It logs the settings before marking the result loaded.
        /// </summary>
        public static DeviceSettings GetDeviceSettings(string hostName, string printerName)
        {
            log.Debug(string.Format("DeviceSettingsHelper.GetDeviceSettings() was called for host {0} printer {1}", hostName, printerName ));

            var loginData = HostInfoManager.Instance.GetHostLoginInfo(hostName);
            var deviceSettings = new DeviceSettings();
            // The object made here is replaced by the call below, because it is passed as an out
            // argument.
            var newDeviceSettings = new HostController.DeviceSettingsObject();

            HostController.HostController.Instance.GetDeviceSettings(hostName, loginData.UserName, loginData.Password, loginData.Domain, printerName, out newDeviceSettings);

            deviceSettings.Settings = newDeviceSettings;

            // The PDF-output flag comes from the plug-in state alone, not from the PDL type inside
            // the settings; IsPdfEnabled combines both.
            var isOutputToPdfEnabled = HostController.HostController.Instance.IsPlugInOn(hostName, loginData.UserName, loginData.Password, loginData.Domain, printerName, HostController.HostController.EPLUGIN.PLUGIN_OUTPUT);
            deviceSettings.IsOutputToPdfEnabled = isOutputToPdfEnabled.Status;

            // Logging runs before IsLoaded is set. LogDeviceSettings swallows its own exceptions,
            // so a fault while writing the log does not stop the result from loading.
            LogDeviceSettings(newDeviceSettings, hostName, printerName);

            deviceSettings.IsLoaded = true;

            return deviceSettings;
        }

        /// <summary>
        /// Collects administration flags with three host queries, each logged: status monitor,
        /// colour page count and the quick-print tab settings. The object is marked loaded at the
        /// end.
        /// </summary>
        public static AdministrationSettings GetAdministrationSettings(string hostName, string printerName)
        {
            log.Debug("DeviceSettingsHelper.GetAdministrationSettings() was called");
            var hostController = HostController.HostController.Instance;


            var loginData = HostInfoManager.Instance.GetHostLoginInfo(hostName);

            AdministrationSettings administrationSettings = new AdministrationSettings();

            HostResult isStatusMonitorEnabled = hostController.IsStatusMonitorEnabled(hostName, loginData.UserName, loginData.Password, loginData.Domain, printerName);
            administrationSettings.EnableStatusMonitor = isStatusMonitorEnabled.Status;
            log.DebugFormat("DeviceSettingsHelper.GetAdministrationSettings() Is Status Monitor enabled: {0}", isStatusMonitorEnabled.Status.ToString());

            HostResult isColorPageCountEnabled = hostController.IsColorPageCountEnabled(hostName, loginData.UserName, loginData.Password, loginData.Domain, printerName);
            administrationSettings.ColorPageCount = isColorPageCountEnabled.Status;
            log.DebugFormat("DeviceSettingsHelper.GetAdministrationSettings() Is Color Page Count enabled: {0}", isColorPageCountEnabled.Status.ToString());

            // The quick-print query goes through a PrinterInstallationController built for this
            // host rather than through the HostController singleton used above.
            var pic = new PrinterInstallationController(hostName);
            ShowQuickPrintParams showQuickPrintParams = new HostController.ShowQuickPrintParams();

            // The ref argument is filled by the controller. If it sets nothing, the three tab
            // flags keep whatever the freshly constructed ShowQuickPrintParams holds.
            pic.GetQuickPrintTabSettings(hostName, printerName, ref showQuickPrintParams);

            log.DebugFormat("DeviceSettingsHelper.GetAdministrationSettings() Show print tab: {0}; Print as default: {1}; Hide other tab: {2}",
                                                                              showQuickPrintParams.ShowQuickPrintTab, showQuickPrintParams.SetQuickTabAsDefault,
                                                                              showQuickPrintParams.HideOtherTabs);

            administrationSettings.ShowPrintTab = showQuickPrintParams.ShowQuickPrintTab;
            administrationSettings.PrintAsDefault = showQuickPrintParams.SetQuickTabAsDefault;
            administrationSettings.HideOtherTab = showQuickPrintParams.HideOtherTabs;
            administrationSettings.IsLoaded = true;

            return administrationSettings;
        }



        /// <summary>
        /// Writes one multi-line debug entry for a settings object: host and printer, the PDL
        /// option in effect, the PDL list, the administrator settings and the device options. Any
        /// exception while building the text is logged and swallowed, and the text gathered up to
        /// that point is still written.
        /// </summary>
        public static void LogDeviceSettings(HostController.DeviceSettingsObject deviceSettings, string hostName, string printerName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Host Name: {0} Printer Name: {1}", hostName, printerName));
            sb.Append(Environment.NewLine);
            sb.Append(string.Format("DeviceSettings: "));
            sb.Append(Environment.NewLine);
            sb.Append(string.Format("DeviceSettings.PdlSettings: "));
            sb.Append(Environment.NewLine);
            try
            {
                // Per-option values are read from the entry matching the current PDL type.
                // GetPdlOption falls back to the first entry, or to a new XL option when the list
                // is empty, so this never yields null.
                var currentPDlOption = GetPdlOption(deviceSettings.PdlSettingObject.PDLOptionList, deviceSettings.PdlSettingObject.PdlType);
                sb.Append(string.Format("PdlSettingObject.AllowPassthrough: {0}", currentPDlOption.AllowPassthrough));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.CompressData: {0}", currentPDlOption.CompressData));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.DisableMediaTypeSwitching: {0}", currentPDlOption.DisableMediaTypeSwitching));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.EmbedFonts: {0}", currentPDlOption.EmbedFonts));
                sb.Append(Environment.NewLine);
                // GdiCompatibleMode and the PDL list come from the settings object itself, not
                // from the selected PDL option.
                sb.Append(string.Format("PdlSettingObject.GdiCompatibleMode: {0}", deviceSettings.PdlSettingObject.GdiCompatibleMode));
                sb.Append(Environment.NewLine);
                foreach (var pdlvalue in deviceSettings.PdlSettingObject.PDLList)
                {
                    sb.Append(string.Format("PdlSettingsObject.PdlValue: (PDL: {0}, ID: {1})", pdlvalue.PDL, pdlvalue.ID));
                    sb.Append(Environment.NewLine);
                }
                sb.Append(string.Format("PdlSettingObject.PdlOptionList item count: {0}", deviceSettings.PdlSettingObject.PDLOptionList.Count));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.PdlType: {0}", deviceSettings.PdlSettingObject.PdlType.ToString()));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.PrintAndSave_AutoSaveMode: {0}", currentPDlOption.PrintAndSave_AutoSaveMode.ToString()));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.PrintAndSave_DefaultFilename: {0}", currentPDlOption.PrintAndSave_DefaultFilename));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.PrintAndSave_SaveMode: {0}", currentPDlOption.PrintAndSave_SaveMode.ToString()));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.SkipPrintingBlankPages: {0}", currentPDlOption.SkipPrintingBlankPages));
                sb.Append(Environment.NewLine);
                sb.Append(string.Format("PdlSettingObject.SmartDuplex: {0}", currentPDlOption.SmartDuplex));
                sb.Append(Environment.NewLine);

                // AdministratorSettingsToString changes the thread culture while it runs and
                // restores it in its own finally, so an exception thrown there still leaves the
                // culture as it was when it reaches the catch here.
                sb.Append(AdministratorSettingsToString(deviceSettings));
                sb.Append(Environment.NewLine);

                // Placed last, so a failure in any earlier section means the device options are
                // left out of the log.
                sb.Append(DeviceOptionsToString(deviceSettings.DeviceOptionObject));
            }
            catch(Exception ex)
            {
                log.Debug("DeviceSettingsHelper caught exception: ", ex);
            }

            log.Debug(sb.ToString());
        }

        /// <summary>
        /// Writes a header line and then one "name: value" line per device option, in list order.
        /// An empty list gives just the header.
        /// </summary>
        static string DeviceOptionsToString(DeviceOptionsObject deviceoption)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Device options" + Environment.NewLine);

            foreach (var devOption in deviceoption.DeviceOptions)
            {
                sb.Append(string.Format("{0}: {1}", devOption.Name, devOption.Value) + Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Renders the administrator settings as localized label and value lines. The thread's
        /// culture and UI culture are set to a fixed culture ID 1033 for the whole render and
        /// restored in finally, so the thread leaves with its old cultures even if rendering
        /// throws.
        /// </summary>
        static string AdministratorSettingsToString(DeviceSettingsObject deviceSettings)
        {
            var oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var oldUiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(1033);
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(1033);

            StringBuilder sb = new StringBuilder();

            try
            {

            var administratorSettings = deviceSettings.AdministratorSettingsObject;

            // The header and each label pass through LocalizeManager.GetLocalized; each "On"/"Off"
            // value is localized as well.
            sb.Append(LocalizeManager.GetLocalized("administrator_settings_confirm"));
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("User login:"));
            string onOffText = administratorSettings.LoginParams.EnableLogin ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Login type:"));
            sb.Append(LocalizeManager.GetLocalized(administratorSettings.LoginParams.LoginType.ToString()));

            // User name and password lines appear only for Device login type. The password is
            // never written; a fixed mask is written in its place.
            if (administratorSettings.LoginParams.LoginType == HostController.LoginParams.LoginTypes.Device)
            {
                sb.Append(Environment.NewLine);
                sb.Append(LocalizeManager.GetLocalized("Login user name:") + administratorSettings.LoginParams.UserName);
                sb.Append(Environment.NewLine);
                sb.Append(LocalizeManager.GetLocalized("User login password:") + "**********");
            }

            sb.Append(Environment.NewLine);
            // The localized text is used as a format string with the user count as its argument.
            // The count is formatted "N0" with the UI culture set above, so 1234 users are written
            // with that culture's group separator.
            sb.Append(string.Format(LocalizeManager.GetLocalized("Users_count_"), administratorSettings.LoginParams.Users.Count.ToString("N0", System.Threading.Thread.CurrentThread.CurrentUICulture)));


            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Job accounting:"));
            onOffText = administratorSettings.JobAccountingParams.EnableAccounting ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Accounting type:") + LocalizeManager.GetLocalized(administratorSettings.JobAccountingParams.AccountType.ToString()));

            // The account ID line appears only for Device accounting type.
            if (administratorSettings.JobAccountingParams.AccountType == HostController.JobAccountingParams.AccountTypes.Device)
            {
                sb.Append(Environment.NewLine);
                sb.Append(LocalizeManager.GetLocalized("Account ID:") + administratorSettings.JobAccountingParams.AccountID);
            }
            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Accounts count:") + administratorSettings.JobAccountingParams.Accounts.Count.ToString("N0", System.Threading.Thread.CurrentThread.CurrentUICulture));
            sb.Append(Environment.NewLine);
            onOffText = administratorSettings.ShowQuickPrintParams.ShowQuickPrintTab ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");

            // Unlike the labels above, these four quick-print labels are passed to string.Format
            // with the on/off text as the argument. The value shows up only if the localized label
            // contains a {0} placeholder.
            sb.Append(string.Format(LocalizeManager.GetLocalized("Show Quick Print tab:"), onOffText));
            sb.Append(Environment.NewLine);
            onOffText = administratorSettings.ShowQuickPrintParams.HideOtherTabs ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");

            sb.Append(string.Format(LocalizeManager.GetLocalized("Hide other tabs:"), onOffText));
            sb.Append(Environment.NewLine);
            onOffText = administratorSettings.ShowQuickPrintParams.SetQuickTabAsDefault ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");

            sb.Append(string.Format(LocalizeManager.GetLocalized("Set Quick Print tab as default:"), onOffText));
            sb.Append(Environment.NewLine);
            onOffText = administratorSettings.ShowQuickPrintParams.HideEditQuickPrintControl ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");

            sb.Append(string.Format(LocalizeManager.GetLocalized("Hide Edit quick Print control:"), onOffText));
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Send count information:"));
            onOffText = administratorSettings.SendCountInformation ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Send application name:"));
            onOffText = administratorSettings.SendApplicationName ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Associate Profile with application:"));
            onOffText = administratorSettings.AssociateProfileWithApplication ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Password protect administrator settings:"));
            onOffText = administratorSettings.PasswordProtectAdministratorSettings ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Black & White mode:"));
            onOffText = administratorSettings.LockSettings.BlackWhiteMode ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Lock EcoPrint:"));
            onOffText = administratorSettings.LockSettings.LockEcoPrint ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Lock Duplex:"));
            onOffText = administratorSettings.LockSettings.LockDuplex ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Lock Multiple pages per sheet:"));
            onOffText = administratorSettings.LockSettings.LockMultiplePagesPerSheet ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Lock Profile with Application:"));
            onOffText = administratorSettings.LockSettings.LockProfileWithApplication ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Lock Job tab:"));
            onOffText = administratorSettings.LockSettings.LockJobTab ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("Password settings:"));
            onOffText = administratorSettings.LockSettings.PasswordSettings ? LocalizeManager.GetLocalized("On") : LocalizeManager.GetLocalized("Off");
            sb.Append(onOffText);
            sb.Append(Environment.NewLine);

            sb.Append(LocalizeManager.GetLocalized("SNMP version:"));
            // True gives the SNMPv3 label and false gives the SNMPv1/v2 label. The v3 user name
            // below is written either way.
            sb.Append(administratorSettings.SNMPSettings.IsUseSnmpV3 ? LocalizeManager.GetLocalized("SNMPv3") : LocalizeManager.GetLocalized("SNMPv1/v2"));

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("SNMPv3 user name:") + administratorSettings.SNMPSettings.V3Username);

            sb.Append(Environment.NewLine);
            // The SNMPv3 password and both community strings below are written as a fixed mask, so
            // secrets do not reach the log.
            sb.Append(LocalizeManager.GetLocalized("SNMPv3 password:") + "**********");

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("SNMPv3 authentication:"));
             // When authentication or encryption is on, the method or type enum name is written
             // as-is, without localizing. When it is off, the localized "Disabled" is written.
             sb.Append(administratorSettings.SNMPSettings.V3Authentication ? administratorSettings.SNMPSettings.V3AuthenticationMethod.ToString() : LocalizeManager.GetLocalized("Disabled"));

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("SNMPv3 encryption:"));
            sb.Append(administratorSettings.SNMPSettings.V3Encryption ? administratorSettings.SNMPSettings.V3EncryptionType.ToString() : LocalizeManager.GetLocalized("Disabled"));

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Read community:") + "**********");

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Write community:") + "**********");

            sb.Append(Environment.NewLine);
            // The policy manager values are read from deviceSettings.PolicyManagerObject, not from
            // the administrator settings object used above.
            sb.Append(LocalizeManager.GetLocalized("Policy_manager") + deviceSettings.PolicyManagerObject.PolicyManager.ToString());

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Pm_server") + deviceSettings.PolicyManagerObject.Server.ToString());

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Pm_port") + deviceSettings.PolicyManagerObject.Port.ToString());

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Pm_Auth_type") + deviceSettings.PolicyManagerObject.Authent.ToString());

            sb.Append(Environment.NewLine);
            sb.Append(LocalizeManager.GetLocalized("Pm_notofication_type") + deviceSettings.PolicyManagerObject.Notify.ToString());

            sb.Append(Environment.NewLine);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = oldUiCulture;
            }
            return sb.ToString();
        }

        /// <summary>
        /// PDF counts as enabled only when the output plug-in flag is on and the current PDL type
        /// is PDF; either one alone gives false.
        /// </summary>
        public static bool IsPdfEnabled(HostPrinterProperty settings)
        {
            return settings.PlugInValues.Output &&
                settings.DeviceSettings.Settings.PdlSettingObject.PdlType == PdlSettingsObject.EPDLType.SETTING_PDL_ID_PDF;
        }

        /// <summary>
        /// True when any entry's ID matches the PDF PDL ID, using the same test as IsPdfValue.
        /// </summary>
        public static bool IsPdfInPdlList(List<PdlValue> pdlValues)
        {
            return pdlValues.Exists(IsPdfValue);
        }

        /// <summary>
        /// Removes only the first PDF entry found, so any duplicate PDF entries stay in the list.
        /// The list is changed in place.
        /// </summary>
        public static void RemovePdfFromPdlList(List<PdlValue> pdlValues)
        {
            var pdfValue = pdlValues.Find(IsPdfValue);
            pdlValues.Remove(pdfValue);
        }

        /// <summary>
        /// IDs are held as strings, so the PDF enum member is cast to Int32 and turned into its
        /// decimal text before the string comparison.
        /// </summary>
        private static bool IsPdfValue(PdlValue value)
        {
            return value.ID == ((Int32)PdlSettingsObject.EPDLType.SETTING_PDL_ID_PDF).ToString();
        }

        /// <summary>
        /// Keys that start with a digit get a leading space before lookup, so "2in1" is looked up
        /// as " 2in1". Null and empty strings are passed straight to LocalizeManager.
        /// </summary>
        public static string GetLocalizedString(string stringToLocalize)
        {
            if(!string.IsNullOrEmpty(stringToLocalize))
            {
                if(Char.IsDigit(stringToLocalize[0]))
                {
                    stringToLocalize = " " + stringToLocalize;
                }
            }
            return LocalizeManager.GetLocalized(stringToLocalize);
        }

        /// <summary>
        /// Null or empty input gives string.Empty without calling the protector. Anything else goes
        /// through the protection service's password protector.
        /// </summary>
        public static string EncryptPassword(string password)
        {
            if(!string.IsNullOrEmpty(password))
            {
                return ProtectionService.Instance.PasswordProtector.Protect(password);
            }
            return string.Empty;

        }

        /// <summary>
        /// Mirrors EncryptPassword: null or empty gives string.Empty, and anything else is passed
        /// to Unprotect, which must accept the format that Protect produced.
        /// </summary>
        public static string DecryptPassword(string encryptedPassword)
        {
            if(!string.IsNullOrEmpty(encryptedPassword))
            {
                return ProtectionService.Instance.PasswordProtector.Unprotect(encryptedPassword);
            }
            return string.Empty;
        }


        /// <summary>
        /// Decides from the current thread's UI culture language code alone, not from the system
        /// locale. Only the four listed two-letter codes give true.
        /// </summary>
        public static bool Is2byteOperationSystem()
        {
            var lang = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            if(lang.Equals("zh") || lang.Equals("he") || lang.Equals("ja") || lang.Equals("ko"))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the option whose PdlType equals the requested type; the first match wins. With
        /// no match it falls back to the first list entry. With an empty list it returns a new
        /// option with XL type and default values in every other field.
        /// </summary>
        public static PdlOption GetPdlOption(PdlOptionList optionList, PdlSettingsObject.EPDLType pdlType)
        {
            log.Debug("DeviceSettingsHelper.GetPdlOption was called");

            log.DebugFormat("DeviceSettingsHelper.GetPdlOption optionList count: {0}", optionList.Count);

            for(int i=0; i < optionList.Count; i++)
            {
                log.DebugFormat("DeviceSettingsHelper.GetPdlOption optionList item: {0}", optionList[i].PdlType.ToString());

                if(optionList[i].PdlType == pdlType)
                {
                    return optionList[i];
                }
            }

            log.DebugFormat("DeviceSettingsHelper.GetPdlOption: pdlType {0} was not presented in optionList", pdlType.ToString());

            if(optionList.Count > 0)
            {
                log.DebugFormat("DeviceSettingsHelper.GetPdlOption: the first optionList item {0} is returned as default item", optionList[0].PdlType.ToString());

                // Fallback example: a request for PDF against a list holding only XL and KPDL
                // entries returns the XL entry, because it is first.
                return optionList[0];
            }
            log.Debug("DeviceSettingsHelper.GetPdlOption: the option list is empty. The KCPD_PDL_ID_XL pdlOptionList item will be returned");
            return new PdlOption() { PdlType = PdlSettingsObject.EPDLType.SETTING_PDL_ID_XL };

        }
 
        /// <summary>
        /// For .mdx drivers the version is read from the file itself; for .inf drivers the overload
        /// below needs the model name as well.
        /// </summary>
        public static PdfEncryptionType GetPdfEncryptionType(string mdxFilePath)
        {
            return ConvertVersionToPdfEncryptionType(HostController.HostController.Instance.GetMdxPdfVersion(mdxFilePath));
        }

        public static PdfEncryptionType GetPdfEncryptionType(string infFilePath, string modelName)
        {
            int pdfVersion = HostController.HostController.Instance.GetKxModelPdfVersion(infFilePath, modelName);

            log.DebugFormat("DeviceSettingsHelper.GetPdfEncryptionType: Model name: {0} Version: {1} ", modelName, pdfVersion);

            return ConvertVersionToPdfEncryptionType(pdfVersion);
        }

/// <summary>
/// Single threshold on the version number: 17 or more gives AES encryption, anything lower gives
/// simple encryption. So 17 yields AES and 16 yields simple, and so do 0 or a negative number.
/// </summary>
private static PdfEncryptionType ConvertVersionToPdfEncryptionType(int version) 
{

            if(version >= 17)
            {
                return PdfEncryptionType.PdfWithAESEncryption;
            }

            return PdfEncryptionType.PdfWithSimpleEncryption;
}

        /// <summary>
        /// Scans for the first host whose name matches exactly (case-sensitive). Its Bit_Type must
        /// equal the x86 member name of DriverType for true. An unknown host name also gives false,
        /// so callers cannot tell "64-bit" from "not found".
        /// </summary>
        public static bool GetWhetherHost32Bit(List<HostParam> hostList, String hostName)
        {

            foreach (HostParam item in hostList)
            {
                if (item.HostName.Equals(hostName))
                {
                    if (item.Bit_Type.Equals(DriverType.x86.ToString()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the installation controller whether the named driver from this file is installed
        /// for the given bitness, and keeps only the manufacturer from the returned printer info.
        /// </summary>
        public static string GetManufacturerFromMdx(string hostName, string driverName, string filePath, bool is32Bit)
        {
            PrinterInstallationController driverInstallManager = new PrinterInstallationController(hostName);
            PrinterInfoObject objValidatePrinterInstalled = driverInstallManager.IsDriverInstalled(hostName, driverName, filePath, is32Bit);
            return objValidatePrinterInstalled.Manufacturer;
        }


        /// <summary>
        /// Chooses how the manufacturer is read from the file extension. A path ending in ".inf",
        /// in any letter case, is read by the host controller's INF parser. Every other path, .mdx
        /// included, goes through GetManufacturerFromMdx.
        /// </summary>
        public static DriverManufacturer GetDriverManufacturer(string hostName, string driverName, string filePath, bool is32Bit)
        {
            string manufacturer;

            if(filePath.ToLower().EndsWith(".inf"))
            {
                manufacturer = HostController.HostController.Instance.GetManufacturer(filePath);
            }
            else
            { 
                manufacturer = GetManufacturerFromMdx(hostName, driverName, filePath, is32Bit);
            }

            // The match is exact and case-sensitive; any other spelling or extra whitespace gives
            // Unknown.
            if(manufacturer.Equals("Jalrovik"))
            {
                return DriverManufacturer.Jalrovik;
            }

            if (manufacturer.Equals("CALSANIA/TA"))
            {
                return DriverManufacturer.TaCalsania;
            }

            return DriverManufacturer.Unknown;
        }

        /// <summary>
        /// Fills model capability flags on the given DeviceSettings from the driver file that
        /// matches the host's bitness, then logs them. The object passed in is changed in place and
        /// returned as well.
        /// </summary>
        public static DeviceSettings GetAdministrationSettingParams(PrinterParameters printerParams, HostParam hostParam, DeviceSettings deviceSettings)
        {
            string driverFile = null;
            string modelName = null;

            // Bit_Type is compared with string resources, not with the DriverType names
            // GetWhetherHost32Bit uses. A value matching neither resource leaves both paths null,
            // so nothing is read and the settings are only logged.
            if (hostParam.Bit_Type.Equals(StringResources.x_thirtytwo_bit))
            {
                driverFile = printerParams.FilePath_32Bit;
                modelName = printerParams.DriverName_32Bit;
            }
            else if (hostParam.Bit_Type.Equals(StringResources.x_sixtyfour_bit))
            {
                driverFile = printerParams.FilePath_64Bit;
                modelName = printerParams.DriverName_64Bit;
            }

            if(driverFile != null && modelName != null)
            {
                // Both extension checks ignore letter case and run independently. A file ending in
                // neither .mdx nor .inf leaves deviceSettings as it came in.
                if(driverFile.ToLower().EndsWith(".mdx"))
                {
                    deviceSettings = GetAdministrationSettingParamsFromMdx(printerParams, hostParam, deviceSettings, driverFile);      
                }
                if (driverFile.ToLower().EndsWith(".inf"))
                { 
                    deviceSettings = GetAdministrationSettingParamsFromInf(printerParams, hostParam, deviceSettings, driverFile, modelName);
                }
            };

            LogAdministrationSettingParams(hostParam, deviceSettings);

            return deviceSettings;
        }

        /// <summary>
        /// Logs nine capability values with the host name in one debug line.
        /// </summary>
        private static void LogAdministrationSettingParams(HostParam hostParam, DeviceSettings deviceSettings) 
        {
            string logMessage = string.Format("PrinterSettingsControl.DisplayTree(): HostName = {0}, IsSnmpEnabled = {1}, IsJapaneseModel = {2}, IsModelSupportUserLogin = {3}, IsModelSupportJobAccountAndPanel = {4}, "+
                                                    "UserLoginIdLength = {5}, IsModelGrayCheckCass1 = {6}, IsModelColor = {7}, IsModelDisableReverseOrder = {8}.",
                                                    hostParam.HostName, deviceSettings.IsSnmpEnabled, deviceSettings.IsJapaneseModel, deviceSettings.IsModelSupportUserLogin, deviceSettings.IsModelSupportJobAccountAndPanel,
                                                    deviceSettings.UserLoginIdLength, deviceSettings.IsModelGrayCheckCass1, deviceSettings.IsModelColor, deviceSettings.IsModelDisableReverseOrder);

            log.Debug(logMessage);
        }

        /// <summary>
        /// Reads every capability from the INF for the named model. Unlike the MDX path, it also
        /// replaces the device options list.
        /// </summary>
        private static DeviceSettings GetAdministrationSettingParamsFromInf(PrinterParameters printerParams, HostParam hostParam, DeviceSettings deviceSettings, string infFile, string modelName)
        {
            deviceSettings.IsSnmpEnabled = HostController.HostController.Instance.IsKxModelSnmpSupport(infFile, modelName);
            deviceSettings.IsJapaneseModel = HostController.HostController.Instance.IsKxModelJapanese(infFile, modelName);            
            deviceSettings.IsModelColor = HostController.HostController.Instance.IsKxModelColor(infFile, modelName);
            deviceSettings.PdfEncryptionType = DeviceSettingsHelper.GetPdfEncryptionType(infFile, modelName);
            deviceSettings.IsModelSupportUserLogin = HostController.HostController.Instance.IsModelSupportUserLogin(infFile, modelName);
            deviceSettings.IsModelSupportJobAccountAndPanel = HostController.HostController.Instance.IsModelSupportJobAccountAndPanel(infFile, modelName);
            deviceSettings.UserLoginIdLength = HostController.HostController.Instance.GetModelUserLoginIDLength(infFile, modelName);
            deviceSettings.IsModelGrayCheckCass1 = HostController.HostController.Instance.IsModelGrayCheckCass1(infFile, modelName);
            deviceSettings.IsModelDisableReverseOrder = HostController.HostController.Instance.IsModelDisableReverseOrder(infFile, modelName);
            deviceSettings.IsModelFrontPanel = HostController.HostController.Instance.IsModelFrontPanel(infFile, modelName);
            deviceSettings.IsModelJobEmailNotification = HostController.HostController.Instance.IsModelJobEmailNotification(infFile, modelName);
            deviceSettings.ExtUserLogin = HostController.HostController.Instance.GetModelExtUserLogin(infFile, modelName);
            deviceSettings.MaxUserName = HostController.HostController.Instance.GetModelMaxUserName(infFile, modelName);
            // Assumes Settings and its DeviceOptionObject already exist on the passed object, as
            // they are dereferenced here.
            deviceSettings.Settings.DeviceOptionObject.DeviceOptions = HostController.HostController.Instance.GetModelDeviceOptions(infFile, modelName);

            // Derives the policy user text length. If the model reports MaxUserName 0, the length
            // is 16 without extended user login and 64 with it. Otherwise the model's own limit is
            // used, so MaxUserName 32 gives 32.
            if (deviceSettings.MaxUserName.Equals(0))
            {
                if (deviceSettings.ExtUserLogin.Equals(0))
                {
                    deviceSettings.PolicyUserTxtlength = 16;
                }
                else
                {
                    deviceSettings.PolicyUserTxtlength = 64;
                }
            }
            else
            {
                deviceSettings.PolicyUserTxtlength = deviceSettings.MaxUserName;
            }
            return deviceSettings;
        }

        /// <summary>
        /// Reads the same capabilities as the INF path, but from the MDX file alone without a model
        /// name. It does not touch the device options list.
        /// </summary>
        private static DeviceSettings GetAdministrationSettingParamsFromMdx(PrinterParameters printerParams, HostParam hostParam, DeviceSettings deviceSettings, string mdxPath)
        {
            deviceSettings.IsSnmpEnabled = HostController.HostController.Instance.IsMdxSnmpSupport(mdxPath);
            deviceSettings.IsJapaneseModel = HostController.HostController.Instance.IsMdxJapanese(mdxPath);
            deviceSettings.IsModelColor = HostController.HostController.Instance.IsMdxColor(mdxPath);
            deviceSettings.PdfEncryptionType = DeviceSettingsHelper.GetPdfEncryptionType(mdxPath); 
            deviceSettings.IsModelSupportUserLogin = HostController.HostController.Instance.IsMdxSupportUserLogin(mdxPath);
            deviceSettings.IsModelSupportJobAccountAndPanel = HostController.HostController.Instance.IsMdxSupportJobAccountAndPanel(mdxPath);
            deviceSettings.UserLoginIdLength = HostController.HostController.Instance.GetMdxUserLoginIDLength(mdxPath);
            deviceSettings.IsModelGrayCheckCass1 = HostController.HostController.Instance.IsMdxGrayCheckCass1(mdxPath);
            deviceSettings.IsModelDisableReverseOrder = HostController.HostController.Instance.IsMdxDisableReverseOrder(mdxPath);
            deviceSettings.IsModelFrontPanel = HostController.HostController.Instance.IsMdxFrontPanel(mdxPath);
            deviceSettings.IsModelJobEmailNotification = 
                    HostController.HostController.Instance.IsMdxJobEmailNotification(mdxPath);
            deviceSettings.ExtUserLogin = 
                    HostController.HostController.Instance.GetMdxExtUserLogin(mdxPath);
            deviceSettings.MaxUserName =
                    HostController.HostController.Instance.GetMdxMaxUserName(mdxPath);

            // Same length rule as the INF path: 0/0 gives 16, MaxUserName 0 with extended login
            // gives 64, and otherwise MaxUserName itself.
            if (deviceSettings.MaxUserName.Equals(0))
            {
                if (deviceSettings.ExtUserLogin.Equals(0))
                {
                    deviceSettings.PolicyUserTxtlength = 16;
                }
                else
                {
                    deviceSettings.PolicyUserTxtlength = 64;
                }
            }
            else
            {
                deviceSettings.PolicyUserTxtlength = deviceSettings.MaxUserName;
            }
            return deviceSettings;

        }

    }
}
