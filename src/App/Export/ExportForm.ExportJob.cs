/*
 * Nested helpers of ExportForm for the vector-format export. ExportJob reads parcels from the
 * topology check results and registers each parcel object by id in PolygonGroupService. It then
 * asks for confirmation, queries the objects back and rebuilds the parcel list from them before
 * passing control to PackageProject. Callbacks keeps static delegate slots plus small instance
 * methods that write messages, compare parcels and filter strings. The two matcher classes compare
 * a string with one stored value, and LayerExportState carries a single layer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

using Autodesk.AutoCAD.Runtime;



namespace App.Export {
    /// <summary>
    /// 矢量数据格式转换
    /// </summary>
    internal partial class ExportForm : CoreUI.TitleCenForm {

        /// <summary>
        /// Holds the export target folder, package name and hash list for one run; Owner supplies
        /// PackageProject.
        /// </summary>
        private sealed class ExportJob {
            public ExportForm Owner;
            public string saveDir;
            public string name;
            public List<string> md5s;

            internal void ExportObjects() {
                // A null result from ProcessParcels ends the export with no message.
                if (PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector.ProcessParcels(true, true) == null) {
                    return;
                }

                List<LandParcels.ParcelBuilding> a = PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector.Parcels;
                List<Entity> entities = new List<Entity>();
                // A fresh dictionary each run drops entries from earlier runs; Add throws if two
                // parcel objects share the same OldId string.
                PolygonGrouping.PolygonGroupService.ObjectsById = new Dictionary<string, SkyGIS.Engine.CadDatOp.ObjDat>();
                for (int i = 0; i < a.Count; i++){
                    SkyGIS.Engine.CadDatOp.ObjDat t = a[i].ParcelObject;
                    // The parcel is stored on its object so it can be recovered from the ObjDat
                    // items the query returns.
                    t.tag4 = a[i];
                    PolygonGrouping.PolygonGroupService.ObjectsById.Add(t.en.ObjectId.OldId.ToString(), t);
                    entities.Add(t.en);
                    // Until the list is rebuilt below, each slot holds an empty placeholder
                    // parcel.
                    a[i] = new LandParcels.ParcelBuilding();
                }

                // Declining writes a message to the editor and stops before any query or
                // packaging.
                if (!PolygonGrouping.PolygonGroupService.RequestConfirmation(entities, StringTable.StringTable.GetStringByToken(27190))) {
                    RalvoDor.cad.sc(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
                    return;
                }

                List<SkyGIS.Engine.CadDatOp.ObjDat> cadDatQuary = PolygonGrouping.PolygonGroupService.QueryObjDatsByIds(entities, StringTable.StringTable.GetStringByToken(27190));
                // If any entity has no queried object, for example 5 entities but 4 results, a
                // message box is shown and nothing is packaged.
                if (cadDatQuary.Count != entities.Count) {
                    MessageBox.Show(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054)));
                    return;
                }
                // The list is refilled in query-result order; the as cast yields null for a tag4
                // that is not a ParcelBuilding.
                a.Clear();
                foreach (SkyGIS.Engine.CadDatOp.ObjDat t in cadDatQuary) {
                    a.Add(t.tag4 as LandParcels.ParcelBuilding);
                }

                // md5s is passed by ref, so PackageProject may replace this job's list.
                Owner.PackageProject(saveDir, name, PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector.Parcels, RalvoDor.AppHost.AppContext.zbx_按村输出, RalvoDor.AppHost.AppContext.zbx_按宗输出, ref md5s);
            }
        }

        private sealed class Callbacks {
            /// <summary>
            /// The static fields are delegate slots; Instance is the single object whose methods
            /// can be bound to them.
            /// </summary>
            public static readonly Callbacks Instance = new Callbacks();
            public static LanriNex.Engine.Exp.SleepRun.RunFun RunFirst;
            public static LanriNex.Engine.Exp.SleepRun.RunFun RunSecond;
            public static Func<string, bool> TextFilter;
            public static RalvoDor.DatServices.二参数<LandParcels.ParcelBuilding> TwoArgHandler;
            public static CoreSYS.ThreadTask<CadLabeling.CadLabelTag>.TaskOKEvent TaskOkFirst;
            public static CoreSYS.ThreadTask<CadLabeling.CadLabelTag>.TaskOKEvent TaskOkSecond;
            public static CoreSYS.ThreadTask<CadLabeling.CadLabelTag>.TaskOKEvent TaskOkThird;
            public static RalvoDor.DatServices.一参数<string> OneArgHandler;
            public static Func<string, bool> FirstFilter;
            public static Func<string, bool> SecondFilter;

            internal void ShowSteepOne() {
                CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(210));
            }

            internal void ShowSteepTwo() {
                CoreSYS.Steep.SteepShow(StringTable.StringTable.GetStringByToken(210));
            }

            internal bool MatchesUpperCaseKey(string t) {
                // Only the GetKZM result is upper-cased, so the match relies on the token 84010
                // string already being upper case.
                return CoreSYS.OSEnvironment.GetKZM(t).ToUpper() == StringTable.StringTable.GetStringByToken(84010);
            }

            internal bool SameIdAs(LandParcels.ParcelBuilding a, LandParcels.ParcelBuilding b) {
                // Two parcels count as the same when their DetailText strings are equal by ordinal
                // comparison.
                return a.DetailText == b.DetailText;
            }

            internal void WriteSelectMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            internal void WriteLogMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            internal void WriteTextMessage(string t) {
                SkyGIS.o.e.sel.OutMsg(t);
            }

            internal object ReturnText(string t) {
                return t;
            }

            internal bool IsNotEmpty(string t) {
                // A null string passes, since null is not equal to "".
                return t != "";
            }

            internal bool HasText(string t) {
                return t != "";
            }
        }

        private sealed class ExpectedMatcher {
            /// <summary>
            /// Ordinal equality; a null ExpectedText matches only a null input.
            /// </summary>
            public string ExpectedText;

            internal bool MatchesExpected(string t) {
                return t == ExpectedText;
            }
        }

        private sealed class TextMatcher {
            public string TextValue;

            internal bool MatchesText(string t) {
                return t == TextValue;
            }
        }

        private sealed class LayerExportState {
            /// <summary>
            /// Carries one layer reference for a layer export step.
            /// </summary>
            public SkyGe.GisVer.Lay Layer;
        }
    }
}
