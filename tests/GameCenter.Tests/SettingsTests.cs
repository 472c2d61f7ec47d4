/*
 * Round-trips keyboard-tab entries through Settings and the Settings.xml beside the test binaries.
 * One instance writes and saves entries under two nodes, and a fresh instance reads them back in
 * the keyboard tab's nested loop. The tests also check that a cleared node reads back empty and
 * that a tab with no node gives null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GameCenter.Tests
{
    public class SettingsTests
    {
        private const string MainApp = "//root//TAB//Keyboard//MainApp";
        private const string UserApp = "//root//TAB//Keyboard//UserApp";

        [Fact]
        public void EntriesAreSavedAndReadBackInOrderTheWayTabKeyboardUsesThem()
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.xml");
            // The shipped file's bytes are kept so the finally block can restore them, or later
            // runs would start from the written entries.
            byte[] shipped = File.ReadAllBytes(filePath);
            try
            {
                Settings settings = new Settings();
                // Each node path is selected before its first update.
                settings.TabNode_SelectSingleNode(MainApp);
                settings.UpdateGameInfoSetting(MainApp, "Racer", "/games/racer.exe");
                settings.TabNode_SelectSingleNode(UserApp);
                settings.UpdateGameInfoSetting(UserApp, "tool", "/a/tool.exe");
                // Same name, different path: the assertion expects both entries kept, in write
                // order.
                settings.UpdateGameInfoSetting(UserApp, "tool", "/b/tool.exe");
                settings.SaveSetting();

                // LoadSubSetting runs inside the loop over what LoadSetting read, as in Tab_Keyboard.
                Settings reread = new Settings();
                List<string> read = new List<string>();
                reread.LoadSetting(Tab.Cate.Keyboard);
                foreach (KeyValuePair<string, string> node in reread.TabSettings)
                {
                    reread.LoadSubSetting("//root//TAB//Keyboard//" + node.Key);
                    foreach (KeyValuePair<string, string> entry in reread.TabSettings)
                    {
                        read.Add(node.Key + " " + entry.Key + " " + entry.Value);
                    }
                }
                // MainApp is read before UserApp, and /a before /b.
                Assert.Equal(new[] { "MainApp Racer /games/racer.exe", "UserApp tool /a/tool.exe", "UserApp tool /b/tool.exe" }, read);

                reread.Setting_RemoveAll(UserApp);
                reread.LoadSubSetting(UserApp);
                // A cleared node reads back as empty, not null.
                Assert.Empty(reread.TabSettings);
            }
            finally
            {
                File.WriteAllBytes(filePath, shipped);
            }
        }

        [Fact]
        public void LoadSettingOfATabWithNoNodeGivesNull()
        {
            Settings settings = new Settings();

            // This relies on the shipped file having no Mouse node.
            settings.LoadSetting(Tab.Cate.Mouse);

            Assert.Null(settings.TabSettings);
        }
    }
}
