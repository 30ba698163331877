/*
 * Writes the selected parcels' building data to GIS vector files, with one feature per building,
 * per unit or per shared-area item, and handles a few form events. Each export deletes any file at
 * the target path, creates a new file with one layer, and declares its attribute fields through
 * EnsureLayerFields. It then walks parcels, household groups and their nested records, adding one
 * feature per leaf record whose string values line up with the fields by position. Building and
 * unit features are points at the parcel's z質心最佳点 point, so every record of one parcel shares a
 * location, while shared-area features copy each item's own polygon geometry. The layer is saved
 * before the file is saved and closed.
 */
using SkyGe;
using GisVer = SkyGe.GisVer;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PropertyAreas;
using Households;
using BuildingAreas;
using ParcelGroups;
using LandParcels;
using ParcelLabeling;
using AreaReport;
using AreaReporting;
using AreaReporting2;
using HouseAreaCalc;
using UnitAreas;
using CoreSYS;
using CoreUI;
using System.Runtime.CompilerServices;

namespace App.Export
{
	internal partial class ExportForm : TitleCenForm
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportBuildingLayer(string filePath, string spatialReference, List<ParcelBuilding> buildings, ParcelSelection options)
		{
			statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(filePath);
			OS.DoEvents(0);
			// Clears any earlier output at this path first, so each run creates the file fresh
			// rather than adding to old features.
			GisVerOp.DelShp(filePath);
			GisVerOp gisVerOp = GisVerOp.CreateVerFile(filePath, StringTable.StringTable.GetStringByToken(55638));
			// A point layer named after the file name; every feature below carries one point and
			// an attribute list.
			GisVer.Lay lay = gisVerOp.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(filePath), GisVer.GisType.矢量点, spatialReference);
			List<string> list = new List<string>();
            // Fields are matched to values by position, so this list of 15 names must stay in the
            // same order as the 15 values built per row below: six identity values, four formatted
            // areas, four raw areas and the floor value.
            list.InsertRange(0, new List<string>
            {
                StringTable.StringTable.GetStringByToken(55886),
                StringTable.StringTable.GetStringByToken(34766),
                StringTable.StringTable.GetStringByToken(24638),
                StringTable.StringTable.GetStringByToken(56326),
                StringTable.StringTable.GetStringByToken(55778),
                StringTable.StringTable.GetStringByToken(24700)
            });
			list.Add(StringTable.StringTable.GetStringByToken(56340));
			list.Add(StringTable.StringTable.GetStringByToken(55908));
			list.Add(StringTable.StringTable.GetStringByToken(55920));
			list.Add(StringTable.StringTable.GetStringByToken(55932));
			list.Add(StringTable.StringTable.GetStringByToken(56352));
			list.Add(StringTable.StringTable.GetStringByToken(55994));
			list.Add(StringTable.StringTable.GetStringByToken(56008));
			list.Add(StringTable.StringTable.GetStringByToken(56022));
			list.Add(StringTable.StringTable.GetStringByToken(24290));
			// Fields must exist on the layer before any feature is added, because each feature's
			// value list is laid out against them.
			EnsureLayerFields(list, lay);
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			// Progress counts parcels, not rows. With an empty list the maximum is 0, the loop is
			// skipped and an empty layer is still saved.
			progressBar.Maximum = buildings.Count;
			// Running group number shared by all parcels. It is never reset, so parcels with 2 and
			// 3 groups get numbers 1 to 5.
			int num = 0;
			for (int i = 0; i < buildings.Count; i++)
			{
				// Set before the parcel is processed, so the bar shows how many parcels are
				// finished. It is only set to the maximum after the loop.
				progressBar.Value = i;
				progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(filePath), i, buildings.Count);
				OS.DoEvents(0);
				ParcelBuilding building = buildings[i];
				// Evaluated once per parcel and reused in every row the parcel produces.
				string text = building.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(27316), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858));
				BuildingAreaCalculator calculator = building.HouseholdPanel;
				// Read once so every building feature of this parcel is placed at the same point.
				SkyGe.GisBase.BoundaryPoint z质心最佳点 = building.ParcelObject.ver.z质心最佳点;
				foreach (AreaReportBuilder item in calculator.Zones.FloorGroups)
				{
					Household household = item.Project;
					// Incremented before the inner loop, so a group with no buildings still uses
					// up a number.
					num++;
					foreach (BuildingReport item2 in item.buildings)
					{
						List<string> list2 = new List<string>();
						list2.Add(num.ToString());
						list2.Add(text);
						list2.Add(household.户号);
						list2.Add(item2.Building.ObjData.en.ObjectId.OldId.ToString());
						list2.Add(item2.Building.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(29810), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
						list2.Add(item2.Building.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(27974), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
						// Raw values are collected in parallel and appended after the four
						// formatted ones. This gives each area twice: display text from
						// FormatNumber and the plain ToString form.
						List<string> list3 = new List<string>();
						list2.Add(BoundaryBuilder.FormatNumber(item2.Building.建筑面积));
						list3.Add(item2.Building.建筑面积.ToString());
						list2.Add(BoundaryBuilder.FormatNumber(item2.独有建筑面积));
						list3.Add(item2.独有建筑面积.ToString());
						list2.Add(BoundaryBuilder.FormatNumber(item2.分摊建筑面积));
						list3.Add(item2.分摊建筑面积.ToString());
						list2.Add(BoundaryBuilder.FormatNumber(item2.建筑总面积));
						list3.Add(item2.建筑总面积.ToString());
						list2.AddRange(list3);
						list2.Add(item2.所在层);
						GisVer.VerObj verObj = CreateVersionObject(z质心最佳点, list2, lay);
						lay.verOp.AddVerObj(verObj, bUpDc: false);
					}
				}
			}
			progressBar.Value = progressBar.Maximum;
			progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(filePath), buildings.Count, buildings.Count);
			// The layer is saved before the file. The file is saved without bSetVR and then
			// closed, and nothing here reopens it.
			lay.Save();
			gisVerOp.Save(bSetVR: false);
			gisVerOp.Close();
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportUnitLayer(string filePath, string spatialReference, List<ParcelBuilding> buildings, ParcelSelection options)
		{
			statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(filePath);
			OS.DoEvents(0);
			GisVerOp.DelShp(filePath);
			GisVerOp gisVerOp = GisVerOp.CreateVerFile(filePath, StringTable.StringTable.GetStringByToken(55638));
			GisVer.Lay lay = gisVerOp.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(filePath), GisVer.GisType.矢量点, spatialReference);
			List<string> list = new List<string>();
            list.InsertRange(0, new List<string>
            {
                StringTable.StringTable.GetStringByToken(55886),
                StringTable.StringTable.GetStringByToken(34766),
                StringTable.StringTable.GetStringByToken(24638),
                StringTable.StringTable.GetStringByToken(56326),
                StringTable.StringTable.GetStringByToken(55778),
                StringTable.StringTable.GetStringByToken(24700)
            });
            // Same six leading fields as the building export. These nine complete the unit schema:
            // a count from the unit's space value, four formatted areas and four raw areas, with
            // no floor field.
            list.Add(StringTable.StringTable.GetStringByToken(56366));
			list.Add(StringTable.StringTable.GetStringByToken(56374));
			list.Add(StringTable.StringTable.GetStringByToken(55908));
			list.Add(StringTable.StringTable.GetStringByToken(55920));
			list.Add(StringTable.StringTable.GetStringByToken(55932));
			list.Add(StringTable.StringTable.GetStringByToken(56386));
			list.Add(StringTable.StringTable.GetStringByToken(55994));
			list.Add(StringTable.StringTable.GetStringByToken(56008));
			list.Add(StringTable.StringTable.GetStringByToken(56022));
			EnsureLayerFields(list, lay);
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			progressBar.Maximum = buildings.Count;
			int num = 0;
			for (int i = 0; i < buildings.Count; i++)
			{
				progressBar.Value = i;
				progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(filePath), i, buildings.Count);
				OS.DoEvents(0);
				ParcelBuilding building = buildings[i];
				string text = building.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(27316), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858));
				BuildingAreaCalculator calculator = building.HouseholdPanel;
				SkyGe.GisBase.BoundaryPoint z质心最佳点 = building.ParcelObject.ver.z质心最佳点;
				foreach (AreaReportBuilder item in calculator.Zones.FloorGroups)
				{
					Household household = item.Project;
					num++;
					foreach (BuildingReport item2 in item.buildings)
					{
						// One row per unit, so a building with three units yields three point
						// features at the same parcel point.
						foreach (Unit item3 in item2.Units)
						{
							List<string> list2 = new List<string>();
							list2.Add(num.ToString());
							list2.Add(text);
							list2.Add(household.户号);
							list2.Add(item2.Building.ObjData.en.ObjectId.OldId.ToString());
							list2.Add(item2.Building.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(29810), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
							list2.Add(item2.Building.ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(27974), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
							// ParseCount is called again for the area below, so this value and the
							// one passed to SumFloorArea come from the same space value.
							list2.Add(item3.Space.Value.ParseCount().ToString());
							List<string> list3 = new List<string>();
							// SumFloorArea is evaluated twice, once for display text and once for
							// the raw value. Both rely on the same inputs giving the same result.
							list2.Add(BoundaryBuilder.FormatNumber(item3.Info.SumFloorArea(item3.Space.Value.ParseCount())));
							list3.Add(item3.Info.SumFloorArea(item3.Space.Value.ParseCount()).ToString());
							list2.Add(BoundaryBuilder.FormatNumber(item3.独有建筑面积));
							list3.Add(item3.独有建筑面积.ToString());
							list2.Add(BoundaryBuilder.FormatNumber(item3.分摊建筑面积));
							list3.Add(item3.分摊建筑面积.ToString());
							list2.Add(BoundaryBuilder.FormatNumber(item3.建筑总面积));
							list3.Add(item3.建筑总面积.ToString());
							// As in the building export, the raw areas follow the formatted ones,
							// for 15 values that match the 15 fields.
							list2.AddRange(list3);
							GisVer.VerObj verObj = CreateVersionObject(z质心最佳点, list2, lay);
							lay.verOp.AddVerObj(verObj, bUpDc: false);
						}
					}
				}
			}
			progressBar.Value = progressBar.Maximum;
			progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(filePath), buildings.Count, buildings.Count);
			lay.Save();
			gisVerOp.Save(bSetVR: false);
			gisVerOp.Close();
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportShareLayer(string filePath, string spatialReference, List<ParcelBuilding> buildings, ParcelSelection options)
		{
			statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + OSEnvironment.GetDirName(filePath);
			OS.DoEvents(0);
			GisVerOp.DelShp(filePath);
			GisVerOp gisVerOp = GisVerOp.CreateVerFile(filePath, StringTable.StringTable.GetStringByToken(55638));
			// A polygon layer, because each shared-area item supplies its own outline instead of a
			// parcel point.
			GisVer.Lay lay = gisVerOp.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(filePath), GisVer.GisType.vecPolygon, spatialReference);
			// 17 fields. The same tokens map to the same values as in the point exports (34766 to
			// the parcel script, 24638 to 户号, 55886 to the group number), but in a different
			// order, so the row below follows this list.
			List<string> pD = new List<string>
			{
				StringTable.StringTable.GetStringByToken(34766),
				StringTable.StringTable.GetStringByToken(24638),
				StringTable.StringTable.GetStringByToken(2472),
				StringTable.StringTable.GetStringByToken(55886),
				StringTable.StringTable.GetStringByToken(26838),
				StringTable.StringTable.GetStringByToken(26860),
				StringTable.StringTable.GetStringByToken(26848),
				StringTable.StringTable.GetStringByToken(36800),
				StringTable.StringTable.GetStringByToken(24290),
				StringTable.StringTable.GetStringByToken(20062),
				StringTable.StringTable.GetStringByToken(56096),
				StringTable.StringTable.GetStringByToken(56200),
				StringTable.StringTable.GetStringByToken(24300),
				StringTable.StringTable.GetStringByToken(56108),
				StringTable.StringTable.GetStringByToken(56134),
				StringTable.StringTable.GetStringByToken(56148),
				StringTable.StringTable.GetStringByToken(56250)
			};
			EnsureLayerFields(pD, lay);
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			progressBar.Maximum = buildings.Count;
			int num = 0;
			for (int i = 0; i < buildings.Count; i++)
			{
				progressBar.Value = i;
				progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(filePath), i, buildings.Count);
				OS.DoEvents(0);
				ParcelBuilding building = buildings[i];
				string text = building.ParcelObject.Lab.RunScript(StringTable.StringTable.GetStringByToken(27316), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858));
				// Groups come from WorkingRoot.Sections here, not from the Zones.FloorGroups used
				// by the point exports.
				foreach (Household item in building.HouseholdPanel.WorkingRoot.Sections)
				{
					// Counted per household across all parcels, like the point exports, and again
					// before the inner loops.
					num++;
					foreach (FloorAreaSummary item2 in item.recordSet.Groups)
					{
						foreach (HouseGroup item3 in item2.Units)
						{
							foreach (AreaItem item4 in item3.Items)
							{
								List<string> pD2 = new List<string>();
								pD2.Add(text);
								pD2.Add(item.户号);
								pD2.Add(item.姓名);
								pD2.Add(num.ToString());
								// Taken from the first unit detail of the floor group, so every
								// item in the group gets the same value.
								pD2.Add(item2.FirstUnitDetail().ObjData.Lab.RunScript(StringTable.StringTable.GetStringByToken(29810), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
								pD2.Add(item4.Profile.Lab.RunScript(StringTable.StringTable.GetStringByToken(39000), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
								pD2.Add(item4.Profile.Lab.RunScript(StringTable.StringTable.GetStringByToken(38982), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
								pD2.Add(item4.Profile.Lab.RunScript(StringTable.StringTable.GetStringByToken(38306), "", bMsgBox: true, StringTable.StringTable.GetStringByToken(1858)));
								pD2.Add(item3.FloorIndex().ToString());
								// Total of the two parts. For example UnitArea 80 and UnitValue
								// 12.5 give 92.5, written both formatted and raw.
								double num2 = item4.UnitArea + item4.UnitValue;
								pD2.Add(BoundaryBuilder.FormatNumber(num2));
								pD2.Add(BoundaryBuilder.FormatNumber(item4.UnitValue));
								pD2.Add(BoundaryBuilder.FormatNumber(item4.UnitArea));
								pD2.Add(item4.Percent());
								// A small tolerance picks the flag. Any UnitValue at or below
								// 1E-05, including 0, 0.000005 or negatives, gets token 4630;
								// larger values get 4636.
								pD2.Add((!(item4.UnitValue > 1E-05)) ? StringTable.StringTable.GetStringByToken(4630) : StringTable.StringTable.GetStringByToken(4636));
								// Raw totals close the row in the same order as the formatted
								// ones: sum, UnitValue, UnitArea.
								pD2.Add(num2.ToString());
								pD2.Add(item4.UnitValue.ToString());
								pD2.Add(item4.UnitArea.ToString());
								// Geometry is read from the item's own shape vertices and paired
								// with the 17 values. CreateVersionObject is not used because this
								// layer takes shapes, not a point.
								GisVer.VerObj verObj = new GisVer.VerObj(lay, item4.Profile.ver.GetShpVers(), pD2);
								lay.verOp.AddVerObj(verObj, bUpDc: false);
							}
						}
					}
				}
			}
			progressBar.Value = progressBar.Maximum;
			progressBar.Text = string.Format(StringTable.StringTable.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(filePath), buildings.Count, buildings.Count);
			lay.Save();
			gisVerOp.Save(bSetVR: false);
			gisVerOp.Close();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GisVer.VerObj CreateVersionObject(SkyGe.GisBase.BoundaryPoint point, List<string> values, GisVer.Lay layer)
		{
			// Point-based constructor used by the building and unit exports. Each call builds a
			// new feature from one shared point and that row's values.
			return new GisVer.VerObj(layer, point, values);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPickCoordinateClick(object sender, EventArgs e)
		{
			// When the selection returns null, the text box keeps its current content.
			SkyGe.CoorExp.CoorDat coorDat = SkyGe.CoorExp.CoorOp.ShowSelectCoor();
			if (coorDat != null)
			{
				// The chosen coordinate system is stored as WKT text in nameTextBox.
				nameTextBox.Text = coorDat.WKT;
			}
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPageLoaded(object sender, EventArgs e)
		{
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHelpButtonClick(object sender, EventArgs e)
		{
			// Depends on the static CurrentPlotLab. Without one, a message with token 56400 is
			// passed to Steep.SteepShowhd together with CancelButton.
			if (ParcelLabeling.BoundaryBuilder.CurrentPlotLab != null)
			{
				ShowLabBrowser(ParcelLabeling.BoundaryBuilder.CurrentPlotLab);
			}
			else
			{
				CoreSYS.Steep.SteepShowhd(CancelButton, StringTable.StringTable.GetStringByToken(56400));
			}
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowLabBrowser(CoreSYS2.AreaReport3 lab)
		{
			// 标签浏览：在本窗旁开一个标签浏览窗列出 lab（已开着则换成 lab）
			BrowseState state = new BrowseState();
			// The state object carries this form and the lab to the Shown handler, which runs for
			// a newly created browser.
			state.OwnerForm = this;
			state.Lab = lab;
			// BrowseForm is kept and reused, so only the first call creates and positions a
			// window.
			if (BrowseForm == null)
			{
				BrowseForm = new LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm();
				BrowseForm.Show(this);
				// Placed against the right edge of this form, top-aligned and given the same
				// height. This is set after Show, so the window is already created.
				BrowseForm.Location = new System.Drawing.Point(Location.X + Width, Location.Y);
				BrowseForm.Size = new System.Drawing.Size(BrowseForm.Size.Width, Height);
				BrowseForm.Shown += new EventHandler(state.OnLoad);
				// The early return means LoadLab below runs only for a browser that is already
				// open; a new browser gets its lab through state.OnLoad.
				return;
			}
			// An open browser is reloaded in place with the new lab and brought to focus instead
			// of opening a second window.
			BrowseForm.labView1.LoadLab(lab);
			BrowseForm.Focus();
		}
    }
}
