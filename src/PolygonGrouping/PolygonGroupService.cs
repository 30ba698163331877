/*
 * Sends the selected entities as a request message and waits for a reply, then either checks that
 * reply against an activation dialog or turns it into a list of ids looked up in a shared table.
 * The shared table, ObjectsById, is filled by GroupPolygonObjects, so QueryObjDatsByIds only finds
 * objects from the last grouping run. GroupPolygonObjects expands each polygon group into its
 * member objects and removes duplicates. It then builds one merged representative object per group
 * of two or more members and returns the entities of the merged and standalone objects.
 */
using System.Collections.Generic;
using System.Linq;
using LanriNex;
using SkyNet;
using SkyGIS.Engine.CadDatOp;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using GeoAPI.Geometries;
using LanriNex.Engine.CadDatOp;
using SkyGIS.Engine;
using CoreSYS;

namespace PolygonGrouping
{
    class PolygonGroupService
    {
        /// <summary>
        /// Keyed by id_Entity; it holds both standalone objects and merged group representatives,
        /// but not the members folded into a representative.
        /// </summary>
        public static Dictionary<string, ObjDat> ObjectsById = new Dictionary<string, ObjDat>();


        public static bool RequestConfirmation(List<Entity> ents, string a)
        {
            string okmsg = null;
            // The send callback stores the reply text, and the wait loop below ends as soon as
            // okmsg is non-null.
            void okm(MsgDat msg) {
                okmsg = msg.dat;
            }
            RecordExport.ObjectRecordList recordList = new RecordExport.ObjectRecordList(ents);

            DrawingExports.DrawingExport rs = null;


            SkyNet.zmq身份 b = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
            b.其他信息 = recordList.JoinRecords();
            b.m1 = a;
            b.m2 = StringTable.StringTable.GetStringByToken(3556);
            SkyCADEngine.SkyZmq.zmq.msg.SendObject(b, RequestType.选择检查, okm);

            Stopwatch sw = new Stopwatch();
            sw.Start();
            long tim = 0;
            int aa = 1;
            // Pumps UI messages while waiting, up to 等待毫秒 milliseconds; once more than 1000 ms
            // pass since the last notice, a counter is printed, e.g. ",1" at about 1 s and ",2" at
            // about 2 s.
            while (okmsg == null && sw.ElapsedMilliseconds < SkyCADEngine.SkyZmq.zmq.msg.等待毫秒)
            {
                Application.DoEvents();
                if (sw.ElapsedMilliseconds - tim > 1000)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(CoreSYS.Language.en.传送数据等待 + ",{0}", aa));
                    aa++;
                    tim = sw.ElapsedMilliseconds;
                }

                Application.DoEvents();

            }


            sw.Stop();
            // No reply before the timeout counts as not confirmed.
            if (okmsg == null) return false;


            rs = new DrawingExports.DrawingExport(okmsg);

            // An empty Title or Footnote means the reply is not a usable export, so the raw reply
            // text is shown to the user instead.
            if (rs.Title == "" || rs.Footnote == "")
            {
                MessageBox.Show(okmsg);
                return false;
            }

            // A non-positive Height means no dialog is needed and the check passes at once.
            if (rs.Height <= 0)
                return true;



            // The result then depends only on whether the dialog ends with Activated set.
            ActivationUI.ActivationForm f = new ActivationUI.ActivationForm(rs, recordList, b.m1);
            f.ShowDialog();


            if (f.Activated)
                return true;

           
            
            return false;

        }

        public static List<Entity> GroupPolygonObjects(List<ObjDat> objDats, out List<ObjDat> newobjdats, bool rs = false)
        {

            // A fresh dictionary on every call, so ids from the previous grouping are discarded.
            ObjectsById = new Dictionary<string, ObjDat>();

            newobjdats = new List<ObjDat>();

            
            List<ObjDat> allObjs = new List<ObjDat>();

            // A grouped object contributes all of its group's members instead of itself.
            foreach (ObjDat obj in objDats)
            {

                if (obj.PolsGroup != null)
                {
                    var objs = obj.PolsGroup.GetGroupObjdats_(true);



                    allObjs.AddRange(objs);
                }
                else
                {
                    allObjs.Add(obj);
                }
            }


            int ppp = 0;
            // Removes duplicates by entity OldId; objects with no entity get a running counter as
            // their key instead.
            allObjs = allObjs.Distinct(t =>
            {
               
                if (t.en != null)
                {
                    return t.en.ObjectId.OldId;
                }
                ppp++;
                return ppp;
            }).ToList();
            ///集合分组。


            List<ObjDat> objetss = new List<ObjDat>();
            List<ObjDat> ndobjs = new List<ObjDat>();

            foreach (ObjDat o in allObjs)
            {
                if (o.PolsGroup == null)
                {
                    ndobjs.Add(o);
                    // Dictionary.Add throws if an id_Entity is already registered.
                    ObjectsById.Add(o.id_Entity, o);
                }
                else
                {

                    objetss.Add(o);
                    
                }
            }

            // Members are grouped by comparing their PolsGroup values with ==.
            var listfenzu = objetss.FenZu((x, y) => x.PolsGroup == y.PolsGroup);

            ///查找分组。




            for (int b = 0; b < listfenzu.Count; b++)
            {



                List<ObjDat> fenzu = listfenzu[b];

                // A one-member group is treated like an ungrouped object and gets no merged
                // representative.
                if (fenzu.Count == 1)
                {
                    ObjectsById.Add(fenzu[0].id_Entity, fenzu[0]);
                    ndobjs.Add(fenzu[0]);
                    continue;
                }



                ObjDat fm = fenzu[0];

                // The polygons for the whole group are read through the first member's entity.
                var pd = SkyGIS.o.d.gop.GetPols(fm.en.ObjectId);


                PolsDat pl = new PolsDat(pd, fenzu);


                foreach (var v in pl.pol)
                {
                    // Top-level polygon owners get level 1 and their bodies get level 2; a body
                    // set here stays 2 unless a later outer polygon resets it.
                    v.obj.PolDat_Level = 1;

                    foreach (var v2 in v.GetAllBodys())
                    {
                        v2.obj.PolDat_Level = 2;
                    }
                }

                // The first object returned by PolsDat becomes the group's representative; the
                // other members are linked to it through parObj below.
                ObjDat nobj = pl.GetObjDatForSheelToNei()[0];


                nobj.ReadZD_(true);
                nobj.ReadVer_(true);
                nobj.ReadDatLab(true);
                // Saves the label and zd read from the representative before zd is replaced by the
                // group's shared one.
                nobj.codeLab = nobj.Lab;

                nobj.codeZD = nobj.zd;
                nobj.pols = pd;
                nobj.PolDat = pl;
                
                foreach (var v in pl.dats)
                {
                    v.PolDat = pl;
                }




                nobj.ver.Setg_(null);
                // If the group's zd has extended data, it wins; otherwise the representative's
                // xdat is copied into it. In both cases nobj.zd ends up as the group's zd object.
                if (nobj.PolsGroup.zd.xdat.Count != 0)
                {
                    nobj.zd = nobj.PolsGroup.zd;
                }
                else
                {
                    nobj.PolsGroup.zd.xdat = nobj.zd.xdat;
                    nobj.zd = nobj.PolsGroup.zd;
                }



                // The label is read again because zd has just changed.
                nobj.ReadDatLab(true);
                nobj.PolsObjDats = fenzu;
                nobj.zd.obj = nobj;

                newobjdats.Add(nobj);



                ObjectsById.Add(nobj.id_Entity, nobj);

                nobj.ver.box.polDat = pl;
                foreach (ObjDat v2 in pl.dats)
                {
                    v2.parObj = nobj;
                }

            }

            var retEnts = new List<Entity>();

            // Merged representatives come first in the result, then standalone objects.
            foreach(ObjDat nob in newobjdats)
            {
                retEnts.Add(nob.en);
            }
            foreach (ObjDat nob in ndobjs)
            {
                retEnts.Add(nob.en);
            }


            return retEnts;




           
        }

        /// <summary>
        /// Uses the same request-and-wait pattern as RequestConfirmation, but with a different
        /// string token, and reads the reply as a list of ids.
        /// </summary>
        public static List<ObjDat> QueryObjDatsByIds(List<Entity> ents,string a)
        {
            string okmsg = null;
            void okm(MsgDat msg)
            {
                okmsg = msg.dat;
            }
            RecordExport.ObjectRecordList recordList = new RecordExport.ObjectRecordList(ents);

            SkyNet.zmq身份 b = LanriNex.MainUI.MainUI.Buy.BuyView.Getzmq身份("");
            b.其他信息 = recordList.JoinRecords();
            b.m1 = a;
            b.m2 = StringTable.StringTable.GetStringByToken(27190);
            SkyCADEngine.SkyZmq.zmq.msg.SendObject(b, RequestType.选择检查, okm);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            long tim = 0;
            int aa = 1;
            while (okmsg == null && sw.ElapsedMilliseconds < SkyCADEngine.SkyZmq.zmq.msg.等待毫秒)
            {
                Application.DoEvents();
                if (sw.ElapsedMilliseconds - tim > 1000)
                {
                    SkyGIS.o.e.sel.OutMsg(string.Format(CoreSYS.Language.en.传送数据等待 + ",{0}", aa));
                    aa++;
                    tim = sw.ElapsedMilliseconds;
                }

                Application.DoEvents();

            }


            sw.Stop();
            // On timeout, an empty list is returned rather than null.
            if (okmsg == null) return new List<SkyGIS.Engine.CadDatOp.ObjDat>();


            TextJoining.StringJoiner rt = new TextJoining.StringJoiner(okmsg);

            List<SkyGIS.Engine.CadDatOp.ObjDat> objdats = new List<SkyGIS.Engine.CadDatOp.ObjDat>();


            foreach (string v in rt.Items)
            {
               
                // Ids not present in ObjectsById, for example ids from before the last
                // GroupPolygonObjects call, are skipped silently.
                if (ObjectsById.TryGetValue(v, out var obj))
                {
                    objdats.Add(obj);
                }
            }

            return objdats;



        }

       
    }
}
