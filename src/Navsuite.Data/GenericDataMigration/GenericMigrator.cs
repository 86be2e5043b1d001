/*
 * Copies each top-level file of one directory into another after logging the move. Subdirectories
 * are not copied, and files already in the target with the same name are overwritten.
 */
using System;
using System.IO;
using Torrimex.Navsuite.DatabaseServer;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.GenericDataMigration
{
    public class GenericMigrator
    {
        public static void Migrate(DirectoryInfo migrationFromSubdirectory, DirectoryInfo migrationToSubdirectory, DataType dataType)
        {
            string migrating_message = String.Format("Migrating {0} from {1} to {2}", dataType, migrationFromSubdirectory.FullName, migrationToSubdirectory.FullName);
            DataMigrationLogHelper.LogMessage(migrating_message);

            // Create does nothing when the directory already exists, so migrating into an existing
            // target is allowed.
            migrationToSubdirectory.Create();

            foreach (FileInfo file in migrationFromSubdirectory.GetFiles())
            {
                file.CopyTo(Path.Combine(migrationToSubdirectory.FullName, file.Name), true);
            }
        }
    }
}
