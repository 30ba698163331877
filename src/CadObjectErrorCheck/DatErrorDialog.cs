/*
 * Collects line objects from two configured layer groups, checks them for crossings and short ends
 * against each other, and shows the four result groups in a shared error view that has a re-check
 * button. ShowErrorReport may first ask for settings, then reads the vertices and attributes of
 * each object, splits the second group into closed and open lines, and may filter the open lines
 * by code prefix. Results go through the static ViewCon.errorList. The button queues cmd_检查, which
 * closes the current view inside a read-write transaction and reruns the report without the
 * settings form, so view must already be set by an earlier ShowErrorReport call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanriNex.Engine.DatError;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using RalvoDor;
using LanriNex;
using CadDataOps;
using TopologyRules;
using CoreDialogs;

namespace CadObjectErrorCheck
{
    class DatErrorDialog
    {
        ViewCon view;
        Button btn检查;

        public void ShowErrorReport(bool isShowSet = true)
        {
            // The form is created even when isShowSet is false, because its Text is still used for
            // the view title when the view opens.
            var m = new ValueInputForm();
            if (isShowSet)
            {
                m.ShowDialog();
                // Cancelling the settings form returns before any objects are read or any check
                // runs.
                if (!m.Confirmed)
                    return;
            }

            var lines_qsx_竖 = SkyGIS.o.GetAllObjs_(AppHost.AppContext.layer_qs.ToList().ToArray());
            var lines_jzx_竖 = SkyGIS.o.GetAllObjs_(AppHost.AppContext.layer_fw.ToList().ToArray());

            var qsx = new List<ObjDat>();
            ObjListExtensions.ForEachWithProgress(lines_qsx_竖, StringTable.StringTable.GetStringByToken(23720), obj =>
            {
                if (obj.type.typeCAD == CadObjType.直线集合)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    qsx.Add(obj);
                }
            }, 100, true);

            var fws = new List<ObjDat>();
            var fss = new List<ObjDat>();
            ObjListExtensions.ForEachWithProgress(lines_jzx_竖, StringTable.StringTable.GetStringByToken(14612), obj =>
            {
                if (obj.type.typeCAD == CadObjType.直线集合)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    // Closed polylines go to fws as enclosures; open polylines and single lines
                    // both go to fss as the lines checked against them.
                    if (obj.ver.isClosed)
                    {
                        // 封闭
                        fws.Add(obj);
                    }
                    else
                    {
                        fss.Add(obj);
                    }
                }
                else if (obj.type.typeCAD == CadObjType.直线)
                {
                    obj.ReadVer_(false);
                    obj.ReadZD_(false);
                    fss.Add(obj);
                }
            }, 100, true);

            var lines_fss = fss;
            // Filtering happens only when the code setting is not blank and differs from one token
            // string. Codes are split on commas without trimming, so with "A,B" only lines whose
            // CASS码_前缀 is exactly A or B stay.
            if (AppHost.AppContext.fw不到位交叉实体代码.Trim() != ""
                && AppHost.AppContext.fw不到位交叉实体代码 != StringTable.StringTable.GetStringByToken(29766))
            {
                var codes = AppHost.AppContext.fw不到位交叉实体代码.Split(new char[] { ',' }).ToList();
                lines_fss = fss.Where(t => codes.Where(x => x == t.zd.CASS码_前缀).Count() != 0).ToList();
            }

            // Both object groups are checked against the same filtered open lines, once for
            // crossings and once for short ends.
            NodeItem isc_封闭 = CadCheckRules.CheckCrossingLines(fws, lines_fss, true, StringTable.StringTable.GetStringByToken(46100));
            NodeItem isc = CadCheckRules.CheckCrossingLines(qsx, lines_fss, false, StringTable.StringTable.GetStringByToken(46130));
            NodeItem isc_封闭不足 = CadCheckRules.CheckUndershoots(fws, lines_fss, string.Format(StringTable.StringTable.GetStringByToken(46162), AppHost.AppContext.fw不到位延长距离));
            NodeItem isc_不足 = CadCheckRules.CheckUndershoots(qsx, lines_fss, string.Format(StringTable.StringTable.GetStringByToken(46202), AppHost.AppContext.fw不到位延长距离));

            // errorList is static, so clearing it drops results left by any earlier run before the
            // new four are added.
            ViewCon.errorList.Clear();
            var rst = new List<NodeItem>() { isc_封闭, isc, isc_封闭不足, isc_不足 };
            ViewCon.errorList.AddRange(rst);
            ViewCon.isShowMsg = false;

            // All layers are hidden first, so only the two checked layer groups stay visible.
            cad.图层.隐藏(cad.图层.名称集.ToArray());

            List<string> layers = new List<string>();
            layers.AddRange(AppHost.AppContext.layer_fw);
            layers.AddRange(AppHost.AppContext.layer_qs);
            cad.图层.显示(layers.ToArray());

            // A new button is built on each run, since each run opens a new view.
            btn检查 = new Button();
            btn检查.Width = 64;
            btn检查.Text = StringTable.StringTable.GetStringByToken(3332);
            btn检查.Click += btn检查_Click;
            view = ViewCon.Show(m.Text + StringTable.StringTable.GetStringByToken(15144), "", new Control[] { btn检查 });
        }

        private void btn检查_Click(object sender, EventArgs e)
        {
            SkyGIS.o.RunCmdT_One(new CmdFun(cmd_检查));
        }

        public DatErrorDialog()
        {
        }

        private void cmd_检查(object arg)
        {
            TransactionHost.读写(t =>
            {
                // The old window is closed before ShowErrorReport opens its replacement.
                view.Winx.Close();
                ShowErrorReport(false);
            });
        }
    }
}
