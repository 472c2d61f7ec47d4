using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace GameCenter.Tests
{
    public class ProcessInformationTests
    {
        [Fact]
        public void KillProcessEndsOnlyProcessesOfExactlyThatName()
        {
            // Copies of sleep under names no other process has; the second name extends the first.
            string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string name = "gck" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(directory);
            File.Copy("/bin/sleep", Path.Combine(directory, name));
            File.Copy("/bin/sleep", Path.Combine(directory, name + "2"));
            Process target = Process.Start(Path.Combine(directory, name), "60");
            Process other = Process.Start(Path.Combine(directory, name + "2"), "60");
            try
            {
                // Made without its constructor: its process list holds WPF image sources, which
                // Mono can't load, and KillProcess doesn't use that list.
                ((ProcessInformation)FormatterServices.GetUninitializedObject(typeof(ProcessInformation))).KillProcess(name);

                Assert.True(target.WaitForExit(5000));
                Assert.False(other.WaitForExit(500));
            }
            finally
            {
                if (!target.HasExited) target.Kill();
                if (!other.HasExited) other.Kill();
                other.WaitForExit();
                Directory.Delete(directory, true);
            }
        }
    }
}
