/*
 * A WinForms dialog that loads a CuttingMainDat configuration into a MapConfigView, lets the user
 * edit, import or export it, and reports the outcome to its caller. InitializeView must run after
 * construction: it hands the cache, names and both SortBoxes to the view, then loads the per-map
 * .DAT file under the plugin directory, seeding it from the developer default when it is absent.
 * Button handlers move data between the view and files through ShowData and CollectData. Both
 * closing buttons write the view back to the per-map file and leave the result in CuttingData,
 * with Confirmed and CloseRequested telling the two exits apart.
 */
using CoreUI;
using RalvoDor;
using RalvoDor._3输出.导航.MapForm;
using SkyGIS.Engine.CadDatOp;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SkyCADEngine;
using System.IO;
using System.Data.SqlClient;
using System.Data.Odbc;
using CSScriptLibrary;
using System.IO.Compression;
using SourceGrid;
using System.Drawing;
using CoreUI.Cons.baseCon;

namespace CuttingConfig
{
    class CuttingConfigForm : CenForm
    {
        /// <summary>
        /// Set to true only by finishButton_Click; saveAsButton_Click explicitly sets it to false.
        /// </summary>
        public bool Confirmed;
        SortBox firstSortBox, secondSortBox;
        /// <summary>
        /// Set to true only by saveAsButton_Click, so a caller can tell a save-as exit from a
        /// finish or a plain close.
        /// </summary>
        public bool CloseRequested;
        /// <summary>
        /// Stays null until a closing button passes configView.yz(); it then holds what the view
        /// contained at that moment.
        /// </summary>
        public CuttingMainDat CuttingData;
        /// <summary>
        /// Text is assigned after InitializeComponent so mapname replaces the designer title, and
        /// every file path below is built from Text. For example, total 12 appends " 共12幅" to the
        /// hint label.
        /// </summary>
        public CuttingConfigForm(string mapname, SortBox box, SortBox box2, int total)
        {
            InitializeComponent();
            this.Text = mapname;
            firstSortBox = box;
            secondSortBox = box2;
            this.hintLabel.Text = this.hintLabel.Text + " 共" + total + "幅";
        }
        /// <summary>
        /// Builds exactly the same string as PluginFilePath, so SaveUserData overwrites the file
        /// that InitializeView loads.
        /// </summary>
        public string UserFilePath()
        {
            return AppHost.PluginPaths.插件目录 + "\\数据库连接配置文件" +this.Text +  ".DAT";
        }
        public string PluginFilePath()
        {
            return AppHost.PluginPaths.插件目录 + "\\数据库连接配置文件" + this.Text + ".DAT";
        }
        public string DefaultFilePath()
        {
            return AppHost.PluginPaths.插件目录 + "\\开发人员插件配置\\开发人员数据库连接配置文件" + this.Text + ".DAT";
        }

        /// <summary>
        /// configView.init must run before ShowData so the view is set up before values are pushed
        /// into it.
        /// </summary>
        public void InitializeView(zdCachOp cacheOp,List<string> names)
        {
            this.configView.init(cacheOp,names, firstSortBox, secondSortBox);
            CuttingMainDat config = null;
            if (!System.IO.File.Exists(PluginFilePath()))
            {
                if (System.IO.File.Exists(DefaultFilePath()))
                {
                    // After copying, config is still null, so the block below loads the fresh copy
                    // from the plugin path.
                    System.IO.File.Copy(DefaultFilePath(), PluginFilePath());
                }
                else
                {
                    config = new CuttingMainDat();
                }
            }
            // Reached with null both when the plugin file already existed and after the copy. Any
            // exception while loading falls back to an empty CuttingMainDat instead of failing.
            if (config == null)
            {
                try
                {
                    
                    config = RalvoDor.FileHelper.wjddx文件到对象<CuttingMainDat>(PluginFilePath());
                }
                catch (Exception)
                {
                    config = new CuttingMainDat();
                }
            }
            this.ShowData(config);
        }
        private void toNewButton_Click(object sender, EventArgs e)
        {
            if (!File.Exists(DefaultFilePath()))
            {
                MessageBox.Show(StringTable.StringTable.GetStringByToken(54214) + DefaultFilePath());
                return;
            }
            try
            {
                var conf = RalvoDor.FileHelper.wjddx文件到对象<CuttingMainDat>(DefaultFilePath());
                // The loaded data reaches the view only after the user confirms; declining leaves
                // the current view unchanged.
                if (RalvoDor.UiHelper.sfk是否框("实时写入" + DefaultFilePath()))
                {
                    ShowData(conf);
                    RalvoDor.UiHelper.qpk气泡框(fromFilesButton, "导入成功");

                }
            }
            catch (Exception)
            {
                RalvoDor.UiHelper.qpk气泡框(fromFilesButton, "导入失败");
            }
        }
        private void toClassFilesButton_Click(object sender, EventArgs e)
        {
            string path = RalvoDor.FileHelper.bcwj保存文件对话框(".dat", this.Text, "开发人员的配置文件命名格式不可更改请勿更改!!!", this.Text + RalvoDor.DatServices.get年月日时分秒文件名(System.DateTime.Now), "");
            // An empty string is treated as no file chosen, so nothing is written.
            if (path == "")
            {
                return;
            }
            if (RalvoDor.FileHelper.dxdwj对象到文件(this.CollectData(), path))
            {
                RalvoDor.UiHelper.qpk气泡框(toClassFilesButton, "该配置文件已保存，可以保存至该路径下的数据库连接配置文件.DAT文件！");
            }
            else
            {
                RalvoDor.UiHelper.qpk气泡框(toClassFilesButton, "保存文件出错");
            }
        }
        private void fromFilesButton_Click(object sender, EventArgs e)
        {
            var path = RalvoDor.FileHelper.dkwj打开文件对话框(StringTable.StringTable.GetStringByToken(37334) + this.Text + StringTable.StringTable.GetStringByToken(54282), this.Text, "开发人员的配置文件命名格式不可更改请勿更改!!!");
            // The try block is the whole body of this if, so an empty path skips loading and all
            // messages.
            if(path != "")
            try
            {
                var conf= RalvoDor.FileHelper.wjddx文件到对象<CuttingMainDat>(path);
                if (RalvoDor.UiHelper.sfk是否框("实时写入" + path))
                {
                    ShowData(conf);
                    RalvoDor.UiHelper.qpk气泡框(fromFilesButton, "导入成功");
                }
                
            }
            catch (Exception)
            {
                RalvoDor.UiHelper.qpk气泡框(fromFilesButton, "导入失败");
            }
        }
        public void ShowData(CuttingMainDat data)
        {
            this.configView.ObjToUI(data);
            
        }
        public CuttingMainDat CollectData()
        {
            return this.configView.UIToObj();
        }
        private void finishButton_Click(object sender, EventArgs e)
        {
            // When yz() returns false nothing happens and the form stays open.
            if(this.configView.yz())
            {
                // The result of SaveUserData is not checked, so the dialog closes even if the
                // write fails.
                SaveUserData();
                CuttingData = CollectData();
                this.Confirmed = true;
                this.Close();
                return;
            }
        }

        private void toDiyButton_Click(object sender, EventArgs e)
        {
            if (SaveUserData())
            {
                RalvoDor.UiHelper.qpk气泡框(toDiyButton, "进入该插件程序：" + PluginFilePath());
                return;
            }
            else
            {
                RalvoDor.UiHelper.qpk气泡框(toDiyButton,"保存配置失败" + PluginFilePath());
                return;
            }
        }

        /// <summary>
        /// Reports the helper's success flag so toDiyButton_Click can choose its message.
        /// </summary>
        public bool SaveUserData()
        {
            if (RalvoDor.FileHelper.dxdwj对象到文件(this.CollectData(), this.UserFilePath()))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void saveAsButton_Click(object sender, EventArgs e)
        {
            if (this.configView.yz())
            {
                SaveUserData();
                CuttingData = CollectData();
                // Same steps as finishButton_Click except for the flags, which are the only way a
                // caller can distinguish the two exits.
                Confirmed = false;
                CloseRequested = true;
                this.Close();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the hintLabel text and the form Text set here are later changed by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.finishButton = new System.Windows.Forms.Button();
            this.fromFilesButton = new System.Windows.Forms.Button();
            this.toClassFilesButton = new System.Windows.Forms.Button();
            this.configView = new RalvoDor._3输出.导航.MapForm.MapConfigView();
            this.toNewButton = new System.Windows.Forms.Button();
            this.toDiyButton = new System.Windows.Forms.Button();
            this.hintLabel = new System.Windows.Forms.Label();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.helpButton = new CoreUI.Cons.baseCon.HelpButtion();
            this.SuspendLayout();
            // 
            // finish
            // 
            this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right)));
            this.finishButton.Location = new System.Drawing.Point(1087, 708);
            this.finishButton.Name = "finish";
            this.finishButton.Size = new System.Drawing.Size(75, 41);
            this.finishButton.TabIndex = 1;
            this.finishButton.Text = "保存配置";            
            this.finishButton.UseVisualStyleBackColor = true;
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // fromFiles
            // 
            this.fromFilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.fromFilesButton.Location = new System.Drawing.Point(2, 708);
            this.fromFilesButton.Name = "fromFiles";
            this.fromFilesButton.Size = new System.Drawing.Size(69, 41);
            this.fromFilesButton.TabIndex = 2;
            this.fromFilesButton.Text = "读配置";
            this.fromFilesButton.UseVisualStyleBackColor = true;
            this.fromFilesButton.Click += new System.EventHandler(this.fromFilesButton_Click);
            // 
            // toClassFiles
            // 
            this.toClassFilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.toClassFilesButton.Location = new System.Drawing.Point(75, 708);
            this.toClassFilesButton.Name = "toClassFiles";
            this.toClassFilesButton.Size = new System.Drawing.Size(69, 41);
            this.toClassFilesButton.TabIndex = 3;
            this.toClassFilesButton.Text = "存配置";
            this.toClassFilesButton.UseVisualStyleBackColor = true;
            this.toClassFilesButton.Click += new System.EventHandler(this.toClassFilesButton_Click);
            // 
            // resInput403021
            // 
            this.configView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configView.Location = new System.Drawing.Point(2, 3);
            this.configView.Name = "resInput403021";
            this.configView.Size = new System.Drawing.Size(1171, 695);
            this.configView.TabIndex = 0;
            // 
            // toNew
            // 
            this.toNewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.toNewButton.Location = new System.Drawing.Point(148, 708);
            this.toNewButton.Name = "toNew";
            this.toNewButton.Size = new System.Drawing.Size(69, 41);
            this.toNewButton.TabIndex = 4;
            this.toNewButton.Text = "+新配置";
            this.toNewButton.UseVisualStyleBackColor = true;
            this.toNewButton.Click += new System.EventHandler(this.toNewButton_Click);
            // 
            // toDIY
            // 
            this.toDiyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.toDiyButton.Location = new System.Drawing.Point(223, 708);
            this.toDiyButton.Name = "toDIY";
            this.toDiyButton.Size = new System.Drawing.Size(49, 41);
            this.toDiyButton.TabIndex = 5;
            this.toDiyButton.Text = StringTable.StringTable.GetStringByToken(3316);
            this.toDiyButton.UseVisualStyleBackColor = true;
            this.toDiyButton.Click += new System.EventHandler(this.toDiyButton_Click);
            // 
            // label18
            // 
            this.hintLabel.ForeColor = Color.FromArgb(192,0,0);
            this.hintLabel.Location = new System.Drawing.Point(723, 721);
            this.hintLabel.Name = "label18";
            this.hintLabel.Size = new System.Drawing.Size(152, 15);
            this.hintLabel.TabIndex = 6;
            this.hintLabel.Text = "整个视图的窗口配置";
            this.hintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // 另存配置
            // 
            this.saveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.saveAsButton.Location = new System.Drawing.Point(967, 708);
            this.saveAsButton.Name = "另存配置";
            this.saveAsButton.Size = new System.Drawing.Size(113, 41);
            this.saveAsButton.TabIndex = 7;
            this.saveAsButton.Text = "另存配置";
            this.saveAsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveAsButton.UseVisualStyleBackColor = true;
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            // 
            // helpButtion1
            // 
            this.helpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helpButton.HelpCon = this.saveAsButton;
            this.helpButton.HelpText = "导航地图人大全视图窗口配置";
            this.helpButton.Location = new System.Drawing.Point(1053, 716);
            this.helpButton.Name = "helpButtion1";
            this.helpButton.Size = new System.Drawing.Size(24, 24);
            this.helpButton.TabIndex = 8;
            this.helpButton.Text = "helpButtion1";
            // 
            // CuttingConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1174, 760);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.saveAsButton);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.toDiyButton);
            this.Controls.Add(this.toNewButton);
            this.Controls.Add(this.fromFilesButton);
            this.Controls.Add(this.finishButton);
            this.Controls.Add(this.configView);
            this.Controls.Add(this.toClassFilesButton);
            this.Name = "StandardInfo";
            this.ShowInTaskbar = true;
            this.Text = "工作任务配置";
            this.ResumeLayout(false);

        }

        private RalvoDor._3输出.导航.MapForm.MapConfigView configView;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Button fromFilesButton;
        private System.Windows.Forms.Button toClassFilesButton;
        private System.Windows.Forms.Button toNewButton;
        private System.Windows.Forms.Button toDiyButton;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Button saveAsButton;
        private System.ComponentModel.IContainer components;
        private HelpButtion helpButton;
    }
}
