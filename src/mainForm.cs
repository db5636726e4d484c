/*
 * The main window fills a list panel with icon buttons. Export lists the games returned by
 * LocalGameListTask; import lists the export_info.dat records found under a chosen folder. Both
 * store the list in Config.gameInfos. Each icon button's Name ends with "_" plus rid, and its
 * click handler takes the text after the last underscore to find the game. It then asks for
 * confirmation or a target folder and opens the import or export form modally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using kkGameShare.model;

namespace kkGameShare
{
    public partial class mainForm : Form
    {
        public mainForm()
        {
            InitializeComponent();
        }

        delegate void FlushClient();//代理，用于修改界面 

        /// <summary>
        /// Centers the window on the primary screen, allowing 30 pixels at the bottom. With a
        /// 1080-pixel screen and a 400-pixel form, y is (1080-30-400)/2 = 325. The header label is
        /// widened to the panel width minus 8.
        /// </summary>
        private void resize()
        {
            int x, y;
            int formHeight = this.Height;
            int formWidth = this.Width;
            y = (Screen.PrimaryScreen.Bounds.Height - 30 - formHeight)/ 2;
            x = (Screen.PrimaryScreen.Bounds.Width - formWidth) / 2;
            this.Location = new Point(x, y); //设置窗体在屏幕中间显示
            gameListlabel.Size = new Size(groupBox3.Width - 8, 16);
        }

        private void mainForm_Load(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            resize();
            gameListlabel.Size = new Size(groupBox3.Width - 8, 16);
        }

        /// <summary>
        /// Rejects null, empty, ".", "..", and any name with an invalid file-name character,
        /// including both slash kinds. Record fields that pass can be joined into paths without
        /// reaching other folders.
        /// </summary>
        private static bool isPlainName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && name != "."
                && name != "..";
        }

        /// <summary>
        /// 导入游戏
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void importButton_Click(object sender, EventArgs e)
        {
            //选择文件夹路径
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            dialog.ShowNewFolderButton = true;
            dialog.Description = "请选择包含导出游戏的目录。";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Config.exportPath = dialog.SelectedPath;
            }
            else
            {
                return;
            }
            groupBox3.Controls.Clear();
            gameListlabel.Text = "以下是:“" + Config.exportPath + "” 可导入游戏列表，请点击游戏图标选择一个导入";
            groupBox3.Controls.Add(gameListlabel);
            //检查
            DirectoryInfo exportDirectory = new DirectoryInfo(Config.exportPath + "//" + Config.basePath + "//game");

            if (!exportDirectory.Exists)
            {
                MessageBox.Show("目录:“" + Config.exportPath + "”不包含导出游戏，请重新选择。");
                return;
            }
            // From here exportPath includes basePath. The res paths below and ImportGameTask rely
            // on this suffix.
            Config.exportPath = Config.exportPath + "//" + Config.basePath;
            Config.gameInfos = new List<GameInfo>();
            foreach (DirectoryInfo exportGameDir in exportDirectory.GetDirectories("*"))
            {
                string gameId = exportGameDir.Name;
                //得到导出的游戏图标路径
                DirectoryInfo exportGameResDir = new DirectoryInfo(Config.exportPath + "//res//" + gameId);
                // A game folder without a matching res folder, or whose res folder has no info
                // record, is left out of the list.
                if (exportGameResDir.Exists && File.Exists(Config.exportPath + "//res//" + gameId + "//export_info.dat"))
                {
                    //游戏基本信息
                    StreamReader srInfo = new StreamReader(Config.exportPath + "//res//" + gameId + "//export_info.dat");
                    // Only the first line is used. A record with fewer than eight comma-separated
                    // fields throws IndexOutOfRangeException while the fields are copied.
                    string line = srInfo.ReadLine();
                    srInfo.Close();
                    string[] infos = line.Split(',');
                    if (!isPlainName(infos[0]) || !isPlainName(infos[3]))
                    {
                        continue;
                    }
                    GameInfo game = new GameInfo();
                    game.rid = infos[0];
                    game.gid = infos[1];
                    game.name = Config.base64Decode(infos[2]);
                    game.pic = infos[3];
                    game.packsize = infos[4];
                    game.gamesize = infos[5];
                    game.gametype = infos[6];
                    game.exe = Config.base64Decode(infos[7]);
                    Config.gameInfos.Add(game);
                }
            }
            int x = 10;
            int y = 40;
            //初始化游戏按钮显示
            if (Config.gameInfos != null && Config.gameInfos.Count > 0)
            {

                // Eight buttons fit in a row, and each row is 120 pixels tall. For 9 games:
                // ceil(9/8) = 2 rows, or 240 pixels, so the panel is 280 and the form 400.
                int row = (int)Math.Ceiling((decimal)Config.gameInfos.Count / 8) * 120;
                this.groupBox3.Height = row + 40;
                this.Height = this.groupBox3.Height + 120;
                resize();
                for (int i = 0; i < Config.gameInfos.Count; i++)
                {
                    GameInfo game = Config.gameInfos[i];

                    // Columns are 70 pixels wide. The first row starts at x 10, and rows from
                    // index 8 on start at x 4 and move down 120 pixels. At i 8 and 16 the
                    // condition holds; at i 0 it does not.
                    if (i % 8 == 0 && i > 1)
                    {
                        x = 4;
                        y = y + 120;
                    }

                    Button gameButton = new Button();
                    // Loads the icon from res\<rid>\<pic>. Image.FromFile keeps the file open
                    // while the image exists, and a missing file throws, which ends the listing.
                    gameButton.Image = Image.FromFile(Config.exportPath + "//res//" + game.rid + "//" + game.pic);
                    gameButton.Location = new Point(x, y);
                    // The text after the last underscore in this name is the key that
                    // importGameButton_Click uses to find the game.
                    gameButton.Name = "importGameButton_" + game.rid;
                    gameButton.Size = new Size(64, 64);
                    gameButton.Cursor = System.Windows.Forms.Cursors.Hand;
                    gameButton.Click += new EventHandler(this.importGameButton_Click);
                    this.groupBox3.Controls.Add(gameButton);

                    Label lb = new Label();
                    lb.AutoSize = false;
                    lb.Width = 70;
                    lb.Height = 24;
                    lb.TextAlign = ContentAlignment.MiddleCenter;
                    lb.Location = new Point(x, y + 70);
                    lb.Name = "importGameLabel_" + game.rid;
                    lb.Size = new Size(64, 24);
                    lb.Text = game.name;
                    this.groupBox3.Controls.Add(lb);

                    Label gameSizeLabel = new Label();
                    gameSizeLabel.AutoSize = false;
                    gameSizeLabel.Width = 70;
                    gameSizeLabel.Height = 12;
                    gameSizeLabel.TextAlign = ContentAlignment.MiddleCenter;
                    gameSizeLabel.ForeColor = Color.Blue;
                    gameSizeLabel.Location = new Point(x, y + 96);
                    gameSizeLabel.Name = "importGameSize_" + game.rid;
                    gameSizeLabel.Text = Config.formatSize(game);
                    this.groupBox3.Controls.Add(gameSizeLabel);
                    x = x + 70;
                }
            }
        }

        //单击游戏控件，处理导入
        private void importGameButton_Click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;
            string bt_name = bt.Name;
            // Takes the rid from the button name and searches the list shown now; the first match
            // is used.
            string rid = bt_name.Substring(bt_name.LastIndexOf("_") + 1);
            GameInfo game = null;
            if (Config.gameInfos != null && Config.gameInfos.Count > 0)
            {
                for (int i = 0; i < Config.gameInfos.Count; i++)
                {
                    if (Config.gameInfos[i].rid == rid)
                    {
                        game = Config.gameInfos[i];
                        break;
                    }
                }
            }
            string gamesize = Config.formatSize(game);
            if (MessageBox.Show("确认导入《" + game.name + "》？需要：" + gamesize + " 剩余空间。", "确认导入", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            // Opens modally, so the main window waits until the import form closes.
            Form importGameForm = new importGameForm(game);
            importGameForm.ShowDialog();
        }

        //单击游戏控件，处理导出
        private void exportGameButton_Click(object sender, EventArgs e)
        {
            Button bt = (Button)sender;
            string bt_name = bt.Name;
            string rid = bt_name.Substring(bt_name.LastIndexOf("_") + 1);
            GameInfo game = null;
            if (Config.gameInfos != null && Config.gameInfos.Count > 0)
            {
                for (int i = 0; i < Config.gameInfos.Count; i++)
                {
                    if (Config.gameInfos[i].rid == rid)
                    {
                        game = Config.gameInfos[i];
                        break;
                    }
                }
            }
            string gamesize = Config.formatSize(game);
            //选择文件夹路径
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;
            dialog.Description = "导出此游戏需要：" + gamesize + " 剩余空间。";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Keeps only the chosen root; ExportGameTask adds basePath and the game and res
                // subfolders.
                Config.exportPath = dialog.SelectedPath;
            }
            else
            {
                return;
            }
            Form exportGameForm = new exportGameForm(game);
            exportGameForm.ShowDialog();
        }

        /// <summary>
        /// 导出游戏
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void exportButton_Click(object sender, EventArgs e)
        {
            // Disabled while the list is built and re-enabled after the buttons are added. If the
            // listing throws, the button stays disabled.
            this.exportButton.Enabled = false;
            this.groupBox3.Controls.Clear();
            this.gameListlabel.Text = "正在统计本地可导出游戏列表，请稍候。。。";
            this.groupBox3.Controls.Add(gameListlabel);
            List<GameInfo> gameinfos = LocalGameListTask.getLocalGameList();
            Config.gameInfos = gameinfos;
            int x = 10;
            int y = 40;
            //初始化游戏按钮显示
            if (gameinfos != null && gameinfos.Count > 0)
            {
                int row = (int)Math.Ceiling((decimal)gameinfos.Count / 8) * 120;
                this.groupBox3.Height = row + 40;
                this.Height = this.groupBox3.Height + 120;
                resize();
                for (int i = 0; i < gameinfos.Count; i++)
                {
                    GameInfo game = gameinfos[i];

                    if (i % 8 == 0 && i > 1)
                    {
                        x = 4;
                        y = y + 120;
                    }

                    Button gameButton = new Button();
                    // Export icons are loaded from the full pic path of the installed game, not
                    // from an export folder.
                    gameButton.Image = Image.FromFile(game.pic);
                    gameButton.Location = new Point(x, y);
                    gameButton.Name = "exportGameButton_" + game.rid;
                    gameButton.Size = new Size(64, 64);
                    gameButton.UseVisualStyleBackColor = false;
                    gameButton.Cursor = System.Windows.Forms.Cursors.Hand;
                    gameButton.Click += new EventHandler(this.exportGameButton_Click);
                    this.groupBox3.Controls.Add(gameButton);

                    Label lb = new Label();
                    lb.AutoSize = false;
                    lb.Width = 70;
                    lb.Height = 24;
                    lb.TextAlign = ContentAlignment.MiddleCenter;
                    lb.Location = new Point(x, y + 70);
                    lb.Name = "exportGameLabel_" + game.rid;
                    lb.Text = game.name;
                    this.groupBox3.Controls.Add(lb);

                    Label gameSizeLabel = new Label();
                    gameSizeLabel.AutoSize = false;
                    gameSizeLabel.Width = 70;
                    gameSizeLabel.Height = 12;
                    gameSizeLabel.TextAlign = ContentAlignment.MiddleCenter;
                    gameSizeLabel.ForeColor = Color.Blue;
                    gameSizeLabel.Location = new Point(x, y + 96);
                    gameSizeLabel.Name = "exportGameSize_" + game.rid;
                    gameSizeLabel.Text = Config.formatSize(game);
                    this.groupBox3.Controls.Add(gameSizeLabel);
                    x = x + 70;
                }
            }
            this.exportButton.Enabled = true;
            // Replaces the progress text after the listing, even when no games were found.
            this.gameListlabel.Text = "请先插入U盘或者移动硬盘，然后点击游戏图标导出。";
        }
    }
}
