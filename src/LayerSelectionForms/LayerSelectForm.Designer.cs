namespace LayerSelectionForms
{
    partial class LayerSelectForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.RichTextBox tipTextBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Panel headerPanel;
        private CoreUI.SkyPanel tipPanel;
        private CoreUI.SkyTitlePanel layerTitlePanel;
        private SuperExcel.LaySelsView layerSelsView;
        private System.Windows.Forms.CheckBox showDoneCheckBox;
        private System.Windows.Forms.Button loadDefaultButton;
    }
}
