/*
 * Click handlers set the shared LoadMode field, and for map selection also the idMap of picked
 * object ids, then call RebuildTree so the tree follows the new mode. Another handler opens an
 * export window over CurrentItems, and Dispose releases the designer components.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace App.CadDatErrors
{
	internal partial class CuttingPanel : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
			private void OnLabEditClick(object sender, EventArgs e)
			{
				// A fresh AreaReport3 is edited when the catalog has no parcels; otherwise the
				// first parcel's lab is used.
				CoreSYS2.AreaReport3 lab = new CoreSYS2.AreaReport3();
				if (GetItemCount(Catalog.Parcels) > 0)
				{
					lab = Catalog.Parcels[0].ParcelObject.Lab;
				}
				LabEditor.LabFilterForm form = new LabEditor.LabFilterForm(lab, RalvoDor.AppHost.AppContext.outDBShaiXuan);
				form.ShowDialog(this);
				// When the form's flag is false, the mode and tree stay unchanged.
				if (!form.打开设定实验室窗体)
				{
					return;
				}
				LoadMode = 1;
				RebuildTree();
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			private void OnMapSelectionClick(object sender, EventArgs e)
			{
				LoadMode = 2;
				List<ObjectId> list = SkyGIS.o.e.sel.SelectObjs(global::StringTable.StringTable.GetStringByToken(48822));
				// idMap is replaced on every selection; Add throws if two selected ids share an
				// OldId.
				idMap = new Dictionary<int, int>();
				foreach (ObjectId current in list)
				{
					idMap.Add(current.OldId, 0);
				}
				RebuildTree();
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			private void OnResetClick(object sender, EventArgs e)
			{
				LoadMode = 0;
				RebuildTree();
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			private void OnShowLinksClick(object sender, EventArgs e)
			{
				// The export window opens only when the selection is collected.
				if (!TryCollectSelection())
				{
					return;
				}
				new App.Export.ExportForm
				{
					PageItems = CurrentItems
				}.Show(this);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void Dispose(bool disposing)
			{
				if (disposing && components != null)
				{
					DisposeObject(components);
				}
				base.Dispose(disposing);
			}
	}
}
