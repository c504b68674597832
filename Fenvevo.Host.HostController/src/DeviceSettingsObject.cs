using System.Collections.Generic;

namespace Fenvevo.Host.HostController
{
	/// <summary>
	/// The device settings a queue's driver keeps. A new object holds the driver's defaults.
	/// </summary>
	public class DeviceSettingsObject
	{
		public AdministrationSettingsObject AdministratorSettingsObject { get; set; } = new AdministrationSettingsObject();
		public CompatibilitySettingsObject CompatibilitySettingObject { get; set; } = new CompatibilitySettingsObject();
		public UserSettingsObject UserSettingObject { get; set; } = new UserSettingsObject();
		public PdlSettingsObject PdlSettingObject { get; set; } = new PdlSettingsObject();
		public DeviceOptionsObject DeviceOptionObject { get; set; } = new DeviceOptionsObject();
		public PolicyManagerObject PolicyManagerObject { get; set; } = new PolicyManagerObject();
	}

	public class AdministrationSettingsObject
	{
		public bool SendCountInformation { get; set; }
		public bool SendApplicationName { get; set; }
		public bool AssociateProfileWithApplication { get; set; }
		public bool PasswordProtectAdministratorSettings { get; set; }
		public ShowQuickPrintParams ShowQuickPrintParams { get; set; } = new ShowQuickPrintParams();
		public LoginParams LoginParams { get; set; } = new LoginParams();
		public JobAccountingParams JobAccountingParams { get; set; } = new JobAccountingParams();
		public LockSettingsParams LockSettings { get; set; } = new LockSettingsParams();
		public SNMPSettingsParams SNMPSettings { get; set; } = new SNMPSettingsParams();
		public List<CustomBox> CustomBoxes { get; set; } = new List<CustomBox>();
	}

	public class ShowQuickPrintParams
	{
		public bool ShowQuickPrintTab { get; set; }
		public bool HideOtherTabs { get; set; }
		public bool SetQuickTabAsDefault { get; set; }
		public bool HideEditQuickPrintControl { get; set; }
	}

	/// <summary>
	/// User login: with LoginType Device every job logs in as UserName; Users are the device's
	/// login users.
	/// </summary>
	public class LoginParams
	{
		public enum LoginTypes
		{
			PromptForLogin,
			PromptForLoginAndValidate,
			Device,
		}

		public bool EnableLogin { get; set; }
		public LoginTypes LoginType { get; set; }
		public string UserName { get; set; } = "";
		public List<UserValue> Users { get; set; } = new List<UserValue>();
	}

	/// <summary>
	/// Job accounting: with AccountType Device every job is counted to AccountID; Accounts are the
	/// device's accounts.
	/// </summary>
	public class JobAccountingParams
	{
		public enum AccountTypes
		{
			PromptForAccountID,
			PromptForAccountIDAndValidate,
			Device,
		}

		public bool EnableAccounting { get; set; }
		public AccountTypes AccountType { get; set; }
		public string AccountID { get; set; } = "";
		public List<AccountValue> Accounts { get; set; } = new List<AccountValue>();
	}

	public class LockSettingsParams
	{
		public bool BlackWhiteMode { get; set; }
		public bool LockEcoPrint { get; set; }
		public bool LockDuplex { get; set; }
		public bool LockMultiplePagesPerSheet { get; set; }
		public bool LockProfileWithApplication { get; set; }
		public bool LockJobTab { get; set; }
		public bool PasswordSettings { get; set; }
	}

	public class SNMPSettingsParams
	{
		public enum EV3AuthenticationMethod
		{
			MD5,
			SHA1,
		}

		public enum EV3EncryptionType
		{
			DES,
			AES,
		}

		public bool IsUseSnmpV3 { get; set; }
		public string V3Username { get; set; } = "";
		public bool V3Authentication { get; set; }
		public EV3AuthenticationMethod V3AuthenticationMethod { get; set; }
		public bool V3Encryption { get; set; }
		public EV3EncryptionType V3EncryptionType { get; set; }
	}

	/// <summary>
	/// The driver's user settings: measurement unit and language. Each ELanguage value is the LCID
	/// of its language.
	/// </summary>
	public class UserSettingsObject
	{
		public enum EUnit
		{
			MILLIMETERS_MM,
			INCHES_IN,
		}

		public enum ELanguage
		{
			ITALIAN_16 = 0x0010,
			GERMAN_1031 = 1031,
			ENGLISH_1033 = 1033,
			FRENCH_1036 = 1036,
			JAPANESE_1041 = 1041,
			SPANISH_3082 = 3082,
		}

		public EUnit Unit { get; set; }
		public ELanguage Language { get; set; } = ELanguage.ENGLISH_1033;
	}

	/// <summary>
	/// A language the driver's user interface offers.
	/// </summary>
	public class Language
	{
		public UserSettingsObject.ELanguage Value { get; set; }
	}

	/// <summary>
	/// The languages the driver's user interface offers, one for each ELanguage.
	/// </summary>
	public class LanguagesCache
	{
		private static readonly LanguagesCache instance = new LanguagesCache();
		private readonly List<Language> languages = new List<Language>();

		private LanguagesCache()
		{
			foreach (UserSettingsObject.ELanguage value in System.Enum.GetValues(typeof(UserSettingsObject.ELanguage)))
			{
				Language language = new Language();
				language.Value = value;
				languages.Add(language);
			}
		}

		public static LanguagesCache Instance
		{
			get { return instance; }
		}

		public List<Language> Languages
		{
			get { return languages; }
		}
	}

	/// <summary>
	/// The page description languages of the device: the one in use, the options of each, the list
	/// of those the device has. Pdf is the older name of SETTING_PDL_ID_PDF.
	/// </summary>
	public class PdlSettingsObject
	{
		public enum EPDLType
		{
			SETTING_PDL_ID_XL = 0,
			SETTING_PDL_ID_PDF = 1,
			Pdf = SETTING_PDL_ID_PDF,
		}

		public enum EPDL_PDF_OPTION_ENCRYPTION
		{
			EPDL_PDF_OPTION_ENCRYPTION_NONE,
			EPDL_PDF_OPTION_ENCRYPTION_USERDEF,
		}

		public enum EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE
		{
			EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_NONE,
			EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE_ALWAYS,
		}

		public enum EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE
		{
			EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE_NONE,
		}

		public EPDLType PdlType { get; set; }
		public bool GdiCompatibleMode { get; set; }
		public PdlOptionList PDLOptionList { get; set; } = new PdlOptionList();
		public List<PdlValue> PDLList { get; set; } = new List<PdlValue>();
	}

	public class PdlOptionList : List<PdlOption>
	{
	}

	/// <summary>
	/// The options of one page description language.
	/// </summary>
	public class PdlOption
	{
		public PdlSettingsObject.EPDLType PdlType { get; set; }
		public bool AllowPassthrough { get; set; }
		public bool CompressData { get; set; }
		public bool DisableMediaTypeSwitching { get; set; }
		public bool EmbedFonts { get; set; }
		public bool SkipPrintingBlankPages { get; set; }
		public bool SmartDuplex { get; set; }
		public PdlSettingsObject.EPDL_PDF_OPTION_ENCRYPTION Security_Encryption { get; set; }
		public string Security_OwnerPassword { get; set; } = "";
		public string Security_UserPassword { get; set; } = "";
		public PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_SAVEMODE PrintAndSave_SaveMode { get; set; }
		public PdlSettingsObject.EPDL_PDF_OPTION_PRINTSAVE_AUTOSAVEMODE PrintAndSave_AutoSaveMode { get; set; }
		public string PrintAndSave_DefaultFilename { get; set; } = "";
	}

	/// <summary>
	/// A page description language of the device; ID is the number of its EPDLType as text.
	/// </summary>
	public class PdlValue
	{
		public string ID { get; set; } = "";
		public string PDL { get; set; } = "";
	}

	public class DeviceOptionsObject
	{
		public List<DeviceOption> DeviceOptions { get; set; } = new List<DeviceOption>();
	}

	/// <summary>
	/// An option the device may have installed (Value "1") or not ("0"). Requirement and Confliction
	/// are bit masks of the options it needs and excludes.
	/// </summary>
	public class DeviceOption
	{
		public string ID { get; set; } = "";
		public string Name { get; set; } = "";
		public string Value { get; set; } = "0";
		public int Requirement { get; set; }
		public int Confliction { get; set; }
	}

	/// <summary>
	/// A login user of the device.
	/// </summary>
	public class UserValue
	{
		public string LoginUserName { get; set; } = "";
		public string Password { get; set; } = "";
		public string UserName { get; set; } = "";
	}

	/// <summary>
	/// An account of the device's job accounting, with the users counted to it.
	/// </summary>
	public class AccountValue
	{
		public string AccountID { get; set; } = "";
		public string Description { get; set; } = "";
		public List<string> UserNames { get; set; } = new List<string>();
	}

	/// <summary>
	/// A custom box (document box) of the device.
	/// </summary>
	public class CustomBox
	{
		public string ID { get; set; } = "";
		public string BoxName { get; set; } = "";
		public string BoxUsername { get; set; } = "";
		public string Password { get; set; } = "";
		public bool IsShared { get; set; }
		public bool IsPasswordRequired { get; set; }
	}
}
