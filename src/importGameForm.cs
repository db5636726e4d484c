using System;
using System.Threading;
using System.Windows.Forms;
using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 导入游戏：在后台线程运行 ImportGameTask，读到游戏资源地址时通过快快启动游戏。
    /// </summary>
    public class importGameForm : Form
    {
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button okButton;
        private GameInfo game;

        delegate void FlushClient();//代理，用于修改界面

        public importGameForm(GameInfo game)
        {
            this.game = game;
            InitializeComponent();
            this.infoLabel.Text = "从：" + Config.exportPath + " 导入《" + game.name + "》";
        }

        private void InitializeComponent()
        {
            this.infoLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(12, 12);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(380, 36);
            this.infoLabel.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 52);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(380, 36);
            this.statusLabel.TabIndex = 1;
            this.statusLabel.Text = "正在导入，请稍候。。。";
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(160, 94);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(84, 24);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // importGameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 130);
            this.ControlBox = false;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "importGameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导入游戏";
            this.Shown += new System.EventHandler(this.importGameForm_Shown);
            this.ResumeLayout(false);
        }

        private void importGameForm_Shown(object sender, EventArgs e)
        {
            Thread thread = new Thread(importGame);
            thread.IsBackground = true;
            thread.Start();
        }

        private void importGame()
        {
            string result;
            try
            {
                new ImportGameTask(game).importGame();
                if (game.resUrl != null)
                {
                    Config.runKK(game);
                    result = "《" + game.name + "》导入完成，游戏已启动。";
                }
                else
                {
                    result = "《" + game.name + "》的文件已导入，但无法读取游戏页面，没有启动游戏。";
                }
            }
            catch (Exception ex)
            {
                result = "导入失败：" + ex.Message;
            }
            this.Invoke(new FlushClient(delegate
            {
                this.statusLabel.Text = result;
                this.okButton.Enabled = true;
            }));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
