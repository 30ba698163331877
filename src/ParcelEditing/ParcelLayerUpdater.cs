/*
 * For each parcel the area checker's collector gathers, this saves every annex and main building
 * record. It then blanks and saves every configured field on each building and on the parcel, and
 * reports progress every tenth parcel. Afterwards it builds a list of layer names from several
 * context lists and fixed names, removes duplicates and hides those layers.
 */
using CoreSYS;
using RalvoDor;
using SkyGIS;
using SkyGIS.Engine;
using SkyGIS.Engine.CadDatOp;
using SkyNet;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Timers;
using System.Windows.Forms;

namespace ParcelEditing
{
	internal class ParcelLayerUpdater
	{
		/// <summary>
		/// Supplies the parcel collection; RefreshMapLayers dereferences it with no check, so it
		/// must hold a checker first.
		/// </summary>
		private CadAreaCheck.ParcelAreaChecker areaChecker;

		/// <summary>
		/// Writes an empty string into each field listed in the parcel field configuration, then
		/// saves once after the loop.
		/// </summary>
		private void ClearParcelFields(LandParcels.ParcelBuilding parcel)
		{
			for (int i = 0; i < AppHost.zd字段.宗地.dats.Count; i++)
			{
				string fieldName = AppHost.zd字段.宗地.dats[i].字段名;
				parcel.ParcelObject.zd.SetZDvalue(fieldName, "");
			}
			parcel.ParcelObject.zd.SaveObjZD_();
		}

		/// <summary>
		/// Same pattern as ClearParcelFields, but driven by the building field list.
		/// </summary>
		private void ClearBuildingFields(BuildingFloors.BuildingModel2 building)
		{
			for (int i = 0; i < AppHost.zd字段.自然幢.dats.Count; i++)
			{
				string fieldName = AppHost.zd字段.自然幢.dats[i].字段名;
				building.ObjData.zd.SetZDvalue(fieldName, "");
			}
			building.ObjData.zd.SaveObjZD_();
		}

		public void RefreshMapLayers()
		{
			// When preview text drawing is on, the layer named by token 31752 is created and
			// emptied before processing.
			if (AppHost.AppContext.sz绘制预览文本)
			{
				SkyGIS.o.d.layer.CreateLayer_(new string[] { StringTable.StringTable.GetStringByToken(31752) });
				SkyGIS.o.d.layer.GetLayer(StringTable.StringTable.GetStringByToken(31752)).Clear_();
			}

			areaChecker.ObjectCollector.ProcessParcels();
			int count = 1;
			for (int i = 0; i < areaChecker.ObjectCollector.Parcels.Count; i++)
			{
				LandParcels.ParcelBuilding parcel = areaChecker.ObjectCollector.Parcels[i];
				// count starts at 1 and rises after the check, so the message shows at parcels 10,
				// 20 and so on, and DoEvents lets the UI repaint.
				if (count % 10 == 0)
				{
					SkyGIS.o.e.sel.OutMsg(string.Format(StringTable.StringTable.GetStringByToken(31764), count, areaChecker.ObjectCollector.Parcels.Count));
					CoreSYS.OS.DoEvents(0);
				}
				count++;

				foreach (BuildingFloors.BuildingModel2 building in parcel.Buildings)
				{
					foreach (BuildingModel.BuildingGroup group in building.Entries)
					{
						foreach (BuildingAreaReports.FloorAreaReport report in group.Annexes)
						{
							report.SourceObj.zd.SaveObjZD_();
						}
						group.MainBuilding.BuildingObject.zd.SaveObjZD_();
					}
					ClearBuildingFields(building);
				}
				ClearParcelFields(parcel);
			}

			List<string> layerNames = new List<string>();
			layerNames.AddRange(AppHost.AppContext.layer_qs);
			layerNames.AddRange(AppHost.AppContext.zrzLayers);
			foreach (string name in AppHost.AppContext.layer_fw)
			{
				layerNames.Add(name);
				// Each name in layer_fw is added both as is and with the token 19044 suffix
				// appended.
				layerNames.Add(string.Concat(name, StringTable.StringTable.GetStringByToken(19044)));
			}
			layerNames.Add(StringTable.StringTable.GetStringByToken(3680));
			layerNames.Add(StringTable.StringTable.GetStringByToken(31752));
			layerNames.AddRange(AppHost.AppContext.sz地物);

			// Duplicates are removed by comparing the names themselves.
			layerNames = RalvoDor.DatServices.sc删除重复(layerNames, (string t) => t);
			SkyGIS.o.d.layer.SetLayerVis(false, layerNames, "", "", "", "");
		}
	}
}
