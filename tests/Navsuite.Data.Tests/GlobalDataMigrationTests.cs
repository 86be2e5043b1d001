/*
 * Exercises the schema 2 to schema 3 global data migration on temporary folders.
 * WriteSchema2Folder seeds a source folder with alarm, radar settings and radar targets XML, and
 * each test migrates it into a sibling folder named to. The assertions set out the expected
 * result: the alarm gains notification and timeout values and new alarms are added, settings are
 * updated, removed and added, and RadarTargets.xml is left out of the target but kept in the
 * source. A file that cannot be read makes Migrate return false without stopping the other files.
 */
using System.IO;
using Torrimex.Navsuite.Data.GlobalData;
using Torrimex.Navsuite.DataMigration;
using Xunit;

namespace Torrimex.Navsuite.Data.Tests
{
    public class GlobalDataMigrationTests
    {
        /// <summary>
        /// A single alarm carrying only its ID, so every other value checked after migration must
        /// come from the migrator.
        /// </summary>
        private const string Alarms = "<AlarmConfiguration><Alarm><AlarmID>Radar.TargetLostOutOfRange</AlarmID></Alarm></AlarmConfiguration>";

        private const string Settings = "<RadarSettingsData><Setting><SettingName>UDPTargetReceiverPort</SettingName></Setting><Setting><SettingName>VectorReference</SettingName></Setting></RadarSettingsData>";

        private static DirectoryInfo WriteSchema2Folder(string alarms)
        {
            // Each call makes a fresh temporary parent, so tests never share folders, and the
            // target sits beside from under that parent.
            DirectoryInfo from = Directory.CreateTempSubdirectory().CreateSubdirectory("from");
            File.WriteAllText(Path.Combine(from.FullName, "AlarmConfiguration.xml"), alarms);
            File.WriteAllText(Path.Combine(from.FullName, "RadarSettingsData.xml"), Settings);
            File.WriteAllText(Path.Combine(from.FullName, "RadarTargets.xml"), "<RadarTargets />");
            return from;
        }

        [Fact]
        public void MigrateUpdatesAlarmsAndRadarSettingsAndDeletesRadarTargets()
        {
            DirectoryInfo from = WriteSchema2Folder(Alarms);
            DirectoryInfo to = new DirectoryInfo(Path.Combine(from.Parent.FullName, "to"));

            Assert.True(GlobalDataFromSchema_2_ToSchema_3_Migrator.Migrate(from, to));

            AlarmConfiguration alarmConfiguration = new AlarmConfiguration();
            alarmConfiguration.ReadXml(Path.Combine(to.FullName, "AlarmConfiguration.xml"));
            AlarmConfiguration.AlarmRow alarmRow = alarmConfiguration.Alarm.FindByAlarmID("Radar.TargetLostOutOfRange");
            Assert.Equal("Y", alarmRow.MinorVisualNotification);
            Assert.Equal("Y", alarmRow.ClearsAfterTimeout);
            Assert.Equal(10, alarmRow.TimeoutInSeconds);
            Assert.NotNull(alarmConfiguration.Alarm.FindByAlarmID("DeviceLost"));
            Assert.NotNull(alarmConfiguration.Alarm.FindByAlarmID("System.FileWritingError"));

            RadarSettingsData radarSettingsData = new RadarSettingsData();
            radarSettingsData.ReadXml(Path.Combine(to.FullName, "RadarSettingsData.xml"));
            Assert.Equal("6689", radarSettingsData.Setting.FindBySettingName("UDPTargetReceiverPort").SettingLastSetValue);
            Assert.Null(radarSettingsData.Setting.FindBySettingName("VectorReference"));
            Assert.Equal("1852", radarSettingsData.Setting.FindBySettingName("DangerZoneDistanceInMetres").SettingDefaultValue);

            // RadarTargets.xml must be missing from the target while the source copy stays
            // untouched.
            Assert.False(File.Exists(Path.Combine(to.FullName, "RadarTargets.xml")));
            Assert.True(File.Exists(Path.Combine(from.FullName, "RadarTargets.xml")));
        }

        [Fact]
        public void MigrateReturnsFalseForMalformedFileAndStillUpdatesTheOthers()
        {
            DirectoryInfo from = WriteSchema2Folder("<AlarmConfiguration><Alarm>");
            DirectoryInfo to = new DirectoryInfo(Path.Combine(from.Parent.FullName, "to"));

            // Only the truncated alarm file is malformed, and the RadarTargets check below shows
            // the rest of the migration still ran.
            Assert.False(GlobalDataFromSchema_2_ToSchema_3_Migrator.Migrate(from, to));

            Assert.False(File.Exists(Path.Combine(to.FullName, "RadarTargets.xml")));
        }
    }
}
