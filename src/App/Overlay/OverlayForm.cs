namespace App.Overlay
{
    internal partial class OverlayForm : CoreUI.TitleCenForm
    {
        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyPanel inputPanel;
        private System.Windows.Forms.Label refShpLabel;
        private System.Windows.Forms.Label codeShpLabel;
        private CoreUI.Cons.baseCon.SkyFileDialog refShpDialog;
        private CoreUI.Cons.baseCon.SkyFileDialog codeShpDialog;
        private CoreUI.SkyPanel outputPanel;
        private System.Windows.Forms.Label outputLabel;
        private CoreUI.Cons.baseCon.SkyFileDialog outputDirDialog;
        private CoreUI.ProgressBarControl progressBar;
        private System.Windows.Forms.Button okButton;
        private CoreUI.SkyPanel infoPanel;
        private System.Windows.Forms.RichTextBox infoTextBox;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OverlayForm()
        {
            LoadStringTable(this);
            InitializeComponent();
            codeShpDialog.Text = RalvoDor.AppHost.AppContext.m1CodeShp;
            refShpDialog.Text = RalvoDor.AppHost.AppContext.m1RefShp;
            outputDirDialog.Text = RalvoDor.AppHost.AppContext.m1outPath;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void okButton_Click(object sender, System.EventArgs e)
        {
            if (codeShpDialog.YZ(ref RalvoDor.AppHost.AppContext.m1CodeShp))
            {
                if (refShpDialog.YZ(ref RalvoDor.AppHost.AppContext.m1RefShp))
                {
                    if (!CoreSYS.OSEnvironment.CreateDirectory(outputDirDialog.Text))
                    {
                        CoreSYS.Steep.SteepShowhd(outputDirDialog, "请选择输出目录");
                        return;
                    }
                    RalvoDor.AppHost.AppContext.m1outPath = outputDirDialog.Text;

                    RalvoDor.AppHost.AppContext.保存();
                    var outShp = System.IO.Path.Combine(RalvoDor.AppHost.AppContext.m1outPath, CoreSYS.OSEnvironment.GetDirName(RalvoDor.AppHost.AppContext.m1CodeShp));
                    SkyGe.GisVerOp.CopyShp(RalvoDor.AppHost.AppContext.m1CodeShp, outShp);

                    SkyGe.GisVerOp outOp = SkyGe.GisVerOp.OpenVerFile(outShp);
                    SkyGe.GisVerOp refOp = SkyGe.GisVerOp.OpenVerFile(RalvoDor.AppHost.AppContext.m1RefShp);

                    {
                        var outLay = outOp.ls.lays[0];
                        var refLay = refOp.ls.lays[0];
                        progressBar.Minimum = 0;
                        progressBar.Maximum = refLay.Cout - 1;

                        System.Collections.Generic.List<SkyGe.GisVer.VerObj> refObjs = new System.Collections.Generic.List<SkyGe.GisVer.VerObj>();

                        for (int i = 0; i < refLay.Cout; i++)
                        {
                            var tmpv = refLay.verOp.GetObj(i);
                            tmpv.ReadVer();
                            tmpv.tag = new SkyGIS.Engine.CadDatOp.SortBox(tmpv.Ge.vs.AllV3d);
                            refObjs.Add(tmpv);
                            progressBar.Value = i;
                            progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(29116), i + 1, refLay.Cout);
                        }

                        progressBar.Minimum = 0;
                        progressBar.Maximum = outLay.Cout - 1;

                        int replacedCount = 0;

                        for (int i = 0; i < outLay.Cout; i++)
                        {
                            var obj = outLay.verOp.GetObj(i);
                            obj.ReadVer();

                            {
                                var box = new SkyGIS.Engine.CadDatOp.SortBox(obj.Ge.vs.AllV3d);
                                var bestGeometry = obj.Ge.ge;
                                double maxArea = 0;
                                foreach (var item in refObjs)
                                {
                                    if ((item.tag as SkyGIS.Engine.CadDatOp.SortBox).包围盒是否重叠(box, 0.1))
                                    {
                                        var intersection = item.Ge.ge.Intersection(obj.Ge.ge);
                                        if (intersection != null)
                                        {
                                            var area = intersection.GetArea();
                                            if (area > maxArea)
                                            {
                                                maxArea = area;
                                                bestGeometry = item.Ge.ge;
                                            }

                                        }
                                    }
                                }
                                if (maxArea > 0)
                                {
                                    replacedCount++;
                                    obj.fe.SetGeometry(bestGeometry);
                                    outLay.lay.SetFeature(obj.fe);
                                }


                            }

                            progressBar.Value = i;
                            progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(29148), i + 1, outLay.Cout);


                        }

                        outLay.Save();
                        outOp.Save(false);
                        outOp.Close();
                        refOp.Close();

                        System.Windows.Forms.MessageBox.Show(string.Format(StringTable.StringTable.GetStringByToken(29180), outLay.Cout, replacedCount));
                    }

                    Close();

                    CoreSYS.OSEnvironment.OpenFileBrow(outShp);
                }
            }
        }

        // 混淆器的起始调用：载入字符串表
        private static void LoadStringTable(object form)
        {
            Bootstrap3.StaticInitializer.Initialize();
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
            inputPanel = new CoreUI.SkyPanel();
            refShpLabel = new System.Windows.Forms.Label();
            codeShpLabel = new System.Windows.Forms.Label();
            refShpDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
            codeShpDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
            outputPanel = new CoreUI.SkyPanel();
            outputLabel = new System.Windows.Forms.Label();
            outputDirDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
            progressBar = new CoreUI.ProgressBarControl();
            okButton = new System.Windows.Forms.Button();
            infoPanel = new CoreUI.SkyPanel();
            infoTextBox = new System.Windows.Forms.RichTextBox();
            inputPanel.SuspendLayout();
            outputPanel.SuspendLayout();
            infoPanel.SuspendLayout();
            SuspendLayout();
            // 
            // inputPanel
            // 
            inputPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            inputPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            inputPanel.Controls.Add(refShpLabel);
            inputPanel.Controls.Add(codeShpLabel);
            inputPanel.Controls.Add(refShpDialog);
            inputPanel.Controls.Add(codeShpDialog);
            inputPanel.Location = new System.Drawing.Point(22, 129);
            inputPanel.Name = StringTable.StringTable.GetStringByToken(1482);
            inputPanel.Size = new System.Drawing.Size(683, 85);
            inputPanel.TabIndex = 18;
            // 
            // refShpLabel
            // 
            refShpLabel.AutoSize = true;
            refShpLabel.Location = new System.Drawing.Point(11, 52);
            refShpLabel.Name = StringTable.StringTable.GetStringByToken(58);
            refShpLabel.Size = new System.Drawing.Size(83, 12);
            refShpLabel.TabIndex = 20;
            refShpLabel.Text = StringTable.StringTable.GetStringByToken(29218);
            // 
            // codeShpLabel
            // 
            codeShpLabel.AutoSize = true;
            codeShpLabel.Location = new System.Drawing.Point(11, 16);
            codeShpLabel.Name = StringTable.StringTable.GetStringByToken(6);
            codeShpLabel.Size = new System.Drawing.Size(83, 12);
            codeShpLabel.TabIndex = 1;
            codeShpLabel.Text = StringTable.StringTable.GetStringByToken(29238);
            // 
            // refShpDialog
            // 
            refShpDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            refShpDialog.DefName = null;
            refShpDialog.KZMALL = StringTable.StringTable.GetStringByToken(29258);
            refShpDialog.Location = new System.Drawing.Point(91, 43);
            refShpDialog.Name = StringTable.StringTable.GetStringByToken(29298);
            refShpDialog.otype = CoreUI.Cons.baseCon.OpenFileType.OpenFile;
            refShpDialog.Size = new System.Drawing.Size(580, 30);
            refShpDialog.TabIndex = 19;
            refShpDialog.Title = StringTable.StringTable.GetStringByToken(7220);
            // 
            // codeShpDialog
            // 
            codeShpDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            codeShpDialog.DefName = null;
            codeShpDialog.KZMALL = StringTable.StringTable.GetStringByToken(29258);
            codeShpDialog.Location = new System.Drawing.Point(91, 7);
            codeShpDialog.Name = StringTable.StringTable.GetStringByToken(7188);
            codeShpDialog.otype = CoreUI.Cons.baseCon.OpenFileType.OpenFile;
            codeShpDialog.Size = new System.Drawing.Size(580, 30);
            codeShpDialog.TabIndex = 0;
            codeShpDialog.Title = StringTable.StringTable.GetStringByToken(7220);
            // 
            // outputPanel
            // 
            outputPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            outputPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            outputPanel.Controls.Add(outputLabel);
            outputPanel.Controls.Add(outputDirDialog);
            outputPanel.Location = new System.Drawing.Point(22, 230);
            outputPanel.Name = StringTable.StringTable.GetStringByToken(5782);
            outputPanel.Size = new System.Drawing.Size(683, 44);
            outputPanel.TabIndex = 19;
            // 
            // outputLabel
            // 
            outputLabel.AutoSize = true;
            outputLabel.Location = new System.Drawing.Point(11, 16);
            outputLabel.Name = StringTable.StringTable.GetStringByToken(182);
            outputLabel.Size = new System.Drawing.Size(65, 12);
            outputLabel.TabIndex = 1;
            outputLabel.Text = StringTable.StringTable.GetStringByToken(7102);
            // 
            // outputDirDialog
            // 
            outputDirDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            outputDirDialog.DefName = null;
            outputDirDialog.KZMALL = null;
            outputDirDialog.Location = new System.Drawing.Point(91, 7);
            outputDirDialog.Name = StringTable.StringTable.GetStringByToken(29330);
            outputDirDialog.otype = CoreUI.Cons.baseCon.OpenFileType.Folder;
            outputDirDialog.Size = new System.Drawing.Size(580, 30);
            outputDirDialog.TabIndex = 0;
            outputDirDialog.Title = StringTable.StringTable.GetStringByToken(7220);
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.Location = new System.Drawing.Point(22, 289);
            progressBar.Name = StringTable.StringTable.GetStringByToken(7122);
            progressBar.Size = new System.Drawing.Size(621, 44);
            progressBar.TabIndex = 20;
            progressBar.TextColor = System.Drawing.Color.FromArgb(0, 0, 0);
            progressBar.TextFont = new System.Drawing.Font(StringTable.StringTable.GetStringByToken(7144), 9f);
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(650, 289);
            okButton.Name = StringTable.StringTable.GetStringByToken(812);
            okButton.Size = new System.Drawing.Size(55, 44);
            okButton.TabIndex = 21;
            okButton.Text = StringTable.StringTable.GetStringByToken(29362);
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // infoPanel
            // 
            infoPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            infoPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            infoPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            infoPanel.Controls.Add(infoTextBox);
            infoPanel.Location = new System.Drawing.Point(0, 55);
            infoPanel.Name = StringTable.StringTable.GetStringByToken(7540);
            infoPanel.Size = new System.Drawing.Size(724, 49);
            infoPanel.TabIndex = 22;
            // 
            // infoTextBox
            // 
            infoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            infoTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            infoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            infoTextBox.ForeColor = System.Drawing.Color.Green;
            infoTextBox.Location = new System.Drawing.Point(12, 6);
            infoTextBox.Name = StringTable.StringTable.GetStringByToken(7234);
            infoTextBox.ReadOnly = true;
            infoTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            infoTextBox.Size = new System.Drawing.Size(702, 36);
            infoTextBox.TabIndex = 27;
            infoTextBox.Text = StringTable.StringTable.GetStringByToken(29370);
            // 
            // OverlayForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(724, 363);
            Controls.Add(infoPanel);
            Controls.Add(okButton);
            Controls.Add(progressBar);
            Controls.Add(outputPanel);
            Controls.Add(inputPanel);
            Name = StringTable.StringTable.GetStringByToken(29540);
            Text = StringTable.StringTable.GetStringByToken(29574);
            Title = StringTable.StringTable.GetStringByToken(29574);
            Controls.SetChildIndex(inputPanel, 0);
            Controls.SetChildIndex(outputPanel, 0);
            Controls.SetChildIndex(progressBar, 0);
            Controls.SetChildIndex(okButton, 0);
            Controls.SetChildIndex(infoPanel, 0);
            inputPanel.ResumeLayout(false);
            inputPanel.PerformLayout();
            outputPanel.ResumeLayout(false);
            outputPanel.PerformLayout();
            infoPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
