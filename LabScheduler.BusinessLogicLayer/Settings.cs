/*
 * Holds application settings in a static NameValueCollection loaded from the setting table, with
 * typed properties that parse or format single entries. LoadSettings must run before any property
 * is read, because _settings is null until then. Setters change only the in-memory collection;
 * SaveSettings writes each key back with one UPDATE per key.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using LabScheduler.DataAccessLayer;

namespace LabScheduler.BusinessLogicLayer
{
    public class Settings
    {
        /// <summary>
        /// Keyed by settingId. Add on a repeated id keeps both values under one key, and
        /// SaveSettings writes only the first.
        /// </summary>
        private static NameValueCollection _settings;
	
       	public Settings()
        {
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null is returned
        /// as null.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static void LoadSettings()
        {
            string sql = "SELECT settingId, settingValue FROM setting";
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);

            // Replaced rather than cleared, so reloading discards any unsaved property changes.
            _settings = new NameValueCollection();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                _settings.Add(row["settingId"].ToString(), row["settingValue"].ToString());
            }
        }

        public static void SaveSettings()
        {
            for (int i = 0; i < _settings.Count; i++)
            {
                string id = _settings.GetKey(i);
                // GetValues(i)[0] takes only the first value stored under the key.
                string value = _settings.GetValues(i)[0];

                string sql = string.Format("UPDATE setting SET settingValue = '{1}' WHERE settingId = '{0}'", Quote(id), Quote(value));
                DatabaseProxy.ExecuteCommand(sql);
            }
        }

        public static DateTime CalendarWorkStartTime
        {
            get 
            {
                // DateTime.Parse reads in the current culture, and the setter writes
                // value.ToString() in the current culture, so the stored text round-trips only
                // while that culture is unchanged.
                return DateTime.Parse(_settings["Calendar.DayStartHour"]);
            }

            set 
            { 
                _settings["Calendar.DayStartHour"] = value.ToString(); 
            }
        }

        
        public static DateTime CalendarWorkEndTime
        {
            get 
            {
                return DateTime.Parse(_settings["Calendar.DayEndHour"]);
            }
            
            set 
            { 
                _settings["Calendar.DayEndHour"] = value.ToString(); 
            }
        }

        public static string CalendarFirstDayOfWeek
        {
            get { return _settings["Calendar.FirstDayOfWeek"]; }

            set { _settings["Calendar.FirstDayOfWeek"] = value; }
        }

        public static string CalendarInterval
        {
            get { return _settings["Calendar.Interval"]; }

            set { _settings["Calendar.Interval"] = value; }
        }

        public static int CalendarAdvanceDays
        {
            get 
            {
                // int.Parse throws if the entry is absent (null) or not an integer. Check in
                // ScheduleBL reads this on every validation.
                return int.Parse(_settings["Calendar.AdvanceDays"]);
            }
            
            set 
            { 
                _settings["Calendar.AdvanceDays"] = value.ToString(); 
            }
        }
    }
}
