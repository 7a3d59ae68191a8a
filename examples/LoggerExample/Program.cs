using System;
using System.IO;
using LoggerIF;

namespace LoggerExample
{
    /// <summary>
    /// ./build.sh example Logger folder
    /// writes a small log with backups in the folder and one line to the shared error log, then prints what was written
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: LoggerExample folder");
                return 2;
            }

            string strFolder = args[0];
            CLogger logger = new CLogger(true, strFolder, "Example", 1024, 3, false);
            logger.Level(2);

            foreach (string priority in new[] { Priority.Fatal, Priority.Error, Priority.Warning, Priority.Information })
            {
                Console.WriteLine(priority + " line written: " + logger.Write("a line at " + priority, priority));
            }

            for (int i = 1; i <= 30; i++)
            {
                logger.Write("filler line " + i + " to pass the size limit", Priority.Warning);
            }
            logger.Dispose();

            CErrorLog.writeError("one line through CErrorLog from LoggerExample");

            string[] files = Directory.GetFiles(strFolder, "Example.txt*");
            Array.Sort(files);
            foreach (string file in files)
            {
                PrintFile(file, int.MaxValue);
            }
            Console.WriteLine("CALogInfor.LogFolder: " + CALogInfor.LogFolder);
            PrintFile(CALogInfor.LogFolder + CALogInfor.CErrorLog + ".txt", 4);
            return 0;
        }

        /// <summary>
        /// prints the last lines of a log file, which may still be open for writing
        /// </summary>
        private static void PrintFile(string strPath, int lastLines)
        {
            string[] lines;
            using (StreamReader reader = new StreamReader(new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                lines = reader.ReadToEnd().TrimEnd('\r', '\n').Split('\n');
            }

            Console.WriteLine("--- " + strPath + " (" + new FileInfo(strPath).Length + " bytes)");
            for (int i = Math.Max(0, lines.Length - lastLines); i < lines.Length; i++)
            {
                Console.WriteLine(lines[i].TrimEnd('\r'));
            }
        }
    }
}
