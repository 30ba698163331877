/*
 * Holds a hidden group of advanced commands. Two of them check a password and then open modal
 * editors for the field structure and the attribute dictionary. cfcf sends the selected "矿权范围"
 * polygons to a server over zmq and waits for the reply while pumping the UI. It then groups the
 * returned records onto new layers as polylines with attributes. cftj runs overlap checks on the
 * objects selected by the name "cfcf", which is the prefix of the layers cfcf creates, and shows
 * the results in the shared error list.
 */
using System;
using System.Collections.Generic;
using SkyGIS.Engine;
using SkyCADEngine.SkyZmq;
using SkyNet;
using System.Windows.Forms;
using Records;
using System.Diagnostics;
using SkyGe.GisBase;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using RecordLists;
using RecordExport;
using Geometry;
using CadastreEditor;
using DictionaryEditor;
using PasswordPrompt;
using CadDataOps;

namespace RalvoDor
{
    [功能组(图标 = "资源\\模块.png", 功能名称 = "系统高级配置", 排序 = 5, 是否隐藏 = true)]
    public class 系统高级配置
    {
        #region 普通基础功能
        [功能(图标 = "资源\\功能.png", 功能名称 = "1、配置字段表结构", 排序 = 1, 默认命令 = "x3")]
        public void 字段结构配置()
        {
            // If the password check fails, the command returns without opening the editor.
            if (!PasswordForm.IsAllowed())
            {
                return;
            }
            new ParcelEditForm(AppHost.zd字段, null).ShowDialog();
        }
        [功能(图标 = "资源\\功能.png", 功能名称 = "2、属性字典配置", 排序 = 2, 默认命令 = "x4")]
        public void 属性字典配置()
        {
            if (!PasswordForm.IsAllowed())
            {
                return;
            }
            new DictionaryEditorForm().ShowDialog();
        }


        [功能(图标 = "资源\\功能.png", 功能名称 = "cfcf", 排序 = 3, 默认命令 = "cfcf")]
        public void cfcf()
        {
            // okmsg stays null until the reply callback assigns the server data, and the wait loop
            // below tests for that.
            string okmsg = null;

            ObjectRecordList team = new ObjectRecordList(SkyGIS.o.e.sel.SelectObjsPolAll_("矿权范围"));

            zmq身份 zmqUserShenfen = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
            zmqUserShenfen.其他信息 = team.JoinRecords();
            zmqUserShenfen.m1 = "获取指定坐标系统";
            zmqUserShenfen.m2 = "xmsjcfcf";

            SkyCADEngine.SkyZmq.zmq.msg.SendObject(zmqUserShenfen, (RequestType)15,
                new SkyClient.receiveFun(
                  delegate (MsgDat msg) { okmsg = msg.dat; }));

            Stopwatch sw = new Stopwatch();
            sw.Start();

            long lastTick = 0;
            int percent = 1;

            // The loop waits for at most zmq.msg.等待毫秒 ms, and DoEvents keeps the form responsive
            // while the reply is pending. The percentage only counts elapsed seconds: after about
            // 3 s it reads 3%, whatever the real progress.
            while (okmsg == null && sw.ElapsedMilliseconds < SkyCADEngine.SkyZmq.zmq.msg.等待毫秒)
            {
                System.Windows.Forms.Application.DoEvents();
                if (sw.ElapsedMilliseconds - lastTick > 1000)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format("叠加{0}%：  矿权范围 - 众茂矿权", percent));
                    percent++;
                    lastTick = sw.ElapsedMilliseconds;
                }
                Application.DoEvents();
            }
            sw.Stop();

            // On a timeout, or on a reply with fewer than two '&'-separated parts, the command
            // ends silently and creates nothing.
            if (okmsg == null || okmsg.Split('&').Length < 2)
            {
                return;
            }

            // Two records fall into the same group when their FirstValue matches after the last
            // two characters are dropped, so "X01" and "X02" both reduce to "X". A FirstValue
            // shorter than two characters would make Substring throw.
            List<List<AttributeRecord>> datlist = DatServices.fz分组(new RecordList(okmsg).Records,
                delegate (AttributeRecord a, AttributeRecord b)
                {
                    return a.FirstValue.Substring(0, a.FirstValue.Length - 2) == b.FirstValue.Substring(0, b.FirstValue.Length - 2);

                });

            List<string> errorlist = new List<string>();
            foreach (List<AttributeRecord> item in datlist)
            {
                // Each group's layer is named from its first record, with any "_3级" or "_2级"
                // removed.
                string tname = "cfcf众茂_" + item[0].FirstValue.Replace("_3级", "").Replace("_2级", "");
                errorlist.Add(tname);
                SkyGIS.o.d.layer.CreateLayer1_(tname, string.Format("共计{0}个;  注记", item.Count), CoreSYS.ListHelper.GetRandomColor(100));
                // The layer is cleared after it is created, so running the command again replaces
                // earlier results.
                SkyGIS.o.d.layer.GetLayer(tname).Clear_();
            }

            SkyGIS.o.d.layer.SetAllLaysVis(true);
            SkyGIS.o.d.layer.SetLayerVis(false, errorlist);

            // index counts groups from 1. It picks the colour as index % 9, so group 9 gets colour
            // 0, and it sets every object's tag text in that group.
            int index = 1;

            List<ObjDat> newobjs = new List<ObjDat>();

            foreach (List<AttributeRecord> item1 in datlist)
            {
                string name = "cfcf众茂_" + item1[0].FirstValue.Replace("_3级", "").Replace("_2级", "");
                foreach (AttributeRecord ddd in item1)
                {
                    List<BoundaryPoint> vlist = new List<BoundaryPoint>();

                    foreach (CoordinatePair cds in ddd.Header.Points)
                    {
                        vlist.Add(new BoundaryPoint(cds.X, cds.Y));
                    }
                    ObjDat datm = ObjDat.CreatePolyline_(vlist, index % 9, name, true);
                    datm.zd.SetZDvalue("名称", ddd.FirstValue, true, false, CADCode.GBK);

                    // SecondValue holds space-separated "key:value" pairs. Pieces that do not
                    // split into exactly two parts are skipped.
                    foreach (string s1 in ddd.SecondValue.Split(' '))
                    {
                        string[] s2 = s1.Split(':');
                        if (s2.Length == 2)
                        {
                            datm.zd.SetZDvalue(s2[0], s2[1], true, false, CADCode.GBK);
                        }
                    }

                    datm.zd.SetZDvalue("权利人", ddd.ThirdValue, true, false, CADCode.GBK);
                    datm.zd.SetZDvalue("面积", ddd.FourthValue, true, false, CADCode.GBK);
                    datm.zd.SaveObjZD_();

                    datm.tagText = index.ToString();

                    newobjs.Add(datm);
                }
                index++;
            }
            // Reloads all CAD tables so the new objects and fields show up.
            cad.sc("reloadAllCadTbl");
        }
        [功能(图标 = "资源\\功能.png", 功能名称 = "cfcf", 排序 = 4, 默认命令 = "cftj")]
        public void cftj()
        {
            List<ObjDat> objs = SkyGIS.o.e.sel.SelectObjsPolAll_("cfcf");
            // Compares the list against itself, marking results with the "lantevio" tag that
            // CheckOverlaps below also receives.
            ObjListExtensions.MarkOverlappingBoxes(objs, objs, "lantevio", 100, 0.01, true);


            NodeItem error1 = null;
            NodeItem error2 = null;
            NodeItem error3 = null;
            TopologyRules.CadCheckRules.CheckOverlaps(objs, 0.01, out error1, out error2, out error3, new string[] { "lantevio" });

            // The list is cleared first so results from an earlier run are not mixed in. Then the
            // three result nodes are added.
            ViewCon.errorList.Clear();

            ViewCon.errorList.Add(error1);
            ViewCon.errorList.Add(error2);
            ViewCon.errorList.Add(error3);

            // The summary pop-up is suppressed when fw1_不弹出汇总提示框 is set.
            ViewCon.isShowMsg = !AppHost.AppContext.fw1_不弹出汇总提示框;
            ViewCon.MsgText = $"统计完成！共计{objs.Count}个";
            ViewCon.Show("提示", "句读");

        }
        #endregion  
    }
}
