/*
 * Base dialog for game tasks. The constructor sets the texts, showing the form starts a background
 * thread that calls the subclass's runTask, and the result or error is posted back to the UI
 * thread, which then enables OK so the dialog can close.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using kkGameShare.model;

namespace kkGameShare
{
    /// <summary>
    /// 导出、导入游戏窗口的共同部分：显示要处理的游戏，在后台线程运行 runTask，完成后通过 Invoke
    /// 回到界面线程显示它返回的结果，或者失败的原因。
    /// </summary>
    public abstract class gameTaskForm : Form
    {
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button okButton;
        protected GameInfo game;
        private string failText;

        delegate void FlushClient();//代理，用于修改界面

        protected gameTaskForm(GameInfo game, string title, string info, string runningText, string failText)
        {
            this.game = game;
            this.failText = failText;
            InitializeComponent();
            this.Text = title;
            this.infoLabel.Text = info;
            this.statusLabel.Text = runningText;
        }

        /// <summary>
        /// 在后台线程运行，返回要显示的结果。
        /// </summary>
        protected abstract string runTask();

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
            // gameTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 130);
            this.ControlBox = false;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "gameTaskForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.gameTaskForm_Shown);
            this.ResumeLayout(false);
        }

        private void gameTaskForm_Shown(object sender, EventArgs e)
        {
            // Started on Shown so that the window is visible first. A background thread does not
            // keep the process alive on exit.
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void run()
        {
            string result;
            try
            {
                result = runTask();
            }
            catch (Exception ex)
            {
                // Any exception becomes the failure text plus its message, so the button is still
                // enabled afterwards.
                result = failText + ex.Message;
            }
            // Controls may only be changed on the UI thread, so the update goes through Invoke.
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
