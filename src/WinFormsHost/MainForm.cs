/*
 * Defines an otherwise empty form whose caption comes from a StringTable token lookup;
 * InitializeComponent creates components, so Dispose has something to release.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFormsHost
{
    internal class MainForm : Form
    {
        private IContainer components;

        public MainForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = StringTable.StringTable.GetStringByToken(52212);
        }

        /// <summary>
        /// Runs Bootstrap3 setup before first use.
        /// </summary>
        static MainForm()
        {
            Bootstrap3.StaticInitializer.Initialize();
        }
    }
}
