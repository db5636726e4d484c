/*
 * Finds the ini file under the roaming application data folder and reads def_save_dir from its
 * download section into Config before any form opens. If the file is missing or the key is absent,
 * it shows a message and exits without starting the window.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace kkGameShare
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            string userpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Config.configFilePath = userpath + "\\zalvilin\\gamebox\\config\\config.ini";
            Config.gameListFilePath = userpath + "\\zalvilin\\gamebox\\config\\GameList.xml";
            FileInfo configFileInfo = new FileInfo(Config.configFilePath);
            if (!configFileInfo.Exists)
            {
                MessageBox.Show("没有检测到安装快快");
                return;
            }
            Config.def_save_dir = null;
            using (IniFile ini = new IniFile(Config.configFilePath))
            {
                Config.def_save_dir = ini.getKeyValue("download", "def_save_dir");
            }
            // The import task builds its download folder from this value, so startup stops when it
            // is missing.
            if (Config.def_save_dir == null)
            {
                MessageBox.Show("没有检测到安装快快");
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form form = new mainForm();
            Application.Run(form);
        }
    }

}
