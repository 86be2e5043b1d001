/*
 * Sends migration log messages to whatever System.Diagnostics trace listeners are registered.
 */
using System.Diagnostics;

namespace Torrimex.Navsuite.DatabaseServer
{
    public class DataMigrationLogHelper
    {
        public static void LogMessage(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
