/*
 * Typed DataSet for radar settings, holding one Setting table of four string columns keyed by
 * SettingName. The row-type overrides make loaded and added rows SettingRow objects, so
 * FindBySettingName and AddSettingRow can cast them.
 */
using System;
using System.Data;

namespace Torrimex.Navsuite.Data.GlobalData
{
    public class RadarSettingsData : DataSet
    {
        public RadarSettingsData()
        {
            DataSetName = "RadarSettingsData";
            Setting = new SettingDataTable();
            Tables.Add(Setting);
        }

        public SettingDataTable Setting { get; private set; }

        public class SettingDataTable : DataTable
        {
            public SettingDataTable() : base("Setting")
            {
                // Columns.Add returns the new column, so the key column is created and made
                // primary in one step. SettingName is then unique and non-null.
                PrimaryKey = new DataColumn[] { Columns.Add("SettingName") };
                Columns.Add("SettingDefaultValue");
                Columns.Add("SettingLastSetValue");
                Columns.Add("SettingValueInForce");
            }

            /// <summary>
            /// Returns null when no setting has that name, which is how a removed setting shows up.
            /// </summary>
            public SettingRow FindBySettingName(string settingName)
            {
                return (SettingRow)Rows.Find(settingName);
            }

            /// <summary>
            /// Arguments fill the columns by position in declaration order: name, default value,
            /// last set value, value in force.
            /// </summary>
            public SettingRow AddSettingRow(string settingName, string settingDefaultValue, string settingLastSetValue, string settingValueInForce)
            {
                return (SettingRow)Rows.Add(settingName, settingDefaultValue, settingLastSetValue, settingValueInForce);
            }

            protected override Type GetRowType()
            {
                return typeof(SettingRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SettingRow(builder);
            }
        }

        public class SettingRow : DataRow
        {
            internal SettingRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// A setting read from XML without this element holds DBNull, and the string cast then
            /// throws.
            /// </summary>
            public string SettingDefaultValue
            {
                get { return (string)this["SettingDefaultValue"]; }
                set { this["SettingDefaultValue"] = value; }
            }

            public string SettingLastSetValue
            {
                get { return (string)this["SettingLastSetValue"]; }
                set { this["SettingLastSetValue"] = value; }
            }
        }
    }
}
