/*
 * Holds the instance methods that the cutting panel uses as delegates. ShowCuttingPanel collects
 * parcels from the topology-check results and indexes each parcel object by entity id. It asks for
 * confirmation, checks that the query returns every selected entity, and rebuilds the parcel list
 * in query order before it creates and docks the panel. The remaining methods are small
 * predicates, comparers and counters over ParcelBuilding and TreeNode values, plus two wrappers
 * that run a CAD command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using LandParcels;
using PolygonGrouping;
using BuildingFloors;

namespace App.CadDatErrors
{
    internal partial class CuttingPanel : UserControl
    {
        [Serializable]
        private sealed partial class DelegateCache
        {
            internal void ShowCuttingPanel()
            {
                var builder = PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector.ProcessParcels(true, false);
                // A null builder means no parcels were produced, so no panel is shown.
                if (builder == null) return;

                // Indexing runs before Parcels is read.
                builder.IndexObjects();
                List<ParcelBuilding> listObj = builder.Parcels;
                List<Entity> csEntitys = new List<Entity>();
                // The dictionary is replaced on every call, so ids from an earlier run are
                // dropped. Add throws if two parcel objects share the same old id.
                PolygonGroupService.ObjectsById = new Dictionary<string, ObjDat>();
                for (int i = 0; i < listObj.Count; i++)
                {
                    var obj = listObj[i].ParcelObject;
                    // tag4 keeps a link back to the owning ParcelBuilding, so the parcel can be
                    // recovered from the queried ObjDat later.
                    obj.tag4 = listObj[i];
                    PolygonGroupService.ObjectsById.Add(obj.en.ObjectId.OldId.ToString(), obj);
                    csEntitys.Add(obj.en);
                    // After this slot is replaced, the original parcel is reachable only through
                    // obj.tag4 until the list is rebuilt.
                    listObj[i] = new ParcelBuilding();
                }

                string tagKey = StringTable.StringTable.GetStringByToken(27190);
                if (!PolygonGroupService.RequestConfirmation(csEntitys, tagKey))
                {
                    // When the user declines, a CAD command is run with the message text and no
                    // panel is created.
                    RunCadCommand(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19290)), new object[0]);
                    return;
                }

                List<ObjDat> work = PolygonGroupService.QueryObjDatsByIds(csEntitys, tagKey);
                // If any entity is missing from the result, for example 5 entities but 4 results,
                // the method shows a message and stops.
                if (work.Count != GetEntityCount(csEntitys))
                {
                    ShowMessage(SkyGIS.o.OutText(StringTable.StringTable.GetStringByToken(19054)));
                    return;
                }

                // The list is refilled in the order the query returned. The as cast puts null in
                // the list wherever tag4 is not a ParcelBuilding.
                listObj.Clear();
                foreach (ObjDat obj in work)
                {
                    listObj.Add(obj.tag4 as ParcelBuilding);
                }

                CuttingPanel body = new CuttingPanel();
                // The builder gets its primary filter and becomes the panel's Catalog before the
                // refresh and update calls read it.
                builder.PrimaryFilter = PromptHelper.TopologyCheckForm.Instance.Results;
                body.Catalog = builder;
                InvokeRefresh(body);
                InvokeUpdate(body);

                string title = StringTable.StringTable.GetStringByToken(84020);
                body.Palette = SkyGIS.o.e.ui.CreatePalette(title, title, body, Autodesk.AutoCAD.Windows.DockSides.Left, Autodesk.AutoCAD.Windows.PaletteSetStyles.Snappable);
                // Layout runs only after the palette has been created around the panel.
                body.LayoutControls();
            }

            internal void ayk(ObjDat Bodyobj, ObjDat parObj)
            {
                // Each line's jzx and jzd are appended to the parallel jzxs and jzds lists.
                // Nothing is cleared first, so a second call appends duplicates.
                for (int i = 0; i < Bodyobj.ver.四至.lines.Count; i++)
                {
                    var line = Bodyobj.ver.四至.lines[i];

                    var objjzx = line.jzx as ObjDat;
                    var objjzd = line.jzd as ObjDat;
                    Bodyobj.ver.四至.jzxs.Add(objjzx);
                    Bodyobj.ver.四至.jzds.Add(objjzd);
                }
            }

            internal bool ayl(ParcelBuilding t)
            {
                // Returns true when there are two or more sections.
                return t.HouseholdPanel.WorkingRoot.Sections.Count >= 2;
            }

            internal bool aym(ParcelBuilding a, ParcelBuilding b)
            {
                // Both sides run the same script on each parcel's Lab, and string equality
                // compares the two results by value.
                return
                 a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858))
                ==
                 b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858));
            }

            internal bool ayn(ParcelBuilding a, ParcelBuilding b)
            {
                // Converts both script results to double and returns true only when a's value is
                // strictly greater than b's.
                return RalvoDor.DatServices.toDouble(a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858))) > RalvoDor.DatServices.toDouble(b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858)));
            }

            internal int ayo(ParcelBuilding t)
            {
                return t.Buildings.Count;
            }

            internal int ayp(ParcelBuilding t)
            {
                // Adds CountItems over every building and yields 0 when there are no buildings.
                return t.Buildings.Sum(tt => CountItems(tt));
            }

            internal bool ayr(TreeNode t)
            {
                return t.Name == StringTable.StringTable.GetStringByToken(25186);
            }

            internal bool ays(TreeNode t)
            {
                // This predicate is the exact negation of ayr.
                return t.Name != StringTable.StringTable.GetStringByToken(25186);
            }

            internal bool ayt(TreeNode a, TreeNode b)
            {
                // Returns true only when a's tree index is strictly greater than b's.
                return GetTreeIndex(a) > GetTreeIndex(b);
            }

            internal bool ayu(ParcelBuilding a, ParcelBuilding b)
            {
                return a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858)) == b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858));
            }

            internal bool ayv(ParcelBuilding a, ParcelBuilding b)
            {
                return RalvoDor.DatServices.toDouble(a.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858))) > RalvoDor.DatServices.toDouble(b.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(83986), "", true, StringTable.StringTable.GetStringByToken(1858)));
            }

            internal void ayw()
            {
                SkyGIS.o.e.cmd.RunCmd(StringTable.StringTable.GetStringByToken(84032));
            }

            internal void ayx()
            {
                SkyGIS.o.e.cmd.RunCmd(StringTable.StringTable.GetStringByToken(84032));
            }

            internal object ayy(string t1)
            {
                // Returns the argument unchanged, typed as object.
                return t1;
            }
        }
    }
}
