/*
 * Exports one installed game into the layout that the import list reads. It copies the game's
 * download folder to <exportPath>\<basePath>\game\<rid>, copies an icon to ...\res\<rid>, and
 * writes a one-line record there. The record has eight comma-terminated fields: rid, gid, Base64
 * name, icon file name, packsize, gamesize, gametype and the Base64 exe path relative to rootdir.
 * Config.exportPath must be set beforehand.
 */
using System;
using System.IO;
using System.Text;
using kkGameShare.model;


namespace kkGameShare
{
    public class ExportGameTask
    {
        public GameInfo game;
        /// <summary>
        /// Set for the length of ExportGame, so a second call during an export returns at once. If
        /// a copy throws, the flag stays true and later calls on this task do nothing.
        /// </summary>
        public bool isRunning = false;

        public ExportGameTask(GameInfo game)
        {
            this.game = game;
        }

        public void ExportGame()
        {
            if (isRunning)
            {
                return;
            }
            this.isRunning = true;
            string rid = game.rid;
            StringBuilder gameinfo = new StringBuilder();
            gameinfo.Append(game.rid).Append(",");
            gameinfo.Append(game.gid).Append(",");
            gameinfo.Append(Config.base64Encode(game.name)).Append(",");
            gameinfo.Append(Path.GetFileName(game.pic)).Append(",");
            gameinfo.Append(game.packsize).Append(",");
            gameinfo.Append(game.gamesize).Append(",");
            gameinfo.Append(game.gametype).Append(",");
            string exeName = "";
            if (game.exe != null && game.rootdir != null)
            {
                // Makes the exe path relative. With rootdir D:\g\x and exe D:\g\x\bin\a.exe, the
                // stored value is bin\a.exe.
                exeName = game.exe.Replace(game.rootdir + Path.DirectorySeparatorChar, "");
            }
            gameinfo.Append(Config.base64Encode(exeName)).Append(",");
            //游戏导出 game目录
            string exportPath = Config.exportPath + "\\" + Config.basePath + "\\game\\" + rid; //导出到目录
            if (!Directory.Exists(exportPath))
            {
                Directory.CreateDirectory(exportPath);
            }
            string resDir = game.rootdir + "\\res";
            DirectoryInfo resDirectory = new DirectoryInfo(resDir);
            //防止是最新安装目录
            // Without an image in res, the icon is copied from pic, the name the record holds.
            string picPath = game.pic;
            string picName = Path.GetFileName(game.pic);
            if (resDirectory.Exists && resDirectory.GetFiles() != null && resDirectory.GetFiles().Length > 0)
            {
                // Extensions are compared in lower case. When several images match, the last one
                // in GetFiles order is used.
                foreach (FileInfo fi in resDirectory.GetFiles())
                {
                    if (fi.Name.ToLower().EndsWith(".png") || fi.Name.ToLower().EndsWith(".gif") || fi.Name.ToLower().EndsWith(".jpg") || fi.Name.ToLower().EndsWith(".jpeg"))
                    {
                        picPath = fi.FullName;
                        picName = fi.Name;
                    }
                }
            }
            //开始复制文件到指定目录
            Config.CopyDirectory(game.downdir, exportPath);

            //游戏图标 res目录
            string exportGameImgPath = Config.exportPath + "\\" + Config.basePath + "\\res\\" + rid; //导出到目录
            if (!Directory.Exists(exportGameImgPath))
            {
                Directory.CreateDirectory(exportGameImgPath);
            }
            File.Copy(picPath, exportGameImgPath + "\\" + picName, true); //复制图片
            // Encoding.UTF8 writes a byte order mark. The import side reads the record with
            // StreamReader, which detects the mark and drops it, so it does not end up in the rid
            // field.
            File.WriteAllText(exportGameImgPath + "\\export_info.dat", gameinfo.ToString(), Encoding.UTF8); //导出游戏信息
            this.isRunning = false;
        }
    }
}
