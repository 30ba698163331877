/*
 * Exports selected parcels: PackageProject saves application state, zips and hashes the plugin
 * data files, then splits the parcels into groups and makes thirteen export calls per group while
 * driving a 13-step status counter. The shown writers share one pattern: delete the old file,
 * create a ver file and a single layer, add text fields through EnsureLayerFields (names shortened
 * by BuildShortFieldNames), load labelled objects, run a background task over them, then add one
 * object per item and save. WriteParcelShapeLayer serves several polygon field tables.
 * ExportBoundaryLayer writes two-point lines with one extra script-computed field. Progress
 * controls are updated with DoEvents between items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using CoreSYS;
using CoreUI;
using SkyGe;
using SkyGe.GisVer;
using OSGeo.OGR;
using StringTable;
using CoreDialogs;
using SkyGe.GisBase;
namespace App.Export
{
    internal partial class ExportForm : TitleCenForm
    {
		/// <summary>
		/// Returns the zip path. md5 is appended to, not cleared, and outname is reassigned for
		/// every group before it is used.
		/// </summary>
		public string PackageProject(string folder, string outname, List<
		LandParcels.ParcelBuilding> ZdSelect,bool IsFenzuAllInOne, bool IsZdFenzu, ref List<string> md5)
        {
			// These three saves run first, ahead of the hashing and zipping of the plugin data
			// files below.
			RalvoDor.AppHost.AppContext.保存();
			RalvoDor.AppHost.zd字段.保存();
			RalvoDor.AppHost.zd字典.保存();
			
			// The folder must exist before the zip and the layer files are written into it.
			CoreSYS.OSEnvironment.CreateDirectory(folder);
			// The zip name embeds the current time formatted by get年月日时分秒文件名, between two fixed
			// tokens.
			string verpack = folder+StringTable.StringTable.GetStringByToken(54870)+RalvoDor.DatServices.get年月日时分秒文件名(DateTime.Now)+StringTable.StringTable.GetStringByToken(52938);
			//打包
			string[] dataPaths = System.IO.Directory.GetFiles(RalvoDor.AppHost.PluginPaths.插件目录+StringTable.StringTable.GetStringByToken(43662));
			// Paths containing either of these two tokens are dropped entirely, so they are
			// neither hashed nor zipped.
			dataPaths = dataPaths.Where(path =>!path.Contains(StringTable.StringTable.GetStringByToken(54287)  )&&!path.Contains(StringTable.StringTable.GetStringByToken(54293)  )  ).ToArray();
			foreach (string dataPath in dataPaths)
            {
                // Files matching this token are still zipped but get no hash, so md5 can hold
                // fewer entries than the archive has files.
                if (!dataPath.Contains(StringTable.StringTable.GetStringByToken(54884)))
                {
                    md5.Add(CoreSYS.MD5Op.GetMD5HashFromFile(dataPath));
                }
            }
			CoreSYS.ZipOp.ZipFiles(verpack,dataPaths);
			
			// Display texts are loaded before grouping because the grouping and the output names
			// read DetailText and SummaryText.
			foreach(var zd in ZdSelect)
			{
				zd.LoadDisplayTexts();
			}
			
			//按区、地块分开生成多个文件
			
			List<List<LandParcels.ParcelBuilding>> itemlist = new List<List<LandParcels.ParcelBuilding>>();
			
			// Default case: one group holding every selected parcel.
			itemlist.Add(ZdSelect);
			
			if(IsFenzuAllInOne)
			{
				// IsFenzuAllInOne is tested first, so it wins when both flags are true; parcels
				// are grouped by equal DetailText.
				itemlist = RalvoDor.DatServices.fz分组(ZdSelect,(x,y)=>x.DetailText==y.DetailText);
			}
			else if(IsZdFenzu)
			{
				//如果按宗地分组
                itemlist = new List<List<LandParcels.ParcelBuilding>>();
                // Per-parcel mode: each parcel becomes its own one-element group.
                foreach (var item in ZdSelect)
                {
                    itemlist.Add(new List<LandParcels.ParcelBuilding>() { item });
                }

            }

            // Each group needs at least one parcel, because list[0] supplies its output name.
            for (int xx=0;xx<itemlist.Count;xx++)
			{
				var list = itemlist[xx];
				ParcelGroups.ParcelSelection wp = new ParcelGroups.ParcelSelection(list);
				
				outname = list[0].DetailText+StringTable.StringTable.GetStringByToken(3380); 	
				//gdb路径
				string gdb路径 =  RalvoDor.AppHost.AppContext.zbx;
				
				// Maximum 13 matches the thirteen export calls below, each of which increments
				// Value once; the counter restarts at 0 for every group.
				this.statusLabel.Maximum=13;
                 this.statusLabel.Minimum=0;
                 this.statusLabel.Value=0;
			
				RalvoDor.cad.sc  (StringTable.StringTable.GetStringByToken(54902));
				RalvoDor.cad.sc  (StringTable.StringTable.GetStringByToken(54930)+folder);
	
				// When neither grouping flag is set, outname stays empty and each file name is
				// just the separator token plus the export's suffix.
				outname = "";
				if(IsFenzuAllInOne)
				{
					outname = list[0].DetailText+StringTable.StringTable.GetStringByToken(24874);
				}
				else if(IsZdFenzu)
				{
					outname = list[0].SummaryText+StringTable.StringTable.GetStringByToken(24874);
				}
				
				string ss5 = StringTable.StringTable.GetStringByToken(54944);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				// Every export path is folder + separator token + outname + a suffix token
				// specific to that export; gdb路径 is passed on as the layer reference.
				ExportParcelLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(54970),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(54988);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBuildingLayer2(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55016),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55036);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportLogicalBuildingLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55064),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55084);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBoundaryLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55112),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55132);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportParcelLayers(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55160),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55180);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportHouseholdRecords(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55208),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55228);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBuildingsToVerFile(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55262),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55288);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBuildingPartsToVerFile(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55322),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55348);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBoundaryLines(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55380),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55404);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBuildingLayers(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55434),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55458);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportBuildingLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55488),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55512);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportUnitLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55542),gdb路径, list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				ss5 = StringTable.StringTable.GetStringByToken(55566);
				RalvoDor.cad.sc  (ss5);
				this.statusLabel.Text = ss5;
				ExportShareLayer(folder+StringTable.StringTable.GetStringByToken(24874)+outname+StringTable.StringTable.GetStringByToken(55596),gdb路径,list,wp);
				this.statusLabel.Value++; this.statusLabel.Refresh();
				
			}
			return verpack;
		}
		
		/// <summary>
		/// For each input name, keeps the longest prefix whose GetBJLeng stays at or under 10. A
		/// prefix already taken loses its last character and gets the first free number: if three
		/// names shorten to P, they become P, P minus its last character plus "1", then the same
		/// stem plus "2". The output has one name per input, in input order.
		/// </summary>
		List<string> BuildShortFieldNames(List<string> fieldNames)
		{
			List<string> zdname = new List<string>();
				
			foreach(var fieldName in fieldNames)
			{
				string oks = "";
				for(int x=0;x<fieldName.Length;x++)
				{
					string tt =  oks + fieldName[x] ;
					if(CoreSYS.BoxSelection.GetBJLeng(tt)>10)
					{
						break;
					}
					oks = tt;
				}
				
				// The comparison is exact and case-sensitive, against names produced earlier in
				// this same call.
				if(zdname.Where(aa=>aa==oks).Count() ==0)
				{
					zdname.Add(oks);
				}
				else
				{
					//去掉一个汉字
					oks = oks.Substring(0,oks.Length-1);
					
					int num = 1;
					while(true)
					{
						string tt = oks+num.ToString();
						if( zdname.Where(aa=>aa==tt).Count() ==0)
						{
							zdname.Add(tt);
							break;
						}
						num++;
					}
					
				}
				
			}
			
			return zdname;
		}

		 /// <summary>
		 /// Adds a 254-wide text field for every shortened name the layer does not yet have.
		 /// Existing fields are left untouched, so a repeat call adds nothing new.
		 /// </summary>
		 void EnsureLayerFields(List<string> fieldNames, Lay a)
		{

			//建数据表
			var ss = BuildShortFieldNames(fieldNames);
		
			for(int x=0;x<ss.Count;x++)
			{
				if(a.zdOp.GetObj(ss[x])==null)
				{
					FieldDefn field = new FieldDefn(ss[x],ZDPro.ZDtypeToField(ZDType.Text));
					field.SetWidth(254);
					// The OGR approx flag 0 asks for the field to be created exactly as defined.
					a.zdOp.lay.lay.CreateField(field, 0);   
				}
			}
			
			// Called once, after all missing fields have been created.
			a.zdOp.UpZD();

		}
		
		/// <summary>
		/// Thin wrapper: writes the polygon layer from the 宗地 field table; wp is not read.
		/// </summary>
		void ExportParcelLayer(string folderpath,string desRef, List<LandParcels.ParcelBuilding> zdYaosuDD, ParcelGroups.ParcelSelection wp)
		{
			
			WriteParcelShapeLayer(folderpath, desRef, RalvoDor.AppHost.zd字段.宗地, zdYaosuDD);
		}

		/// <summary>
		/// Same writer as above, using the 自然幢 field table.
		/// </summary>
		void ExportBuildingLayer2(string folderpath,string desRef, List<LandParcels.ParcelBuilding> zdYaosuDD, ParcelGroups.ParcelSelection wp)
		{
			
			WriteParcelShapeLayer(folderpath, desRef, RalvoDor.AppHost.zd字段.自然幢, zdYaosuDD);

		}
		
		/// <summary>
		/// Refreshes every field's cached value; the writers read values through GetCachedValue.
		/// </summary>
		void ProcessGroupFeatures(CadLabeling.CadLabelTag a)
		{
			
			for(int x=0;x<a.Fields.Count;x++)
			{
				a.Fields[x].RefreshCachedValue();
			}

		}

		 /// <summary>
		 /// Writes a polygon layer whose fields come from table a and whose objects are built by
		 /// ParcelDataLoader for the given parcels.
		 /// </summary>
		 void WriteParcelShapeLayer(string folderpath,string desRef, RalvoDor.字段表 a,List<LandParcels.ParcelBuilding> vadsgothiebaoList)
		{
			this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + CoreSYS.OSEnvironment.GetDirName(folderpath);
			CoreSYS.OS.DoEvents();
			// The existing file is deleted first, so each export starts from an empty file.
			SkyGe.GisVerOp.DelShp(folderpath);
            SkyGe.GisVerOp verop = SkyGe.GisVerOp.CreateVerFile(folderpath, StringTable.StringTable.GetStringByToken(55638));
				
            // The layer is named after the file name without its extension.
            SkyGe.GisVer.Lay Lay = verop.ls.CreateLayer(CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), SkyGe.GisVer.GisType.vecPolygon, desRef);
			EnsureLayerFields(a.字段名s, Lay);

            List<CadLabeling.CadLabelTag> Items = Cadastre.Parcel.ParcelDataLoader.Instance.LoadParcelObjects(a, vadsgothiebaoList, false, true);


            // The task runs over all items before the write loop below reads their cached field
            // values.
            CoreSYS.ThreadTask<CadLabeling.CadLabelTag>.Run(false, Items, RelayFirstNotice, Callbacks.Instance.WriteSelectMessage, StringTable.StringTable.GetStringByToken(55670));
			
			
			 this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = Items.Count;
			
			
            // Value shows items finished so far; it is set to Maximum once the loop ends.
            for (int x = 0; x < Items.Count; x++)
            {
				
			this.progressBar.Value = x;
                    this.progressBar.Text = String.Format(StringTable.StringTable.GetStringByToken(55684), CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), x, Items.Count);
			CoreSYS.OS.DoEvents();
			
                List<string> ls = new List<string>();


                CadLabeling.CadLabelTag item = Items[x];
                // One string per field, in the item's field order, becomes the object's attribute
                // row.
                for (int y = 0; y < item.Fields.Count; y++)
                {
                    FieldData.DataFieldItem zdn = item.Fields[y];
                    ls.Add(zdn.GetCachedValue());
                    
                }

                // Geometry comes from the item's own vertex list.
                SkyGe.GisVer.VerObj vo = new SkyGe.GisVer.VerObj(Lay, item.Dat.ver.GetShpVers(), ls);
				Lay.verOp.AddVerObj(vo, false);
            }


            this.progressBar.Value = this.progressBar.Maximum;
                this.progressBar.Text = String.Format(StringTable.StringTable.GetStringByToken(55722), CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), Items.Count, Items.Count);
			// The layer is saved before the file is saved and closed.
			Lay.Save();
            verop.Save(false);
            verop.Close();


		}
		
		/// <summary>
		/// Same writer, using the 逻辑幢 field table.
		/// </summary>
		void ExportLogicalBuildingLayer(string folderpath,string desRef, List<LandParcels.ParcelBuilding> zdYaosuDD, ParcelGroups.ParcelSelection wp)
		{
			
			WriteParcelShapeLayer(folderpath, desRef, RalvoDor.AppHost.zd字段.逻辑幢, zdYaosuDD);

		}
		
		/// <summary>
		/// Like WriteParcelShapeLayer but writes Line geometry and carries one extra attribute per
		/// object.
		/// </summary>
		void ExportBoundaryLayer(string folderpath,string desRef, List<LandParcels.ParcelBuilding> zdYaosuDD, ParcelGroups.ParcelSelection wp)
		{
			this.statusLabel.Text = StringTable.StringTable.GetStringByToken(55620) + CoreSYS.OSEnvironment.GetDirName( folderpath );
			CoreSYS.OS.DoEvents();
            SkyGe.GisVerOp.DelShp(folderpath);
            SkyGe.GisVerOp verop = SkyGe.GisVerOp.CreateVerFile(folderpath, StringTable.StringTable.GetStringByToken(55638));
            SkyGe.GisVer.Lay Lay = verop.ls.CreateLayer(CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), SkyGe.GisVer.GisType.Line, desRef);


            List<string> ziduan = RalvoDor.AppHost.zd字段.界址线.字段名s.ToList();
            // The extra field goes at the end of the list, matching the script value appended last
            // in each row.
            ziduan.Add(StringTable.StringTable.GetStringByToken(55770));

            EnsureLayerFields(ziduan, Lay);

             List<CadLabeling.CadLabelTag> Items = Cadastre.Parcel.ParcelDataLoader.Instance.LoadParcelObjects(RalvoDor.AppHost.zd字段.界址线, zdYaosuDD, false, true);


            // This run uses RelaySecondNotice and WriteLogMessage, not the callbacks used for the
            // polygon layers.
            CoreSYS.ThreadTask<CadLabeling.CadLabelTag>.Run(false, Items, RelaySecondNotice, Callbacks.Instance.WriteLogMessage, StringTable.StringTable.GetStringByToken(55670));
			
			
			 this.progressBar.Minimum = 0;
            this.progressBar.Value = 0;
            this.progressBar.Maximum = Items.Count;
			
			
            for (int x = 0; x < Items.Count; x++)
            {
				
			this.progressBar.Value = x;
                    this.progressBar.Text = String.Format(StringTable.StringTable.GetStringByToken(55684), CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), x, Items.Count);
			CoreSYS.OS.DoEvents();
			
                List<string> ls = new List<string>();

                CadLabeling.CadLabelTag item = Items[x];
                for (int y = 0; y < item.Fields.Count; y++)
                {
                    FieldData.DataFieldItem zdn = item.Fields[y];
                    ls.Add(zdn.GetCachedValue());
                }

                // A label script is run for each item, and its result fills the extra field added
                // above.
                ls.Add(item.LabOp.RunScript(StringTable.StringTable.GetStringByToken(39566),StringTable.StringTable.GetStringByToken(1858),true, StringTable.StringTable.GetStringByToken(1858)));


                // Each object is a two-point segment between the endpoints of the item's TagLine.
                SkyGe.GisVer.VerObj vo = new SkyGe.GisVer.VerObj(Lay, new List<SkyGe.GisBase.BoundaryPoint>() { item.TagLine.p1, item.TagLine.p2 }, ls);
                Lay.verOp.AddVerObj(vo, false);
            }


            this.progressBar.Value = this.progressBar.Maximum;
                this.progressBar.Text = String.Format(StringTable.StringTable.GetStringByToken(55722), CoreSYS.OSEnvironment.GetDirNameNoKZM(folderpath), Items.Count, Items.Count);
			// The same save order as the polygon writer: layer, then file, then close.
			Lay.Save();
            verop.Save(false);
            verop.Close();

		}
	
	}
}
