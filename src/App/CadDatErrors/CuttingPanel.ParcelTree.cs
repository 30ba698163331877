/*
 * Drives the parcel tree in a palette panel. RebuildTree filters the catalog's parcels, groups
 * them by a label script value, sorts each group, and swaps one summary node per group into
 * layerTree. ProcessSelectedNode picks an action from the selected node's Tag type and passes it
 * to SkyGIS.o.e.eve.sRun.AddFunOne with 100. The refresh button sets IsRefreshPending before
 * showing NodeContextMenu, and TryCollectSelection reads that flag to choose between every
 * second-level node and the current selection, filling CollectedNodes and CurrentItems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreSYS;
using CoreUI;
using RalvoDor;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.DatabaseServices;

namespace App.CadDatErrors
{
    internal partial class CuttingPanel : UserControl
    {
        private void ProcessSelectedNode()
        {
            NodeFlyHandler hh = new NodeFlyHandler();
            hh.node = layerTree.SelectedNode;
            if (hh.node == null) { return; }
            // Parcel nodes whose ImageIndex is 5 get no action scheduled.
            if (hh.node.Tag is LandParcels.ParcelBuilding)
            {
                ItemState state = new ItemState();
                state.obj = hh.node.Tag as LandParcels.ParcelBuilding;
                if (hh.node.ImageIndex != 5)
                {
                    SkyGIS.o.e.eve.sRun.AddFunOne(state.FlyObject, 100);
                }
            }
            if (hh.node.Tag is Households.Household)
            {
                // Household nodes need their parent node's Tag to be a ParcelBuilding; otherwise
                // the method returns without scheduling anything.
                NodeContext context = new NodeContext();
                context.owner = hh.node.Tag as Households.Household;
                context.obj = hh.node.Parent.Tag as LandParcels.ParcelBuilding;
                if (context.obj == null) { return; }
                SkyGIS.o.e.eve.sRun.AddFunOne(context.ProcessGroups, 100);
            }
            if (hh.node.Tag is BuildingFloors.BuildingModel2)
            {
                SkyGIS.o.e.eve.sRun.AddFunOne(hh.FlyEntityNode, 100);
            }
            if (hh.node.Tag is BuildingModel.BuildingGroup)
            {
                SkyGIS.o.e.eve.sRun.AddFunOne(hh.FlyNodeObject, 100);
            }
            if (hh.node.Tag is BuildingAreaReports.FloorAreaReport)
            {
                SkyGIS.o.e.eve.sRun.AddFunOne(hh.FlyHostNode, 100);
            }
        }

        public void LayoutControls()
        {
            MenuButton.Location = new Point(0, 0);
            MenuButton.Size = new Size(44, 33);
            PinButton.Size = new Size(45, 33);
            // PinButton is placed from the panel's width at call time, which keeps it against the
            // right edge for that width.
            PinButton.Location = new Point(this.Width - PinButton.Width, 0);
            ToolButton.Size = new Size(45, 33);
            ToolButton.Location = new Point(197, 0);
            LeftPanel.Size = new Size(96, 33);
            LeftPanel.Location = new Point(43, 0);
            AutoLoadCheck.Size = new Size(108, 16);
            // Both checkboxes use the same offset (7,7), which places each at that point inside
            // its own container.
            AutoLoadCheck.Location = new Point(7, 7);
            FilterCheck.Size = new Size(48, 16);
            FilterCheck.Location = new Point(7, 7);
            RightPanel.Size = new Size(60, 33);
            RightPanel.Location = new Point(138, 0);
        }

        public void RebuildTree()
        {
            List<LandParcels.ParcelBuilding> NewHead = Catalog.Parcels.ToList();
            // With AutoLoadCheck ticked, only parcels with at least one entry in 有冲图斑 remain.
            if (AutoLoadCheck.Checked)
            {
                NewHead = NewHead.Where(d => d.ParcelObject.有冲图斑.Count > 0).ToList();
            }
            // LoadMode 1 keeps parcels that IsSelected accepts against outDBShaiXuan. LoadMode 2
            // keeps parcels whose entity ObjectId.OldId is a key in idMap. Any other value adds no
            // filter.
            if (LoadMode == 1)
            {
                List<LandParcels.ParcelBuilding> BH2 = new List<LandParcels.ParcelBuilding>();
                foreach (LandParcels.ParcelBuilding take in NewHead)
                {
                    if (IsSelected(((RalvoDor.记忆)GetAppObject()).outDBShaiXuan, GetEntityLab(take.ParcelObject)))
                    {
                        BH2.Add(take);
                    }
                }
                NewHead = BH2;
            }
            else if (LoadMode == 2)
            {
                List<LandParcels.ParcelBuilding> BH2 = new List<LandParcels.ParcelBuilding>();
                foreach (LandParcels.ParcelBuilding take in NewHead)
                {
                    ObjectId id = take.ParcelObject.en.ObjectId;
                    if (idMap.ContainsKey(id.OldId))
                    {
                        BH2.Add(take);
                    }
                }
                NewHead = BH2;
            }
            // Parcels are grouped by the result of the 业主名称 script, and each group becomes one
            // top-level node.
            List<List<LandParcels.ParcelBuilding>> list_list = RalvoDor.DatServices.fz分组<LandParcels.ParcelBuilding>(NewHead, d => d.ParcelObject.Lab.RunScript("业主名称", "", false));
            foreach (List<LandParcels.ParcelBuilding> head_i in list_list)
            {
                // Sorting inside each group by 宗地代码 fixes the order of the child nodes built
                // below.
                head_i.SortSky(d => d.ParcelObject.宗地代码);
            }
            List<TreeNode> tn3 = new List<TreeNode>();
            for (int i = 0; i < list_list.Count; i++)
            {
                // Progress text gets a 1-based index, for example 1 and 3 for the first of three
                // groups.
                RalvoDor.cad.sc(string.Format(StringTable.StringTable.GetStringByToken(47436), (i + 1), list_list.Count));
                List<LandParcels.ParcelBuilding> item_i = list_list[i];
                // The group's first parcel supplies the node text for the whole group.
                TreeNode atNode = new TreeNode(((CoreSYS2.AreaReport3)GetEntityLab(item_i[0].ParcelObject)).RunScript(StringTable.StringTable.GetStringByToken(47478), "", true, StringTable.StringTable.GetStringByToken(1858)), 0, 0);
                string lab = item_i[0].ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(47500), "", true, StringTable.StringTable.GetStringByToken(1858));
                // The second label is appended between tokens 4492 and 4498 only when the script
                // returns a non-empty string.
                if (lab != "")
                {
                    atNode.Text = atNode.Text + StringTable.StringTable.GetStringByToken(4492) + lab + StringTable.StringTable.GetStringByToken(4498);
                }
                // The three counts are parcels, spots and conflicting spots. For example, parcels
                // with 图斑 counts 2, 1 and 0 give shu=3 and spots=3.
                int shu = item_i.Count;
                int spots = item_i.Sum(d => d.ParcelObject.图斑.Count);
                int yss = item_i.Sum(d => d.ParcelObject.有冲图斑.Count);
                atNode.Text += string.Format(StringTable.StringTable.GetStringByToken(47542), shu, spots, yss);
                // The Tag holds the whole group list, not a single parcel.
                atNode.Tag = item_i;
                tn3.Add(atNode);
                ParcelGroups.ParcelSelection builder = new ParcelGroups.ParcelSelection(item_i);
                atNode.Nodes.AddRange(builder.BuildParcelNodes(NodeContextMenu, null, true).ToArray());
            }
            foreach (TreeNode item in tn3)
            {
                // Nodes are expanded while they are still detached, before they are added to the
                // tree.
                ExpandNode(item);
            }
            // Clearing and refilling between BeginUpdate and EndUpdate replaces every old node in
            // a single redraw.
            layerTree.BeginUpdate();
            layerTree.Nodes.Clear();
            layerTree.Nodes.AddRange(tn3.ToArray());
            layerTree.EndUpdate();
        }

        private void ClosePalette()
        {
            // The palette is hidden and undocked before Close is called.
            Palette.Visible = false;
            Palette.Dock = DockSides.None;
            Palette.Close();
        }

        private void OnCloseClick(object a, System.EventArgs b)
        {
            ClosePalette();
        }

        private void ShowOptionsMenu(object a, System.EventArgs b)
        {
            // The menu opens 15 pixels below the mouse cursor.
            OptionsMenu.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y + 15);
        }

        private void OnRefreshClick(object a, System.EventArgs b)
        {
            GC.Collect();
            // The flag makes the next TryCollectSelection take every child of the top-level nodes
            // instead of the selection.
            IsRefreshPending = true;
            int x1 = System.Windows.Forms.Control.MousePosition.X;
            int y1 = System.Windows.Forms.Control.MousePosition.Y + 15;
            NodeContextMenu.Show(x1, y1);
        }

        private bool TryCollectSelection()
        {
            CollectedNodes = new List<TreeNode>();
            List<TreeNode> nodelist = new List<TreeNode>();
            // When a refresh is pending, only the second level is gathered, that is the children
            // of the group nodes. Deeper nodes are left out.
            if (IsRefreshPending)
            {
                foreach (var item in layerTree.Nodes)
                {
                    foreach (TreeNode j in ((TreeNode)item).Nodes)
                    {
                        nodelist.Add(j);
                    }
                }
            }
            else
            {
                nodelist = (layerTree.SelectedNodes).ToList();
            }
            // This count is taken over tagged nodes and decides below whether the message box
            // appears.
            int taggedCount = nodelist.Where(d => d.Tag != null).Count();
            nodelist = nodelist.Where(d => d.Tag != null).ToList();
            List<TreeNode> parcelNodes = nodelist.Where(d => d.Tag is LandParcels.ParcelBuilding).ToList();
            parcelNodes.SortSky(a => ((LandParcels.ParcelBuilding)a.Tag).ParcelObject.宗地代码);
            // Parcel nodes come first, sorted by 宗地代码. Other tagged nodes follow in their original
            // order.
            nodelist = parcelNodes.Concat(nodelist.Where(d => !(d.Tag is LandParcels.ParcelBuilding))).ToList();
            List<LandParcels.ParcelBuilding> ad = new List<LandParcels.ParcelBuilding>();
            foreach (TreeNode node in nodelist)
            {
                LandParcels.ParcelBuilding take = node.Tag as LandParcels.ParcelBuilding;
                if (take != null)
                {
                    ad.Add(take);
                }
                // CollectedNodes keeps every tagged node, including non-parcel ones, while ad
                // keeps only ParcelBuilding tags.
                CollectedNodes.Add(node);
            }
            // Parcels are regrouped by 项目编码 and sorted by 宗地代码 within each group. The groups are
            // then flattened, so CurrentItems stays contiguous per project.
            List<List<LandParcels.ParcelBuilding>> dataGroup_list = RalvoDor.DatServices.fz分组<LandParcels.ParcelBuilding>(ad, d => d.ParcelObject.项目编码);
            foreach (List<LandParcels.ParcelBuilding> item in dataGroup_list)
            {
                item.SortSky(d => d.ParcelObject.宗地代码);
            }
            ad = new List<LandParcels.ParcelBuilding>();
            foreach (List<LandParcels.ParcelBuilding> item in dataGroup_list)
            {
                ad.AddRange(item);
            }
            CurrentItems = ad;
            if (taggedCount != 0)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(StringTable.StringTable.GetStringByToken(47590), nodelist.Count, taggedCount));
            }
            // The result is false when no ParcelBuilding was collected, even if other tagged nodes
            // were.
            if (CurrentItems.Count <= 0) { return false; }
            return true;
        }
    }
}
