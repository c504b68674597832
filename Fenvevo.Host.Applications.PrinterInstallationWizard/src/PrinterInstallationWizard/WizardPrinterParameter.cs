/*
 * Plain data holders carry a printer installation wizard's choices from screen to screen, with
 * almost no logic of their own. PrinterInstallParameter is the root: it holds wizard-wide options
 * and driver-path tables, plus a list of PrinterParameters for the printers to install and a list
 * of HostParam for target hosts. Each HostParam owns a list of HostPrinterProperty, and each of
 * those bundles its own settings objects, created together with it. The only real logic is a
 * dotted-version comparison, two localized On/Off summaries, and a DeviceSettings setter that
 * carries model-capability values over to a replacement object.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using log4net;


namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
    /// <summary>
    /// Root state object for one run of the wizard. Most members are mutable public fields or
    /// pass-through properties, so any screen holding the instance can read or change them.
    /// </summary>
    public class PrinterInstallParameter
    {
        /// <summary>
        /// The debug line is written on every construction, including each read of Default, so the
        /// log shows how often instances are created.
        /// </summary>
        public PrinterInstallParameter()
        {
            logger.Debug("Log file For PrinterInstallation");
        }

        #region All Member declarations
        
        /// <summary>
        /// Untyped and public. Nothing in this class fills or reads it, so its element type is set
        /// by the code that adds to it.
        /// </summary>
        public ArrayList printermodels = new ArrayList();

        /// <summary>
        /// Starts from a localized resource string. The other three option strings start null until
        /// a caller sets them.
        /// </summary>
        private string  printerexistsoption = StringResources.rio_pexists_ks;

        private string driverexistsoption;
        private string sharednameoptions;
        private string portnotavailableoption;
        
        private bool multiset;
        private bool newqueue;
        /// <summary>
        /// Starts true, unlike the other flags here, which start false by default.
        /// </summary>
        private bool optionchosen_printerexistingdlg = true;
        private bool deviceView;
        private bool hostView;

        /// <summary>
        /// Every instance creates its own WinForms ListView, including instances returned by
        /// Default. Temp_Alldrivers can swap it for another control.
        /// </summary>
        private ListView temp_alldrivers = new ListView();

        private SourceType sourcetype;
        private ViewType viewtype;

       

        /// <summary>
        /// Untyped tables whose keys and values are defined by the callers that fill them. The
        /// 64-bit and 32-bit tables are kept apart, and MiniDriver is a third table beside them.
        /// </summary>
        private Hashtable driverpath_64 = new Hashtable();
        private Hashtable driverpath_32 = new Hashtable();
        private Hashtable minidriver = new Hashtable();

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them at once without a
        /// null check.
        /// </summary>
        public List<PrinterParameters> printerPropertyNames = new List<PrinterParameters>();
        public List<HostParam> hostproperty = new List<HostParam>();

        /// <summary>
        /// Static, so every instance shares one logger under the name given here.
        /// </summary>
        private static ILog logger = LogManager.GetLogger("fenvevo.log");

        #endregion


        /// <summary>
        /// Each read builds and returns a new instance with fresh default values; it is not a
        /// shared singleton. Two reads of Default give separate objects, so changes made through
        /// one are not seen through the other.
        /// </summary>
        public static  PrinterInstallParameter Default 
        {
            get 
            {
                return new PrinterInstallParameter();
            }
        }

       

        /// <summary>
        /// Compare two version numbers
        /// </summary>
        public bool IsVersionUP(string version, string basicVersion)
        {
            // isUp starts true, so equal versions count as "up". Only a smaller component can turn
            // it false.
            bool isUp = true;
            // Both strings are split on dots, and each piece is parsed with int.Parse as the loop
            // reaches it. A null argument fails at Split, and a non-numeric piece throws a
            // FormatException.
            string[] org = version.Split('.');
            string[] needed = basicVersion.Split('.');
            
            for (int count = 0; count < needed.Length; count++)
            {
                // The first component that differs decides the result. For "2.1.5" against
                // "2.1.3", 2 equals 2 and 1 equals 1, then 5 > 3 breaks with isUp still true. For
                // "2.0.9" against "2.1.0", 0 < 1 sets false at once, and the 9 is never compared.
                if (int.Parse(org[count]) > int.Parse(needed[count]))
                {
                    break;
                }
                else if (int.Parse(org[count]) < int.Parse(needed[count]))
                {
                    isUp = false;
                    break;
                }

            }

            // True when version is equal to or above basicVersion, compared component by
            // component; false when it is below.
            return isUp;
        }

        

        #region All properties for the member declarations
        public string PrinterExistsOption
        {
            get
            {
                return this.printerexistsoption;
            }
            set
            {
                this.printerexistsoption=value;
            }

        }
        public string DriverExistsOption
        {
            get
            {
                return this.driverexistsoption;
            }
            set
            {
                this.driverexistsoption=value;
            }

        }

        public string SharedNameOptions
        {
            get
            {
                return this.sharednameoptions;
            }
            set
            {
                this.sharednameoptions=value;
            }

        }

        public string PortNotAvailableOption
        {
            get
            {
                return this.portnotavailableoption;
            }
            set
            {
                this.portnotavailableoption=value;
            }

        }

        public bool MultiSet
        {
            get
            {
                return this.multiset;
            }
            set
            {
                this.multiset=value;
            }
        }

        /// <summary>
        /// To check whether any option is pressed in Printer Exists Dialog Box.
        /// This option will be used to decide whether we need to load the printer exists 
        /// Dlg or not.
        /// </summary>
        public bool Optionchosen_Printerexistingdlg
        {
            get
            {
                return this.optionchosen_printerexistingdlg;
            }
            set
            {
                optionchosen_printerexistingdlg=value;
            }
        }

        public SourceType SourceType
        {
            get
            {
                return this.sourcetype;
            }
            set
            {
                sourcetype=value;
            }
        }

        public ViewType ViewType
        {
            get
            {
                return this.viewtype;
            }
            set
            {
                this.viewtype = value;
            }
        }


        
        /// <summary>
        /// The getter returns the live control, so items that callers add or remove change this
        /// object's state. The setter replaces the whole control.
        /// </summary>
        public ListView Temp_Alldrivers
        {
            
            get
            {
                return this.temp_alldrivers;
            }
            set
            {
                this.temp_alldrivers = value;
            }

        }

        /// <summary>
        /// This HashTable will store the driverpath or the log path of to be installed primary drivers
        /// </summary>
        public Hashtable DriverPath_64
        {
            // The getter hands out the table itself, not a copy, so edits made by a caller land
            // here. The setter replaces the table, and code still holding the old table no longer
            // affects this object.
            get
            {
                return this.driverpath_64;
            }
            set
            {
                this.driverpath_64 = value;
            }
        }
        /// <summary>
        /// Same sharing rules as DriverPath_64: the live 32-bit table is returned, and assignment
        /// replaces it.
        /// </summary>
        public Hashtable DriverPath_32
        {
            get
            {
                return this.driverpath_32;
            }
            set
            {
                this.driverpath_32 = value;
            }
        }

        /// <summary>
        /// Defines whether the primary driver is Mini or Normal
        /// </summary>
        public Hashtable MiniDriver
        {
            get
            {
                return this.minidriver;
            }
            set
            {
                this.minidriver = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the profile choice for one printer. None of its fields get a non-null starting value,
    /// so every reader has to allow for null.
    /// </summary>
    public class DefaultProfileParam
    {
        private string selectedprofile;
        /// <summary>
        /// ProfileList starts null rather than empty, unlike the lists in PrinterInstallParameter,
        /// so callers must assign it before adding items.
        /// </summary>
        private ArrayList profilelist;
        private string filepath = null;
       
        /// <summary>
        /// Holds a default-selection string apart from SelectedProfile. Nothing here links the two
        /// values.
        /// </summary>
        string defaultselected;

        #region Member Properties

        public string SelectedProfile
        {
            get
            {
                return this.selectedprofile;
            }
            set
            {
                this.selectedprofile=value;
            }
        }
        public ArrayList ProfileList
        {
            get
            {
                return this.profilelist;
            }
            set
            {
                this.profilelist = value;
            }
        }
        public string FilePath
        {
            get
            {
                return this.filepath;
            }
            set
            {
                
                this.filepath=value;
            }
        }
        public string DefaultSelected
        {
            get
            {
                return this.defaultselected;
            }
            set
            {
                this.defaultselected=value;
            }
        }
        
        

        #endregion
    }

    /// <summary>
    /// Describes one printer to install. Driver names, versions and file paths are kept in separate
    /// 32-bit and 64-bit fields, so one printer can carry both driver sets at once.
    /// </summary>
    public class PrinterParameters
    {
        #region Member Variables
        private string printername;
        private string filePath_32bit;
        private string filePath_64bit;
        private string deviceip;

        private string drivername_32bit;
        private string drivername_64bit;
        private string driverVer_32bit;
        private string driverVer_64bit;
        /// <summary>
        /// Each PrinterParameters creates its own MultiSetParameters, so MultiSetParameters is
        /// non-null until a caller sets it to null.
        /// </summary>
        private MultiSetParameters multisetparameters = new MultiSetParameters();
        /// <summary>
        /// Typed with the HostController enum, unlike HostPrinterProperty.DriverCategory, which
        /// keeps the category as a string.
        /// </summary>
        private Fenvevo.Host.HostController.HostController.EDriverCategory drivercategory;
        /// <summary>
        /// Records which host this printer entry belongs to; the value is set by callers.
        /// </summary>
        private string hostName;

        #endregion

        #region Member Properties

        public string PrinterName
        {
            get
            {
                return this.printername;
            }
            set
            {
                this.printername= value;
            }
        }
        public string FilePath_32Bit
        {
            get
            {
                return this.filePath_32bit;
            }
            set
            {
                this.filePath_32bit = value;
            }
        }
        public string DriverName_32Bit
        {
            get
            {
                return this.drivername_32bit;
            }
            set
            {
                this.drivername_32bit = value;
            }
        }

        public string FilePath_64Bit
        {
            get
            {
                return this.filePath_64bit;
            }
            set
            {
                this.filePath_64bit = value;
            }
        }
        public string DriverName_64Bit
        {
            get
            {
                return this.drivername_64bit;
            }
            set
            {
                this.drivername_64bit = value;
            }
        }
        public string DriverVer_32Bit
        {
            get
            {
                return this.driverVer_32bit;
            }
            set
            {
                this.driverVer_32bit = value;
            }
        }
        public string DriverVer_64Bit
        {
            get
            {
                return this.driverVer_64bit;
            }
            set
            {
                this.driverVer_64bit = value;
            }
        }
        public string DeviceIp
        {
            get
            {
                return this.deviceip;
            }
            set
            {
                this.deviceip = value;
            }
        }
        public Fenvevo.Host.HostController.HostController.EDriverCategory DriverCategory
        {
            get
            {
                return this.drivercategory;
            }
            set
            {
                this.drivercategory=value;
            }
        }
        public MultiSetParameters MultiSetParameters
        {
            get
            {
                return this.multisetparameters;
            }
            set
            {
                this.multisetparameters= value;
            }
        }
        public string HostName
        {
            get
            {
                return this.hostName;
            }
            set
            {
                this.hostName = value;
            }
        }


        #endregion
    }

    /// <summary>
    /// Holds the user-level print tab and status monitor flags for one printer. All five flags
    /// start false.
    /// </summary>
    public class UserSettingsParameters
    {
        #region Member Variables
        bool showquicktab;
        bool hideothertab;
        bool printasdefault;
        bool colorpagecount;
        bool enablestatusmonitor;
        #endregion

        #region Member Properties
       
        /// <summary>
        /// The public name says print tab, while the backing field is showquicktab. The summary
        /// text built by ToString calls this setting the Quick Print tab.
        /// </summary>
        public bool ShowPrintTab
        {
            get
            {
                return this.showquicktab;
            }
            set
            {
                this.showquicktab=value;
            }
        }
        public bool HideOtherTab
        {
            get
            {
                return this.hideothertab;
            }
            set
            {
                this.hideothertab=value;
            }
        }
        public bool PrintAsDefault
        {
            get
            {
                return this.printasdefault;
            }
            set
            {
                this.printasdefault=value;
            }
        }
        public bool ColorPageCount
        {
            get
            {
                return this.colorpagecount;
            }
            set
            {
                this.colorpagecount= value;
            }
        }
        public bool EnableStatusMonitor
        {
            get
            {
                return this.enablestatusmonitor;
            }
            set
            {
                this.enablestatusmonitor=value;
            }
        }
        #endregion


        

        /// <summary>
        /// Builds a multi-line summary for display. Each line starts with two tabs and formats a
        /// localized template with the localized On or Off text for one flag. Four lines are
        /// produced, in the order shown, and there is no newline after the last one. ColorPageCount
        /// has no line. With ShowPrintTab true and the other flags false, the result reads On, Off,
        /// Off, Off in the four templates.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("\t\t");
            // Picks the localized On or Off word for this flag; the same pattern is repeated for
            // each line below.
            string data = ShowPrintTab
                              ? LocalizeManager.GetLocalized("On")
                              : LocalizeManager.GetLocalized("Off");
            // The localized text is used as a format string with the On/Off word as its single
            // argument, so any braces in a translation must stay valid format placeholders.
            builder.Append(string.Format(LocalizeManager.GetLocalized("Show_Quick_Print_tab_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = HideOtherTab
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("Hide_other_tabs_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = PrintAsDefault
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("Set_Quick_Print_tab_as_default_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = EnableStatusMonitor
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("enable_status_monitor"), data));
            // Same line layout and same flags as AdministrationSettings.ToString, so equal flag
            // values give the same text.
            return builder.ToString();
        }

        
    }


    /// <summary>
    /// Plug-in options for one printer. Each plug-in can carry up to three flags: its chosen value
    /// (ColorOptimizer, SecurityWatermark, Output, KnpmPlg), a SettingChanged_* flag, and, for
    /// color and KNPM, an *Enabled flag. All flags start false, and Enable starts null.
    /// </summary>
    public class PlugInSettingParam
    {
        #region Member Variables
        private bool coloroptimizer;
        private bool knpm;
        private bool securitywatermark;
        private bool output;
        /// <summary>
        /// Kept as a string, not a bool; its meaning is set by the callers that assign it.
        /// </summary>
        private string enable;

        bool settingchanged_col;
        bool settingchanged_sec;
        bool settingchanged_opt;
        bool settingchanged_knpm;
        /// <summary>
        /// A general changed flag beside the per-plug-in SettingChanged_* flags. This class does
        /// not keep the two in step.
        /// </summary>
        bool changesetting;
        bool colorenabled;
        bool knpmenabled;
        #endregion

        #region Member Properties

        public bool ColorOptimizer
        {
            get
            {
                return this.coloroptimizer;
            }
            set
            {
                this.coloroptimizer=value;
            }
        }
       
        public bool SecurityWatermark
        {
            get
            {
                return this.securitywatermark;
            }
            set
            {
                this.securitywatermark = value;
            }
        }

        
        public bool Output
        {
            get
            {
                return this.output;
            }
            set
            {
                this.output=value;
            }
        }

        public bool SettingChanged_Col
        {
            get
            {
                return this.settingchanged_col;
            }
            set
            {
                this.settingchanged_col=value;
            }
        }
        public bool SettingChanged_Sec
        {
            get
            {
                return this.settingchanged_sec;
            }
            set
            {
                this.settingchanged_sec = value;
            }
        }
        public bool SettingChanged_Opt
        {
            get
            {
                return this.settingchanged_opt;
            }
            set
            {
                this.settingchanged_opt=value;
            }
        }
        public bool SettingChanged_Knpm
        {
            get
            {
                return this.settingchanged_knpm;
            }
            set
            {
                this.settingchanged_knpm = value;
            }
        }
        public bool ChangeSetting
        {
            get
            {
                return this.changesetting;
            }
            set
            {
                this.changesetting = value;
            }
        }
        public string Enable
        {
            get
            {
                return this.enable;
            }
            set
            {
                this.enable=value;
            }
        }
        public bool ColorEnabled
        {
            get
            {
                return this.colorenabled;
            }
            set
            {
                this.colorenabled=value;
            }
        }

        /// <summary>
        /// Backs onto the knpm field. The property name differs from the field name.
        /// </summary>
        public bool KnpmPlg
        {
            get
            {
                return this.knpm;
            }
            set
            {
                this.knpm=value;
            }
        }
        public bool KNPMEnabled
        {
            get
            {
                return this.knpmenabled;
            }
            set
            {
                this.knpmenabled=value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Additional-driver options for one printer: a file path, a driver type string and an
    /// installed flag. CS_OrgAddlValue starts from the localized "no" resource string, not from
    /// null.
    /// </summary>
    public class AdditionalDriverParam
    {
        #region Member Variables
        private string filepath;
        private string drivertype;
        private bool installed;

        private string CS_orgaddlValue = StringResources.no;
        #endregion

        #region Member Properties
        public string DriverType
        {
            get
            {
                return this.drivertype;
            }
            set
            {
                this.drivertype=value;
            }

        }
        public bool Installed
        {
            get
            {
                return this.installed;
            }
            set
            {
                this.installed=value;
            }
        }


        public string Filepath
        {
            get
            {
                return this.filepath;
            }
            set
            {
                this.filepath=value;
            }

        }

        public string CS_OrgAddlValue
        {
            get
            {
                return this.CS_orgaddlValue;
            }
            set
            {
                this.CS_orgaddlValue=value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Values for applying one set of settings to several printers at once. Unlike the per-printer
    /// classes, options such as AddDrivers and DefaultValues are held as strings, so they can carry
    /// the multi-mode values described below.
    /// </summary>
    public class MultiSetParameters
    {

        #region Member Variables
        /*Most of the plugin in single mode accepts true or false but in multimode they accept Alltrue , alltrue,allfalse,alltrue*/
        MultiPlugInParameters multiplugin = new MultiPlugInParameters();
        #endregion


        #region Member Properties
        /// <summary>
        /// These fields belong to the properties below even though they sit inside the properties
        /// region. They all start null.
        /// </summary>
        string printername;
        string printerport;
        string defaultvalue;
        string sharedname;
        string comment;
        string additionaldriver;

        
        string filepath;


        
        string selectedprofile;
        /// <summary>
        /// Starts null, like DefaultProfileParam.ProfileList, so it must be assigned before items
        /// are added.
        /// </summary>
        ArrayList profilelist;

        public string PrinterName
        {
            get
            {
                return this.printername;
            }
            set
            {
                this.printername = value;
            }
        }

        public string PrinterPort
        {
            get
            {
                return this.printerport;
            }
            set
            {
                this.printerport = value;
            }
        }

        public string DefaultValues
        {
            get
            {
                return this.defaultvalue;
            }
            set
            {
                this.defaultvalue = value;
            }
        }
        public string SharedName
        {
            get
            {
                return this.sharedname;
            }
            set
            {
                this.sharedname = value;
            }
        }

        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }

        public string AddDrivers
        {
            get
            {
                return this.additionaldriver;
            }
            set
            {
                this.additionaldriver = value;
            }
        }

        public string Filepath
        {
            get
            {
                return this.filepath;
            }
            set
            {
                this.filepath=value;
            }
        }

        public string SelectedProfile
        {
            get
            {
                return this.selectedprofile;
            }
            set
            {
                this.selectedprofile=value;
            }
        }
        public ArrayList ProfileList
        {
            get
            {
                return this.profilelist;
            }
            set
            {
                this.profilelist = value;
            }
        }

        /// <summary>
        /// Properties for the multiplugin parameters
        /// </summary>
        public MultiPlugInParameters MultiPlugInValue
        {
            get
            {
                return this.multiplugin;
            }
            set
            {
                this.multiplugin=value;
            }
        }
        #endregion

    }
    
    /// <summary>
    /// The boolean plug-in choices used in multi-set mode. All six start false.
    /// </summary>
    public class MultiPlugInParameters
    {
        private bool coloroptimizer;
        private bool output;
        private bool security;
        private bool colorenabled;
        private bool knpmplg;
        private bool knpmEnabled;

        public bool ColorOptimizer
        {
            get
            {
                return this.coloroptimizer;
            }
            set
            {
                this.coloroptimizer=value;
            }
        }

        /// <summary>
        /// Backs onto the field named output, the same pairing that PlugInSettingParam.Output uses.
        /// </summary>
        public bool OutputToPDF
        {
            get
            {
                return this.output;
            }
            set
            {
                this.output=value;
            }
        }
        public bool SecurityWaterMark
        {
            get
            {
                return this.security;
            }
            set
            {
                this.security=value;
            }
        }
        public bool ColorEnabled
        {
            get
            {
                return this.colorenabled;
            }
            set
            {
                this.colorenabled=value;
            }
        }
        public bool KnpmPlg
        {
            get
            {
                return this.knpmplg;
            }
            set
            {
                this.knpmplg=value;
            }
        }

        public bool KNPMEnabled
        {
            get
            {
                return this.knpmEnabled;
            }
            set
            {
                this.knpmEnabled=value;
            }
        }
    }

    /// <summary>
    /// Describes one target host and the printers found on or meant for it. The bit type and OS
    /// type are free strings, not enums, so any comparison against them depends on the exact text
    /// callers store.
    /// </summary>
    public class HostParam
    {
        private string hostname;
        private string bit_type;
        private string os_type;
        /// <summary>
        /// Starts as an empty list, so a new host has no printers until callers add
        /// HostPrinterProperty entries.
        /// </summary>
        private List<HostPrinterProperty> hostprinterproperty = new List<HostPrinterProperty>();

        public string HostName
        {
            get
            {
                return this.hostname;
            }
            set
            {
                this.hostname = value;
            }
        }
        public string Bit_Type
        {
            get
            {
                return this.bit_type;
            }
            set
            {
                this.bit_type = value;
            }
        }
        public string OS_Type
        {
            get
            {
                return this.os_type;
            }
            set
            {
                this.os_type = value;
            }
        }
        public List<HostPrinterProperty> Host_PrinterProperty
        {
            get
            {
                return this.hostprinterproperty;
            }
            set
            {
                this.hostprinterproperty = value;
            }
        }

    }


    /// <summary>
    /// Holds the same five display flags as UserSettingsParameters, plus IsLoaded. The two classes
    /// are separate types, so values are not shared between them unless callers copy them across.
    /// </summary>
    public class AdministrationSettings
    {
        private bool showquicktab;
        private bool hideothertab;
        private bool printasdefault;
        private bool colorpagecount;
        private bool enablestatusmonitor;

        /*
          * This flag used to display this setting in settings tab, when this setting
          * has no user modifiable properties like above, but since the default settings
          * collection support setting this false.
          */
        private bool isLoaded;


        public bool IsLoaded 
        { 
            get 
            { 
                return this.isLoaded; 
            } 
            set 
            { 
                this.isLoaded = value; 
            } 
        }
        public bool ShowPrintTab
        {
            get
            {
                return this.showquicktab;
            }
            set
            {
                this.showquicktab = value;
            }
        }
        public bool HideOtherTab
        {
            get
            {
                return this.hideothertab;
            }
            set
            {
                this.hideothertab = value;
            }
        }
        public bool PrintAsDefault
        {
            get
            {
                return this.printasdefault;
            }
            set
            {
                this.printasdefault = value;
            }
        }
        public bool ColorPageCount
        {
            get
            {
                return this.colorpagecount;
            }
            set
            {
                this.colorpagecount = value;
            }
        }
        public bool EnableStatusMonitor
        {
            get
            {
                return this.enablestatusmonitor;
            }
            set
            {
                this.enablestatusmonitor = value;
            }
        }

        /// <summary>
        /// Produces the same four tab-indented On/Off lines as UserSettingsParameters.ToString,
        /// with ColorPageCount left out and IsLoaded not shown. There is no trailing newline.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("\t\t");
            string data = ShowPrintTab
                              ? LocalizeManager.GetLocalized("On")
                              : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("Show_Quick_Print_tab_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = HideOtherTab
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("Hide_other_tabs_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = PrintAsDefault
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("Set_Quick_Print_tab_as_default_"), data));
            builder.Append(Environment.NewLine);

            builder.Append("\t\t");
            data = EnableStatusMonitor
                       ? LocalizeManager.GetLocalized("On")
                       : LocalizeManager.GetLocalized("Off");
            builder.Append(string.Format(LocalizeManager.GetLocalized("enable_status_monitor"), data));
            return builder.ToString();
        }
        
    }


    /// <summary>
    /// Everything known about one printer on one host. It holds plain strings for port, share and
    /// comment, key values (Key_PrinterName, Key_DeviceIP, OrgPortType, Org_PortValue) beside the
    /// user-chosen name, and one instance of each settings object. The settings objects are created
    /// with the property object, so their getters return non-null values until a caller assigns
    /// null.
    /// </summary>
    public class HostPrinterProperty
    {
        string drivercategory;
        string printerport;
        string defaultvalue;
        string sharedname;
        string comment;
        string additionaldriver;
        string sharedset;
        string port_type;
        //Host Copy
        string user_printername;
        /// <summary>
        /// Backs Key_PrinterName; org_deviceip backs Key_DeviceIP. The property names differ from
        /// the field names.
        /// </summary>
        string org_printername;
        string org_deviceip;
        PortType org_port;
        string org_portvalue;
        string primary_drivername;
        /// <summary>
        /// Found and CommentChanged start false and are set only by callers. A fresh object means
        /// the host printer has not yet been matched and its comment is unchanged.
        /// </summary>
        bool found = false;
        bool commentchanged = false;
        string portname;
        bool enableStatusMonitor;

        /// <summary>
        /// Starts null and is only set through the Driver property, so readers of Driver must
        /// handle null.
        /// </summary>
        DriverInfo driverInfo;

        UserSettingsParameters usersettings = new UserSettingsParameters();
        PlugInSettingParam pluginsettings = new PlugInSettingParam();
        AdditionalDriverParam additionaldriverparam = new AdditionalDriverParam();
        DefaultProfileParam defaultprofileparam = new DefaultProfileParam();
        DeviceSettings deviceSettings = new DeviceSettings();
        AdministrationSettings administrationSettings = new AdministrationSettings();
        Fenvevo.Host.HostController.CompatibilitySettingsObject compatibilitySettings = new Fenvevo.Host.HostController.CompatibilitySettingsObject();

        public UserSettingsParameters UserSettingValue
        {
            get
            {
                return this.usersettings;
            }
            set
            {
                this.usersettings =value;
            }
        }
        public PlugInSettingParam PlugInValues
        {
            get
            {
                return this.pluginsettings;
            }
            set
            {
                this.pluginsettings=value;
            }
        }
       
        public AdditionalDriverParam AdditionalDriverParam
        {
            get
            {
                return this.additionaldriverparam;
            }
            set
            {
                this.additionaldriverparam = value;
            }
        }

        public DefaultProfileParam DefaultProfileParam
        {
            get
            {
                return this.defaultprofileparam;
            }
            set
            {
                this.defaultprofileparam=value;
            }
        }

        public DeviceSettings DeviceSettings
        {
            get
            {
                return this.deviceSettings;
            }
            set
            {
                // Before replacing the object, model-capability values (SNMP, color, login limits,
                // PDF encryption and the others listed) are copied from the current DeviceSettings
                // onto the incoming one. Whatever those fields held in the new object is
                // overwritten, and the caller's object is changed in place.
                if (value != null && deviceSettings != null)
                {
                    // Example: if the current settings have IsModelColor true and a caller assigns
                    // a new object with IsModelColor false, the stored object ends up with
                    // IsModelColor true. Only the fields listed here are carried over.
                    value.IsSnmpEnabled = this.deviceSettings.IsSnmpEnabled;
                    value.IsJapaneseModel = this.deviceSettings.IsJapaneseModel;
                    value.IsModelColor = this.deviceSettings.IsModelColor;
                    value.PdfEncryptionType = this.deviceSettings.PdfEncryptionType;
                    value.IsModelSupportUserLogin = this.deviceSettings.IsModelSupportUserLogin;
                    value.IsModelSupportJobAccountAndPanel = this.deviceSettings.IsModelSupportJobAccountAndPanel;
                    value.UserLoginIdLength = this.deviceSettings.UserLoginIdLength;
                    value.IsModelGrayCheckCass1 = this.deviceSettings.IsModelGrayCheckCass1;
                    value.IsModelDisableReverseOrder = this.deviceSettings.IsModelDisableReverseOrder;
                    value.IsModelFrontPanel = this.deviceSettings.IsModelFrontPanel;
                    value.IsModelJobEmailNotification = this.deviceSettings.IsModelJobEmailNotification;
                    value.MaxUserName = this.deviceSettings.MaxUserName;
                    value.ExtUserLogin = this.deviceSettings.ExtUserLogin;
                    value.PolicyUserTxtlength = this.deviceSettings.PolicyUserTxtlength;
                    
                }

                // Assigning null stores null. The next assignment then finds deviceSettings null,
                // skips the copy, and keeps the capability values the new object brought with it.
                this.deviceSettings = value;
            }
        }

        public AdministrationSettings AdministrationSettings
        {
            get
            {
                return this.administrationSettings;
            }
            set
            {
                // A plain replacement; unlike DeviceSettings, nothing is carried over from the
                // previous AdministrationSettings.
                this.administrationSettings = value;    
            }
        }

        public Fenvevo.Host.HostController.CompatibilitySettingsObject CompatibilitySettings
        {
            get
            {
                return this.compatibilitySettings;
            }
            set
            {
                this.compatibilitySettings = value;
            }

        }
        //HOST COPY
        public bool Found
        {
            get
            {
                return this.found;
            }
            set
            {
                this.found=value;
            }

        }
        public bool CommentChanged
        {
            get
            {
                return this.commentchanged;
            }
            set
            {
                this.commentchanged=value;
            }

        }
        public PortType OrgPortType
        {
            get
            {
                return this.org_port;
            }
            set
            {
                this.org_port=value;
            }
        }
        /// <summary>
        /// The name the user chose, kept apart from Key_PrinterName, so a renamed printer can still
        /// be matched by its key value.
        /// </summary>
        public string User_PrinterName
        {
            get
            {
                return this.user_printername;
            }
            set
            {
                this.user_printername=value;
            }
        }
        public string Key_PrinterName
        {
            get
            {
                return this.org_printername;
            }
            set
            {
                this.org_printername=value;
            }
        }
        public string Key_DeviceIP
        {
            get
            {
                return this.org_deviceip;
            }
            set
            {
                this.org_deviceip=value;
            }
        }
        public string PrimaryDriver
        {
            get
            {
                return this.primary_drivername;
            }
            set
            {
                this.primary_drivername=value;
            }
        }

        public string PrinterPort
        {
            get
            {
                return this.printerport;
            }
            set
            {
                this.printerport = value;
            }
        }

        public string DefaultValues
        {
            get
            {
                return this.defaultvalue;
            }
            set
            {
                this.defaultvalue = value;
            }
        }
        public string SharedName
        {
            get
            {
                return this.sharedname;
            }
            set
            {
                this.sharedname = value;
            }
        }

        public string SharedSet
        {
            get
            {
                return this.sharedset;
            }
            set
            {
                this.sharedset=value;
            }
        }

        public string Org_PortValue
        {
            get
            {
                return this.org_portvalue;
            }
            set
            {
                this.org_portvalue=value;
            }
        }
        public string AddDrivers
        {
            get
            {
                return this.additionaldriver;
            }
            set
            {
                this.additionaldriver = value;
            }
        }
        /// <summary>
        /// Kept as a string here, while PrinterParameters.DriverCategory uses the HostController
        /// enum. Moving a value between the two needs a conversion.
        /// </summary>
        public string DriverCategory
        {
            get
            {
                return this.drivercategory;
            }
            set
            {
                this.drivercategory=value;
            }
        }
        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment=value;
            }
        }
        /// <summary>
        /// The port type as text, beside OrgPortType, which uses the PortType type. Nothing here
        /// keeps the two in step.
        /// </summary>
        public string Port_Type
        {
            get
            {
                return this.port_type;
            }
            set
            {
                this.port_type=value;
            }
        }

        public string PortName
        {
            get
            {
                return this.portname;
            }
            set
            {
                this.portname = value;
            }
        }

        /// <summary>
        /// A per-printer flag stored apart from UserSettingValue.EnableStatusMonitor and
        /// AdministrationSettings.EnableStatusMonitor; setting one does not change the others.
        /// </summary>
        public bool EnableStatusMonitor
        {
            get
            {
                return this.enableStatusMonitor; 
            }
            set
            {
                this.enableStatusMonitor = value;
            }
        }

        public DriverInfo Driver
        {
            get
            {
                return this.driverInfo;
            }
            set
            {
                this.driverInfo = value;
            }
        }

    }

    /// <summary>
    /// Driver version and category, both fixed at construction. With no setters, the values cannot
    /// change, so a DriverInfo can be shared between objects.
    /// </summary>
    public class DriverInfo
    {
        string driverVersion;
        string driverCategory;

        /// <summary>
        /// Either argument may be null; they are stored as given, with no check.
        /// </summary>
        public DriverInfo(string driverVersion, string driverCategory)
        {
            this.driverVersion = driverVersion;
            this.driverCategory = driverCategory;
        }

        public string DriverVersion
        {
            get
            {
                return this.driverVersion;
            }
        }

        public string DriverCategory
        {
            get
            {
                return this.driverCategory;
            }
        }
    }
}
