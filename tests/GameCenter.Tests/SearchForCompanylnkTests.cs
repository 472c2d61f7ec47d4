/*
 * Tests SearchForCompanylnk against a temporary folder tree and a GameCompany.txt beside the
 * running program, and deletes both afterwards. The first test expects shortcuts to be grouped
 * under the top folder passed in, those in its subfolders included. The second expects the names
 * before each equals sign.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace GameCenter.Tests
{
    public class SearchForCompanylnkTests
    {
        [Fact]
        public void ShortcutsBelowAFolderAreGroupedUnderItsName()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "Alpha", "Tools"));
            Directory.CreateDirectory(Path.Combine(root, "Beta"));
            // Alpha gets one shortcut directly and one in a subfolder, plus a text file that must
            // not be counted; Beta holds no shortcut.
            File.WriteAllText(Path.Combine(root, "Alpha", "Game.lnk"), "");
            File.WriteAllText(Path.Combine(root, "Alpha", "Tools", "Editor.lnk"), "");
            File.WriteAllText(Path.Combine(root, "Alpha", "Readme.txt"), "");
            File.WriteAllText(Path.Combine(root, "Beta", "Notes.txt"), "");
            try
            {
                List<CompanyLnkInfo> companies = SearchForCompanylnk.searchForCompanylnk(new List<DirectoryInfo>
                {
                    new DirectoryInfo(Path.Combine(root, "Alpha")), new DirectoryInfo(Path.Combine(root, "Beta"))
                });

                // Beta, with no .lnk file in it, is expected to yield no company at all.
                CompanyLnkInfo company = Assert.Single(companies);
                Assert.Equal("Alpha", company.CompanyName);
                // Sorted by name, since the test does not rely on the order the search returns
                // them in.
                Assert.Equal(new[] { "Editor.lnk", "Game.lnk" }, company.LnkInfo.Select(l => l.FileName).OrderBy(n => n));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void GameCompaniesAreTheNamesBeforeEachEqualsSign()
        {
            string filePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "GameCompany.txt");
            // The lines are joined with nothing between them, so "Gamma=3" runs into "Delta=4".
            File.WriteAllText(filePath, "Alpha=1;Beta=2;\n ;Gamma=3\nDelta=4");
            try
            {
                Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, SearchForCompanylnk.GetGameCompany());
            }
            finally
            {
                File.Delete(filePath);
            }
        }
    }
}
