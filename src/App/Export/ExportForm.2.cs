/*
 * Writes building floor data from parcels into a point vector file, one record per floor.
 * ExportBuildingsToVerFile emits one record for each floor of each BuildingModel2.
 * ExportBuildingPartsToVerFile goes one level deeper: it emits records for each floor of every
 * group's main building and of each of its annexes, and adds lookups in the model's Parent. Both
 * follow the same sequence: delete any existing output, create the file and a point layer, declare
 * the columns through EnsureLayerFields, and loop over parcels while updating the form's
 * statusLabel and progressBar. They then save the layer, save the file and close it. Each record
 * is a list of strings whose order must match the column list given to EnsureLayerFields.
 */
using System;
using System.Collections.Generic;
using CoreUI;
using CoreSYS;
using SkyGe;
using GisVer = SkyGe.GisVer;
using LandParcels;
using BuildingFloors;
using BuildingModel;
using BuildingFloors2;
using BuildingAreaReports;
using ParcelLabeling;
using AreaReport;
using ParcelGroups;
using Strings = StringTable.StringTable;

namespace App.Export
{
	internal partial class ExportForm : TitleCenForm
	{
		//逐地块输出
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void ExportBuildingsToVerFile(string szFileShp, string szProjection, List<ParcelBuilding> dkInfos, ParcelSelection parent)
		{
			statusLabel.Text = Strings.GetStringByToken(55620) + OSEnvironment.GetDirName(szFileShp);
			OS.DoEvents(0);
			
			//删除第一层目录下的已有输出的矢量文件
			GisVerOp.DelShp(szFileShp);
			
			//打开矢量文件
			GisVerOp verOp = GisVerOp.CreateVerFile(szFileShp, Strings.GetStringByToken(55638));
			// The layer is named from OSEnvironment.GetDirNameNoKZM of the output path and holds
			// points in the projection passed in. The same name appears in every progress message
			// below.
			GisVer.Lay lay = verOp.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(szFileShp), GisVer.GisType.矢量点, szProjection);
			
			//创建表头
			EnsureLayerFields(new List<string>(new string[]{Strings.GetStringByToken(34766), Strings.GetStringByToken(24700), Strings.GetStringByToken(26838), Strings.GetStringByToken(36800), Strings.GetStringByToken(24290), Strings.GetStringByToken(56088), Strings.GetStringByToken(36830), Strings.GetStringByToken(20062), Strings.GetStringByToken(56096), Strings.GetStringByToken(55920), Strings.GetStringByToken(56108), Strings.GetStringByToken(56120), Strings.GetStringByToken(56134), Strings.GetStringByToken(56148), Strings.GetStringByToken(56008), Strings.GetStringByToken(56162)}), lay);
			
			//逐个地块输出			
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			// Maximum equals the parcel count, and the loop sets Value to the index before each
			// parcel, so the bar reads 0 to Count-1 during the work and reaches Maximum only after
			// the loop. With an empty list the loop does nothing, and a file with only the header
			// is still written.
			progressBar.Maximum = dkInfos.Count;
			for (int i = 0; i < dkInfos.Count; i++)
			{
				ParcelBuilding dkinfo = dkInfos[i];
				progressBar.Value = i;
				progressBar.Text = string.Format(Strings.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(szFileShp), i, dkInfos.Count);
				OS.DoEvents(0);
				
				//逐个图纸输出
				for (int j = 0; j < dkinfo.Buildings.Count; j++)
				{
					BuildingModel2 yongdiinfo = dkinfo.Buildings[j];
					
					// Floors run from minus 地下层数 up to 地上层数 with 0 skipped, so below-ground floors
					// are negative. For example, 地下层数 = 2 and 地上层数 = 3 give k = -2, -1, 1, 2, 3
					// and five records.
					for (int k = 0 - yongdiinfo.地下层数; k <= yongdiinfo.地上层数; k++)
					{
						if (k == 0)
							continue;
						
						// Builds 16 values, matching the 16 names given to EnsureLayerFields in
						// the same order, so a new column has to be inserted at the same position
						// in both lists.
						List<string> strs = new List<string>();
						// The first value comes from the parcel's label script and the next three
						// from the building's own label, each produced by RunScript.
						strs.Add(dkinfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(27316), "", true, Strings.GetStringByToken(1858)));
						strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(27974), "", true, Strings.GetStringByToken(1858)));
						strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(29810), "", true, Strings.GetStringByToken(1858)));
						strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(38306), "", true, Strings.GetStringByToken(1858)));
						strs.Add(k.ToString());
						strs.Add(yongdiinfo.MaxFloorValue(k).ToString());
						double 建筑占地面积 = yongdiinfo.建筑占地面积;
						string str建筑占地面积 = BoundaryBuilder.FormatNumber(建筑占地面积);
						// 建筑占地面积 is building-wide and repeats unchanged on every floor record,
						// while 建筑面积 is summed for floor k only.
						double 建筑面积 = yongdiinfo.SumFloorArea(k);
						string str建筑面积 = BoundaryBuilder.FormatNumber(建筑面积);
						// 覆土容积率 holds the shared area and 机电个数 the exclusive area that
						// HouseholdPanel sums for this building and floor; the names do not
						// describe these values.
						double 覆土容积率 = yongdiinfo.Marker.HouseholdPanel.SumSharedAreaByFloor(yongdiinfo, k);
						double 机电个数 = yongdiinfo.Marker.HouseholdPanel.SumExclusiveAreaByFloor(yongdiinfo, k);
						
						strs.Add(str建筑占地面积);
						strs.Add(str建筑面积);
						
						strs.Add(BoundaryBuilder.FormatNumber(覆土容积率));
						strs.Add(BoundaryBuilder.FormatNumber(机电个数));
						
						// The exclusive area is compared with 1e-05 rather than zero, so tiny
						// floating-point remainders count as none. Below the threshold token 4636
						// is written, otherwise 4630.
						strs.Add(机电个数 < 1e-05 ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
						
						// The same four areas are written a second time with plain ToString, after
						// the FormatNumber versions above.
						strs.Add(建筑占地面积.ToString());
						strs.Add(建筑面积.ToString());
						strs.Add(覆土容积率.ToString());
						strs.Add(机电个数.ToString());
						
						strs.Add(yongdiinfo.IsTopFloor(k) ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
						
						//添加矢量对象
						var pt = yongdiinfo.ObjData.ver.z质心最佳点;
						// Every floor record of a building is placed at the same point, the z质心最佳点
						// of its ObjData.ver, so records of one building stack at one location and
						// differ only in their attributes.
						GisVer.VerObj obj = new GisVer.VerObj(lay, pt, strs);
						lay.verOp.AddVerObj(obj, false);
					}
				}
			}
			progressBar.Value = progressBar.Maximum;
			progressBar.Text = string.Format(Strings.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(szFileShp), dkInfos.Count, dkInfos.Count);
			
			//保存退出
			lay.Save();
			// The layer is saved before the file, and Close comes only after both saves.
			verOp.Save(false);
			verOp.Close();
		}
		
		//逐地块输出-主楼及附属
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void ExportBuildingPartsToVerFile(string szFileShp, string szProjection, List<ParcelBuilding> dkInfos, ParcelSelection parent)
		{
			// Unlike the first method, the status shows the full output path.
			statusLabel.Text = Strings.GetStringByToken(55620) + szFileShp;
			
			//删除第一层目录下的已有输出的矢量文件
			GisVerOp.DelShp(szFileShp);
			
			//打开矢量文件
			GisVerOp verOp = GisVerOp.CreateVerFile(szFileShp, Strings.GetStringByToken(55638));
			GisVer.Lay lay = verOp.ls.CreateLayer(OSEnvironment.GetDirNameNoKZM(szFileShp), GisVer.GisType.矢量点, szProjection);
			
			//创建表头
			EnsureLayerFields(new List<string>(new string[]{Strings.GetStringByToken(34766), Strings.GetStringByToken(24700), Strings.GetStringByToken(26838), Strings.GetStringByToken(26860), Strings.GetStringByToken(26848), Strings.GetStringByToken(36800), Strings.GetStringByToken(24290), Strings.GetStringByToken(56088), Strings.GetStringByToken(56176), Strings.GetStringByToken(56188), 
			                             Strings.GetStringByToken(36830), Strings.GetStringByToken(20062), Strings.GetStringByToken(56096), Strings.GetStringByToken(56200), Strings.GetStringByToken(56108), Strings.GetStringByToken(56212), Strings.GetStringByToken(56224), Strings.GetStringByToken(56236), 
			                             Strings.GetStringByToken(56120), Strings.GetStringByToken(56134), Strings.GetStringByToken(56148), Strings.GetStringByToken(56250), Strings.GetStringByToken(56264), Strings.GetStringByToken(56278), Strings.GetStringByToken(56162),
			                             Strings.GetStringByToken(56290), Strings.GetStringByToken(56302), Strings.GetStringByToken(56314)}), lay);
			
			//逐个地块输出			
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			progressBar.Maximum = dkInfos.Count;
			for (int i = 0; i < dkInfos.Count; i++)
			{
				ParcelBuilding dkinfo = dkInfos[i];
				progressBar.Value = i;
				progressBar.Text = string.Format(Strings.GetStringByToken(55684), OSEnvironment.GetDirNameNoKZM(szFileShp), i, dkInfos.Count);
				OS.DoEvents(0);
				
				//逐个图纸输出
				for (int j = 0; j < dkinfo.Buildings.Count; j++)
				{
					BuildingModel2 yongdiinfo = dkinfo.Buildings[j];
					
					//逐个楼栋分组
					foreach (BuildingGroup group in yongdiinfo.Entries)
					{
						BuildingFloorModel zikuai = group.MainBuilding;
						
						// Same floor range rule as in the first method, but taken from the main
						// building's own 地下层数 and 地上层数.
						for (int l = 0 - zikuai.地下层数; l <= zikuai.地上层数; l++)
						{
							if (l == 0)
								continue;
							
							// Builds 28 values matching the 28 column names above in order; the
							// annex loop below builds the same layout.
							List<string> strs = new List<string>();
							strs.Add(dkinfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(27316), "", true, Strings.GetStringByToken(1858)));
							strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(27974), "", true, Strings.GetStringByToken(1858)));
							strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(29810), "", true, Strings.GetStringByToken(1858)));
							// These three values come from the main building's label, not from the
							// model's.
							strs.Add(zikuai.BuildingObject.Lab.RunScript(Strings.GetStringByToken(39000), "", true, Strings.GetStringByToken(1858)));
							strs.Add(zikuai.BuildingObject.Lab.RunScript(Strings.GetStringByToken(38982), "", true, Strings.GetStringByToken(1858)));
							strs.Add(zikuai.BuildingObject.Lab.RunScript(Strings.GetStringByToken(38306), "", true, Strings.GetStringByToken(1858)));
							strs.Add(l.ToString());
							strs.Add(zikuai.GetFloorHeight(l).ToString());
							strs.Add(zikuai.GetFloorName(l));
							strs.Add(BoundaryBuilder.FormatNumber(zikuai.图形面积));
							strs.Add(BoundaryBuilder.FormatNumber(zikuai.建筑占地面积));
							
							// The top-floor test is asked of the enclosing BuildingModel2 with
							// this floor number. Its result is both passed to GetFloorArea and
							// written as a flag column.
							bool bSan = yongdiinfo.IsTopFloor(l);
							
							//三缺一
							double 三缺一面积 = zikuai.GetFloorArea(l, bSan);
							strs.Add(BoundaryBuilder.FormatNumber(三缺一面积));
							
							// These defaults stay when the model has no Parent or Parent has no
							// entry for this floor and object: 0, 0, token 4636 and a count of 0.
							double 机电个数 = 0;
							double 覆土容积率 = 0;
							string 单层面积 = Strings.GetStringByToken(4636);
							int 覆土占规 = 0;
							if (yongdiinfo.Parent != null)
							{
								// The lookup key is the floor number together with the main
								// building's BuildingObject, so each part of a group is looked up
								// separately.
								AreaItem jd = yongdiinfo.Parent.FindEntryForObject(l, zikuai.BuildingObject);
								
								if (jd != null)
								{
									机电个数 = jd.UnitValue;
									覆土容积率 = jd.UnitArea;
									覆土占规 = jd.ItemCount();
									
									// Only a UnitArea above 1e-05 switches 单层面积 to 4630; a found
									// entry with zero area keeps 4636.
									if (覆土容积率 > 1e-05)
										单层面积 = Strings.GetStringByToken(4630);
								}
							}

							strs.Add(机电个数.ToString());
							strs.Add(覆土容积率.ToString());
							strs.Add(单层面积.ToString());
							strs.Add(覆土占规.ToString());
							
							//本层场地
							bool b半地下 = zikuai.IsFloorHollow(l);
							// A floor that IsFloorHollow reports as hollow gets 0 here instead of
							// 图形面积. For example, 图形面积 = 120 gives 120 on other floors and 0 on a
							// hollow one.
							double layer场地 = zikuai.图形面积;
							if (b半地下)
								layer场地 = 0;
							strs.Add(BoundaryBuilder.FormatNumber(layer场地));
							
							// Plain ToString values follow the formatted ones. 机电个数 and 覆土容积率 were
							// already written with ToString above, so they appear twice in the
							// same form.
							strs.Add(zikuai.图形面积.ToString());
							strs.Add(zikuai.建筑占地面积.ToString());
							strs.Add(三缺一面积.ToString());
							strs.Add(机电个数.ToString());
							strs.Add(覆土容积率.ToString());
							strs.Add(layer场地.ToString());
							// This fixed column is 4636 for main-building rows and 4630 for annex
							// rows, which tells the two kinds of record apart in the output.
							strs.Add(Strings.GetStringByToken(4636));
							
							strs.Add(bSan ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
							
							// Main-building rows carry GetFloorSetSize here, where annex rows
							// carry GetItemCount.
							strs.Add(zikuai.GetFloorSetSize().ToString());
							strs.Add(b半地下 ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
							strs.Add(zikuai.GetFloorCode(l));
							
							//添加矢量对象
							var pt = zikuai.BuildingObject.ver.z质心最佳点;
							GisVer.VerObj obj = new GisVer.VerObj(lay, pt, strs);
							lay.verOp.AddVerObj(obj, false);
						}
						
						//逐个附属
						foreach (FloorAreaReport ds in group.Annexes)
						{
							// Annexes repeat the main-building record layout, with SourceObj in
							// place of BuildingObject and their own floor range. A group therefore
							// yields its main floors first, then each annex's floors.
							for (int l = 0 - ds.地下层数; l <= ds.地上层数; l++)
							{
								if (l == 0)
									continue;
								
								List<string> strs = new List<string>();
								strs.Add(dkinfo.ParcelObject.Lab.RunScript(Strings.GetStringByToken(27316), "", true, Strings.GetStringByToken(1858)));
								strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(27974), "", true, Strings.GetStringByToken(1858)));
								strs.Add(yongdiinfo.ObjData.Lab.RunScript(Strings.GetStringByToken(29810), "", true, Strings.GetStringByToken(1858)));
								strs.Add(ds.SourceObj.Lab.RunScript(Strings.GetStringByToken(39000), "", true, Strings.GetStringByToken(1858)));
								strs.Add(ds.SourceObj.Lab.RunScript(Strings.GetStringByToken(38982), "", true, Strings.GetStringByToken(1858)));
								strs.Add(ds.SourceObj.Lab.RunScript(Strings.GetStringByToken(38306), "", true, Strings.GetStringByToken(1858)));
								strs.Add(l.ToString());
								strs.Add(ds.GetFloorHeight(l).ToString());
								strs.Add(ds.GetFloorName(l));
								strs.Add(BoundaryBuilder.FormatNumber(ds.图形面积));
								strs.Add(BoundaryBuilder.FormatNumber(ds.建筑占地面积));
								
								// As for the main building, the top-floor test goes to the
								// enclosing model, not to the annex.
								bool bSan = yongdiinfo.IsTopFloor(l);
								
								//三缺一
								double 三缺一面积 = ds.GetFloorArea(l, bSan);
								
								strs.Add(BoundaryBuilder.FormatNumber(三缺一面积));
								
								double 机电个数 = 0;
								double 覆土容积率 = 0;
								string 单层面积 = Strings.GetStringByToken(4636);
								int 覆土占规 = 0;
								if (yongdiinfo.Parent != null)
								{
									AreaItem jd = yongdiinfo.Parent.FindEntryForObject(l, ds.SourceObj);
									
									if (jd != null)
									{
										机电个数 = jd.UnitValue;
										覆土容积率 = jd.UnitArea;
										覆土占规 = jd.ItemCount();
										
										if (覆土容积率 > 1e-05)
											单层面积 = Strings.GetStringByToken(4630);
									}
								}
								
								strs.Add(机电个数.ToString());
								strs.Add(覆土容积率.ToString());
								strs.Add(单层面积.ToString());
								strs.Add(覆土占规.ToString());
								
								//本层场地
								bool b半地下 = ds.IsHollowFloor(l);
								double layer场地 = ds.图形面积;
								if (b半地下)
									layer场地 = 0;

								strs.Add(BoundaryBuilder.FormatNumber(layer场地));
								
								strs.Add(ds.图形面积.ToString());
								strs.Add(ds.建筑占地面积.ToString());
								strs.Add(三缺一面积.ToString());
								
								strs.Add(机电个数.ToString());
								strs.Add(覆土容积率.ToString());
								strs.Add(layer场地.ToString());
								strs.Add(Strings.GetStringByToken(4630));
								
								strs.Add(bSan ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
								
								strs.Add(ds.GetItemCount().ToString());
								strs.Add(b半地下 ? Strings.GetStringByToken(4636) : Strings.GetStringByToken(4630));
								strs.Add(ds.GetFloorCode(l));
								
								//添加矢量对象
								var pt = ds.SourceObj.ver.z质心最佳点;
								// Annex records sit at their SourceObj's z质心最佳点, not at the main
								// building's point.
								GisVer.VerObj obj = new GisVer.VerObj(lay, pt, strs);
								lay.verOp.AddVerObj(obj, false);
							}
						}
					}
				}
			}
			progressBar.Value = progressBar.Maximum;
			progressBar.Text = string.Format(Strings.GetStringByToken(55722), OSEnvironment.GetDirNameNoKZM(szFileShp), dkInfos.Count, dkInfos.Count);
			
			//保存退出
			lay.Save();
			verOp.Save(false);
			verOp.Close();
		}
	}
}
