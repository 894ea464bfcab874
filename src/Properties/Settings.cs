/*
 * Typed access to the add-in's per-user settings, read and written through the
 * ApplicationSettingsBase indexer. Each property uses its own name, through nameof, as the storage
 * key, and its DefaultSettingValue text is converted to the property type while nothing is stored.
 * Renaming a property therefore changes its key, and a value stored under the old name is no
 * longer read.
 */
using System;
using System.Configuration;

namespace NorroRio.Properties
{
    /// <summary>
    /// The add-in's user settings; each user keeps their own values, saved with Save().
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// A single Synchronized instance is shared by every caller, so its indexer access is
        /// thread-safe, but each change is in memory only until Save is called.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool VirastarSettings_IncludeHalfSpaceCorrectionFootnote
        {
            // The indexer returns object, so the cast must match the property type.
            get { return (bool)this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionFootnote)]; }
            set { this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionFootnote)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters
        {
            get { return (bool)this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters)]; }
            set { this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionHeadersFooters)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields
        {
            get { return (bool)this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields)]; }
            set { this[nameof(VirastarSettings_IncludeHalfSpaceCorrectionSpecialFields)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool VirastarSettings_IncludeChangeDigitCharacters
        {
            get { return (bool)this[nameof(VirastarSettings_IncludeChangeDigitCharacters)]; }
            set { this[nameof(VirastarSettings_IncludeChangeDigitCharacters)] = value; }
        }

        /// <summary>
        /// How a poem is laid out: 0 in text columns, 1 in a table.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int VirastarSettings_CreatePoemType
        {
            // Stored as an int, so a value other than 0 or 1 is accepted here without any check.
            get { return (int)this[nameof(VirastarSettings_CreatePoemType)]; }
            set { this[nameof(VirastarSettings_CreatePoemType)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CaptionSettings_ShowDialogCaptionFigure
        {
            // Defaults to True; CaptionSettingsControl writes and saves this setting when its
            // checkbox changes.
            get { return (bool)this[nameof(CaptionSettings_ShowDialogCaptionFigure)]; }
            set { this[nameof(CaptionSettings_ShowDialogCaptionFigure)] = value; }
        }

        /// <summary>
        /// The signed-in user's token; empty when nobody is signed in.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UserToken
        {
            // AccessToken.TokenValue reads this; while it is empty, SendToServer adds no
            // Authorization header.
            get { return (string)this[nameof(UserToken)]; }
            set { this[nameof(UserToken)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Mobile
        {
            get { return (string)this[nameof(Mobile)]; }
            set { this[nameof(Mobile)] = value; }
        }

        /// <summary>
        /// The folder of the user's documents; it ends with a backslash, and while nothing is
        /// stored it is the NorroRio folder in the user's Documents.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string WorkSpaceDirectory
        {
            get
            {
                // A null or empty stored value falls back to the Documents folder path plus
                // "\NorroRio\". Any other stored value is returned exactly as stored, and storing
                // "" brings the fallback back.
                var directory = (string)this[nameof(WorkSpaceDirectory)];
                return string.IsNullOrEmpty(directory) ?
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\NorroRio\\" : directory;
            }
            set { this[nameof(WorkSpaceDirectory)] = value; }
        }
    }
}
