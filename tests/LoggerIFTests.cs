/*
 * Tests CLogger against files in a fresh temporary folder per test, covering level filtering, the
 * three-line header written on each open, size-based rollover with a fixed number of kept files,
 * read-only files and an empty folder path. xUnit creates a new instance for each test and
 * disposes it afterwards, so m_Folder differs every time and Dispose removes it. The static
 * loggers CErrorLog, CVersionLog, CDebugLog and CEngineLog write to CALogInfor.LogFolder, which
 * this class never cleans, so those checks look for a fresh GUID marker.
 */
using System;
using System.IO;
using System.Linq;
using LoggerIF;
using Xunit;

namespace Tests
{
    public class LoggerIFTests : IDisposable
    {
        /// <summary>
        /// Each header frames its creation-time line between two rows of 109 '=' characters.
        /// </summary>
        private static readonly string HeaderRule = new string('=', 109);
        /// <summary>
        /// Log sits one level below a GUID folder, so Dispose can delete the whole root.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "logger-" + Guid.NewGuid(), "Log");

        public void Dispose()
        {
            string root = Path.GetDirectoryName(m_Folder);
            if (Directory.Exists(root))
            {
                foreach (string file in Directory.GetFiles(m_Folder))
                {
                    // A read-only file, as left by ReadOnlyLogFileIsLeftAlone, makes a recursive
                    // Directory.Delete throw, so attributes are reset first.
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                Directory.Delete(root, true);
            }
        }

        private CLogger NewLogger(string name, long fileSize, int noFile)
        {
            // Every test builds loggers with the same flags, varying only name, size limit and
            // file count.
            return new CLogger(true, m_Folder, name, fileSize, noFile, false);
        }

        /// <summary>
        /// the lines of a log file, which a logger may still hold open
        /// </summary>
        private static string[] Lines(string path)
        {
            // FileShare.ReadWrite lets the read succeed while a logger still holds the file open
            // for writing.
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Splitting drops empty entries, so the trailing line break adds no blank element.
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private static string SharedLog(string name)
        {
            return Path.Combine(CALogInfor.LogFolder, name + ".txt");
        }

        private static bool SharedLogHas(string name, string text)
        {
            // Entries start with a timestamp, so matching is on the end of each line.
            return File.Exists(SharedLog(name)) && Lines(SharedLog(name)).Any(l => l.EndsWith(text));
        }

        private static void AssertHeader(string[] lines, int at)
        {
            Assert.Equal(HeaderRule, lines[at]);
            Assert.Matches(@"^Communication Assistant Log Created at \d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", lines[at + 1]);
            Assert.Equal(HeaderRule, lines[at + 2]);
        }

        [Fact]
        public void LoggerCreatesItsFolderAndWritesTheLinesThatPassItsLevel()
        {
            CLogger logger = NewLogger("Job", 4096, 2);
            logger.Level(2);

            Assert.True(Directory.Exists(m_Folder));
            Assert.Equal(new[] { true, true, true, false },
                new[] { Priority.Fatal, Priority.Error, Priority.Warning, Priority.Information }.Select(p => logger.Write("a line at " + p, p)));
            logger.Dispose();

            // Three header lines plus the three writes that passed level 2 make six.
            string[] lines = Lines(Path.Combine(m_Folder, "Job.txt"));
            Assert.Equal(6, lines.Length);
            AssertHeader(lines, 0);
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d,\d{3}\]\[FATAL\] a line at FATAL$", lines[3]);
            Assert.EndsWith("][ERROR] a line at ERROR", lines[4]);
            Assert.EndsWith("][WARNING] a line at WARNING", lines[5]);
        }

        [Fact]
        public void ConstructorLevelLetsEveryPriorityThroughAndLevelZeroOnlyFatal()
        {
            CLogger logger = NewLogger("Filter", 4096, 2);
            // Before any call to Level, even Information is written.
            Assert.True(logger.Write("info", Priority.Information));

            logger.Level(0);
            Assert.False(logger.Write("warning", Priority.Warning));
            Assert.False(logger.Write("error", Priority.Error));
            Assert.True(logger.Write("fatal", Priority.Fatal));
            logger.Dispose();

            // Each entry starts with a 25-character timestamp (1 for '[', 10 for the date, 1
            // space, 8 for the time, 1 comma, 3 for milliseconds, 1 for ']'), so Substring(25)
            // leaves the level tag and message; Skip(3) drops the header.
            Assert.Equal(new[] { "[INFO] info", "[FATAL] fatal" }, Lines(Path.Combine(m_Folder, "Filter.txt")).Skip(3).Select(l => l.Substring(25)));
        }

        [Fact]
        public void HeaderIsWrittenEachTimeTheFileIsOpenedAndEarlierLinesStay()
        {
            CLogger first = NewLogger("Header", 4096, 2);
            first.Write("first", Priority.Error);
            first.Dispose();

            CLogger second = NewLogger("Header", 4096, 2);
            second.Write("second", Priority.Error);
            second.Dispose();
            // Writing after Dispose reopens the file, so it gains a third header before "third".
            second.Write("third", Priority.Error);
            second.Dispose();

            string[] lines = Lines(Path.Combine(m_Folder, "Header.txt"));
            // Three opens of four lines each, one header and one entry, give 12 lines with headers
            // at 0, 4 and 8.
            Assert.Equal(12, lines.Length);
            foreach (int at in new[] { 0, 4, 8 })
            {
                AssertHeader(lines, at);
            }
            Assert.Equal(new[] { "first", "second", "third" }, new[] { lines[3], lines[7], lines[11] }.Select(l => l.Split(' ').Last()));
        }

        [Fact]
        public void PassingTheSizeLimitRollsOverAndKeepsNoFileFilesInAll()
        {
            // A 300-byte limit with 3 files keeps Roll.txt, Roll.txt.1 and Roll.txt.2; descending
            // ordinal order lists the oldest first.
            CLogger logger = NewLogger("Roll", 300, 3);
            for (int i = 0; i < 40; i++)
            {
                logger.Write("line " + i.ToString("00"), Priority.Error);
            }
            logger.Dispose();

            string[] files = { "Roll.txt.2", "Roll.txt.1", "Roll.txt" };
            Assert.Equal(files, Directory.GetFiles(m_Folder).Select(Path.GetFileName).OrderByDescending(f => f));
            // The test expects each rolled file to have passed 300 bytes, but by no more than 41.
            Assert.All(files.Take(2), f => Assert.InRange(new FileInfo(Path.Combine(m_Folder, f)).Length, 301, 300 + 41));
            // Parsing the last word of every line as a number means the kept files must hold no
            // header line, and read from oldest to newest they must form a run of consecutive
            // numbers ending at 39, so the oldest entries are the ones dropped.
            int[] kept = files.SelectMany(f => Lines(Path.Combine(m_Folder, f))).Select(l => int.Parse(l.Split(' ').Last())).ToArray();
            Assert.Equal(Enumerable.Range(40 - kept.Length, kept.Length), kept);

            // With a file count of 0 no numbered file appears; the single file still ends with the
            // last entry and stays within the same size bound.
            CLogger single = NewLogger("Single", 300, 0);
            for (int i = 0; i < 20; i++)
            {
                single.Write("line " + i.ToString("00"), Priority.Error);
            }
            single.Dispose();

            Assert.False(File.Exists(Path.Combine(m_Folder, "Single.txt.1")));
            Assert.EndsWith("line 19", Lines(Path.Combine(m_Folder, "Single.txt")).Last());
            Assert.InRange(new FileInfo(Path.Combine(m_Folder, "Single.txt")).Length, 1, 300 + 41);
        }

        [Fact]
        public void ReadOnlyLogFileIsLeftAlone()
        {
            string path = Path.Combine(m_Folder, "ReadOnly.txt");
            CLogger logger = NewLogger("ReadOnly", 4096, 2);
            logger.Write("before", Priority.Error);
            // The attribute is set while the logger still has the file open.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            long length = new FileInfo(path).Length;

            // The failed write, and a second logger opened and disposed on the same name, must
            // leave the length and last line unchanged.
            Assert.False(logger.Write("after", Priority.Error));
            NewLogger("ReadOnly", 4096, 2).Dispose();
            logger.Dispose();

            Assert.Equal(length, new FileInfo(path).Length);
            Assert.EndsWith("before", Lines(path).Last());
        }

        [Fact]
        public void LoggerWithAnEmptyFolderDoesNotWrite()
        {
            // An empty folder path makes Write return false rather than throw.
            CLogger logger = new CLogger(true, "", "Empty", 4096, 2, false);

            Assert.False(logger.Write("a line", Priority.Error));
        }

        [Fact]
        public void SharedLogsWriteToThePerUserLogFolder()
        {
            // The GUID keeps lines from earlier runs in the shared folder from satisfying the
            // checks.
            string marker = "shared " + Guid.NewGuid();
            CErrorLog.writeError(marker);
            CVersionLog.writeWarn(marker);
            // Both flags are static, so the finally block turns them off again for the tests that
            // follow.
            CDebugLog.bIsDebugLogOn = true;
            CEngineLog.bIsEngineLogOn = true;
            try
            {
                CDebugLog.writeFatal(marker);
                CEngineLog.writeInfo(marker);
            }
            finally
            {
                CDebugLog.bIsDebugLogOn = false;
                CEngineLog.bIsEngineLogOn = false;
            }

            // Each shared log tags an entry with the level of the write method called.
            Assert.True(SharedLogHas(CALogInfor.CErrorLog, "[ERROR] " + marker));
            Assert.True(SharedLogHas(CALogInfor.VersionLog, "[WARNING] " + marker));
            Assert.True(SharedLogHas(CALogInfor.CDebugLog, "[FATAL] " + marker));
            Assert.True(SharedLogHas(CALogInfor.ClientEngineLog, "[INFO] " + marker));
        }

        [Fact]
        public void DebugAndEngineLogsWriteOnlyWhenTheirFlagIsOn()
        {
            string off = "off " + Guid.NewGuid();
            CDebugLog.writeInfo(off);
            CEngineLog.writeInfo(off);
            CErrorLog.writeWarn(off);

            string on = "on " + Guid.NewGuid();
            CDebugLog.bIsDebugLogOn = true;
            try
            {
                // With the debug flag on, an error-log warning is expected in the debug log as
                // well.
                CErrorLog.writeWarn(on);
            }
            finally
            {
                CDebugLog.bIsDebugLogOn = false;
            }

            Assert.True(SharedLogHas(CALogInfor.CErrorLog, off));
            // With both flags off, neither the debug nor the engine log gets the line, while the
            // error log writes it regardless.
            Assert.False(SharedLogHas(CALogInfor.CDebugLog, off));
            Assert.False(SharedLogHas(CALogInfor.ClientEngineLog, off));
            Assert.True(SharedLogHas(CALogInfor.CDebugLog, "[WARNING] " + on));
        }
    }
}
