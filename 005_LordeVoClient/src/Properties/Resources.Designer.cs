namespace LordeVo.Client.Properties {
    /// <summary>
    ///   一個強型別的資源類別，用於查詢當地語系化的字串等等。
    /// </summary>
    // 這個類別是自動產生的，透過 StronglyTypedResourceBuilder
    // 類別透過使用 ResGen 或 Visual Studio 這類工具。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，然後重新執行 ResGen
    // (利用 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        /// 查詢這個類別所使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvvaZaMobilePlayer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// 覆寫目前執行緒的 CurrentUICulture 屬性，對
        /// 使用這個強類型資源類別的所有資源查閱執行
        /// 所呼叫。
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查詢類似 Add Storage 的當地語系化字串。
        /// </summary>
        public static string Action_AddStorage {
            get {
                return ResourceManager.GetString("Action_AddStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Sign In 的當地語系化字串。
        /// </summary>
        public static string Action_Authenticate {
            get {
                return ResourceManager.GetString("Action_Authenticate", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Change Password 的當地語系化字串。
        /// </summary>
        public static string Action_ChangePassword {
            get {
                return ResourceManager.GetString("Action_ChangePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Clear Temp 的當地語系化字串。
        /// </summary>
        public static string Action_ClearTemp {
            get {
                return ResourceManager.GetString("Action_ClearTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Encrypt Config 的當地語系化字串。
        /// </summary>
        public static string Action_EncryptConfig {
            get {
                return ResourceManager.GetString("Action_EncryptConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Import Config 的當地語系化字串。
        /// </summary>
        public static string Action_ImportConfig {
            get {
                return ResourceManager.GetString("Action_ImportConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Import Encrypted 的當地語系化字串。
        /// </summary>
        public static string Action_ImportEncryptedConfig {
            get {
                return ResourceManager.GetString("Action_ImportEncryptedConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Sign Out 的當地語系化字串。
        /// </summary>
        public static string Action_Logout {
            get {
                return ResourceManager.GetString("Action_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Move Down 的當地語系化字串。
        /// </summary>
        public static string Action_MoveDown_20260321 {
            get {
                return ResourceManager.GetString("Action_MoveDown_20260321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Move Up 的當地語系化字串。
        /// </summary>
        public static string Action_MoveUp_20260321 {
            get {
                return ResourceManager.GetString("Action_MoveUp_20260321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Refresh 的當地語系化字串。
        /// </summary>
        public static string Action_Refresh {
            get {
                return ResourceManager.GetString("Action_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Remove Encryption 的當地語系化字串。
        /// </summary>
        public static string Action_RemoveEncryption {
            get {
                return ResourceManager.GetString("Action_RemoveEncryption", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Rename 的當地語系化字串。
        /// </summary>
        public static string Action_Rename {
            get {
                return ResourceManager.GetString("Action_Rename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Retry 的當地語系化字串。
        /// </summary>
        public static string Action_Retry {
            get {
                return ResourceManager.GetString("Action_Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Resume 的當地語系化字串。
        /// </summary>
        public static string Action_Resume {
            get {
                return ResourceManager.GetString("Action_Resume", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Save Name 的當地語系化字串。
        /// </summary>
        public static string Action_SaveName {
            get {
                return ResourceManager.GetString("Action_SaveName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Authentication failed 的當地語系化字串。
        /// </summary>
        public static string Auth_Failed {
            get {
                return ResourceManager.GetString("Auth_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Authentication successful 的當地語系化字串。
        /// </summary>
        public static string Auth_Success {
            get {
                return ResourceManager.GetString("Auth_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Access Key ID 的當地語系化字串。
        /// </summary>
        public static string Field_AccessKeyId {
            get {
                return ResourceManager.GetString("Field_AccessKeyId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Application Key 的當地語系化字串。
        /// </summary>
        public static string Field_ApplicationKey {
            get {
                return ResourceManager.GetString("Field_ApplicationKey", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Base Path 的當地語系化字串。
        /// </summary>
        public static string Field_BasePath {
            get {
                return ResourceManager.GetString("Field_BasePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Bucket Name 的當地語系化字串。
        /// </summary>
        public static string Field_BucketName {
            get {
                return ResourceManager.GetString("Field_BucketName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Use SSL 的當地語系化字串。
        /// </summary>
        public static string Field_EnableSSL {
            get {
                return ResourceManager.GetString("Field_EnableSSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Folder Name 的當地語系化字串。
        /// </summary>
        public static string Field_FolderName {
            get {
                return ResourceManager.GetString("Field_FolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Folder Path 的當地語系化字串。
        /// </summary>
        public static string Field_FolderPath {
            get {
                return ResourceManager.GetString("Field_FolderPath", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Host 的當地語系化字串。
        /// </summary>
        public static string Field_Host {
            get {
                return ResourceManager.GetString("Field_Host", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Key ID 的當地語系化字串。
        /// </summary>
        public static string Field_KeyId {
            get {
                return ResourceManager.GetString("Field_KeyId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Password 的當地語系化字串。
        /// </summary>
        public static string Field_Password {
            get {
                return ResourceManager.GetString("Field_Password", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Port 的當地語系化字串。
        /// </summary>
        public static string Field_Port {
            get {
                return ResourceManager.GetString("Field_Port", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Region 的當地語系化字串。
        /// </summary>
        public static string Field_Region {
            get {
                return ResourceManager.GetString("Field_Region", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Remote Path 的當地語系化字串。
        /// </summary>
        public static string Field_RemotePath {
            get {
                return ResourceManager.GetString("Field_RemotePath", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Secret Access Key 的當地語系化字串。
        /// </summary>
        public static string Field_SecretAccessKey {
            get {
                return ResourceManager.GetString("Field_SecretAccessKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Service URL 的當地語系化字串。
        /// </summary>
        public static string Field_ServiceUrl {
            get {
                return ResourceManager.GetString("Field_ServiceUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 URL 的當地語系化字串。
        /// </summary>
        public static string Field_Url {
            get {
                return ResourceManager.GetString("Field_Url", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Use Passive Mode 的當地語系化字串。
        /// </summary>
        public static string Field_UsePassive {
            get {
                return ResourceManager.GetString("Field_UsePassive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Username 的當地語系化字串。
        /// </summary>
        public static string Field_User {
            get {
                return ResourceManager.GetString("Field_User", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Username 的當地語系化字串。
        /// </summary>
        public static string Field_Username {
            get {
                return ResourceManager.GetString("Field_Username", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Playback 的當地語系化字串。
        /// </summary>
        public static string Header_Playback {
            get {
                return ResourceManager.GetString("Header_Playback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Select a storage to view recordings 的當地語系化字串。
        /// </summary>
        public static string Info_SelectStorage {
            get {
                return ResourceManager.GetString("Info_SelectStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Config Security 的當地語系化字串。
        /// </summary>
        public static string Label_ConfigSecurity {
            get {
                return ResourceManager.GetString("Label_ConfigSecurity", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Last Refresh 的當地語系化字串。
        /// </summary>
        public static string Label_LastRefresh {
            get {
                return ResourceManager.GetString("Label_LastRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Max Temp Size (GiB) 的當地語系化字串。
        /// </summary>
        public static string Label_MaxTempSizeGiB {
            get {
                return ResourceManager.GetString("Label_MaxTempSizeGiB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Remember this password for future sessions 的當地語系化字串。
        /// </summary>
        public static string Label_RememberPassword {
            get {
                return ResourceManager.GetString("Label_RememberPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Sort by: 的當地語系化字串。
        /// </summary>
        public static string Label_SortBy {
            get {
                return ResourceManager.GetString("Label_SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Temp Folder 的當地語系化字串。
        /// </summary>
        public static string Label_TempFolder {
            get {
                return ResourceManager.GetString("Label_TempFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Temporary Storage 的當地語系化字串。
        /// </summary>
        public static string Label_TemporaryStorage {
            get {
                return ResourceManager.GetString("Label_TemporaryStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 -- Select Storage -- 的當地語系化字串。
        /// </summary>
        public static string Placeholder_SelectStorage {
            get {
                return ResourceManager.GetString("Placeholder_SelectStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Enter storage name 的當地語系化字串。
        /// </summary>
        public static string Placeholder_StorageName {
            get {
                return ResourceManager.GetString("Placeholder_StorageName", resourceCulture);
            }
        }
        
        public static string Prompt_ConfirmPassword_Message {
            get {
                return ResourceManager.GetString("Prompt_ConfirmPassword_Message", resourceCulture);
            }
        }
        
        public static string Prompt_ConfirmPassword_Title {
            get {
                return ResourceManager.GetString("Prompt_ConfirmPassword_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Enter Authorization Code 的當地語系化字串。
        /// </summary>
        public static string Prompt_EnterAuthCode {
            get {
                return ResourceManager.GetString("Prompt_EnterAuthCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Please enter the new password to secure your configuration: 的當地語系化字串。
        /// </summary>
        public static string Prompt_EnterNewPassword_Message {
            get {
                return ResourceManager.GetString("Prompt_EnterNewPassword_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Set Password 的當地語系化字串。
        /// </summary>
        public static string Prompt_EnterNewPassword_Title {
            get {
                return ResourceManager.GetString("Prompt_EnterNewPassword_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Please enter the password: 的當地語系化字串。
        /// </summary>
        public static string Prompt_EnterPassword_Message {
            get {
                return ResourceManager.GetString("Prompt_EnterPassword_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Enter Password 的當地語系化字串。
        /// </summary>
        public static string Prompt_EnterPassword_Title {
            get {
                return ResourceManager.GetString("Prompt_EnterPassword_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Please paste the JSON content of cloudless_config.json: 的當地語系化字串。
        /// </summary>
        public static string Prompt_SelectConfig_Message {
            get {
                return ResourceManager.GetString("Prompt_SelectConfig_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Paste Config JSON 的當地語系化字串。
        /// </summary>
        public static string Prompt_SelectConfig_Title {
            get {
                return ResourceManager.GetString("Prompt_SelectConfig_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Name 的當地語系化字串。
        /// </summary>
        public static string SortBy_Name {
            get {
                return ResourceManager.GetString("SortBy_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Status 的當地語系化字串。
        /// </summary>
        public static string SortBy_Status {
            get {
                return ResourceManager.GetString("SortBy_Status", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Encrypted 的當地語系化字串。
        /// </summary>
        public static string Status_Encrypted {
            get {
                return ResourceManager.GetString("Status_Encrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Unencrypted 的當地語系化字串。
        /// </summary>
        public static string Status_Unencrypted {
            get {
                return ResourceManager.GetString("Status_Unencrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Recordings 的當地語系化字串。
        /// </summary>
        public static string Tab_Recordings {
            get {
                return ResourceManager.GetString("Tab_Recordings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Settings 的當地語系化字串。
        /// </summary>
        public static string Tab_Settings {
            get {
                return ResourceManager.GetString("Tab_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Storages 的當地語系化字串。
        /// </summary>
        public static string Tab_Storages {
            get {
                return ResourceManager.GetString("Tab_Storages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Test Failed 的當地語系化字串。
        /// </summary>
        public static string Test_Failed {
            get {
                return ResourceManager.GetString("Test_Failed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Test Successful 的當地語系化字串。
        /// </summary>
        public static string Test_Success {
            get {
                return ResourceManager.GetString("Test_Success", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Config Encrypted 的當地語系化字串。
        /// </summary>
        public static string Toast_ConfigEncrypted {
            get {
                return ResourceManager.GetString("Toast_ConfigEncrypted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Config Imported 的當地語系化字串。
        /// </summary>
        public static string Toast_ConfigImported {
            get {
                return ResourceManager.GetString("Toast_ConfigImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Failed to import config 的當地語系化字串。
        /// </summary>
        public static string Toast_ConfigImportFailed {
            get {
                return ResourceManager.GetString("Toast_ConfigImportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Config Unencrypted 的當地語系化字串。
        /// </summary>
        public static string Toast_ConfigUnencrypted {
            get {
                return ResourceManager.GetString("Toast_ConfigUnencrypted", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Password mismatch 的當地語系化字串。
        /// </summary>
        public static string Toast_PasswordMismatch {
            get {
                return ResourceManager.GetString("Toast_PasswordMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Temp cleared 的當地語系化字串。
        /// </summary>
        public static string Toast_TempCleared {
            get {
                return ResourceManager.GetString("Toast_TempCleared", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Device Authorization 的當地語系化字串。
        /// </summary>
        public static string Auth_LoginTitle {
            get {
                return ResourceManager.GetString("Auth_LoginTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Enter your admin password to view recordings 的當地語系化字串。
        /// </summary>
        public static string Auth_LoginSubtitle {
            get {
                return ResourceManager.GetString("Auth_LoginSubtitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Sign in with {0} to unlock playback 的當地語系化字串。
        /// </summary>
        public static string Auth_LoginSubtitle_OAuth_20260404 {
            get {
                return ResourceManager.GetString("Auth_LoginSubtitle_OAuth_20260404", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 your EvvaZa Google account 的當地語系化字串。
        /// </summary>
        public static string Auth_OAuthDisplayName_Generic_20260404 {
            get {
                return ResourceManager.GetString("Auth_OAuthDisplayName_Generic_20260404", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Sign In With {0} 的當地語系化字串。
        /// </summary>
        public static string Auth_OAuthSignInButton_20260404 {
            get {
                return ResourceManager.GetString("Auth_OAuthSignInButton_20260404", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Admin Password 的當地語系化字串。
        /// </summary>
        public static string Auth_PasswordLabel {
            get {
                return ResourceManager.GetString("Auth_PasswordLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Authorize Device 的當地語系化字串。
        /// </summary>
        public static string Auth_SubmitButton {
            get {
                return ResourceManager.GetString("Auth_SubmitButton", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Authorizing Device... 的當地語系化字串。
        /// </summary>
        public static string Auth_LoginInProgress {
            get {
                return ResourceManager.GetString("Auth_LoginInProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Please enter password 的當地語系化字串。
        /// </summary>
        public static string Auth_PasswordRequired {
            get {
                return ResourceManager.GetString("Auth_PasswordRequired", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Authorization Failed 的當地語系化字串。
        /// </summary>
        public static string Auth_InvalidPassword {
            get {
                return ResourceManager.GetString("Auth_InvalidPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Refresh Panel 的當地語系化字串。
        /// </summary>
        public static string Player_RefreshPanelTitle_20260315 {
            get {
                return ResourceManager.GetString("Player_RefreshPanelTitle_20260315", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Storages are only refreshed manually or automatically when the app is opened or restored from background use. 的當地語系化字串。
        /// </summary>
        public static string Player_RefreshPanelDescription_20260315 {
            get {
                return ResourceManager.GetString("Player_RefreshPanelDescription_20260315", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Moved storage down. 的當地語系化字串。
        /// </summary>
        public static string Player_StorageMovedDown_20260321 {
            get {
                return ResourceManager.GetString("Player_StorageMovedDown_20260321", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Moved storage up. 的當地語系化字串。
        /// </summary>
        public static string Player_StorageMovedUp_20260321 {
            get {
                return ResourceManager.GetString("Player_StorageMovedUp_20260321", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Unable to move that storage. 的當地語系化字串。
        /// </summary>
        public static string Player_StorageMoveUnavailable_20260321 {
            get {
                return ResourceManager.GetString("Player_StorageMoveUnavailable_20260321", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Stream unavailable 的當地語系化字串。
        /// </summary>
        public static string Player_StreamUnavailable {
            get {
                return ResourceManager.GetString("Player_StreamUnavailable", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Error accessing stream 的當地語系化字串。
        /// </summary>
        public static string Error_StreamAccessFailed {
            get {
                return ResourceManager.GetString("Error_StreamAccessFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Attempting initial reconnection... 的當地語系化字串。
        /// </summary>
        public static string Reconnect_FirstAttempt {
            get {
                return ResourceManager.GetString("Reconnect_FirstAttempt", resourceCulture);
            }
        }
        
        public static string Reconnect_RetryingPrefix {
            get {
                return ResourceManager.GetString("Reconnect_RetryingPrefix", resourceCulture);
            }
        }
        
        public static string Reconnect_RetryingSuffix {
            get {
                return ResourceManager.GetString("Reconnect_RetryingSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Reconnection failed. 的當地語系化字串。
        /// </summary>
        public static string Reconnect_Failed {
            get {
                return ResourceManager.GetString("Reconnect_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Please click the Refresh button manually to retry. 的當地語系化字串。
        /// </summary>
        public static string Reconnect_Hint {
            get {
                return ResourceManager.GetString("Reconnect_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Reconnection is paused. Please click Resume to manually retry. 的當地語系化字串。
        /// </summary>
        public static string Reconnect_Paused {
            get {
                return ResourceManager.GetString("Reconnect_Paused", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Resume failed. 的當地語系化字串。
        /// </summary>
        public static string Reconnect_ResumeFailed {
            get {
                return ResourceManager.GetString("Reconnect_ResumeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Add Storage 的當地語系化字串。
        /// </summary>
        public static string Wizard_AddStorage_Title {
            get {
                return ResourceManager.GetString("Wizard_AddStorage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Apply 的當地語系化字串。
        /// </summary>
        public static string Wizard_Apply {
            get {
                return ResourceManager.GetString("Wizard_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Back 的當地語系化字串。
        /// </summary>
        public static string Wizard_Back {
            get {
                return ResourceManager.GetString("Wizard_Back", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Cancel 的當地語系化字串。
        /// </summary>
        public static string Wizard_Cancel {
            get {
                return ResourceManager.GetString("Wizard_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Edit Storage 的當地語系化字串。
        /// </summary>
        public static string Wizard_EditStorage_Title {
            get {
                return ResourceManager.GetString("Wizard_EditStorage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Backblaze B2 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_Backblaze {
            get {
                return ResourceManager.GetString("Wizard_Handler_Backblaze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Dropbox 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_Dropbox {
            get {
                return ResourceManager.GetString("Wizard_Handler_Dropbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Filesystem Path 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_FilesystemPath {
            get {
                return ResourceManager.GetString("Wizard_Handler_FilesystemPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 FTP 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_FTP {
            get {
                return ResourceManager.GetString("Wizard_Handler_FTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Google Drive 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_GoogleDrive {
            get {
                return ResourceManager.GetString("Wizard_Handler_GoogleDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 OneDrive 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_OneDrive {
            get {
                return ResourceManager.GetString("Wizard_Handler_OneDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 S3-compatible 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_S3Compatible {
            get {
                return ResourceManager.GetString("Wizard_Handler_S3Compatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 SFTP 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_SFTP {
            get {
                return ResourceManager.GetString("Wizard_Handler_SFTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 WebDAV 的當地語系化字串。
        /// </summary>
        public static string Wizard_Handler_WebDAV {
            get {
                return ResourceManager.GetString("Wizard_Handler_WebDAV", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Next 的當地語系化字串。
        /// </summary>
        public static string Wizard_Next {
            get {
                return ResourceManager.GetString("Wizard_Next", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Save 的當地語系化字串。
        /// </summary>
        public static string Wizard_Save {
            get {
                return ResourceManager.GetString("Wizard_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Test 的當地語系化字串。
        /// </summary>
        public static string Wizard_Test {
            get {
                return ResourceManager.GetString("Wizard_Test", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Seek Backward 的當地語系化字串。
        /// </summary>
        public static string Playback_SeekBackward {
            get {
                return ResourceManager.GetString("Playback_SeekBackward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Seek Forward 的當地語系化字串。
        /// </summary>
        public static string Playback_SeekForward {
            get {
                return ResourceManager.GetString("Playback_SeekForward", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Speed 的當地語系化字串。
        /// </summary>
        public static string Playback_Speed {
            get {
                return ResourceManager.GetString("Playback_Speed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Volume 的當地語系化字串。
        /// </summary>
        public static string Playback_Volume {
            get {
                return ResourceManager.GetString("Playback_Volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Mute 的當地語系化字串。
        /// </summary>
        public static string Playback_Mute {
            get {
                return ResourceManager.GetString("Playback_Mute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Auto Continue 的當地語系化字串。
        /// </summary>
        public static string Playback_AutoContinue {
            get {
                return ResourceManager.GetString("Playback_AutoContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Timeline 的當地語系化字串。
        /// </summary>
        public static string Timeline_Title {
            get {
                return ResourceManager.GetString("Timeline_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Zoom 的當地語系化字串。
        /// </summary>
        public static string Timeline_Zoom {
            get {
                return ResourceManager.GetString("Timeline_Zoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 No data 的當地語系化字串。
        /// </summary>
        public static string Timeline_NoData {
            get {
                return ResourceManager.GetString("Timeline_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Day 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Day {
            get {
                return ResourceManager.GetString("Timeline_Preset_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Morning 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Morning {
            get {
                return ResourceManager.GetString("Timeline_Preset_Morning", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Noon 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Noon {
            get {
                return ResourceManager.GetString("Timeline_Preset_Noon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Afternoon 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Afternoon {
            get {
                return ResourceManager.GetString("Timeline_Preset_Afternoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Evening 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Evening {
            get {
                return ResourceManager.GetString("Timeline_Preset_Evening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Night 的當地語系化字串。
        /// </summary>
        public static string Timeline_Preset_Night {
            get {
                return ResourceManager.GetString("Timeline_Preset_Night", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Pick a quick range, then fine-tune the start and end times below. 的當地語系化字串。
        /// </summary>
        public static string Settings_Subtitle_20260405 {
            get {
                return ResourceManager.GetString("Settings_Subtitle_20260405", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 UI Scale 的當地語系化字串。
        /// </summary>
        public static string Settings_UiScale {
            get {
                return ResourceManager.GetString("Settings_UiScale", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Storage Auto Refresh Interval (minutes) 的當地語系化字串。
        /// </summary>
        public static string Settings_StorageAutoRefreshIntervalMinutes_Label_20260315 {
            get {
                return ResourceManager.GetString("Settings_StorageAutoRefreshIntervalMinutes_Label_20260315", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Automatic storage refresh runs when the app is opened or restored from background use. Set to 0 to disable this automatic refresh. 的當地語系化字串。
        /// </summary>
        public static string Settings_StorageAutoRefreshIntervalMinutes_Tooltip_20260315 {
            get {
                return ResourceManager.GetString("Settings_StorageAutoRefreshIntervalMinutes_Tooltip_20260315", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Temp usage 的當地語系化字串。
        /// </summary>
        public static string Settings_TempUsage {
            get {
                return ResourceManager.GetString("Settings_TempUsage", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Temp path 的當地語系化字串。
        /// </summary>
        public static string Settings_TempPath {
            get {
                return ResourceManager.GetString("Settings_TempPath", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Available Backups 的當地語系化字串。
        /// </summary>
        public static string Settings_BackupsTitle {
            get {
                return ResourceManager.GetString("Settings_BackupsTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Select backup 的當地語系化字串。
        /// </summary>
        public static string Settings_BackupsSelection {
            get {
                return ResourceManager.GetString("Settings_BackupsSelection", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Load backup 的當地語系化字串。
        /// </summary>
        public static string Settings_LoadBackup {
            get {
                return ResourceManager.GetString("Settings_LoadBackup", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Backup loaded 的當地語系化字串。
        /// </summary>
        public static string Settings_BackupLoaded {
            get {
                return ResourceManager.GetString("Settings_BackupLoaded", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Backup load failed 的當地語系化字串。
        /// </summary>
        public static string Settings_BackupLoadFailed {
            get {
                return ResourceManager.GetString("Settings_BackupLoadFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Temp clear failed 的當地語系化字串。
        /// </summary>
        public static string Settings_TempClearFailed {
            get {
                return ResourceManager.GetString("Settings_TempClearFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Config action failed 的當地語系化字串。
        /// </summary>
        public static string Settings_ConfigActionFailed {
            get {
                return ResourceManager.GetString("Settings_ConfigActionFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Current password 的當地語系化字串。
        /// </summary>
        public static string Settings_CurrentPassword {
            get {
                return ResourceManager.GetString("Settings_CurrentPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Issue Reporting 的當地語系化字串。
        /// </summary>
        public static string Settings_SupportTitle {
            get {
                return ResourceManager.GetString("Settings_SupportTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Documentation 的當地語系化字串。
        /// </summary>
        public static string Settings_Documentation {
            get {
                return ResourceManager.GetString("Settings_Documentation", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Copy Support Info 的當地語系化字串。
        /// </summary>
        public static string Settings_CopySupportInfo {
            get {
                return ResourceManager.GetString("Settings_CopySupportInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Support Info 的當地語系化字串。
        /// </summary>
        public static string Settings_SupportInfo {
            get {
                return ResourceManager.GetString("Settings_SupportInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 Configuration Locked 的當地語系化字串。
        /// </summary>
        public static string Settings_LockedTitle {
            get {
                return ResourceManager.GetString("Settings_LockedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 This configuration is encrypted. Please unlock it to modify settings or view sensitive info. 的當地語系化字串。
        /// </summary>
        public static string Settings_LockedDescription {
            get {
                return ResourceManager.GetString("Settings_LockedDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Invalid Configuration File 的當地語系化字串。
        /// </summary>
        public static string Settings_InvalidTitle {
            get {
                return ResourceManager.GetString("Settings_InvalidTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查詢類似 The configuration file could not be parsed. Switch accounts or import a valid cloudless_config.json. 的當地語系化字串。
        /// </summary>
        public static string Settings_InvalidDescription {
            get {
                return ResourceManager.GetString("Settings_InvalidDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Select other file 的當地語系化字串。
        /// </summary>
        public static string ImportDialog_SelectFile {
            get {
                return ResourceManager.GetString("ImportDialog_SelectFile", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Importing... 的當地語系化字串。
        /// </summary>
        public static string ImportDialog_Importing {
            get {
                return ResourceManager.GetString("ImportDialog_Importing", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Storage actions 的當地語系化字串。
        /// </summary>
        public static string Storages_ActionMenu {
            get {
                return ResourceManager.GetString("Storages_ActionMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   查詢類似 Select Storage 的當地語系化字串。
        /// </summary>
        public static string Storages_SelectStorage {
            get {
                return ResourceManager.GetString("Storages_SelectStorage", resourceCulture);
            }
        }
    }
}
