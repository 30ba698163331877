/*
 * A dialog for editing multi-line text: it is seeded from values in RalvoDor.AppHost.AppContext,
 * and text from the combo box, the clipboard or a menu item can be inserted at the caret. On OK
 * the text and checkbox state go into public fields and back into the context, 保存 is called and
 * the form closes. Callers read SavedText and IsConfirmed after closing; IsConfirmed stays false
 * unless OK was clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;

namespace App.TextInput
{
  internal class TextInputForm : CenForm
  {
    public string SavedText;

    /// <summary>
    /// Set to true only by the OK handler.
    /// </summary>
    public bool IsConfirmed;

    public bool 禁用新建;

    private IContainer components;

    private Button _btnOK;

    private TextBox _txtText;

    private CheckBox _chkTongJi;

    private ContextMenuStrip _cms;

    private ToolStripMenuItem _mniFuZhi;

    private ToolStripMenuItem _mniZhanTie;

    private Label _Label1;

    private ComboBox _cboBeiZhu;

    private SkyPanel _pnlY;

    public TextInputForm(List<string> 已有标签列表)
      : base()
    {
      InitializeComponent();
      // 已有标签列表 must not be null, because ToArray is called on it.
      _cboBeiZhu.Items.AddRange(已有标签列表.ToArray());
      _txtText.Text = RalvoDor.AppHost.AppContext.TongShe文本;
      _chkTongJi.Checked = RalvoDor.AppHost.AppContext.TongShe执行标签;
      // Selecting all text once the form is shown lets the first keystroke replace the restored
      // text.
      base.Shown += _Form_Shown;
      XmlHelper_说明2023(已有标签列表);
    }

    private void _mniFuZhi_Click(object sender, EventArgs e)
    {
      CoreSYS.OS.SetCopyDat(_txtText.SelectedText);
    }

    private void _mniZhanTie_Click(object sender, EventArgs e)
    {
      string str = CoreSYS.OS.GetCopyDat();
      // A null clipboard result is ignored, so the text box stays unchanged.
      if (str != null) 插入文本(str);
    }

    private void XmlHelper_说明2023(List<string> oListKeyValue)
    {
    }

    private void _mniBiaoQian_Click(object sender, EventArgs e)
    {
      // The sender must be a ToolStripItem; its caption is the inserted text.
      ToolStripItem item = sender as ToolStripItem;
      插入文本(item.Text);
    }

    private void _Form_Shown(object sender, EventArgs e)
    {
      _txtText.SelectAll();
      _txtText.Focus();
    }

    private void _btnOK_Click(object sender, EventArgs e)
    {
      SavedText = _txtText.Text;
      IsConfirmed = true;
      // 禁用新建 mirrors the checkbox.
      禁用新建 = _chkTongJi.Checked;
      RalvoDor.AppHost.AppContext.TongShe文本 = _txtText.Text;
      RalvoDor.AppHost.AppContext.TongShe执行标签 = _chkTongJi.Checked;
      RalvoDor.AppHost.AppContext.保存();
      Close();
    }

    private void _txtText_TextChanged(object sender, EventArgs e)
    {
    }

    private void _Form_Load(object sender, EventArgs e)
    {
    }

    private void _cbo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // An empty combo text inserts nothing.
      if (_cboBeiZhu.Text != "")
      {
        插入文本(_cboBeiZhu.Text);
      }
    }

    /// <summary>
    /// Replaces the current selection with 文本. With "abcdef", SelectionStart 2, SelectionLength 2
    /// and "X", 前段 is "ab", 后段 is "ef", and the result is "abXef".
    /// </summary>
    private void 插入文本(string 文本)
    {
      string 前段 = _txtText.Text.Substring(0, _txtText.SelectionStart);
      string 后段 = _txtText.Text.Substring(_txtText.SelectionStart + _txtText.SelectionLength, _txtText.Text.Length - _txtText.SelectionStart - _txtText.SelectionLength);
      string text = 前段 + 文本 + 后段;
      _txtText.Text = text;
      // Assigning Text moves the caret, so it is put back right after the inserted text, at 3 in
      // the example.
      _txtText.SelectionStart = (前段 + 文本).Length;
      _txtText.Focus();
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
      _btnOK = new Button();
      _txtText = new TextBox();
      _cms = new ContextMenuStrip(components);
      _mniFuZhi = new ToolStripMenuItem();
      _mniZhanTie = new ToolStripMenuItem();
      _chkTongJi = new CheckBox();
      _Label1 = new Label();
      _cboBeiZhu = new ComboBox();
      _pnlY = new SkyPanel();
      _cms.SuspendLayout();
      _pnlY.SuspendLayout();
      SuspendLayout();
      _btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      _btnOK.Location = new Point(284, 212);
      _btnOK.Name = "_btnOK";
      _btnOK.Size = new Size(57, 38);
      _btnOK.TabIndex = 0;
      _btnOK.Text = StringTable.StringTable.GetStringByToken(1480);
      _btnOK.UseVisualStyleBackColor = true;
      _btnOK.Click += _btnOK_Click;
      _txtText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _txtText.ContextMenuStrip = _cms;
      _txtText.Location = new Point(11, 44);
      _txtText.Multiline = true;
      _txtText.Name = StringTable.StringTable.GetStringByToken(5812);
      _txtText.Size = new Size(327, 158);
      _txtText.TabIndex = 1;
      _txtText.TextChanged += _txtText_TextChanged;
      _cms.Items.AddRange(new ToolStripItem[] { _mniFuZhi, _mniZhanTie });
      _cms.Name = StringTable.StringTable.GetStringByToken(48988);
      _cms.ShowItemToolTips = false;
      _cms.Size = new Size(101, 48);
      _mniFuZhi.Name = StringTable.StringTable.GetStringByToken(49412);
      _mniFuZhi.Size = new Size(100, 22);
      _mniFuZhi.Text = StringTable.StringTable.GetStringByToken(49454);
      _mniFuZhi.Click += _mniFuZhi_Click;
      _mniZhanTie.Name = StringTable.StringTable.GetStringByToken(57576);
      _mniZhanTie.Size = new Size(100, 22);
      _mniZhanTie.Text = StringTable.StringTable.GetStringByToken(57618);
      _mniZhanTie.Click += _mniZhanTie_Click;
      _chkTongJi.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      _chkTongJi.AutoSize = true;
      _chkTongJi.Location = new Point(11, 224);
      _chkTongJi.Name = StringTable.StringTable.GetStringByToken(1414);
      _chkTongJi.Size = new Size(156, 16);
      _chkTongJi.TabIndex = 6;
      _chkTongJi.Text = "如果只选择一个标签，那么不执行带有Comment的程序块";
      _chkTongJi.UseVisualStyleBackColor = true;
      _Label1.AutoSize = true;
      _Label1.Location = new Point(8, 9);
      _Label1.Name = StringTable.StringTable.GetStringByToken(5902);
      _Label1.Size = new Size(83, 12);
      _Label1.TabIndex = 2;
      _Label1.Text = StringTable.StringTable.GetStringByToken(57626);
      _cboBeiZhu.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _cboBeiZhu.FormattingEnabled = true;
      _cboBeiZhu.Location = new Point(92, 5);
      _cboBeiZhu.Name = StringTable.StringTable.GetStringByToken(5842);
      _cboBeiZhu.Size = new Size(223, 20);
      _cboBeiZhu.TabIndex = 3;
      _cboBeiZhu.SelectedIndexChanged += _cbo_SelectedIndexChanged;
      _pnlY.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _pnlY.ColorBK = Color.FromArgb(180, 180, 180);
      _pnlY.Controls.Add(_cboBeiZhu);
      _pnlY.Controls.Add(_Label1);
      _pnlY.Location = new Point(11, 6);
      _pnlY.Name = "_pnlY";
      _pnlY.Size = new Size(327, 32);
      _pnlY.TabIndex = 5;
      base.AutoScaleDimensions = new SizeF(6f, 12f);
      base.AutoScaleMode = AutoScaleMode.Font;
      base.ClientSize = new Size(353, 257);
      base.Controls.Add(_chkTongJi);
      base.Controls.Add(_pnlY);
      base.Controls.Add(_txtText);
      base.Controls.Add(_btnOK);
      base.Name = "FrmCeShi";
      Text = "手动处理NC数据";
      base.Load += _Form_Load;
      _cms.ResumeLayout(false);
      _pnlY.ResumeLayout(false);
      _pnlY.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
