using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using Microsoft.Win32;

using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	/// <summary>
	/// Holds the wizard's settings for the selected printer: the driver option object, plus flags
	/// and limits describing what the device supports.
	/// </summary>
	public class DeviceSettings
	{
		/// <summary>
		/// Default Constructor
		/// Construct settings.
		/// </summary>
		public DeviceSettings()
		{
			// Defaults are written into a fresh object. Replacing it through Settings discards
			// them unless the new object carries its own values.
			_deviceSettings = new DeviceSettingsObject();

			//Create default setting
			_deviceSettings.AdministratorSettingsObject.SendCountInformation = true;
			_deviceSettings.AdministratorSettingsObject.SendApplicationName = true;
			_deviceSettings.AdministratorSettingsObject.ShowQuickPrintParams.ShowQuickPrintTab = true;
			_deviceSettings.CompatibilitySettingObject.IgnoreAppCollate = true;
			_deviceSettings.CompatibilitySettingObject.ResetToDefault = false;
            // Like the language, the unit is fixed from the region at construction, so later
            // region changes do not affect this instance.
            _deviceSettings.UserSettingObject.Unit = (RegionInfo.CurrentRegion.IsMetric) ? UserSettingsObject.EUnit.MILLIMETERS_MM : UserSettingsObject.EUnit.INCHES_IN;
            UserSettingsObject.ELanguage language = UserSettingsObject.ELanguage.ENGLISH_1033;
            List<Language> languages = LanguagesCache.Instance.Languages;
			// This reads the calling thread's CurrentCulture, not CurrentUICulture, and only once,
			// when the object is built.
			int lcid = Thread.CurrentThread.CurrentCulture.LCID;
			// The LCID 0x0410 is rewritten to 0x0010 before matching, so that culture only
			// resolves if an ELanguage value equals 0x0010; otherwise it falls back to English.
			if (lcid == 0x0410)
			{
				lcid = 0x0010;
			}
			// There is no break, so if two entries share a value the last one wins. If nothing
			// matches, the English default from above is kept.
			foreach ( Language currentLanguage in languages)
			{
                // Matching compares the enum's numeric value with the LCID, so every ELanguage
                // value must equal the LCID it stands for.
                if ((int)currentLanguage.Value == lcid)
				{
					language = currentLanguage.Value;
				}
			}
			_deviceSettings.UserSettingObject.Language = language;

            // This starts empty and has no setter, so callers fill this same instance in place. A
            // PDL type with no entry has no smart-duplex value recorded.
            _smartDuplexByPdlType = new Dictionary<PdlSettingsObject.EPDLType, bool>();
		}

        /// <summary>
        /// Gets/sets the device settings.
        /// </summary>
        public DeviceSettingsObject Settings
		{
			get
			{
				return _deviceSettings;
			}
			// Any object, including null, is accepted as is. SmartDuplexByPdlType and the flags
			// below are kept and not reset.
			set
			{
				_deviceSettings = value;
			}
        }

        public Dictionary<PdlSettingsObject.EPDLType, bool> SmartDuplexByPdlType
        {
            get { return _smartDuplexByPdlType; }
        }
        /// <summary>
        /// Policy user extend login
        /// </summary>
        public int ExtUserLogin
        {
            get { return _policyUserMaxExt; }
            set { _policyUserMaxExt = value; }

        }  

        /// <summary>
        /// Policy User Text length
        /// </summary>
        public int PolicyUserTxtlength
        {
            get { return _policyUserTxtlength; }
            set { _policyUserTxtlength = value; }
        }

        /// <summary>
        /// Max User Name
        /// </summary>
        public int MaxUserName
        {
            get { return _policyUserlength; }
            set { _policyUserlength = value; }
        }

        /// <summary>
        /// Gets/sets whether to load settings from device
        /// </summary>
        public bool IsLoaded
        {
            get
            {
               return  _isLoaded; 
            }
            set
            {
                _isLoaded = value;
            }
        }

        /// <summary>
        /// Gets/sets whether output to pdf enabled
        /// </summary>
        public bool IsOutputToPdfEnabled
        {
            get
            { return _isOutputToPdfEnabled; }
            set { _isOutputToPdfEnabled = value; }
        }

        /// <summary>
        /// Gets/sets whether snmp is enabled.
        /// </summary>
        public bool IsSnmpEnabled
        {
            get
            { 
                return _isSnmpEnabled; 
            }
            set 
            { 
                _isSnmpEnabled = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the selected discovered device is a Japanese Model or not.
        /// </summary>
        public bool IsJapaneseModel
        {
            get
            {
                return _isJapaneseModel;
            }
            set
            {
                _isJapaneseModel = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the selected discovered device is a color model or not.
        /// </summary>
        public bool IsModelColor
        {
            get { return _isModelColor; }
            set { _isModelColor = value; }
        }

        /// <summary>
        /// Gets/sets whether model supports user login
        /// </summary>
        public bool IsModelSupportUserLogin
        {
            get
            {
                return _isModelSupportUserLogin;
            }
            set
            {
                _isModelSupportUserLogin = value;
            }
        }

        /// <summary>
        /// Gets/sets whether model supports UserLogin notification
        /// </summary>
        public bool IsModelSupportJobAccountAndPanel
        {
            get
            {
                return _isModelSupportJobAccountAndPanel;
            }
            set
            {
                _isModelSupportJobAccountAndPanel = value;
            }
        }
        /// <summary>
        /// Gets/Sets Userloginid Length.
        /// </summary>
        public int UserLoginIdLength
        {
            get
            {
                return _userLoginIdLength;
            }
            set
            {
                _userLoginIdLength = value;
            }
        }
        /// <summary>
        /// Gets/Sets whether the selected discovered device
        /// is a Model with Gray check at Cass1 configuration
        /// </summary>
        public bool IsModelGrayCheckCass1
        {
            get
            {
                return _isModelGrayCheckCass1;
            }
            set
            {
                _isModelGrayCheckCass1 = value;
            }
        }
        /// <summary>
        /// Gets/sets whether selected discovered device is
        /// a Model with ability to disable reverse order.
        /// </summary>
        public bool IsModelDisableReverseOrder
        {
            get { return _isModelDisableReverseOrder; }
            set { _isModelDisableReverseOrder = value; }
        }
        /// <summary>
        /// Gets/sets whether the selected discover device is a
        /// model that supports front panel setup
        /// configuration
        /// </summary>
        public bool IsModelFrontPanel
        {
            get
            {
                return _isModelFrontPanel;
            }
            set
            {
                _isModelFrontPanel = value;
            }
        }
        /// <summary>
        /// Gets/sets whether the selected discbovered device is
        /// a model that supports email notifications for job finished(for Powerinfo SE)
        /// </summary>
        public bool IsModelJobEmailNotification
        {
            get
            {
                return _isModelJobemailNotification;
            }
            set
            {
                _isModelJobemailNotification = value;
            }
        }
        /// <summary>
        /// Gets/sets the pdf encryption type the selected discovered device supports
        /// </summary>
        public PdfEncryptionType PdfEncryptionType
        {
            get
            {
                return pdfEncryptionType;
            }
            set
            {
                pdfEncryptionType = value;
            }
        }
        /// <summary>
        /// Gets/sets whether security water mark device setting is enabled
        /// </summary>
        public bool IsSecurityWaterMarkEnabled
        {
            get
            {
                return _isSecurityWatermarkEnabled;
            }
            set
            {
                _isSecurityWatermarkEnabled = value;
            }
        }

        #region Private variables

        private DeviceSettingsObject _deviceSettings = null;
        private Dictionary<PdlSettingsObject.EPDLType, bool> _smartDuplexByPdlType;
        /// <summary>
        /// This stays false until a caller sets it. The constructor never reads from the device
        /// itself.
        /// </summary>
        private bool _isLoaded = false;
        private bool _isOutputToPdfEnabled;
        /// <summary>
        /// SNMP, user login and job account start as true while the other model flags start as
        /// false, so a device that never reports them is treated as supporting them.
        /// </summary>
        private bool _isSnmpEnabled = true;
        private bool _isJapaneseModel = false;
        private bool _isModelColor = false;
        private bool _isModelSupportUserLogin = true;
        private bool _isModelSupportJobAccountAndPanel = true;
        /// <summary>
        /// Lengths and policy limits stay 0 until a caller sets them from the device.
        /// </summary>
        private int _userLoginIdLength = 0;
        private bool _isModelGrayCheckCass1 = false;
        private bool _isModelDisableReverseOrder = false;
        private PdfEncryptionType pdfEncryptionType = PdfEncryptionType.Unknown;
        private bool _isModelFrontPanel = false;
        private bool _isModelJobemailNotification = false;
        private int _policyUserMaxExt = 0;
        private int _policyUserTxtlength = 0;
        private int _policyUserlength = 0;
        private bool _isSecurityWatermarkEnabled = false;
        #endregion

      
    }
}
