/*
 * A startup dialog form of 467 by 286 client pixels with font-based scaling, whose name and
 * caption are looked up in the string table by token.
 */
namespace DialogForms
{
    using CoreUI;

    internal partial class StartupForm : CenForm
    {
        public StartupForm()
        {
            // Runs on this form before the designer settings below are applied.
            InitializeForm(this);
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 286);
            this.Name = StringTable.StringTable.GetStringByToken(57862);
            this.Text = StringTable.StringTable.GetStringByToken(57892);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
    }
}
