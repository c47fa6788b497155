// Stand-ins for the host console's logging (GFILoggingUtils.GFILog) and help viewer
// (GFIUtils.Utils.HelpLauncher). Written from the calls that src/MainPage.cs makes; see README.md.
using System;
using System.Windows.Forms;

namespace GFILoggingUtils
{
    /// <summary>
    /// Writes each formatted line with its level to standard error.
    /// </summary>
    public static class GFILog
    {
        private static string s_strSource = "";

        public static void InitializeLogging(string appName, string subFolder)
        {
            s_strSource = appName + "/" + subFolder;
        }

        public static void LogInfo(string format, params object[] args)
        {
            Write("INFO", format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Write("ERROR", format, args);
        }

        private static void Write(string level, string format, object[] args)
        {
            Console.Error.WriteLine("[{0}] {1}: {2}", level, s_strSource, String.Format(format, args));
        }
    }
}

namespace GFIUtils
{
    public class Utils
    {
        /// <summary>
        /// Stands in for the console's help viewer: writes the topic it was asked to open to
        /// standard output.
        /// </summary>
        public static class HelpLauncher
        {
            public static void Launch(Control owner, string topicId)
            {
                Console.Out.WriteLine("Help topic opened: {0}", topicId);
            }
        }
    }
}
