// Stands in for the console file that MainForm starts from <share>/<Id>/bin: it only records that
// it was started, with which arguments and working folder, on standard output and appended to
// started.txt beside itself.
using System;
using System.IO;
using System.Text;

namespace AutomationMachineConsole
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var record = new StringBuilder();
            record.AppendLine("console stand-in started");
            record.AppendLine("Arguments: " + string.Join(" ", args));
            for (var i = 0; i < args.Length; i++)
            {
                record.AppendLine(string.Format("Argument {0}: {1}", i + 1, args[i]));
            }
            record.AppendLine("Working folder: " + Directory.GetCurrentDirectory());
            Console.Write(record);
            // Started as the console file in <share>\<Id>\bin, Mono may report the location with
            // backslashes, which are no separators on Linux.
            var location = typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(location), "started.txt"), record.ToString());
        }
    }
}
