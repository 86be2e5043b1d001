/*
 * Upgrades the global data files in a target directory from schema 2 to schema 3. It first runs
 * the generic migration for the global data type, then walks the target directory and edits files
 * by name: it adjusts and adds alarm rows, rewrites and adds radar settings, and deletes the radar
 * target file. A failure on one file is logged and noted, and the loop moves on to the next file.
 * The result reports whether every file was handled without an exception.
 */
using System;
using System.IO;
using System.Security.Permissions;
using Torrimex.Navsuite.DatabaseServer;
using Torrimex.Navsuite.Data.GlobalData;
using Torrimex.Navsuite.GenericDataMigration;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.DataMigration
{
    /// <summary>
    /// Callers must carry the strong-name identity given by this key, or the demand throws a
    /// security exception.
    /// </summary>
    [StrongNameIdentityPermission(SecurityAction.Demand, PublicKey = "00240000048000009400000006020000002400005253413100040000010001006F1F6A263BACCEBA23AA9400DDE9354FE7779BF2CB7B79813971BCD9A66FB23692ACA9BC3786937DBF9FAC296E6C407C4EB3B71DFD8703A10311512639EF1A18B557EC1D8E2984EDA208E4C0D41B8D779552CB4795B0958EDECE2F0969A297CA6DCEA5D1A3DB09FB9CCB0D044BBDA1654CCFFDEBF8EF5A0E0DDB57885F4394C0")]
    public class GlobalDataFromSchema_2_ToSchema_3_Migrator
    {
        /// <summary>
        /// This data type is passed to the generic migrator to select the global data schema.
        /// </summary>
        private const DataCommon.DataType SchemaDataType = DataCommon.DataType.GlobalData;

        public static bool Migrate(DirectoryInfo migrationFromSubdirectory, DirectoryInfo migrationToSubdirectory)
        {
            // This stays false until any file's update throws, and it decides the return value.
            bool someFilesFailed = false;

            // This runs outside the try, so its exceptions reach the caller. The loop then edits
            // whatever files the target directory holds after this call.
            GenericMigrator.Migrate(migrationFromSubdirectory, migrationToSubdirectory, SchemaDataType);

            // GetFiles returns an array, so deleting a file inside the loop does not disturb the
            // iteration.
            foreach (FileInfo file in migrationToSubdirectory.GetFiles())
            {
                try
                {
                    // Matching on the lower-cased name makes the file names case-insensitive.
                    // Files with other names are left as they are.
                    switch (file.Name.ToLower())
                    {
                        case "alarmconfiguration.xml":

                            string updating_message = String.Format("Updating data in {0}", file.FullName);
                            DataMigrationLogHelper.LogMessage(updating_message);

                            AlarmConfiguration alarmConfiguration = new AlarmConfiguration();
                            alarmConfiguration.ReadXml(file.FullName);

                            // Update the alarms that have changed
                            AlarmConfiguration.AlarmRow alarmRow;

                            // FindByAlarmID returns null when no row has the ID, so a missing
                            // alarm is skipped without an error.
                            alarmRow = alarmConfiguration.Alarm.FindByAlarmID("Radar.UnableToAcquireTarget");

                            if (alarmRow != null)
                            {
                                alarmRow.MinorVisualNotification = "Y";
                            }

                            alarmRow = alarmConfiguration.Alarm.FindByAlarmID("Radar.TargetLost");

                            if (alarmRow != null)
                            {
                                alarmRow.MinorVisualNotification = "Y";
                            }

                            alarmRow = alarmConfiguration.Alarm.FindByAlarmID("Radar.TargetLostOutOfRange");

                            if (alarmRow != null)
                            {
                                alarmRow.MinorVisualNotification = "Y";
                                alarmRow.ClearsAfterTimeout = "Y";
                                alarmRow.TimeoutInSeconds = 10;
                            }

                            // If a row with this ID already exists, the add throws, the catch
                            // marks the run failed, and the file is not rewritten.
                            alarmConfiguration.Alarm.AddAlarmRow("DeviceLost", "Capturing Device Lost Alarm", "System", "NA", "Y", null, "Y", "Y", 30, "N", "Red", "Once", "N", "Y", "NA", 0.0, "NA", 0.0, "NA", 0, "NA", "NA", 0, 0, "N", "NA", "N"); 
							alarmConfiguration.Alarm.AddAlarmRow("System.FileWritingError", "File Writing Error Alarm", "System", "NA", "Y", null, "Y", "N", 30, "N", "Red", "Once", "N", "Y", "NA", 0.0, "NA", 0.0, "NA", 0, "NA", "NA", 0, 0, "N", "NA", "N"); 
                            // Committing the changes before writing means the XML holds the edited
                            // and added rows as plain current data.
                            alarmConfiguration.AcceptChanges();
                            alarmConfiguration.WriteXml(file.FullName);
                            alarmConfiguration.Dispose();

                            updating_message = String.Format("Updated data in {0}", file.FullName);
                            DataMigrationLogHelper.LogMessage(updating_message);

                            break;

                        case "radarsettingsdata.xml":

                            updating_message = String.Format("Updating data in {0}", file.FullName);
                            DataMigrationLogHelper.LogMessage(updating_message);

                            RadarSettingsData radarSettingsData = new RadarSettingsData();
                            radarSettingsData.ReadXml(file.FullName);

                            // Update DefaultValue and LastSetValue of the UDP receiver ports
                            RadarSettingsData.SettingRow settingRow;

                            // Both the default and the last-set value get the new port, so either
                            // value read later gives the same port.
                            settingRow = radarSettingsData.Setting.FindBySettingName("UDPTargetReceiverPort");

                            if (settingRow != null)
                            {
                                string radarTargetReceiverPort = "6689";

                                settingRow.SettingDefaultValue = radarTargetReceiverPort;
                                settingRow.SettingLastSetValue = radarTargetReceiverPort;
                            }

                            settingRow = radarSettingsData.Setting.FindBySettingName("UDPTargetTrackedReceiverPort");

                            if (settingRow != null)
                            {
                                string radarTargetTrackedReceiverPort = "6688";

                                settingRow.SettingDefaultValue = radarTargetTrackedReceiverPort;
                                settingRow.SettingLastSetValue = radarTargetTrackedReceiverPort;
                            }

                            settingRow = radarSettingsData.Setting.FindBySettingName("VectorReference");

                            if (settingRow != null)
                            {
                                // Delete only marks the row, and AcceptChanges below removes it
                                // before the file is written.
                                settingRow.Delete();
                            }

                            // Like the alarm rows, adding a setting whose name already exists
                            // throws, and the file is counted as failed.
                            radarSettingsData.Setting.AddSettingRow("MasterInitialized", "false", "false", "Default");
 
                            radarSettingsData.Setting.AddSettingRow("HistoryLengthInSec", "180", "180", "LastSet");
                            radarSettingsData.Setting.AddSettingRow("VectorLengthInSec", "180", "180", "LastSet");

                            radarSettingsData.Setting.AddSettingRow("DangerZoneDistanceInMetres", "1852", "1852", "LastSet");
                            radarSettingsData.Setting.AddSettingRow("DangerZoneTimeInSec", "600", "600", "LastSet");

                            radarSettingsData.AcceptChanges();
                            radarSettingsData.WriteXml(file.FullName);
                            radarSettingsData.Dispose();

                            updating_message = String.Format("Updated data in {0}", file.FullName);
                            DataMigrationLogHelper.LogMessage(updating_message);

                            break;

                        case "radartargets.xml":

                            // The file is removed from the target directory only. The source
                            // directory is not touched.
                            file.Delete();

                            updating_message = String.Format("Deleted {0}", file.FullName);
                            DataMigrationLogHelper.LogMessage(updating_message);

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The message names the directory and the exception type, not the file that
                    // failed.
                    string exception_message = String.Format("{0} thrown while updating files in {1}", ex.GetType().Name, migrationToSubdirectory.FullName);
                    DataMigrationLogHelper.LogMessage(exception_message);

                    someFilesFailed = true;
                }
            }

            // This returns true only when no file in the loop threw.
            return !someFilesFailed;
        }
    }
}
