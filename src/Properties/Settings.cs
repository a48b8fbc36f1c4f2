/*
 * Read-only application settings for the installation tool's mail. They give the recipients,
 * sender, SMTP server, port, credentials and the SSL switch. They are read through one shared,
 * synchronized instance.
 */
using System.Configuration;

namespace Seldarel.AlnoNex.Properties
{
    /// <summary>
    /// Application settings of the installation tool mail. Without an entry in the program's
    /// .config the defaults apply: no receiver, so no mail is sent.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that concurrent threads can access it.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Recipients separated by semicolons. The empty default means no recipient.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string InstallationTool_Empfaengeradressen_Semikolon_als_Trennzeichen => (string)this["InstallationTool_Empfaengeradressen_Semikolon_als_Trennzeichen"];

        [ApplicationScopedSetting, DefaultSettingValue("datenlogger@localhost")]
        public string InstallationTool_SMTP_Absenderadresse => (string)this["InstallationTool_SMTP_Absenderadresse"];

        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string InstallationTool_SMTP_Benutzer => (string)this["InstallationTool_SMTP_Benutzer"];

        [ApplicationScopedSetting, DefaultSettingValue("localhost")]
        public string InstallationTool_SMTP_Server => (string)this["InstallationTool_SMTP_Server"];

        /// <summary>
        /// The settings infrastructure converts the stored string "25" to an int when the value is
        /// read.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("25")]
        public int InstallationTool_SMTP_Port => (int)this["InstallationTool_SMTP_Port"];

        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string InstallationTool_SMTP_Passwort => (string)this["InstallationTool_SMTP_Passwort"];

        /// <summary>
        /// The string "False" converts to false, so the default does not use SSL.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool InstallationTool_SMTP_SSL => (bool)this["InstallationTool_SMTP_SSL"];
    }
}
