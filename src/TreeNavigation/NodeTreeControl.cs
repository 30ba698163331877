/*
 * Shows one parcel building as a tree. LoadTree rebuilds all nodes through ParcelSelection, then
 * expands and selects the first root.
 */
namespace TreeNavigation
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CoreUI;
    using ParcelGroups;
    using LandParcels;

    internal class NodeTreeControl : UserControl
    {
        public void LoadTree(object data)
        {
            // Any argument that is not a ParcelBuilding gives null here, and that null is still
            // placed in the one-item list.
            ParcelBuilding building = data as ParcelBuilding;
            // BeginUpdate and EndUpdate wrap the clear and refill so they count as one batch of
            // changes.
            this.treeView.BeginUpdate();
            this.treeView.Nodes.Clear();
            ParcelSelection builder = new ParcelSelection(new List<ParcelBuilding>
            {
                building
            });
            this.treeView.Nodes.AddRange(builder.BuildParcelNodes(null, null, true).ToArray());
            // Only the first root is expanded and selected; an empty result leaves no selection.
            if (this.treeView.Nodes.Count > 0)
            {
                this.treeView.Nodes[0].ExpandAll();
                this.treeView.SelectedNode = this.treeView.Nodes[0];
            }
            this.treeView.EndUpdate();
            // Scrolling waits until after EndUpdate, once the batch of changes is applied.
            if (this.treeView.SelectedNode != null)
            {
                this.treeView.SelectedNode.EnsureVisible();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both default and selected nodes use image index 0 of the eight keyed images loaded from
        /// the resource stream.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var componentResourceManager = new ComponentResourceManager(typeof(NodeTreeControl));
            this.treeView = new SkyTree();
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            this.treeView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.treeView.BackColor = Color.FromArgb(248, 248, 248);
            this.treeView.BorderStyle = BorderStyle.None;
            this.treeView.BseSelectedNode = null;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.ItemHeight = 21;
            this.treeView.Location = new Point(0, 12);
            this.treeView.Name = StringTable.StringTable.GetStringByToken(2834);
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new Size(523, 322);
            this.treeView.TabIndex = 0;
            this.imageList.ImageStream = ((ImageListStreamer)componentResourceManager.GetObject(StringTable.StringTable.GetStringByToken(2854)));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, StringTable.StringTable.GetStringByToken(41520));
            this.imageList.Images.SetKeyName(1, StringTable.StringTable.GetStringByToken(46670));
            this.imageList.Images.SetKeyName(2, StringTable.StringTable.GetStringByToken(48856));
            this.imageList.Images.SetKeyName(3, StringTable.StringTable.GetStringByToken(48870));
            this.imageList.Images.SetKeyName(4, StringTable.StringTable.GetStringByToken(48890));
            this.imageList.Images.SetKeyName(5, StringTable.StringTable.GetStringByToken(48914));
            this.imageList.Images.SetKeyName(6, StringTable.StringTable.GetStringByToken(48934));
            this.imageList.Images.SetKeyName(7, StringTable.StringTable.GetStringByToken(48952));
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(248, 248, 248);
            this.Controls.Add(this.treeView);
            this.Name = StringTable.StringTable.GetStringByToken(57832);
            this.Size = new Size(523, 334);
            this.ResumeLayout(false);
        }

        private IContainer components;

        private ImageList imageList;

        private SkyTree treeView;
    }
}
