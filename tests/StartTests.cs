/*
 * Supplies a fresh temp folder to each test that asks for one, and checks IniFile lookups.
 */
using System;
using System.IO;
using kkGameShare;
using Xunit;

// The program keeps its paths and lists in Config's statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace kkGameShare.Tests
{
    public class StartTests
    {
        public static string newDir()
        {
            // A new GUID folder per call keeps tests apart from each other's files; the folders
            // are not removed.
            string dir = Path.Combine(Path.GetTempPath(), "kkGameShareTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void iniFileReadsTheDownloadFolderAndGivesNullForWhatIsMissing()
        {
            string path = Path.Combine(newDir(), "config.ini");
            // The value line has surrounding spaces to test trimming. The key version exists only
            // in [main], and there is no [upload] section, so both of those lookups return null.
            File.WriteAllText(path, "[main]\nversion=3\n\n[download]\n def_save_dir = /data/games \nmax=2\n");
            using (IniFile ini = new IniFile(path))
            {
                Assert.Equal("/data/games", ini.getKeyValue("download", "def_save_dir"));
                Assert.Null(ini.getKeyValue("download", "version"));
                Assert.Null(ini.getKeyValue("upload", "def_save_dir"));
            }
        }
    }
}
