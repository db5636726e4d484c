/*
 * Checks export in two parts. Reading the launcher game list keeps only games that have a download
 * folder, and ExportGameTask copies a game's download files, its icon and a comma-separated info
 * record into the export folder.
 */
using System.IO;
using System.Text;
using kkGameShare;
using kkGameShare.model;
using Xunit;

namespace kkGameShare.Tests
{
    public class ExportTests
    {
        [Fact]
        public void localGameListHoldsTheDownloadedGamesOnly()
        {
            string dir = StartTests.newDir();
            Config.def_save_dir = dir;
            Config.gameListFilePath = Path.Combine(dir, "GameList.xml");
            // No list file exists yet, so the list is empty.
            Assert.Empty(LocalGameListTask.getLocalGameList());

            // Only rid 1001 gets a download folder, so 1002 must be left out.
            Directory.CreateDirectory(Path.Combine(dir, "YYGameBox", "download", "1001"));
            File.WriteAllText(Config.gameListFilePath,
                "<GameList>" +
                "<game rid=\"1001\" gid=\"55\" name=\"三国\" pic=\"/g/1001/res/icon.png\" gametype=\"1\" gamesize=\"2500\" packsize=\"900\" exe=\"/g/1001/run.exe\" rootdir=\"/g/1001\" />" +
                "<game rid=\"1002\" gid=\"56\" name=\"赛车\" pic=\"/g/1002/res/icon.png\" gametype=\"0\" gamesize=\"0\" packsize=\"900\" />" +
                "</GameList>");

            GameInfo game = Assert.Single(LocalGameListTask.getLocalGameList());
            Assert.Equal("1001", game.rid);
            Assert.Equal("55", game.gid);
            Assert.Equal("三国", game.name);
            Assert.Equal("/g/1001/res/icon.png", game.pic);
            Assert.Equal("2500", game.gamesize);
            Assert.Equal("/g/1001/run.exe", game.exe);
            // The expected path is joined with backslashes, the same way getLocalGameList builds
            // downdir.
            Assert.Equal(dir + "\\YYGameBox\\download\\1001", game.downdir);
        }

        [Fact]
        public void exportGameCopiesTheFilesTheIconAndTheInfoRecord()
        {
            string dir = StartTests.newDir();
            string rootdir = Path.Combine(dir, "root");
            string downdir = Path.Combine(dir, "download", "1001");
            // Builds a game root whose res folder holds the icon plus an unrelated file, and a
            // download folder with a nested file.
            Directory.CreateDirectory(Path.Combine(rootdir, "res"));
            Directory.CreateDirectory(Path.Combine(downdir, "data"));
            File.WriteAllText(Path.Combine(rootdir, "res", "icon.png"), "png");
            File.WriteAllText(Path.Combine(rootdir, "res", "readme.txt"), "not an icon");
            File.WriteAllText(Path.Combine(downdir, "game.pak"), "pak");
            File.WriteAllText(Path.Combine(downdir, "data", "level1.dat"), "level");
            GameInfo game = new GameInfo
            {
                rid = "1001", gid = "55", name = "三国", pic = Path.Combine(rootdir, "res", "icon.png"),
                gametype = "1", gamesize = "2500", packsize = "900",
                exe = Path.Combine(rootdir, "bin", "run.exe"), rootdir = rootdir, downdir = downdir
            };
            Config.exportPath = Path.Combine(dir, "usb");

            // Runs synchronously here, without the form's worker thread.
            new ExportGameTask(game).ExportGame();

            // The export is read under exportPath joined with Config.basePath.
            string exported = Path.Combine(Config.exportPath, Config.basePath);
            // Files from downdir, subfolders included, land in game/<rid>.
            Assert.Equal("pak", File.ReadAllText(Path.Combine(exported, "game", "1001", "game.pak")));
            Assert.Equal("level", File.ReadAllText(Path.Combine(exported, "game", "1001", "data", "level1.dat")));
            // Only the icon named by pic is copied to res/<rid>; the other file in the res folder
            // is not.
            Assert.Equal("png", File.ReadAllText(Path.Combine(exported, "res", "1001", "icon.png")));
            Assert.False(File.Exists(Path.Combine(exported, "res", "1001", "readme.txt")));
            string[] record = File.ReadAllText(Path.Combine(exported, "res", "1001", "export_info.dat"), Encoding.UTF8).Split(',');
            // The record fields, in order, are: rid, gid, the Base64 name, the icon file name,
            // packsize, gamesize and gametype. They are followed by the exe path relative to
            // rootdir in Base64, here bin/run.exe.
            Assert.Equal("1001,55," + Config.base64Encode("三国") + ",icon.png,900,2500,1", string.Join(",", record, 0, 7));
            Assert.Equal(Path.Combine("bin", "run.exe"), Config.base64Decode(record[7]));

            // Without a res folder the icon is copied from pic, and the record is still written.
            Directory.Delete(Path.Combine(rootdir, "res"), true);
            // With the res folder deleted, the icon comes from pic itself, so 1001.png is copied
            // and named in the record.
            game.pic = Path.Combine(dir, "1001.png");
            File.WriteAllText(game.pic, "pic");
            new ExportGameTask(game).ExportGame();
            Assert.Equal("pic", File.ReadAllText(Path.Combine(exported, "res", "1001", "1001.png")));
            Assert.StartsWith("1001,55," + Config.base64Encode("三国") + ",1001.png,", File.ReadAllText(Path.Combine(exported, "res", "1001", "export_info.dat"), Encoding.UTF8));
        }
    }
}
