/*
 * Builds the list of exportable games from the launcher's XML game list. Each child of the root
 * becomes a GameInfo filled from its attributes, and only games whose download folder exists are
 * kept.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 读取游戏启动器的游戏列表文件（Config.gameListFilePath），得到本地已下载、可导出的游戏。
    /// 列表的根元素下每个游戏一个元素，其属性按 GameInfo 的属性名保存游戏信息。
    /// </summary>
    public class LocalGameListTask
    {
        public static List<GameInfo> getLocalGameList()
        {
            List<GameInfo> gameInfos = new List<GameInfo>();
            // A missing list file gives an empty list rather than an error.
            if (!File.Exists(Config.gameListFilePath))
            {
                return gameInfos;
            }
            foreach (XElement element in XDocument.Load(Config.gameListFilePath).Root.Elements())
            {
                GameInfo game = new GameInfo();
                // Casting an absent attribute to string yields null, so a missing attribute leaves
                // its field null instead of throwing.
                game.rid = (string)element.Attribute("rid");
                game.gid = (string)element.Attribute("gid");
                game.name = (string)element.Attribute("name");
                game.pic = (string)element.Attribute("pic");
                game.gametype = (string)element.Attribute("gametype");
                game.gamesize = (string)element.Attribute("gamesize");
                game.packsize = (string)element.Attribute("packsize");
                game.exe = (string)element.Attribute("exe");
                game.rootdir = (string)element.Attribute("rootdir");
                // Joined with backslashes under def_save_dir; for example, rid 1001 gives a folder
                // path ending in download\1001.
                game.downdir = Config.def_save_dir + "\\YYGameBox\\download\\" + game.rid;
                // 下载目录不存在的游戏没有可导出的文件
                if (Directory.Exists(game.downdir))
                {
                    gameInfos.Add(game);
                }
            }
            return gameInfos;
        }
    }
}
