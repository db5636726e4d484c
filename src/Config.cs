/*
 * Holds the static settings and helpers that the forms and tasks share: paths set at startup and
 * by folder dialogs, the game list on screen, and utilities. A game is started by handing an
 * encoded argument string to a runner whose folder is read from the current user's registry.
 * Resource pages are fetched over HTTP, and the arguments of their first runGame call are split
 * out to get a resource URL or game fields. Folders are copied recursively, sizes are grouped and
 * formatted in decimal units, and text fields are stored as Base64 of UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Diagnostics;
using kkGameShare.model;
using Microsoft.Win32;

namespace kkGameShare
{
    public class Config
    {
        /// <summary>
        /// 配置文件路径
        /// </summary> 
        public static string configFilePath = null;
        public static string def_save_dir = null;

        /// <summary>
        /// Holds the last list shown, for import or export; click handlers search it by rid.
        /// </summary>
        public static List<GameInfo> gameInfos { get; set; }
        /// <summary>
        /// Set from a folder dialog. Export stores the chosen root and the export task adds
        /// basePath itself. Import adds basePath here once the folder checks out, and every later
        /// import path expects that suffix.
        /// </summary>
        public static string exportPath = null;
        public static string basePath = "快快游戏导出";

        public static string gameListFilePath = null; //游戏列表文件


        /// <summary>
        /// 运行游戏
        /// </summary>
        /// <param name="game">The game.</param>
        public static void runKK(GameInfo game)
        {
            string installpath = GetRegistData("InstallDir");
            installpath = installpath + "\\gameboxrun.exe";
            // Percent-encoding removes raw '&', '=' and '^' from the URL, so it cannot be mistaken
            // for the ^=^ and ^&^ separators. For rid 12 and gid 34 the argument is
            // run_game:url^=^<escaped>^&^rid^=^12^&^gameId^=^34.
            string url = System.Uri.EscapeDataString(game.resUrl);
            string runstring =  "run_game:url^=^" + url + "^&^rid^=^" + game.rid + "^&^gameId^=^" + game.gid;
            Process.Start(installpath,  runstring);
        }

        /// <summary>
        /// 获得注册表里面的相关信息
        /// </summary>
        /// <param name="name">注册表信息名</param>
        /// <returns></returns>
        public static string GetRegistData(string name)
        {
            string registData;
            RegistryKey aimdir = Microsoft.Win32.Registry.CurrentUser;
            // OpenSubKey returns null for a missing key and GetValue returns null for a missing
            // value. Either case throws a NullReferenceException on the next line, and this method
            // does not catch it.
            aimdir = aimdir.OpenSubKey("Software\\zalvilin\\gamebox");
            registData = aimdir.GetValue(name).ToString();
            return registData;
        }

        /// <summary>
        /// Reports success through the return value. On success buf holds the whole body; on
        /// failure it holds the exception message, so callers must test the result before they
        /// parse buf.
        /// </summary>
        public static Boolean getweb(String strURL, out String buf)
        {
            buf = "";
            try
            {
                // Create the web request  
                WebRequest request = WebRequest.Create(strURL);
                // Set type to GET  
                request.Method = "GET";
                request.ContentType = "text/html;charset=utf-8";
                // Get response  
                WebResponse response = request.GetResponse();
                // Get the response stream into a reader  
                Stream stream_response = response.GetResponseStream();
                StreamReader reader_response = new StreamReader(stream_response, Encoding.GetEncoding("utf-8"));
                string allHtml = "";
                string temp = "";
                // ReadLine drops the line breaks, so lines are joined with nothing between them:
                // "a", newline, "b" becomes "ab". A runGame call split across lines therefore
                // reaches the parsers as one run of text.
                while (temp != null)
                {
                    temp = reader_response.ReadLine();
                    if (temp != null)
                    {
                        allHtml += temp;
                    }
                }
                buf = allHtml;
                response.Close();
                return true;
            }
            catch (Exception e)
            {
                buf = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the fourth argument of the first client_api.runGame( call, without single quotes
        /// and trimmed, or null on a failed fetch or an empty body. For client_api.runGame(7, 9,
        /// 'a', 'b') the text up to ')' is cut, the part after '(' is split on commas, and b is
        /// returned.
        /// </summary>
        public static string getGameResUrl(string gameId)
        {
            string allHtml = "";
            Boolean isOK = getweb("http://client.games.example/resource/"+gameId, out allHtml);
            if (isOK && allHtml != null && allHtml != "")
            {
                int index = allHtml.IndexOf("client_api.runGame(");
                // A page without the runGame call gives no URL.
                if (index < 0)
                {
                    return null;
                }
                // The arguments end at the first ')' after the call and every comma starts a new
                // field. A quoted argument that holds either character shifts the fields. With no
                // ')' the length is negative and Substring throws.
                string content = allHtml.Substring(index, allHtml.IndexOf(")", index) - index);
                content = content.Split('(')[1];
                string[] msg = content.Split(',');
                return msg[3].Replace("'","").Trim();
            }
            return null;
        }

        /// <summary>
        /// 根据游戏ID获得资源文件URL
        /// </summary>
        /// <param name="gameId">游戏ID</param>
        /// <returns>游戏信息</returns>
        public static string[] getGameInfo(string gameId)
        {
            string[] info = new string[5];
            string allHtml = "";
            Boolean isOK = getweb("http://client.games.example/resource/" + gameId, out allHtml);
            if (isOK && allHtml != null && allHtml != "")
            {
                int index = allHtml.IndexOf("client_api.runGame(");
                if (index < 0)
                {
                    return info;
                }
                // Parsed the same way as getGameResUrl. For client_api.runGame(7, 9, 'a', 'b') the
                // result is 7, a, b, null, 9. Quotes are stripped only from slots 1 and 2.
                string content = allHtml.Substring(index, allHtml.IndexOf(")", index) - index);
                content = content.Split('(')[1];
                string[] msg = content.Split(',');
                // Slots: 0 first arg, 1 third arg, 2 fourth arg, 3 always null, 4 second arg; all
                // stay null when the page cannot be read or has no runGame call.
                info[0] = msg[0].Trim();
                info[1] = msg[2].Replace("'", "").Trim();
                info[2] = msg[3].Replace("'", "").Trim();
                info[3] = null;
                info[4] = msg[1].Trim();
                return info;
            }
            return info;
        }

        /// <summary>
        /// 复制文件夹及其中的所有文件和子文件夹。
        /// 抛出异常：
        ///   System.ArgumentNullException:
        ///     srcDir 或 tgtDir 为 null。
        ///
        ///   System.Exception:
        ///     tgtDir 位于 srcDir 之内。
        /// </summary>
        /// <param name="srcDir">源目录</param>
        /// <param name="tgtDir">目标目录</param>
        public static void CopyDirectory(string srcDir, string tgtDir)
        {
            var source = new DirectoryInfo(srcDir);
            var target = new DirectoryInfo(tgtDir);

            // The full paths are compared as text, ignoring case, before the source is checked for
            // existence. Copying a folder onto itself therefore throws even when that folder does
            // not exist.
            if (target.FullName.StartsWith(source.FullName, StringComparison.CurrentCultureIgnoreCase))
            {
                throw new Exception("父目录不能拷贝到子目录！");
            }

            if (!source.Exists)
            {
                return;
            }

            if (!target.Exists)
            {
                target.Create();
            }

            FileInfo[] files = source.GetFiles();

            for (int i = 0; i < files.Length; i++)
            {
                File.Copy(files[i].FullName, target.FullName + @"\" + files[i].Name,true);
            }

            DirectoryInfo[] dirs = source.GetDirectories();

            for (int j = 0; j < dirs.Length; j++)
            {
                CopyDirectory(dirs[j].FullName, target.FullName + @"\" + dirs[j].Name);
            }
        }

        /// <summary>
        /// Groups the size by powers of 1000: 1 for bytes, 2 for thousands, 3 for millions, 4 for
        /// billions, so 2500000 gives 3. A gamesize of "0" falls back to packsize, and null or
        /// non-numeric text makes long.Parse throw.
        /// </summary>
        public static int gameSizeType(GameInfo game)
        {
            long gamesize = long.Parse(game.gamesize == "0" ? game.packsize : game.gamesize);
            if (gamesize  >= 1000000000L) //千兆
            {
                return 4;
            }
            else if (gamesize >= 1000000L) //兆
            {
                return 3;
            }
            else if (gamesize >= 1000L) //千字节
            {
                return 2;
            }
            else //字节
            {
                return 1;
            }
        }

        /// <summary>
        /// Uses the same thresholds and fallback as gameSizeType. 1234567890 gives 1.23G and
        /// 2500000 gives 2.5M. 1536 gives 1K because that branch divides integers, and 999 gives
        /// 999.
        /// </summary>
        public static string formatSize(GameInfo game)
        {
            long gamesize = long.Parse(game.gamesize == "0" ? game.packsize : game.gamesize);
            string gamesizestr = "";
            if (gamesize >= 1000000000L) //千兆
            {
                gamesizestr = Math.Round(gamesize / 1000000000.0f, 2) + "G";
            }
            else if (gamesize >= 1000000L) //兆
            {
                gamesizestr = Math.Round(gamesize / 1000000.0f, 2) + "M";
            }
            else if (gamesize >= 1000L) //千字节
            {
                gamesizestr = (gamesize / 1000) + "K";
            }
            else //字节
            {
                gamesizestr = gamesize + "";
            }
            return gamesizestr;
        }

        /// <summary>
        /// Base64编码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string base64Encode(string data)
        {
            try
            {
                // UTF-8 keeps non-ASCII game names intact.
                byte[] encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
                // Base64 output contains only letters, digits, '+', '/' and '=', so an encoded
                // name or path never adds a comma to the comma-separated export record.
                string encodedData = Convert.ToBase64String(encData_byte);
                return encodedData;
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Encode" + e.Message);
            }
        }
        /// <summary> 
        /// Base64解码 
        /// </summary> 
        /// <param name="data"></param> 
        /// <returns></returns> 
        public static string base64Decode(string data)
        {
            try
            {
                // Reverses base64Encode. Malformed Base64 raises a FormatException, which is
                // rewrapped below. Bytes that are not valid UTF-8 decode to replacement
                // characters, because this encoder was created without error throwing.
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                string result = new String(decoded_char);
                return result;
            }
            catch (Exception e)
            {
                throw new Exception("Error in base64Decode" + e.Message);
            }
        }
    }


}
