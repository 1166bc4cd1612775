/*
 * Shows a borderless, always-on-top form sized from the screen's working area, near its
 * bottom-right corner. Show and Close hide the base methods and go through ThreadInvoker, so calls
 * from any thread run on the form's UI thread.
 */
using System;
using System.Windows.Forms;

namespace ZensaTro.Recorder.App.Dialog
{
    public class UploadDialog : Form, IDialog
    {
        private System.ComponentModel.IContainer components;

        public UploadDialog()
        {
            this.InitializeComponent();

            // Set some windows styles.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Replaces the Red transparency key set in InitializeComponent, so pixels of this grey
            // show through instead.
            this.TransparencyKey = System.Drawing.Color.FromArgb(0xB3B3B3);

            // Set the size an location of the control.
            var workingRectangle = Screen.GetWorkingArea(this);
            // Example: a 1920-pixel working area gives 426 by 181, replacing the 400x170 client
            // size from InitializeComponent.
            var width = (int)Math.Floor(workingRectangle.Width / 4.5);
            var height = (int)Math.Floor(width / 2.35);

            this.Size = new System.Drawing.Size(width, height);
            this.StartPosition = FormStartPosition.Manual;
            // Keeps a 30-pixel margin from the right and bottom edges of the working area.
            this.Location = new System.Drawing.Point(
                workingRectangle.Right - Size.Width - 30,
                workingRectangle.Bottom - Size.Height - 30);

            this.TopLevel = true;
            this.TopMost = true;
        }

        public new void Show()
        {
            this.ThreadInvoker(base.Show);        
        }

        public new void Close()
        {
            this.ThreadInvoker(base.Close);
        }

        /// <summary>
        /// Invoke blocks until the UI thread has run the method.
        /// </summary>
        private void ThreadInvoker(MethodInvoker method)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(method);
            }
            else
            {
                method();
            }
        }

        /// <summary>
        /// To clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose of the managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UploadDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::ZensaTro.Recorder.StepExport.Properties.Resources.Uploadingform;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 170);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UploadDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "UploadDialog";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Red;
            this.ResumeLayout(false);

        }
    }
}
