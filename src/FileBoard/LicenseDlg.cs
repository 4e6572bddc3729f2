/*
 * Dialog that asks for a user name and a license key and replaces the designer's placeholder texts
 * with Japanese captions. On OK it checks that both fields are filled, then passes them to
 * Module1.eo. When that call returns true, the values are written into the saved settings through
 * FileBoardSetting. Otherwise a message box explains the problem and the dialog stays open. A left
 * click on the link label opens the license web page.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace FileBoard
{
    public class LicenseDlg : Form
    {
        // Fields
        private Button m_btnCancel;
        private Button m_btnOk;
        private Container components;
        private Label m_labelExplanation;
        private Label m_labelLicenseKey;
        private Label m_labelUserName;
        private LinkLabel m_linkLabelLicenseKey;
        private TextBox m_textBoxLicenseKey;
        private TextBox m_textBoxUserName;

        // Methods
        public LicenseDlg()
        {
            // flag turns true only after setup finishes. If InitializeComponent or a caption
            // assignment throws, the finally block disposes the form before the exception
            // propagates.
            bool flag = false;
            try
            {
                this.InitializeComponent();
                // These run after InitializeComponent, so they replace its placeholder texts.
                this.Text = "ライセンス認証";
                this.m_labelExplanation.Text = "ライセンス認証を行います。ユーザー名とライセンスキーを入力してOKボタンを押して下さい。機能制限が解除されます。";
                this.m_labelUserName.Text = "ユーザー名：";
                this.m_labelLicenseKey.Text = "ライセンスキー：";
                this.m_btnCancel.Text = "キャンセル";
                this.m_linkLabelLicenseKey.Text = "ライセンスキーについてはRIDI Factoryウェブサイトをご覧下さい。";
                this.m_linkLabelLicenseKey.LinkArea = new LinkArea(12, 0x12);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The OK button's DialogResult is OK, so the dialog closes after this handler unless a
        /// branch resets it to None. Every rejecting branch does that and moves focus to the field
        /// to fix.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.m_textBoxUserName.Text) && string.IsNullOrEmpty(this.m_textBoxLicenseKey.Text))
            {
                MessageBox.Show(this, "ユーザー名とライセンスキーを入力してください。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                base.DialogResult = DialogResult.None;
                this.m_textBoxUserName.Focus();
            }
            else if (string.IsNullOrEmpty(this.m_textBoxUserName.Text))
            {
                MessageBox.Show(this, "ユーザー名を入力してください。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                base.DialogResult = DialogResult.None;
                this.m_textBoxUserName.Focus();
            }
            else if (string.IsNullOrEmpty(this.m_textBoxLicenseKey.Text))
            {
                MessageBox.Show(this, "ライセンスキーを入力してください。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                base.DialogResult = DialogResult.None;
                this.m_textBoxLicenseKey.Focus();
            }
            else if (Module1.eo(this.m_textBoxUserName.Text, this.m_textBoxLicenseKey.Text))
            {
                // Loads the current settings from disk before changing them, so the other saved
                // preferences survive the rewrite.
                FileBoardSetting setting = FileBoardSetting.LoadSetting();
                setting.UserName = this.m_textBoxUserName.Text;
                setting.LicenseKey = this.m_textBoxLicenseKey.Text;
                setting.SaveSetting();
            }
            else
            {
                MessageBox.Show(this, "入力された値が正しくありません。", "ライセンス認証", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                base.DialogResult = DialogResult.None;
                this.m_textBoxUserName.Focus();
            }
        }

        private void DisposeComponents()
        {
            Container components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Limits the key box to 24 characters. AcceptButton and CancelButton bind Enter and Esc to
        /// the OK and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBoxUserName = new TextBox();
            this.m_textBoxLicenseKey = new TextBox();
            this.m_labelUserName = new Label();
            this.m_labelLicenseKey = new Label();
            this.m_labelExplanation = new Label();
            this.m_btnOk = new Button();
            this.m_btnCancel = new Button();
            this.m_linkLabelLicenseKey = new LinkLabel();
            base.SuspendLayout();
            this.m_textBoxUserName.ImeMode = ImeMode.Disable;
            this.m_textBoxUserName.Location = new System.Drawing.Point(0x6a, 0x32);
            this.m_textBoxUserName.Name = "m_textBoxUserName";
            this.m_textBoxUserName.Size = new Size(0xf5, 0x13);
            this.m_textBoxUserName.TabIndex = 0;
            this.m_textBoxLicenseKey.ImeMode = ImeMode.Disable;
            this.m_textBoxLicenseKey.Location = new System.Drawing.Point(0x6a, 0x54);
            this.m_textBoxLicenseKey.MaxLength = 0x18;
            this.m_textBoxLicenseKey.Name = "m_textBoxLicenseKey";
            this.m_textBoxLicenseKey.Size = new Size(0xf5, 0x13);
            this.m_textBoxLicenseKey.TabIndex = 1;
            this.m_labelUserName.Location = new System.Drawing.Point(9, 0x30);
            this.m_labelUserName.Name = "m_labelUserName";
            this.m_labelUserName.RightToLeft = RightToLeft.No;
            this.m_labelUserName.Size = new Size(0x5b, 0x17);
            this.m_labelUserName.TabIndex = 2;
            this.m_labelUserName.Text = "USER_NAME";
            this.m_labelUserName.TextAlign = ContentAlignment.MiddleRight;
            this.m_labelLicenseKey.Location = new System.Drawing.Point(9, 0x52);
            this.m_labelLicenseKey.Name = "m_labelLicenseKey";
            this.m_labelLicenseKey.RightToLeft = RightToLeft.No;
            this.m_labelLicenseKey.Size = new Size(0x5b, 0x17);
            this.m_labelLicenseKey.TabIndex = 3;
            this.m_labelLicenseKey.Text = "LICENSE_KEY";
            this.m_labelLicenseKey.TextAlign = ContentAlignment.MiddleRight;
            this.m_labelExplanation.Location = new System.Drawing.Point(12, 9);
            this.m_labelExplanation.Name = "m_labelExplanation";
            this.m_labelExplanation.RightToLeft = RightToLeft.No;
            this.m_labelExplanation.Size = new Size(0x167, 0x23);
            this.m_labelExplanation.TabIndex = 4;
            this.m_labelExplanation.Text = "EXPLAMATION";
            this.m_labelExplanation.TextAlign = ContentAlignment.MiddleLeft;
            this.m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnOk.DialogResult = DialogResult.OK;
            this.m_btnOk.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.m_btnOk.Location = new System.Drawing.Point(0xbb, 0x97);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new Size(0x4f, 0x19);
            this.m_btnOk.TabIndex = 3;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new EventHandler(this.btnOk_Click);
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.m_btnCancel.Location = new System.Drawing.Point(0x110, 0x97);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(0x4f, 0x19);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "CANCEL";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_linkLabelLicenseKey.AutoSize = true;
            this.m_linkLabelLicenseKey.Location = new System.Drawing.Point(14, 0x7b);
            this.m_linkLabelLicenseKey.Name = "m_linkLabelLicenseKey";
            this.m_linkLabelLicenseKey.Size = new Size(0x44, 12);
            this.m_linkLabelLicenseKey.TabIndex = 2;
            this.m_linkLabelLicenseKey.TabStop = true;
            this.m_linkLabelLicenseKey.Text = "LINK_LABEL";
            this.m_linkLabelLicenseKey.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelLicenseKey_LinkClicked);
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            base.ClientSize = new Size(0x17f, 0xbc);
            base.Controls.Add(this.m_linkLabelLicenseKey);
            base.Controls.Add(this.m_btnCancel);
            base.Controls.Add(this.m_btnOk);
            base.Controls.Add(this.m_labelExplanation);
            base.Controls.Add(this.m_labelLicenseKey);
            base.Controls.Add(this.m_labelUserName);
            base.Controls.Add(this.m_textBoxLicenseKey);
            base.Controls.Add(this.m_textBoxUserName);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LicenseDlg";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LICENSE";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Only a left-button click starts the license page.
        /// </summary>
        private void linkLabelLicenseKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Process.Start("http://software-vendor.example/win/fileboard/license.cgi");
            }
        }

        /// <summary>
        /// Disposes the components container first; the finally block still disposes the base Form
        /// if that throws.
        /// </summary>
        protected override void Dispose(bool b)
        {
            if (b)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
