/*
 * Keeps the user's options in user-scoped settings: window place and size, reminder interval,
 * font, name order and visible columns. Each property reads and writes its entry by name and falls
 * back to the default in its attribute. All access goes through the single Default instance, and
 * Save writes every entry explicitly before the base class stores them.
 */
using System.Configuration;

namespace EZContactBook.Properties
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that Default can be used from more than one thread.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Writes every setting with its value. Mono writes a setting still at its default as an
        /// empty value, which the next start would read instead of the default.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                // Reading returns the current or default value, and writing it back stores it as
                // set, so base.Save below has a value for every entry.
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool show_tool_tips
        {
            get { return (bool)this["show_tool_tips"]; }
            set { this["show_tool_tips"] = value; }
        }

        /// <summary>
        /// The defaults give a 900 by 600 window placed 50 pixels from the left and top.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("900")]
        public int form_width
        {
            get { return (int)this["form_width"]; }
            set { this["form_width"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("600")]
        public int form_height
        {
            get { return (int)this["form_height"]; }
            set { this["form_height"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("50")]
        public int form_left
        {
            get { return (int)this["form_left"]; }
            set { this["form_left"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("50")]
        public int form_top
        {
            get { return (int)this["form_top"]; }
            set { this["form_top"] = value; }
        }

        /// <summary>
        /// Minutes between birthday checks.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("30")]
        public int reminder_interval
        {
            get { return (int)this["reminder_interval"]; }
            set { this["reminder_interval"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool show_phone_url
        {
            get { return (bool)this["show_phone_url"]; }
            set { this["show_phone_url"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("Microsoft Sans Serif")]
        public string font_name
        {
            get { return (string)this["font_name"]; }
            set { this["font_name"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("8.25")]
        public float font_size
        {
            get { return (float)this["font_size"]; }
            set { this["font_size"] = value; }
        }

        /// <summary>
        /// Contact.GetFromDataRow compares this with the exact default text; any other value gives
        /// last-first names.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("first_name,last_name")]
        public string name_format
        {
            get { return (string)this["name_format"]; }
            set { this["name_format"] = value; }
        }

        /// <summary>
        /// The same as frmMain.DefaultColumns.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Name,Phone No,Cell,")]
        public string visible_columns
        {
            get { return (string)this["visible_columns"]; }
            set { this["visible_columns"] = value; }
        }
    }
}
