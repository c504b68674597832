namespace Fenvevo.Host.Applications.PrinterInstallationWizard.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvevo.Host.Applications.PrinterInstallationWizard.Resources.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _1000_sheet_finisher {
            get {
                return ResourceManager.GetString("_1000_sheet_finisher", resourceCulture);
            }
        }
        
        internal static string _3000_sheet_finisher___ {
            get {
                return ResourceManager.GetString("_3000_sheet_finisher___", resourceCulture);
            }
        }
        
        internal static string _400_sheet_finisher {
            get {
                return ResourceManager.GetString("_400_sheet_finisher", resourceCulture);
            }
        }
        
        internal static string _4000_sheet_finisher___ {
            get {
                return ResourceManager.GetString("_4000_sheet_finisher___", resourceCulture);
            }
        }
        
        internal static string _500_sheet_finisher {
            get {
                return ResourceManager.GetString("_500_sheet_finisher", resourceCulture);
            }
        }
        
        internal static string access_denied_to_all {
            get {
                return ResourceManager.GetString("access_denied_to_all", resourceCulture);
            }
        }
        
        internal static string account_already_exists {
            get {
                return ResourceManager.GetString("account_already_exists", resourceCulture);
            }
        }
        
        internal static string Account_ID {
            get {
                return ResourceManager.GetString("Account_ID", resourceCulture);
            }
        }
        
        internal static string Account_ID_ {
            get {
                return ResourceManager.GetString("Account_ID_", resourceCulture);
            }
        }
        
        internal static string AccountIDImportFilter {
            get {
                return ResourceManager.GetString("AccountIDImportFilter", resourceCulture);
            }
        }
        
        internal static string Accounting_type_ {
            get {
                return ResourceManager.GetString("Accounting_type_", resourceCulture);
            }
        }
        
        internal static string accounts_allowed {
            get {
                return ResourceManager.GetString("accounts_allowed", resourceCulture);
            }
        }
        
        internal static string Accounts_count_ {
            get {
                return ResourceManager.GetString("Accounts_count_", resourceCulture);
            }
        }
        
        internal static string accounts_sure_to_remove {
            get {
                return ResourceManager.GetString("accounts_sure_to_remove", resourceCulture);
            }
        }
        
        internal static string acess_denied {
            get {
                return ResourceManager.GetString("acess_denied", resourceCulture);
            }
        }
        
        internal static string add_driver {
            get {
                return ResourceManager.GetString("add_driver", resourceCulture);
            }
        }
        
        internal static string add_driver_added {
            get {
                return ResourceManager.GetString("add_driver_added", resourceCulture);
            }
        }
        
        internal static string add_driver_failed {
            get {
                return ResourceManager.GetString("add_driver_failed", resourceCulture);
            }
        }
        
        internal static string add_driver_installed {
            get {
                return ResourceManager.GetString("add_driver_installed", resourceCulture);
            }
        }
        
        internal static string additonaldriver_name {
            get {
                return ResourceManager.GetString("additonaldriver_name", resourceCulture);
            }
        }
        
        internal static string addl_driverfile_notfound {
            get {
                return ResourceManager.GetString("addl_driverfile_notfound", resourceCulture);
            }
        }
        
        internal static string Administration_settings {
            get {
                return ResourceManager.GetString("Administration_settings", resourceCulture);
            }
        }
        
        internal static string administration_settings_confirm {
            get {
                return ResourceManager.GetString("administration_settings_confirm", resourceCulture);
            }
        }
        
        internal static string Administrator_Settings {
            get {
                return ResourceManager.GetString("Administrator_Settings", resourceCulture);
            }
        }
        
        internal static string administrator_settings_confirm {
            get {
                return ResourceManager.GetString("administrator_settings_confirm", resourceCulture);
            }
        }
        
        internal static string Allow_data_passthrough_ {
            get {
                return ResourceManager.GetString("Allow_data_passthrough_", resourceCulture);
            }
        }
        
        internal static string applysetting_addldriver_warmsg {
            get {
                return ResourceManager.GetString("applysetting_addldriver_warmsg", resourceCulture);
            }
        }
        
        internal static string applysetting_addldriver_warmsg1 {
            get {
                return ResourceManager.GetString("applysetting_addldriver_warmsg1", resourceCulture);
            }
        }
        
        internal static string Associate_profile_with_application_ {
            get {
                return ResourceManager.GetString("Associate_profile_with_application_", resourceCulture);
            }
        }
        
        internal static string authorization {
            get {
                return ResourceManager.GetString("authorization", resourceCulture);
            }
        }
        
        internal static string Auto_save_mode_ {
            get {
                return ResourceManager.GetString("Auto_save_mode_", resourceCulture);
            }
        }
        
        internal static string Auto_source_selection {
            get {
                return ResourceManager.GetString("Auto_source_selection", resourceCulture);
            }
        }
        
        internal static string bad_hostname_or_ip {
            get {
                return ResourceManager.GetString("bad_hostname_or_ip", resourceCulture);
            }
        }
        
        internal static string bit_type {
            get {
                return ResourceManager.GetString("bit_type", resourceCulture);
            }
        }
        
        internal static string Black___White_mode_ {
            get {
                return ResourceManager.GetString("Black___White_mode_", resourceCulture);
            }
        }
        
        internal static string Booklet_stitcher___ {
            get {
                return ResourceManager.GetString("Booklet_stitcher___", resourceCulture);
            }
        }
        
        internal static string box_already_exists {
            get {
                return ResourceManager.GetString("box_already_exists", resourceCulture);
            }
        }
        
        internal static string Box_name {
            get {
                return ResourceManager.GetString("Box_name", resourceCulture);
            }
        }
        
        internal static string box_num_out_of_range {
            get {
                return ResourceManager.GetString("box_num_out_of_range", resourceCulture);
            }
        }
        
        internal static string Box_number {
            get {
                return ResourceManager.GetString("Box_number", resourceCulture);
            }
        }
        
        internal static string boxes_allowed {
            get {
                return ResourceManager.GetString("boxes_allowed", resourceCulture);
            }
        }
        
        internal static string boxes_sure_to_remove {
            get {
                return ResourceManager.GetString("boxes_sure_to_remove", resourceCulture);
            }
        }
        
        internal static string Bulk_feeder {
            get {
                return ResourceManager.GetString("Bulk_feeder", resourceCulture);
            }
        }
        
        internal static string busystatus {
            get {
                return ResourceManager.GetString("busystatus", resourceCulture);
            }
        }
        
        internal static string Cancel_print {
            get {
                return ResourceManager.GetString("Cancel_print", resourceCulture);
            }
        }
        
        internal static string Cassette_1 {
            get {
                return ResourceManager.GetString("Cassette_1", resourceCulture);
            }
        }
        
        internal static string Cassette_2 {
            get {
                return ResourceManager.GetString("Cassette_2", resourceCulture);
            }
        }
        
        internal static string Cassette_3 {
            get {
                return ResourceManager.GetString("Cassette_3", resourceCulture);
            }
        }
        
        internal static string Cassette_4 {
            get {
                return ResourceManager.GetString("Cassette_4", resourceCulture);
            }
        }
        
        internal static string Cassette_5 {
            get {
                return ResourceManager.GetString("Cassette_5", resourceCulture);
            }
        }
        
        internal static string Cassette_6 {
            get {
                return ResourceManager.GetString("Cassette_6", resourceCulture);
            }
        }
        
        internal static string Cassette_7 {
            get {
                return ResourceManager.GetString("Cassette_7", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap check {
            get {
                object obj = ResourceManager.GetObject("check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string clear_password {
            get {
                return ResourceManager.GetString("clear_password", resourceCulture);
            }
        }
        
        internal static string color_optimzer {
            get {
                return ResourceManager.GetString("color_optimzer", resourceCulture);
            }
        }
        
        internal static string color_page_count {
            get {
                return ResourceManager.GetString("color_page_count", resourceCulture);
            }
        }
        
        internal static string combine_source_media_type {
            get {
                return ResourceManager.GetString("combine_source_media_type", resourceCulture);
            }
        }
        
        internal static string comment {
            get {
                return ResourceManager.GetString("comment", resourceCulture);
            }
        }
        
        internal static string Compatibility_settings {
            get {
                return ResourceManager.GetString("Compatibility_settings", resourceCulture);
            }
        }
        
        internal static string compatibility_settings_confirm {
            get {
                return ResourceManager.GetString("compatibility_settings_confirm", resourceCulture);
            }
        }
        
        internal static string Compatible_print_area_ {
            get {
                return ResourceManager.GetString("Compatible_print_area_", resourceCulture);
            }
        }
        
        internal static string Compress_data_ {
            get {
                return ResourceManager.GetString("Compress_data_", resourceCulture);
            }
        }
        
        internal static string conf_HostName {
            get {
                return ResourceManager.GetString("conf_HostName", resourceCulture);
            }
        }
        
        internal static string conf_queuename {
            get {
                return ResourceManager.GetString("conf_queuename", resourceCulture);
            }
        }
        
        internal static string configure_printer_settings_msg_title {
            get {
                return ResourceManager.GetString("configure_printer_settings_msg_title", resourceCulture);
            }
        }
        
        internal static string configure_queue_msg_title {
            get {
                return ResourceManager.GetString("configure_queue_msg_title", resourceCulture);
            }
        }
        
        internal static string Continue_print {
            get {
                return ResourceManager.GetString("Continue_print", resourceCulture);
            }
        }
        
        internal static string create_new {
            get {
                return ResourceManager.GetString("create_new", resourceCulture);
            }
        }
        
        internal static string create_queue_msg_title {
            get {
                return ResourceManager.GetString("create_queue_msg_title", resourceCulture);
            }
        }
        
        internal static string CS_printerexists {
            get {
                return ResourceManager.GetString("CS_printerexists", resourceCulture);
            }
        }
        
        internal static string custom_box_caption {
            get {
                return ResourceManager.GetString("custom_box_caption", resourceCulture);
            }
        }
        
        internal static string custom_box_no_support {
            get {
                return ResourceManager.GetString("custom_box_no_support", resourceCulture);
            }
        }
        
        internal static string Custom_box_settings {
            get {
                return ResourceManager.GetString("Custom_box_settings", resourceCulture);
            }
        }
        
        internal static string custom_box_settings_confirm {
            get {
                return ResourceManager.GetString("custom_box_settings_confirm", resourceCulture);
            }
        }
        
        internal static string custom_box_support_unknown {
            get {
                return ResourceManager.GetString("custom_box_support_unknown", resourceCulture);
            }
        }
        
        internal static string Custom_boxes_count_ {
            get {
                return ResourceManager.GetString("Custom_boxes_count_", resourceCulture);
            }
        }
        
        internal static string Default_file_directory_ {
            get {
                return ResourceManager.GetString("Default_file_directory_", resourceCulture);
            }
        }
        
        internal static string default_printer {
            get {
                return ResourceManager.GetString("default_printer", resourceCulture);
            }
        }
        
        internal static string default_profile {
            get {
                return ResourceManager.GetString("default_profile", resourceCulture);
            }
        }
        
        internal static string default_profile_dialog_caption {
            get {
                return ResourceManager.GetString("default_profile_dialog_caption", resourceCulture);
            }
        }
        
        internal static string defaultprofile_supportwarningmsg {
            get {
                return ResourceManager.GetString("defaultprofile_supportwarningmsg", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string Device_options {
            get {
                return ResourceManager.GetString("Device_options", resourceCulture);
            }
        }
        
        internal static string device_options_confirm {
            get {
                return ResourceManager.GetString("device_options_confirm", resourceCulture);
            }
        }
        
        internal static string device_settings_check_password {
            get {
                return ResourceManager.GetString("device_settings_check_password", resourceCulture);
            }
        }
        
        internal static string disable {
            get {
                return ResourceManager.GetString("disable", resourceCulture);
            }
        }
        
        internal static string disable_auto_media_type_switching {
            get {
                return ResourceManager.GetString("disable_auto_media_type_switching", resourceCulture);
            }
        }
        
        internal static string disable_face_up {
            get {
                return ResourceManager.GetString("disable_face_up", resourceCulture);
            }
        }
        
        internal static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        internal static string discover_device {
            get {
                return ResourceManager.GetString("discover_device", resourceCulture);
            }
        }
        
        internal static string discover_host {
            get {
                return ResourceManager.GetString("discover_host", resourceCulture);
            }
        }
        
        internal static string DisplayAccountList {
            get {
                return ResourceManager.GetString("DisplayAccountList", resourceCulture);
            }
        }
        
        internal static string driver_installation_msg_title {
            get {
                return ResourceManager.GetString("driver_installation_msg_title", resourceCulture);
            }
        }
        
        internal static string driver_upgrade_lowerfile {
            get {
                return ResourceManager.GetString("driver_upgrade_lowerfile", resourceCulture);
            }
        }
        
        internal static string driverup_fail_unsigned {
            get {
                return ResourceManager.GetString("driverup_fail_unsigned", resourceCulture);
            }
        }
        
        internal static string driverupgrade_failed {
            get {
                return ResourceManager.GetString("driverupgrade_failed", resourceCulture);
            }
        }
        
        internal static string driverupgrade_sucess {
            get {
                return ResourceManager.GetString("driverupgrade_sucess", resourceCulture);
            }
        }
        
        internal static string Duplex_unit {
            get {
                return ResourceManager.GetString("Duplex_unit", resourceCulture);
            }
        }
        
        internal static string Embed_fonts_ {
            get {
                return ResourceManager.GetString("Embed_fonts_", resourceCulture);
            }
        }
        
        internal static string enable {
            get {
                return ResourceManager.GetString("enable", resourceCulture);
            }
        }
        
        internal static string Enable_smart_duplex_printing_ {
            get {
                return ResourceManager.GetString("Enable_smart_duplex_printing_", resourceCulture);
            }
        }
        
        internal static string enable_status_monitor {
            get {
                return ResourceManager.GetString("enable_status_monitor", resourceCulture);
            }
        }
        
        internal static string Encryption_ {
            get {
                return ResourceManager.GetString("Encryption_", resourceCulture);
            }
        }
        
        internal static string encryption_128b {
            get {
                return ResourceManager.GetString("encryption_128b", resourceCulture);
            }
        }
        
        internal static string encryption_40b {
            get {
                return ResourceManager.GetString("encryption_40b", resourceCulture);
            }
        }
        
        internal static string encryption_aes128b {
            get {
                return ResourceManager.GetString("encryption_aes128b", resourceCulture);
            }
        }
        
        internal static string encryption_aes256b {
            get {
                return ResourceManager.GetString("encryption_aes256b", resourceCulture);
            }
        }
        
        internal static string encryption_arc128b {
            get {
                return ResourceManager.GetString("encryption_arc128b", resourceCulture);
            }
        }
        
        internal static string encryption_arc40b {
            get {
                return ResourceManager.GetString("encryption_arc40b", resourceCulture);
            }
        }
        
        internal static string enter_correct_format_sharedname {
            get {
                return ResourceManager.GetString("enter_correct_format_sharedname", resourceCulture);
            }
        }
        
        internal static string enter_sharedname {
            get {
                return ResourceManager.GetString("enter_sharedname", resourceCulture);
            }
        }
        
        internal static string enum_val_out_of_range {
            get {
                return ResourceManager.GetString("enum_val_out_of_range", resourceCulture);
            }
        }
        
        internal static string Envelope_feeder {
            get {
                return ResourceManager.GetString("Envelope_feeder", resourceCulture);
            }
        }
        
        internal static string environment {
            get {
                return ResourceManager.GetString("environment", resourceCulture);
            }
        }
        
        internal static string erro_loading_file {
            get {
                return ResourceManager.GetString("erro_loading_file", resourceCulture);
            }
        }
        
        internal static string error_case_check {
            get {
                return ResourceManager.GetString("error_case_check", resourceCulture);
            }
        }
        
        internal static string error_title {
            get {
                return ResourceManager.GetString("error_title", resourceCulture);
            }
        }
        
        internal static string errorcode_1010 {
            get {
                return ResourceManager.GetString("errorcode_1010", resourceCulture);
            }
        }
        
        internal static string excluded_host {
            get {
                return ResourceManager.GetString("excluded_host", resourceCulture);
            }
        }
        
        internal static string export_complete {
            get {
                return ResourceManager.GetString("export_complete", resourceCulture);
            }
        }
        
        internal static string exporting {
            get {
                return ResourceManager.GetString("exporting", resourceCulture);
            }
        }
        
        internal static string Exporting_accounts_list_ {
            get {
                return ResourceManager.GetString("Exporting_accounts_list_", resourceCulture);
            }
        }
        
        internal static string Exporting_custom_boxes_list_ {
            get {
                return ResourceManager.GetString("Exporting_custom_boxes_list_", resourceCulture);
            }
        }
        
        internal static string Exporting_users_list_ {
            get {
                return ResourceManager.GetString("Exporting_users_list_", resourceCulture);
            }
        }
        
        internal static string failed_adddriver {
            get {
                return ResourceManager.GetString("failed_adddriver", resourceCulture);
            }
        }
        
        internal static string failed_default {
            get {
                return ResourceManager.GetString("failed_default", resourceCulture);
            }
        }
        
        internal static string failed_defaultprofile {
            get {
                return ResourceManager.GetString("failed_defaultprofile", resourceCulture);
            }
        }
        
        internal static string failed_setcomment {
            get {
                return ResourceManager.GetString("failed_setcomment", resourceCulture);
            }
        }
        
        internal static string failed_sharedname {
            get {
                return ResourceManager.GetString("failed_sharedname", resourceCulture);
            }
        }
        
        internal static string file {
            get {
                return ResourceManager.GetString("file", resourceCulture);
            }
        }
        
        internal static string finish {
            get {
                return ResourceManager.GetString("finish", resourceCulture);
            }
        }
        
        internal static string Finisher___ {
            get {
                return ResourceManager.GetString("Finisher___", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FolderClosed {
            get {
                object obj = ResourceManager.GetObject("FolderClosed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Folding_unit {
            get {
                return ResourceManager.GetString("Folding_unit", resourceCulture);
            }
        }
        
        internal static string GDI_compatible_mode_ {
            get {
                return ResourceManager.GetString("GDI_compatible_mode_", resourceCulture);
            }
        }
        
        internal static string Hard_disk___ {
            get {
                return ResourceManager.GetString("Hard_disk___", resourceCulture);
            }
        }
        
        internal static string havedisk_error {
            get {
                return ResourceManager.GetString("havedisk_error", resourceCulture);
            }
        }
        
        internal static string Hide_Edit_quick_Print_control_ {
            get {
                return ResourceManager.GetString("Hide_Edit_quick_Print_control_", resourceCulture);
            }
        }
        
        internal static string Hide_other_tabs_ {
            get {
                return ResourceManager.GetString("Hide_other_tabs_", resourceCulture);
            }
        }
        
        internal static string HideFactory_Profile {
            get {
                return ResourceManager.GetString("HideFactory_Profile", resourceCulture);
            }
        }
        
        internal static string host_auth {
            get {
                return ResourceManager.GetString("host_auth", resourceCulture);
            }
        }
        
        internal static string hostname {
            get {
                return ResourceManager.GetString("hostname", resourceCulture);
            }
        }
        
        internal static string ignore_app_collate {
            get {
                return ResourceManager.GetString("ignore_app_collate", resourceCulture);
            }
        }
        
        internal static string import_addldriver_fail {
            get {
                return ResourceManager.GetString("import_addldriver_fail", resourceCulture);
            }
        }
        
        internal static string importing {
            get {
                return ResourceManager.GetString("importing", resourceCulture);
            }
        }
        
        internal static string Importing_accounts_list_ {
            get {
                return ResourceManager.GetString("Importing_accounts_list_", resourceCulture);
            }
        }
        
        internal static string Importing_custom_boxes_list_ {
            get {
                return ResourceManager.GetString("Importing_custom_boxes_list_", resourceCulture);
            }
        }
        
        internal static string Importing_users_list_ {
            get {
                return ResourceManager.GetString("Importing_users_list_", resourceCulture);
            }
        }
        
        internal static string incorrect_adminsettings_password {
            get {
                return ResourceManager.GetString("incorrect_adminsettings_password", resourceCulture);
            }
        }
        
        internal static string inf_dialog_filter {
            get {
                return ResourceManager.GetString("inf_dialog_filter", resourceCulture);
            }
        }
        
        internal static string inf_file_selected {
            get {
                return ResourceManager.GetString("inf_file_selected", resourceCulture);
            }
        }
        
        internal static string inf_files {
            get {
                return ResourceManager.GetString("inf_files", resourceCulture);
            }
        }
        
        internal static string inffile_generic {
            get {
                return ResourceManager.GetString("inffile_generic", resourceCulture);
            }
        }
        
        internal static string Inner_job_separator {
            get {
                return ResourceManager.GetString("Inner_job_separator", resourceCulture);
            }
        }
        
        internal static string install {
            get {
                return ResourceManager.GetString("install", resourceCulture);
            }
        }
        
        internal static string install_driver {
            get {
                return ResourceManager.GetString("install_driver", resourceCulture);
            }
        }
        
        internal static string install_printer {
            get {
                return ResourceManager.GetString("install_printer", resourceCulture);
            }
        }
        
        internal static string installation_failed_as_printer_exists {
            get {
                return ResourceManager.GetString("installation_failed_as_printer_exists", resourceCulture);
            }
        }
        
        internal static string installationfailed_sharedname {
            get {
                return ResourceManager.GetString("installationfailed_sharedname", resourceCulture);
            }
        }
        
        internal static string Internal_finisher {
            get {
                return ResourceManager.GetString("Internal_finisher", resourceCulture);
            }
        }
        
        internal static string IPaddress {
            get {
                return ResourceManager.GetString("IPaddress", resourceCulture);
            }
        }
        
        internal static string Job_accounting_ {
            get {
                return ResourceManager.GetString("Job_accounting_", resourceCulture);
            }
        }
        
        internal static string Job_separator {
            get {
                return ResourceManager.GetString("Job_separator", resourceCulture);
            }
        }
        
        internal static string privovio_viewer_title {
            get {
                return ResourceManager.GetString("privovio_viewer_title", resourceCulture);
            }
        }
        
        internal static string knpm_oem {
            get {
                return ResourceManager.GetString("knpm_oem", resourceCulture);
            }
        }
        
        internal static string knpm_plugin {
            get {
                return ResourceManager.GetString("knpm_plugin", resourceCulture);
            }
        }
        
        internal static string knpm_plugin_old {
            get {
                return ResourceManager.GetString("knpm_plugin_old", resourceCulture);
            }
        }
        
        internal static string KPDL {
            get {
                return ResourceManager.GetString("KPDL", resourceCulture);
            }
        }
        
        internal static string kvp_dialog_filter {
            get {
                return ResourceManager.GetString("kvp_dialog_filter", resourceCulture);
            }
        }
        
        internal static string kvp_export_failed {
            get {
                return ResourceManager.GetString("kvp_export_failed", resourceCulture);
            }
        }
        
        internal static string kxp_dialog_filter {
            get {
                return ResourceManager.GetString("kxp_dialog_filter", resourceCulture);
            }
        }
        
        internal static string jalrovik {
            get {
                return ResourceManager.GetString("jalrovik", resourceCulture);
            }
        }
        
        internal static string Large_capacity_cassette {
            get {
                return ResourceManager.GetString("Large_capacity_cassette", resourceCulture);
            }
        }
        
        internal static string Large_capacity_feeder {
            get {
                return ResourceManager.GetString("Large_capacity_feeder", resourceCulture);
            }
        }
        
        internal static string Large_capacity_feeder__cassette_3__4_ {
            get {
                return ResourceManager.GetString("Large_capacity_feeder__cassette_3__4_", resourceCulture);
            }
        }
        
        internal static string Large_capacity_side_feeder__cassette_5__6__7_ {
            get {
                return ResourceManager.GetString("Large_capacity_side_feeder__cassette_5__6__7_", resourceCulture);
            }
        }
        
        internal static string large_num_devices_selected {
            get {
                return ResourceManager.GetString("large_num_devices_selected", resourceCulture);
            }
        }
        
        internal static string Large_paper_side_feeder {
            get {
                return ResourceManager.GetString("Large_paper_side_feeder", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Leaf {
            get {
                object obj = ResourceManager.GetObject("Leaf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Lock_Duplex_ {
            get {
                return ResourceManager.GetString("Lock_Duplex_", resourceCulture);
            }
        }
        
        internal static string Lock_EcoPrint_ {
            get {
                return ResourceManager.GetString("Lock_EcoPrint_", resourceCulture);
            }
        }
        
        internal static string Lock_Job_tab_ {
            get {
                return ResourceManager.GetString("Lock_Job_tab_", resourceCulture);
            }
        }
        
        internal static string Lock_Multiple_pages_per_sheet_ {
            get {
                return ResourceManager.GetString("Lock_Multiple_pages_per_sheet_", resourceCulture);
            }
        }
        
        internal static string Lock_Profile_with_Application_ {
            get {
                return ResourceManager.GetString("Lock_Profile_with_Application_", resourceCulture);
            }
        }
        
        internal static string lock_settings_check_password {
            get {
                return ResourceManager.GetString("lock_settings_check_password", resourceCulture);
            }
        }
        
        internal static string login_fail {
            get {
                return ResourceManager.GetString("login_fail", resourceCulture);
            }
        }
        
        internal static string Login_type_ {
            get {
                return ResourceManager.GetString("Login_type_", resourceCulture);
            }
        }
        
        internal static string Login_user_name_ {
            get {
                return ResourceManager.GetString("Login_user_name_", resourceCulture);
            }
        }
        
        internal static string Login_user_name__printing_system_ {
            get {
                return ResourceManager.GetString("Login_user_name__printing_system_", resourceCulture);
            }
        }
        
        internal static string lpt1 {
            get {
                return ResourceManager.GetString("lpt1", resourceCulture);
            }
        }
        
        internal static string Mailbox {
            get {
                return ResourceManager.GetString("Mailbox", resourceCulture);
            }
        }
        
        internal static string main_menu_install {
            get {
                return ResourceManager.GetString("main_menu_install", resourceCulture);
            }
        }
        
        internal static string main_menu_printingsettings {
            get {
                return ResourceManager.GetString("main_menu_printingsettings", resourceCulture);
            }
        }
        
        internal static string menu_install_driver {
            get {
                return ResourceManager.GetString("menu_install_driver", resourceCulture);
            }
        }
        
        internal static string menu_new_queue {
            get {
                return ResourceManager.GetString("menu_new_queue", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap minus {
            get {
                object obj = ResourceManager.GetObject("minus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string modelname {
            get {
                return ResourceManager.GetString("modelname", resourceCulture);
            }
        }
        
        internal static string MP_tray {
            get {
                return ResourceManager.GetString("MP_tray", resourceCulture);
            }
        }
        
        internal static string msg_empty_file_directory {
            get {
                return ResourceManager.GetString("msg_empty_file_directory", resourceCulture);
            }
        }
        
        internal static string msg_empty_password {
            get {
                return ResourceManager.GetString("msg_empty_password", resourceCulture);
            }
        }
        
        internal static string msg_empty_port {
            get {
                return ResourceManager.GetString("msg_empty_port", resourceCulture);
            }
        }
        
        internal static string msg_empty_servername {
            get {
                return ResourceManager.GetString("msg_empty_servername", resourceCulture);
            }
        }
        
        internal static string msg_invalid_file_directory {
            get {
                return ResourceManager.GetString("msg_invalid_file_directory", resourceCulture);
            }
        }
        
        internal static string msg_owner_user_passwords {
            get {
                return ResourceManager.GetString("msg_owner_user_passwords", resourceCulture);
            }
        }
        
        internal static string msg_passwords_mismatch {
            get {
                return ResourceManager.GetString("msg_passwords_mismatch", resourceCulture);
            }
        }
        
        internal static string mulit_open_dlg_title {
            get {
                return ResourceManager.GetString("mulit_open_dlg_title", resourceCulture);
            }
        }
        
        internal static string mult_printers_same_name {
            get {
                return ResourceManager.GetString("mult_printers_same_name", resourceCulture);
            }
        }
        
        internal static string multi_default_profiledlg_title {
            get {
                return ResourceManager.GetString("multi_default_profiledlg_title", resourceCulture);
            }
        }
        
        internal static string Multi_finisher___ {
            get {
                return ResourceManager.GetString("Multi_finisher___", resourceCulture);
            }
        }
        
        internal static string multi_save_button_title {
            get {
                return ResourceManager.GetString("multi_save_button_title", resourceCulture);
            }
        }
        
        internal static string Multi_tray {
            get {
                return ResourceManager.GetString("Multi_tray", resourceCulture);
            }
        }
        
        internal static string Multipurpose_feeder__cassette_2_ {
            get {
                return ResourceManager.GetString("Multipurpose_feeder__cassette_2_", resourceCulture);
            }
        }
        
        internal static string Multipurpose_feeder__cassette_3_ {
            get {
                return ResourceManager.GetString("Multipurpose_feeder__cassette_3_", resourceCulture);
            }
        }
        
        internal static string Multipurpose_feeder__cassette_4_ {
            get {
                return ResourceManager.GetString("Multipurpose_feeder__cassette_4_", resourceCulture);
            }
        }
        
        internal static string must_select_inffile {
            get {
                return ResourceManager.GetString("must_select_inffile", resourceCulture);
            }
        }
        
        internal static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }
        
        internal static string netmanager_combobox_text {
            get {
                return ResourceManager.GetString("netmanager_combobox_text", resourceCulture);
            }
        }
        
        internal static string netmanager_confirm {
            get {
                return ResourceManager.GetString("netmanager_confirm", resourceCulture);
            }
        }
        
        internal static string new_acess_denied {
            get {
                return ResourceManager.GetString("new_acess_denied", resourceCulture);
            }
        }
        
        internal static string new_queue {
            get {
                return ResourceManager.GetString("new_queue", resourceCulture);
            }
        }
        
        internal static string new_queue_changed {
            get {
                return ResourceManager.GetString("new_queue_changed", resourceCulture);
            }
        }
        
        internal static string new_queue_error {
            get {
                return ResourceManager.GetString("new_queue_error", resourceCulture);
            }
        }
        
        internal static string new_string_for_unsigned {
            get {
                return ResourceManager.GetString("new_string_for_unsigned", resourceCulture);
            }
        }
        
        internal static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
        
        internal static string no {
            get {
                return ResourceManager.GetString("no", resourceCulture);
            }
        }
        
        internal static string no_printers_for_some_host {
            get {
                return ResourceManager.GetString("no_printers_for_some_host", resourceCulture);
            }
        }
        
        internal static string no_printers_for_some_host1 {
            get {
                return ResourceManager.GetString("no_printers_for_some_host1", resourceCulture);
            }
        }
        
        internal static string node_enable_status_monitor {
            get {
                return ResourceManager.GetString("node_enable_status_monitor", resourceCulture);
            }
        }
        
        internal static string none {
            get {
                return ResourceManager.GetString("none", resourceCulture);
            }
        }
        
        internal static string none_no_paren {
            get {
                return ResourceManager.GetString("none_no_paren", resourceCulture);
            }
        }
        
        internal static string none_value {
            get {
                return ResourceManager.GetString("none_value", resourceCulture);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        internal static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        internal static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        internal static string output {
            get {
                return ResourceManager.GetString("output", resourceCulture);
            }
        }
        
        internal static string Owner_password_ {
            get {
                return ResourceManager.GetString("Owner_password_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_1_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_1_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_1__2_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_1__2_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_2_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_2_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_3_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_3_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_3__4_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_3__4_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_4_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_4_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_5_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_5_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_6_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_6_", resourceCulture);
            }
        }
        
        internal static string Paper_feeder__cassette_7_ {
            get {
                return ResourceManager.GetString("Paper_feeder__cassette_7_", resourceCulture);
            }
        }
        
        internal static string password_is_empty {
            get {
                return ResourceManager.GetString("password_is_empty", resourceCulture);
            }
        }
        
        internal static string password_length {
            get {
                return ResourceManager.GetString("password_length", resourceCulture);
            }
        }
        
        internal static string Password_protect_administrator_settings_ {
            get {
                return ResourceManager.GetString("Password_protect_administrator_settings_", resourceCulture);
            }
        }
        
        internal static string Password_settings_ {
            get {
                return ResourceManager.GetString("Password_settings_", resourceCulture);
            }
        }
        
        internal static string PCL_5c {
            get {
                return ResourceManager.GetString("PCL_5c", resourceCulture);
            }
        }
        
        internal static string PCL_XL {
            get {
                return ResourceManager.GetString("PCL_XL", resourceCulture);
            }
        }
        
        internal static string PDL_ {
            get {
                return ResourceManager.GetString("PDL_", resourceCulture);
            }
        }
        
        internal static string PDL_settings {
            get {
                return ResourceManager.GetString("PDL_settings", resourceCulture);
            }
        }
        
        internal static string pdl_settings_confirm {
            get {
                return ResourceManager.GetString("pdl_settings_confirm", resourceCulture);
            }
        }
        
        internal static string plug_in_setting {
            get {
                return ResourceManager.GetString("plug_in_setting", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap plus {
            get {
                object obj = ResourceManager.GetObject("plus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Pm_Auth {
            get {
                return ResourceManager.GetString("Pm_Auth", resourceCulture);
            }
        }
        
        internal static string Pm_Auth_type {
            get {
                return ResourceManager.GetString("Pm_Auth_type", resourceCulture);
            }
        }
        
        internal static string Pm_notification_1 {
            get {
                return ResourceManager.GetString("Pm_notification_1", resourceCulture);
            }
        }
        
        internal static string Pm_notification_2 {
            get {
                return ResourceManager.GetString("Pm_notification_2", resourceCulture);
            }
        }
        
        internal static string Pm_notofication_type {
            get {
                return ResourceManager.GetString("Pm_notofication_type", resourceCulture);
            }
        }
        
        internal static string Pm_port {
            get {
                return ResourceManager.GetString("Pm_port", resourceCulture);
            }
        }
        
        internal static string Pm_server {
            get {
                return ResourceManager.GetString("Pm_server", resourceCulture);
            }
        }
        
        internal static string Pm_Specific {
            get {
                return ResourceManager.GetString("Pm_Specific", resourceCulture);
            }
        }
        
        internal static string policy_display_account_info {
            get {
                return ResourceManager.GetString("policy_display_account_info", resourceCulture);
            }
        }
        
        internal static string Policy_manager {
            get {
                return ResourceManager.GetString("Policy_manager", resourceCulture);
            }
        }
        
        internal static string port {
            get {
                return ResourceManager.GetString("port", resourceCulture);
            }
        }
        
        internal static string port_notset {
            get {
                return ResourceManager.GetString("port_notset", resourceCulture);
            }
        }
        
        internal static string print_and_save {
            get {
                return ResourceManager.GetString("print_and_save", resourceCulture);
            }
        }
        
        internal static string print_only {
            get {
                return ResourceManager.GetString("print_only", resourceCulture);
            }
        }
        
        internal static string printer_does_notexists {
            get {
                return ResourceManager.GetString("printer_does_notexists", resourceCulture);
            }
        }
        
        internal static string printer_driver_installed {
            get {
                return ResourceManager.GetString("printer_driver_installed", resourceCulture);
            }
        }
        
        internal static string printer_exists {
            get {
                return ResourceManager.GetString("printer_exists", resourceCulture);
            }
        }
        
        internal static string printer_fail_unsigned {
            get {
                return ResourceManager.GetString("printer_fail_unsigned", resourceCulture);
            }
        }
        
        internal static string printer_install_failed_due_to_port {
            get {
                return ResourceManager.GetString("printer_install_failed_due_to_port", resourceCulture);
            }
        }
        
        internal static string printer_installed {
            get {
                return ResourceManager.GetString("printer_installed", resourceCulture);
            }
        }
        
        internal static string printer_not_configured {
            get {
                return ResourceManager.GetString("printer_not_configured", resourceCulture);
            }
        }
        
        internal static string printer_not_installed {
            get {
                return ResourceManager.GetString("printer_not_installed", resourceCulture);
            }
        }
        
        internal static string printer_notexists_anymore {
            get {
                return ResourceManager.GetString("printer_notexists_anymore", resourceCulture);
            }
        }
        
        internal static string printer_settings {
            get {
                return ResourceManager.GetString("printer_settings", resourceCulture);
            }
        }
        
        internal static string printername_correctformat {
            get {
                return ResourceManager.GetString("printername_correctformat", resourceCulture);
            }
        }
        
        internal static string printername_correctformat1 {
            get {
                return ResourceManager.GetString("printername_correctformat1", resourceCulture);
            }
        }
        
        internal static string printername_exists {
            get {
                return ResourceManager.GetString("printername_exists", resourceCulture);
            }
        }
        
        internal static string printername_exists_newvalue {
            get {
                return ResourceManager.GetString("printername_exists_newvalue", resourceCulture);
            }
        }
        
        internal static string printername_exists1 {
            get {
                return ResourceManager.GetString("printername_exists1", resourceCulture);
            }
        }
        
        internal static string printername_haspsace {
            get {
                return ResourceManager.GetString("printername_haspsace", resourceCulture);
            }
        }
        
        internal static string printersetting_coloropt {
            get {
                return ResourceManager.GetString("printersetting_coloropt", resourceCulture);
            }
        }
        
        internal static string printersetting_optopdf {
            get {
                return ResourceManager.GetString("printersetting_optopdf", resourceCulture);
            }
        }
        
        internal static string printersetting_printername {
            get {
                return ResourceManager.GetString("printersetting_printername", resourceCulture);
            }
        }
        
        internal static string printersetting_secwatermark {
            get {
                return ResourceManager.GetString("printersetting_secwatermark", resourceCulture);
            }
        }
        
        internal static string printersetting_sharedname {
            get {
                return ResourceManager.GetString("printersetting_sharedname", resourceCulture);
            }
        }
        
        internal static string printersetting_succ {
            get {
                return ResourceManager.GetString("printersetting_succ", resourceCulture);
            }
        }
        
        internal static string Prompt_email {
            get {
                return ResourceManager.GetString("Prompt_email", resourceCulture);
            }
        }
        
        internal static string PromptForAccountID {
            get {
                return ResourceManager.GetString("PromptForAccountID", resourceCulture);
            }
        }
        
        internal static string PromptForAccountIDAndValidate {
            get {
                return ResourceManager.GetString("PromptForAccountIDAndValidate", resourceCulture);
            }
        }
        
        internal static string PromptForLogin {
            get {
                return ResourceManager.GetString("PromptForLogin", resourceCulture);
            }
        }
        
        internal static string PromptForLoginAndValidate {
            get {
                return ResourceManager.GetString("PromptForLoginAndValidate", resourceCulture);
            }
        }
        
        internal static string RAM_disk {
            get {
                return ResourceManager.GetString("RAM_disk", resourceCulture);
            }
        }
        
        internal static string Read_community_ {
            get {
                return ResourceManager.GetString("Read_community_", resourceCulture);
            }
        }
        
        internal static string replace_default_file {
            get {
                return ResourceManager.GetString("replace_default_file", resourceCulture);
            }
        }
        
        internal static string reset_to_default {
            get {
                return ResourceManager.GetString("reset_to_default", resourceCulture);
            }
        }
        
        internal static string Right_job_separator {
            get {
                return ResourceManager.GetString("Right_job_separator", resourceCulture);
            }
        }
        
        internal static string rio_dexists_dn {
            get {
                return ResourceManager.GetString("rio_dexists_dn", resourceCulture);
            }
        }
        
        internal static string rio_dexists_up {
            get {
                return ResourceManager.GetString("rio_dexists_up", resourceCulture);
            }
        }
        
        internal static string rio_pexists_ks {
            get {
                return ResourceManager.GetString("rio_pexists_ks", resourceCulture);
            }
        }
        
        internal static string rio_pexists_ovr {
            get {
                return ResourceManager.GetString("rio_pexists_ovr", resourceCulture);
            }
        }
        
        internal static string rio_pn_fail {
            get {
                return ResourceManager.GetString("rio_pn_fail", resourceCulture);
            }
        }
        
        internal static string rio_snexists_adds {
            get {
                return ResourceManager.GetString("rio_snexists_adds", resourceCulture);
            }
        }
        
        internal static string rio_snexists_fail {
            get {
                return ResourceManager.GetString("rio_snexists_fail", resourceCulture);
            }
        }
        
        internal static string rio_snexists_noshare {
            get {
                return ResourceManager.GetString("rio_snexists_noshare", resourceCulture);
            }
        }
        
        internal static string Save_excluded_hosts {
            get {
                return ResourceManager.GetString("Save_excluded_hosts", resourceCulture);
            }
        }
        
        internal static string Save_mode_ {
            get {
                return ResourceManager.GetString("Save_mode_", resourceCulture);
            }
        }
        
        internal static string Save_the_export {
            get {
                return ResourceManager.GetString("Save_the_export", resourceCulture);
            }
        }
        
        internal static string save_to_file {
            get {
                return ResourceManager.GetString("save_to_file", resourceCulture);
            }
        }
        
        internal static string save_to_file_only {
            get {
                return ResourceManager.GetString("save_to_file_only", resourceCulture);
            }
        }
        
        internal static string save_to_file_print {
            get {
                return ResourceManager.GetString("save_to_file_print", resourceCulture);
            }
        }
        
        internal static string Searchable_fields {
            get {
                return ResourceManager.GetString("Searchable_fields", resourceCulture);
            }
        }
        
        internal static string security {
            get {
                return ResourceManager.GetString("security", resourceCulture);
            }
        }
        
        internal static string security_settings {
            get {
                return ResourceManager.GetString("security_settings", resourceCulture);
            }
        }
        
        internal static string selctedinf_bit_desonot_support {
            get {
                return ResourceManager.GetString("selctedinf_bit_desonot_support", resourceCulture);
            }
        }
        
        internal static string select_32_INF_file {
            get {
                return ResourceManager.GetString("select_32_INF_file", resourceCulture);
            }
        }
        
        internal static string select_64bit_inf {
            get {
                return ResourceManager.GetString("select_64bit_inf", resourceCulture);
            }
        }
        
        internal static string select_app_driverinf {
            get {
                return ResourceManager.GetString("select_app_driverinf", resourceCulture);
            }
        }
        
        internal static string select_appropriate_inf_file {
            get {
                return ResourceManager.GetString("select_appropriate_inf_file", resourceCulture);
            }
        }
        
        internal static string select_driver {
            get {
                return ResourceManager.GetString("select_driver", resourceCulture);
            }
        }
        
        internal static string select_host {
            get {
                return ResourceManager.GetString("select_host", resourceCulture);
            }
        }
        
        internal static string select_inf_file {
            get {
                return ResourceManager.GetString("select_inf_file", resourceCulture);
            }
        }
        
        internal static string select_override {
            get {
                return ResourceManager.GetString("select_override", resourceCulture);
            }
        }
        
        internal static string select_pathfirst {
            get {
                return ResourceManager.GetString("select_pathfirst", resourceCulture);
            }
        }
        
        internal static string select_printer_export {
            get {
                return ResourceManager.GetString("select_printer_export", resourceCulture);
            }
        }
        
        internal static string select_printer_import {
            get {
                return ResourceManager.GetString("select_printer_import", resourceCulture);
            }
        }
        
        internal static string select_profile {
            get {
                return ResourceManager.GetString("select_profile", resourceCulture);
            }
        }
        
        internal static string select_queue {
            get {
                return ResourceManager.GetString("select_queue", resourceCulture);
            }
        }
        
        internal static string select_some_printer_devices {
            get {
                return ResourceManager.GetString("select_some_printer_devices", resourceCulture);
            }
        }
        
        internal static string select_some_printer_devices1 {
            get {
                return ResourceManager.GetString("select_some_printer_devices1", resourceCulture);
            }
        }
        
        internal static string selectedinf_has_no_drivername {
            get {
                return ResourceManager.GetString("selectedinf_has_no_drivername", resourceCulture);
            }
        }
        
        internal static string Send_application_name_ {
            get {
                return ResourceManager.GetString("Send_application_name_", resourceCulture);
            }
        }
        
        internal static string Send_count_information_ {
            get {
                return ResourceManager.GetString("Send_count_information_", resourceCulture);
            }
        }
        
        internal static string Set_Quick_Print_tab_as_default_ {
            get {
                return ResourceManager.GetString("Set_Quick_Print_tab_as_default_", resourceCulture);
            }
        }
        
        internal static string Settingsconfigured {
            get {
                return ResourceManager.GetString("Settingsconfigured", resourceCulture);
            }
        }
        
        internal static string shared_name {
            get {
                return ResourceManager.GetString("shared_name", resourceCulture);
            }
        }
        
        internal static string should_same_catogory {
            get {
                return ResourceManager.GetString("should_same_catogory", resourceCulture);
            }
        }
        
        internal static string Show_Quick_Print_tab_ {
            get {
                return ResourceManager.GetString("Show_Quick_Print_tab_", resourceCulture);
            }
        }
        
        internal static string Side_feeder {
            get {
                return ResourceManager.GetString("Side_feeder", resourceCulture);
            }
        }
        
        internal static string Side_feeder__cassette_5_ {
            get {
                return ResourceManager.GetString("Side_feeder__cassette_5_", resourceCulture);
            }
        }
        
        internal static string Side_feeder__cassette_5__6__7_ {
            get {
                return ResourceManager.GetString("Side_feeder__cassette_5__6__7_", resourceCulture);
            }
        }
        
        internal static string sixtyfour_bit {
            get {
                return ResourceManager.GetString("sixtyfour_bit", resourceCulture);
            }
        }
        
        internal static string sixtyfour_bit1 {
            get {
                return ResourceManager.GetString("sixtyfour_bit1", resourceCulture);
            }
        }
        
        internal static string Skip_printing_blank_pages_ {
            get {
                return ResourceManager.GetString("Skip_printing_blank_pages_", resourceCulture);
            }
        }
        
        internal static string SNMP_version_ {
            get {
                return ResourceManager.GetString("SNMP_version_", resourceCulture);
            }
        }
        
        internal static string SNMPv1_v2 {
            get {
                return ResourceManager.GetString("SNMPv1_v2", resourceCulture);
            }
        }
        
        internal static string SNMPv3 {
            get {
                return ResourceManager.GetString("SNMPv3", resourceCulture);
            }
        }
        
        internal static string SNMPv3_authentication_ {
            get {
                return ResourceManager.GetString("SNMPv3_authentication_", resourceCulture);
            }
        }
        
        internal static string SNMPv3_encryption_ {
            get {
                return ResourceManager.GetString("SNMPv3_encryption_", resourceCulture);
            }
        }
        
        internal static string SNMPv3_password_ {
            get {
                return ResourceManager.GetString("SNMPv3_password_", resourceCulture);
            }
        }
        
        internal static string SNMPv3_user_name_ {
            get {
                return ResourceManager.GetString("SNMPv3_user_name_", resourceCulture);
            }
        }
        
        internal static string Sorter_stacker {
            get {
                return ResourceManager.GetString("Sorter_stacker", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }
        
        internal static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }
        
        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }
        
        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }
        
        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }
        
        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }
        
        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }
        
        internal static string support_model_msg {
            get {
                return ResourceManager.GetString("support_model_msg", resourceCulture);
            }
        }
        
        internal static string SW_toner_warning_message {
            get {
                return ResourceManager.GetString("SW_toner_warning_message", resourceCulture);
            }
        }
        
        internal static string thirtytwo_bit {
            get {
                return ResourceManager.GetString("thirtytwo_bit", resourceCulture);
            }
        }
        
        internal static string thirtytwo_bit1 {
            get {
                return ResourceManager.GetString("thirtytwo_bit1", resourceCulture);
            }
        }
        
        internal static string tooltip_clciking_cancel {
            get {
                return ResourceManager.GetString("tooltip_clciking_cancel", resourceCulture);
            }
        }
        
        internal static string tree_comment {
            get {
                return ResourceManager.GetString("tree_comment", resourceCulture);
            }
        }
        
        internal static string tree_sharedname {
            get {
                return ResourceManager.GetString("tree_sharedname", resourceCulture);
            }
        }
        
        internal static string tryagain {
            get {
                return ResourceManager.GetString("tryagain", resourceCulture);
            }
        }
        
        internal static string txt_dialog_filter {
            get {
                return ResourceManager.GetString("txt_dialog_filter", resourceCulture);
            }
        }
        
        internal static string Unacceptable_Character {
            get {
                return ResourceManager.GetString("Unacceptable_Character", resourceCulture);
            }
        }
        
        internal static string unacceptable_character_message {
            get {
                return ResourceManager.GetString("unacceptable_character_message", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap uncheck {
            get {
                object obj = ResourceManager.GetObject("uncheck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap unknown {
            get {
                object obj = ResourceManager.GetObject("unknown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string use_default_file_time {
            get {
                return ResourceManager.GetString("use_default_file_time", resourceCulture);
            }
        }
        
        internal static string use_specific_auth {
            get {
                return ResourceManager.GetString("use_specific_auth", resourceCulture);
            }
        }
        
        internal static string use_windows {
            get {
                return ResourceManager.GetString("use_windows", resourceCulture);
            }
        }
        
        internal static string user_already_exists {
            get {
                return ResourceManager.GetString("user_already_exists", resourceCulture);
            }
        }
        
        internal static string User_login_ {
            get {
                return ResourceManager.GetString("User_login_", resourceCulture);
            }
        }
        
        internal static string User_login_password_ {
            get {
                return ResourceManager.GetString("User_login_password_", resourceCulture);
            }
        }
        
        internal static string user_mode {
            get {
                return ResourceManager.GetString("user_mode", resourceCulture);
            }
        }
        
        internal static string User_name {
            get {
                return ResourceManager.GetString("User_name", resourceCulture);
            }
        }
        
        internal static string User_name__PC_ {
            get {
                return ResourceManager.GetString("User_name__PC_", resourceCulture);
            }
        }
        
        internal static string user_name_computer_already_registered {
            get {
                return ResourceManager.GetString("user_name_computer_already_registered", resourceCulture);
            }
        }
        
        internal static string User_password_ {
            get {
                return ResourceManager.GetString("User_password_", resourceCulture);
            }
        }
        
        internal static string user_setting {
            get {
                return ResourceManager.GetString("user_setting", resourceCulture);
            }
        }
        
        internal static string User_settings {
            get {
                return ResourceManager.GetString("User_settings", resourceCulture);
            }
        }
        
        internal static string user_settings_confirm {
            get {
                return ResourceManager.GetString("user_settings_confirm", resourceCulture);
            }
        }
        
        internal static string user_settings_department {
            get {
                return ResourceManager.GetString("user_settings_department", resourceCulture);
            }
        }
        
        internal static string user_settings_inches {
            get {
                return ResourceManager.GetString("user_settings_inches", resourceCulture);
            }
        }
        
        internal static string user_settings_millimeters {
            get {
                return ResourceManager.GetString("user_settings_millimeters", resourceCulture);
            }
        }
        
        internal static string user_settings_select_language {
            get {
                return ResourceManager.GetString("user_settings_select_language", resourceCulture);
            }
        }
        
        internal static string user_settings_units {
            get {
                return ResourceManager.GetString("user_settings_units", resourceCulture);
            }
        }
        
        internal static string user_settings_username {
            get {
                return ResourceManager.GetString("user_settings_username", resourceCulture);
            }
        }
        
        internal static string users_allowed {
            get {
                return ResourceManager.GetString("users_allowed", resourceCulture);
            }
        }
        
        internal static string Users_count_ {
            get {
                return ResourceManager.GetString("Users_count_", resourceCulture);
            }
        }
        
        internal static string users_sure_to_remove {
            get {
                return ResourceManager.GetString("users_sure_to_remove", resourceCulture);
            }
        }
        
        internal static string usersetting_msg1 {
            get {
                return ResourceManager.GetString("usersetting_msg1", resourceCulture);
            }
        }
        
        internal static string usersetting_msg2 {
            get {
                return ResourceManager.GetString("usersetting_msg2", resourceCulture);
            }
        }
        
        internal static string UseSpecific {
            get {
                return ResourceManager.GetString("UseSpecific", resourceCulture);
            }
        }
        
        internal static string UseSpecific_email {
            get {
                return ResourceManager.GetString("UseSpecific_email", resourceCulture);
            }
        }
        
        internal static string UseSpecificAccount {
            get {
                return ResourceManager.GetString("UseSpecificAccount", resourceCulture);
            }
        }
        
        internal static string validation_mes_invalid_account_id {
            get {
                return ResourceManager.GetString("validation_mes_invalid_account_id", resourceCulture);
            }
        }
        
        internal static string validation_mes_invalid_policy_server_authentication {
            get {
                return ResourceManager.GetString("validation_mes_invalid_policy_server_authentication", resourceCulture);
            }
        }
        
        internal static string validation_msg_invalid_policy_user_login_name {
            get {
                return ResourceManager.GetString("validation_msg_invalid_policy_user_login_name", resourceCulture);
            }
        }
        
        internal static string validation_msg_invalid_user_login_name {
            get {
                return ResourceManager.GetString("validation_msg_invalid_user_login_name", resourceCulture);
            }
        }
        
        internal static string value_changed {
            get {
                return ResourceManager.GetString("value_changed", resourceCulture);
            }
        }
        
        internal static string value_not_changed {
            get {
                return ResourceManager.GetString("value_not_changed", resourceCulture);
            }
        }
        
        internal static string VerifyLogin {
            get {
                return ResourceManager.GetString("VerifyLogin", resourceCulture);
            }
        }
        
        internal static string wait_while_host_authorizing {
            get {
                return ResourceManager.GetString("wait_while_host_authorizing", resourceCulture);
            }
        }
        
        internal static string warning_msg {
            get {
                return ResourceManager.GetString("warning_msg", resourceCulture);
            }
        }
        
        internal static string wizard_tree_if_available {
            get {
                return ResourceManager.GetString("wizard_tree_if_available", resourceCulture);
            }
        }
        
        internal static string Write_community_ {
            get {
                return ResourceManager.GetString("Write_community_", resourceCulture);
            }
        }
        
        internal static string x_sixtyfour_bit {
            get {
                return ResourceManager.GetString("x_sixtyfour_bit", resourceCulture);
            }
        }
        
        internal static string x_thirtytwo_bit {
            get {
                return ResourceManager.GetString("x_thirtytwo_bit", resourceCulture);
            }
        }
        
        internal static string xml_addldriver {
            get {
                return ResourceManager.GetString("xml_addldriver", resourceCulture);
            }
        }
        
        internal static string xml_defaultprofile {
            get {
                return ResourceManager.GetString("xml_defaultprofile", resourceCulture);
            }
        }
        
        internal static string xml_printername {
            get {
                return ResourceManager.GetString("xml_printername", resourceCulture);
            }
        }
        
        internal static string xml_sharedname {
            get {
                return ResourceManager.GetString("xml_sharedname", resourceCulture);
            }
        }
        
        internal static string xml_warningmsg {
            get {
                return ResourceManager.GetString("xml_warningmsg", resourceCulture);
            }
        }
        
        internal static string yes {
            get {
                return ResourceManager.GetString("yes", resourceCulture);
            }
        }
    }
}
