/*
 * Typed DataSet for alarm configuration, holding one Alarm table whose 27 columns are built in
 * code. The table's row-type overrides make every row, whether added in code or loaded by ReadXml,
 * an AlarmRow. That lets FindByAlarmID, which looks up the AlarmID primary key, and AddAlarmRow
 * cast their results safely.
 */
using System;
using System.Data;

namespace Torrimex.Navsuite.Data.GlobalData
{
    public class AlarmConfiguration : DataSet
    {
        public AlarmConfiguration()
        {
            // The name becomes the root element that WriteXml writes, matching the
            // AlarmConfiguration root of the XML files.
            DataSetName = "AlarmConfiguration";
            Alarm = new AlarmDataTable();
            Tables.Add(Alarm);
        }

        public AlarmDataTable Alarm { get; private set; }

        public class AlarmDataTable : DataTable
        {
            public AlarmDataTable() : base("Alarm")
            {
                // Columns.Add(name) creates string columns. This array order is also the
                // positional order that AddAlarmRow's arguments fill.
                string[] names = { "AlarmID", "AlarmDescription", "AlarmCategory", "DeviceName", "AlarmEnabled", "AlarmSoundFile",
                    "MinorVisualNotification", "ClearsAfterTimeout", "TimeoutInSeconds", "MajorVisualNotification", "AlarmColour",
                    "AudibleRepeat", "RequiresAcknowledgement", "AlarmLogged", "LowerLimitParameter", "LowerLimit",
                    "UpperLimitParameter", "UpperLimit", "CountParameter", "CountLimit", "PeriodParameter", "PeriodUnits",
                    "PeriodStart", "PeriodEnd", "Repeats", "RelatedAlarmID", "Suppressed" };

                foreach (string name in names)
                {
                    Columns.Add(name);
                }

                // Types must be set while the table is empty, because changing DataType on a
                // column that holds data throws. Columns not listed here stay strings, so flags
                // such as ClearsAfterTimeout hold text like Y rather than booleans.
                Columns["TimeoutInSeconds"].DataType = typeof(int);
                Columns["LowerLimit"].DataType = typeof(double);
                Columns["UpperLimit"].DataType = typeof(double);
                Columns["CountLimit"].DataType = typeof(int);
                Columns["PeriodStart"].DataType = typeof(int);
                Columns["PeriodEnd"].DataType = typeof(int);
                // Making AlarmID the key also makes it unique and non-null, so adding a second row
                // with the same ID throws a ConstraintException.
                PrimaryKey = new DataColumn[] { Columns["AlarmID"] };
            }

            /// <summary>
            /// Rows.Find searches the primary key and returns null when no row matches, and the
            /// cast passes that null through.
            /// </summary>
            public AlarmRow FindByAlarmID(string alarmID)
            {
                return (AlarmRow)Rows.Find(alarmID);
            }

            /// <summary>
            /// Values are added by position, so the argument order must stay in step with the names
            /// array. The int and double arguments land in the columns typed above.
            /// </summary>
            public AlarmRow AddAlarmRow(string alarmID, string alarmDescription, string alarmCategory, string deviceName,
                string alarmEnabled, string alarmSoundFile, string minorVisualNotification, string clearsAfterTimeout,
                int timeoutInSeconds, string majorVisualNotification, string alarmColour, string audibleRepeat,
                string requiresAcknowledgement, string alarmLogged, string lowerLimitParameter, double lowerLimit,
                string upperLimitParameter, double upperLimit, string countParameter, int countLimit, string periodParameter,
                string periodUnits, int periodStart, int periodEnd, string repeats, string relatedAlarmID, string suppressed)
            {
                return (AlarmRow)Rows.Add(alarmID, alarmDescription, alarmCategory, deviceName, alarmEnabled, alarmSoundFile,
                    minorVisualNotification, clearsAfterTimeout, timeoutInSeconds, majorVisualNotification, alarmColour,
                    audibleRepeat, requiresAcknowledgement, alarmLogged, lowerLimitParameter, lowerLimit, upperLimitParameter,
                    upperLimit, countParameter, countLimit, periodParameter, periodUnits, periodStart, periodEnd, repeats,
                    relatedAlarmID, suppressed);
            }

            /// <summary>
            /// Together with NewRowFromBuilder, this makes the table create AlarmRow objects
            /// instead of plain DataRow objects.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(AlarmRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AlarmRow(builder);
            }
        }

        public class AlarmRow : DataRow
        {
            internal AlarmRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Each accessor casts the raw cell, so reading a cell that holds DBNull throws an
            /// InvalidCastException instead of returning null or zero.
            /// </summary>
            public string MinorVisualNotification
            {
                get { return (string)this["MinorVisualNotification"]; }
                set { this["MinorVisualNotification"] = value; }
            }

            public string ClearsAfterTimeout
            {
                get { return (string)this["ClearsAfterTimeout"]; }
                set { this["ClearsAfterTimeout"] = value; }
            }

            public int TimeoutInSeconds
            {
                get { return (int)this["TimeoutInSeconds"]; }
                set { this["TimeoutInSeconds"] = value; }
            }
        }
    }
}
