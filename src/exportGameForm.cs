using System;
using System.Threading;
using System.Windows.Forms;
using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 导出游戏：在后台线程运行 ExportGameTask，完成后显示结果。
    /// </summary>
    public class exportGameForm : Form
    {
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button okButton;
        private GameInfo game;

        delegate void FlushClient();//代理，用于修改界面

        public exportGameForm(GameInfo game)
        {
            this.game = game;
            InitializeComponent();
            this.infoLabel.Text = "导出《" + game.name + "》到：" + Config.exportPath;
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
            this.statusLabel.Text = "正在导出，请稍候。。。";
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
            // exportGameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 130);
            this.ControlBox = false;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "exportGameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导出游戏";
            this.Shown += new System.EventHandler(this.exportGameForm_Shown);
            this.ResumeLayout(false);
        }

        private void exportGameForm_Shown(object sender, EventArgs e)
        {
            Thread thread = new Thread(exportGame);
            thread.IsBackground = true;
            thread.Start();
        }

        private void exportGame()
        {
            string result;
            try
            {
                new ExportGameTask(game).ExportGame();
                result = "《" + game.name + "》导出完成。";
            }
            catch (Exception ex)
            {
                result = "导出失败：" + ex.Message;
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
