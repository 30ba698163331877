/*
 * A dialog that writes the query typed into the embedded TreeSearchForm as a text label onto each
 * selected object. The button handler is the only place that acts. An empty query deletes each
 * object's existing label. Any other query is upper-cased, and each object then has its label
 * deleted (when the query matches its coefficient), rewritten, or newly created on a derived
 * layer. Afterwards the handler reports counts, shows the affected layers, stores ResultText and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SkyGIS.Engine.CadDatOp;
using CadLayerCheck;
using TreeSearchForms;

namespace App.CadTextLabel
{
    class TextLabelForm : CoreUI.CenForm
    {
        /// <summary>
        /// Set just before closing from the button: empty for the delete path, otherwise the
        /// upper-cased query; stays null if the form closes any other way.
        /// </summary>
        public string ResultText;

        /// <summary>
        /// Assigned only by the second constructor; the button handler iterates it, so the
        /// parameterless constructor leaves clicking unusable.
        /// </summary>
        private List<ObjDat> EnsSel;
        private System.ComponentModel.IContainer components;
        private TreeSearchForm TB;
        private Button simpleButton1;
        private CoreUI.SkyPanel titlePanel;
        private Label titleLabel;

        public TextLabelForm()
        {
            InitializeComponent();
        }

        public TextLabelForm(string KuoZhanMing, List<ObjDat> EnsSel)
        {
            InitializeComponent();

            this.EnsSel = EnsSel;

            TB.ApplyFilter(KuoZhanMing);

            // EnsSel must be non-null here because its Count is formatted into the title.
            TB.SetTitle(string.Format(StringTable.StringTable.GetStringByToken(80248), EnsSel.Count));
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            string gs = TB.GetLastQuery().Trim();

            if (gs == "")
            {
                foreach (ObjDat fw in EnsSel)
                {
                    List<ObjDat> objs = fw.body.GetObjRef(StringTable.StringTable.GetStringByToken(20556)).objs;
                    if (objs.Count == 0) continue;

                    // Only the first referenced entity per object is removed; objects without one
                    // are skipped.
                    Entity strSE = SkyGIS.o.GetEn_(objs[0].en.Id, OpenMode.ForWrite);
                    if (null != strSE)
                    {
                        SkyGIS.o.DelEn_(strSE as DBText);
                    }
                }

                ResultText = gs;
                Close();
                return;
            }

            gs = gs.ToUpper();
            int deleted = 0;
            List<string> layers = new List<string>();

            foreach (ObjDat fw in EnsSel)
            {
                ObjDat a当前物体 = fw;
                // Every processed object adds its layer name, even when no text is created, so all
                // their derived layers are shown at the end.
                string layname = a当前物体.en.Layer + StringTable.StringTable.GetStringByToken(3380) + LayerCheckForm.FirstLayerSuffix;
                layers.Add(layname);

                string coefficient = StringTable.StringTable.GetStringByToken(6918);
                // The string-table default is replaced by building.mjxs面积系数 when the lookup by
                // CASS码_完整 finds a building.
                RalvoDor.jzw建筑物 building = RalvoDor.AppHost.AppContext.jz建筑.Get取建筑物(a当前物体.zd.CASS码_完整);
                if (building != null)
                {
                    coefficient = building.mjxs面积系数;
                }

                if (string.Equals(coefficient, gs, StringComparison.OrdinalIgnoreCase))
                {
                    List<ObjDat> oldObjs = a当前物体.body.GetObjRef(StringTable.StringTable.GetStringByToken(20556)).objs;
                    if (oldObjs.Count != 0)
                    {
                        SkyGIS.o.DelEn_(SkyGIS.o.GetEn_(oldObjs[0].en.Id, OpenMode.ForWrite));
                    }
                    // Counted even when the object had no label to delete.
                    deleted++;
                    continue;
                }

                List<ObjDat> dbobjs = a当前物体.body.GetObjRef(StringTable.StringTable.GetStringByToken(20556)).objs;
                if (dbobjs.Count != 0)
                {
                    Entity en = SkyGIS.o.GetEn_(dbobjs[0].en.Id, OpenMode.ForWrite);
                    if (en != null)
                    {
                        (en as DBText).TextString = gs;
                    }
                    continue;
                }

                // The layer is created before the new text is assigned to it.
                SkyGIS.o.d.layer.CreateLayer_(new string[] { layname });

                ObjDat text = ObjDat.CreateDBText((DBText t) =>
                {
                    t.Layer = layname;
                    t.Position = new Point3d(a当前物体.ver.z质心最佳点.x, a当前物体.ver.z质心最佳点.y, 0d);
                    t.TextString = gs;
                    t.Height = 0.2;
                });

                // Position sets the insertion point, so the text is moved to put its bounding-box
                // centre on the object's point.
                LanriNex.MatrixOp.MoveToPoint(text.en, text.ver.box.CenV3d, a当前物体.ver.z质心最佳点, false);
                // Registering the text under the key lets later runs find it through GetObjRef, to
                // update or delete it.
                a当前物体.body.Add(StringTable.StringTable.GetStringByToken(20556), text);
            }

            // Reports the full selection count, not only the labels written.
            SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(80288), EnsSel.Count));

            if (deleted != 0)
            {
                SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(80328), deleted));
            }

            ResultText = gs;
            // Objects sharing a layer yield identical names, so duplicates are removed before the
            // layers are shown.
            layers = RalvoDor.DatServices.sc删除重复<string>(layers, new RalvoDor.DatServices.一参数<string>(t => t));

            RalvoDor.cad.图层.显示(layers.ToArray());
            Close();
        }

        private void TB_Load(object sender, EventArgs e)
        {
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
            this.TB = new TreeSearchForm();
            this.simpleButton1 = new Button();
            this.titlePanel = new CoreUI.SkyPanel();
            this.titleLabel = new Label();
            this.titlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TB
            // 
            this.TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TB.Location = new System.Drawing.Point(12, 65);
            this.TB.Name = StringTable.StringTable.GetStringByToken(8472);
            this.TB.Size = new System.Drawing.Size(522, 291);
            this.TB.TabIndex = 8;
            this.TB.Load += new EventHandler(this.TB_Load);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.simpleButton1.Location = new System.Drawing.Point(459, 366);
            this.simpleButton1.Name = StringTable.StringTable.GetStringByToken(1462);
            this.simpleButton1.Size = new System.Drawing.Size(75, 36);
            this.simpleButton1.TabIndex = 9;
            this.simpleButton1.Text = StringTable.StringTable.GetStringByToken(80410);
            this.simpleButton1.UseVisualStyleBackColor = true;
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
            // 
            // titlePanel
            // 
            this.titlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titlePanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.titlePanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
            this.titlePanel.Controls.Add(this.titleLabel);
            this.titlePanel.Location = new System.Drawing.Point(12, 12);
            this.titlePanel.Name = StringTable.StringTable.GetStringByToken(4210);
            this.titlePanel.Size = new System.Drawing.Size(522, 47);
            this.titlePanel.TabIndex = 10;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(7, 12);
            this.titleLabel.Name = StringTable.StringTable.GetStringByToken(5902);
            this.titleLabel.Size = new System.Drawing.Size(497, 24);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = StringTable.StringTable.GetStringByToken(80418);
            // 
            // TextLabelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 410);
            this.Controls.Add(this.titlePanel);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.TB);
            this.Name = StringTable.StringTable.GetStringByToken(80596);
            this.Text = StringTable.StringTable.GetStringByToken(19580);
            this.titlePanel.ResumeLayout(false);
            this.titlePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
