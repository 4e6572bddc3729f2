/*
 * Borderless white 400 by 180 splash form, centred on screen, whose background image comes from
 * the form's resources; it has no logic beyond setup and disposal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FileBoard
{
    public class Splash : Form
    {
        // Fields
        private Container components;

        // Methods
        public Splash()
        {
            // If InitializeComponent throws, the form is disposed before the exception leaves the
            // constructor.
            bool succeeded = false;
            try
            {
                this.InitializeComponent();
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Splash));
            base.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = (Image) manager.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            base.ClientSize = new Size(400, 180);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "Splash";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Splash";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The base Form is disposed even if disposing the components throws.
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
