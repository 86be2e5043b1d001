/*
 * Runs the global data migration from the folder named by the first argument into the folder named
 * by the second, echoing trace output to the console and exiting 0 on full success, otherwise 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using Torrimex.Navsuite.DataMigration;

namespace Torrimex.Navsuite.Examples
{
    public class Program
    {
        public static int Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());

            bool migrated = GlobalDataFromSchema_2_ToSchema_3_Migrator.Migrate(new DirectoryInfo(args[0]), new DirectoryInfo(args[1]));

            Console.WriteLine(migrated ? "Every file migrated" : "Some files could not be migrated");
            return migrated ? 0 : 1;
        }
    }
}
