/*
 * Shows a borderless modal message box with a system icon and one OK button, reusing a single
 * lazily created form for every call. Each call redraws the icon into a new bitmap sized to the
 * picture box, sets the text, and returns the result of ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ds50DspUpdate
{
    public class DspMessageBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created on first use and kept. Closing a modal dialog hides it rather than disposing it,
        /// so later calls show the same form again.
        /// </summary>
        private static DspMessageBox _instance;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.PictureBox pictureBox1;

        public DspMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing the modal form ends ShowDialog with the button's DialogResult of OK.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the dialog without an explicit owner.
        /// </summary>
        public static DialogResult ShowMessageDialog(MessageBoxIcon msgIcon, string msg)
        {
           return ShowMessageDialog(null, msgIcon, msg);    
        }
        public static DialogResult ShowMessageDialog(IWin32Window owner, MessageBoxIcon msgIcon, string msg)
        {
            DialogResult dr = DialogResult.None;
            if (_instance == null)
            {
                _instance = new DspMessageBox();
            }
           
            // Re-applied on every call so the OK button always ends the dialog with OK.
            _instance.okButton.DialogResult = DialogResult.OK;

            Bitmap bitmap = new Bitmap(_instance.pictureBox1.Width, _instance.pictureBox1.Height);
            Graphics g = Graphics.FromImage(bitmap);
            
            // Enum members that share a value fall into the same case: Warning is Exclamation,
            // Information is Asterisk, and Hand and Stop are Error. Only None reaches the default
            // Information icon.
            switch (msgIcon)
            {
                case MessageBoxIcon.Asterisk:
                    g.DrawIcon(SystemIcons.Asterisk, 0, 0);
                    break;
                case MessageBoxIcon.Error:
                    g.DrawIcon(SystemIcons.Error, 0, 0);
                    break;
                case MessageBoxIcon.Exclamation:
                    g.DrawIcon(SystemIcons.Exclamation, 0, 0);
                    break;
                case MessageBoxIcon.Question:
                    g.DrawIcon(SystemIcons.Question, 0, 0);
                    break;
                default:
                    g.DrawIcon(SystemIcons.Information, 0, 0);
                    break;
            }

            g.Dispose();

            _instance.pictureBox1.Image = bitmap;
                       
            _instance.messageLabel.Text = msg;

            // With a null owner, ShowDialog takes the currently active window as its owner.
            if (owner == null)
            {
                dr = _instance.ShowDialog();
            }
            else
            {
                dr = _instance.ShowDialog(owner);
            }

            return dr;
        }

        private void DspMessageBox_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
			this.okButton = new System.Windows.Forms.Button();
			this.messageLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(146, 81);
			this.okButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(82, 32);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "&OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(55, 13);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(174, 67);
			this.messageLabel.TabIndex = 3;
			this.messageLabel.Text = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(10, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 40);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// DspMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.ClientSize = new System.Drawing.Size(240, 123);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.okButton);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "DspMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DspMessageBox";
			this.Load += new System.EventHandler(this.DspMessageBox_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
        }
        #endregion
    }
}
