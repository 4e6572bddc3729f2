/*
 * Shows a fixed-size About dialog: the designer layout is built first, then the title, product
 * name and version are filled in, with the version read from the running assembly. If any step of
 * the constructor throws, the finally block disposes the half-built form. Dispose(true) releases
 * the components container before the base form; Dispose(false) skips the container.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FileBoard
{
    public class About : Form
    {
        // Fields
        private Button m_btnOk;
        private Container components;
        private Label m_labelProductName;
        private Label m_labelVersion;

        // Methods
        public About()
        {
            // Stays false until every step has run, so the finally block can tell a throw from a
            // normal exit.
            bool succeeded = false;
            try
            {
                this.InitializeComponent();
                this.Text = "FileBoardについて";
                this.m_labelProductName.Text = "FileBoard";
                this.m_labelVersion.Text = "バージョン " + Assembly.GetExecutingAssembly().GetName().Version;
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    base.Dispose(true);
                }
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

        private void InitializeComponent()
        {
            this.m_labelProductName = new Label();
            this.m_labelVersion = new Label();
            this.m_btnOk = new Button();
            base.SuspendLayout();
            this.m_labelProductName.Location = new System.Drawing.Point(12, 12);
            this.m_labelProductName.Name = "m_labelProductName";
            this.m_labelProductName.Size = new Size(232, 23);
            this.m_labelProductName.TabIndex = 1;
            this.m_labelProductName.Text = "PRODUCT_NAME";
            this.m_labelProductName.TextAlign = ContentAlignment.MiddleLeft;
            this.m_labelVersion.Location = new System.Drawing.Point(12, 46);
            this.m_labelVersion.Name = "m_labelVersion";
            this.m_labelVersion.Size = new Size(232, 23);
            this.m_labelVersion.TabIndex = 2;
            this.m_labelVersion.Text = "VERSION";
            this.m_labelVersion.TextAlign = ContentAlignment.MiddleLeft;
            this.m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOk.DialogResult = DialogResult.OK;
            this.m_btnOk.Location = new System.Drawing.Point(165, 85);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new Size(79, 25);
            this.m_btnOk.TabIndex = 0;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnOk;
            base.ClientSize = new Size(256, 122);
            base.Controls.Add(this.m_btnOk);
            base.Controls.Add(this.m_labelVersion);
            base.Controls.Add(this.m_labelProductName);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "About";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ABOUT";
            base.ResumeLayout(false);
        }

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
