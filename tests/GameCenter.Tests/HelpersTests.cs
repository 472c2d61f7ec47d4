/*
 * Checks that Log appends lines stamped with a date, a time and a bracketed field, and that
 * CleanLog(2) keeps only the last two lines. The log file is put back as it was afterwards.
 */
using System.IO;
using Xunit;

namespace GameCenter.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void LogAppendsStampedLinesAndCleanLogKeepsTheLastOnes()
        {
            string logPath = Path.Combine(Constants.__FOLDER_PATH_TO_APPLICATION_SETTINGS__, Constants.__FN_LOG__);
            // A null snapshot means no log existed, so the finally block deletes the file instead
            // of rewriting it.
            string[] before = File.Exists(logPath) ? File.ReadAllLines(logPath) : null;
            // Under Mono the first Log on a fresh machine only makes the settings folder.
            Helpers.Log("prepare");
            try
            {
                Helpers.Log("first");
                Helpers.Log("second");
                Helpers.Log("third");
                // Of the four lines logged, prepare and first are expected to go, and second and
                // third to remain.
                Helpers.CleanLog(2);

                string[] lines = File.ReadAllLines(logPath);
                Assert.Equal(2, lines.Length);
                Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2} \[[^\]]*\] second$", lines[0]);
                Assert.EndsWith("] third", lines[1]);
            }
            finally
            {
                if (before == null) File.Delete(logPath);
                else File.WriteAllLines(logPath, before);
            }
        }
    }
}
