using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CoreUI.Cons.baseCon;
using RalvoDor;

namespace App.FieldEditing
{
    internal partial class FieldEditorControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FieldEditorControl()
        {
            InitializeComponent();
            fieldTree.isSels = true;
            fieldTree.AfterSelect += OnNodeSelected;
        }

        
        private global::CoreUI.SkyTree mainTree;
        private global::RalvoDor.字段表 fieldTable;
        private global::System.Windows.Forms.TreeNode currentNode;

        private global::System.ComponentModel.IContainer components;

        private System.Windows.Forms.SplitContainer mainSplit;
        private global::CoreUI.SkyTree fieldTree;
        private global::CoreUI.SkyPanel detailPanel;
        private global::CoreUI.SkyTitlePanel titlePanel;
        private RichTextBox descriptionBox;
        private HelpButtion helpButton;
        private ComboBox defaultValueCombo;
        private HelpButtion keyHelpButton;
        private ComboBox fieldValueCombo;
        private Label keyLabel;
        private Label nameLabel;
        private TextBox valueBox;
        private Label valueLabel;
        private global::System.Windows.Forms.ImageList iconList;
        private global::CoreUI.SkyPanel rightPanel;
        private global::CoreUI.SkyPanel keyPanel;
        private ContextMenuStrip treeContextMenu;
        private ToolStripMenuItem treeAddItem;
        private ToolStripMenuItem treeDeleteItem;
        private ToolStripSeparator treeMenuSeparator;
        private ToolStripMenuItem treeRenameItem;
        private ContextMenuStrip nodeContextMenu;
        private ToolStripMenuItem nodeOpenItem;
        private ToolStripMenuItem nodeEditItem;
        private ToolStripMenuItem nodeCopyItem;
        private ToolStripSeparator nodeMenuSeparator1;
        private ToolStripSeparator nodeMenuSeparator2;
        private ToolStripMenuItem nodeExportItem;
        private ToolStripMenuItem nodeDeleteItem;
        private global::CoreUI.SkyTitlePanel detailTitlePanel;
        private CheckBox disallowDuplicatesCheck;
        private ComboBox scopeCombo;
        private Label scopeLabel;
        private global::CoreUI.Cons.baseCon.HelpButtion expressionHelpButton;
        private TextBox expressionBox;
        private Button okButton;
        private Button cancelButton;
        private Button applyButton;
        private Label ownerLabel;
        private global::CoreUI.SkyPanel footerPanel;
        private Label formatLabel;
        private ComboBox typeComboBox;
        private Label unitLabel;
        private ComboBox dictionaryCombo;
        private ComboBox groupCombo;
        private Label localeLabel;
        private global::CoreUI.SkyPanel valuePanel;
        private Label valueCaptionLabel;
        private TextBox fieldNameBox;
        private global::CoreUI.Cons.baseCon.HelpButtion valueHelpButton;
        private global::CoreUI.Cons.baseCon.HelpButtion unitHelpButton;
        private ToolStripSeparator listMenuSeparator1;
        private ToolStripSeparator listMenuSeparator2;
        private ToolStripMenuItem listExportItem;
        private Button importButton;
        private Button resetButton;
        private CoreUI.SkyPanel contextPanel;
        private CoreUI.Cons.baseCon.HelpButtion searchHelpButton;
        private TextBox referenceFieldBox;
        private Label searchLabel;
        private ToolStripMenuItem listRefreshItem;
        private Button searchButton;
        private CoreUI.Cons.baseCon.HelpButtion nameHelpButton;
        private CoreUI.Cons.baseCon.HelpButtion descriptionHelpButton;
        private CoreUI.Cons.baseCon.HelpButtion groupHelpButton;
    }
}
