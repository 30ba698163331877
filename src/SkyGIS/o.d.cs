using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;
using Layer = LanriNex.Engine.Exp.Layer;

namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>图纸：图层（layer）、组（gop）</summary>
		public static partial class d
		{
			public static class layer
			{
				static LayerTable Table(Transaction tr, OpenMode mode)
				{
					return (LayerTable)tr.GetObject(db.LayerTableId, mode);
				}

				/// <summary>没有的图层就建（白色）</summary>
				public static void CreateLayer_(params string[] names)
				{
					foreach (string name in names.Where(n => !string.IsNullOrEmpty(n)))
					{
						Create(name, "", Color.FromColorIndex(ColorMethod.ByAci, LanriNex.CADColorIndex.白), false);
					}
				}

				/// <summary>建图层并给颜色；已有时 reset 为 true 才改颜色。description 只作说明，图纸不存。</summary>
				public static void CreateLayer1_(string name, string description, short colorIndex, bool reset)
				{
					Create(name, description, Color.FromColorIndex(ColorMethod.ByAci, colorIndex), reset);
				}

				public static void CreateLayer1_(string name, string description, short colorIndex)
				{
					CreateLayer1_(name, description, colorIndex, false);
				}

				public static void CreateLayer1_(string name, string description, System.Drawing.Color color)
				{
					Create(name, description, Color.FromRgb(color.R, color.G, color.B), false);
				}

				static void Create(string name, string description, Color color, bool reset)
				{
					using (Transaction tr = db.TransactionManager.StartTransaction())
					{
						LayerTable lt = Table(tr, OpenMode.ForWrite);
						if (!lt.Has(name))
						{
							var r = new LayerTableRecord { Name = name, Color = color };
							lt.Add(r);
							tr.AddNewlyCreatedDBObject(r, true);
						}
						else if (reset)
						{
							((LayerTableRecord)tr.GetObject(lt[name], OpenMode.ForWrite)).Color = color;
						}
						tr.Commit();
					}
				}

				/// <summary>图层；没有时为 null</summary>
				public static Layer GetLayer(string name)
				{
					using (Transaction tr = db.TransactionManager.StartTransaction())
					{
						LayerTable lt = Table(tr, OpenMode.ForRead);
						return lt.Has(name) ? new Layer(db, ((LayerTableRecord)tr.GetObject(lt[name], OpenMode.ForRead)).Name) : null;
					}
				}

				/// <summary>给出图层上的图元（在当前事务里打开，没有事务时自开一个）</summary>
				public static List<Entity> GetLayerEndID(params string[] names)
				{
					var on = new HashSet<string>(names, StringComparer.OrdinalIgnoreCase);
					List<Entity> list = null;
					ObjMangFunction get = x => list = btr_.Cast<ObjectId>().Select(id => GetEn_(id, OpenMode.ForRead)).Where(en => en != null && on.Contains(en.Layer)).ToList();
					if (tr_ == null)
					{
						t(get);
					}
					else
					{
						get(tr_);
					}
					return list;
				}

				public static List<Layer> GetAllLayer()
				{
					return layerNames.Select(n => new Layer(db, n)).ToList();
				}

				public static List<Layer> layers
				{
					get { return GetAllLayer(); }
				}

				public static List<string> layerNames
				{
					get
					{
						using (Transaction tr = db.TransactionManager.StartTransaction())
						{
							return Table(tr, OpenMode.ForRead).Cast<ObjectId>().Select(id => ((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name).ToList();
						}
					}
				}

				/// <summary>全部图层开或关</summary>
				public static void SetAllLaysVis(bool visible)
				{
					SetVis(n => visible);
				}

				/// <summary>给出的图层打开，其余图层开关为 others（空名略去）</summary>
				public static void SetLayerVis(bool others, IEnumerable<string> names, params string[] more)
				{
					var on = new HashSet<string>(names.Concat(more ?? new string[0]).Where(n => !string.IsNullOrEmpty(n)), StringComparer.OrdinalIgnoreCase);
					SetVis(n => on.Contains(n) || others);
				}

				static void SetVis(Func<string, bool> visible)
				{
					using (Transaction tr = db.TransactionManager.StartTransaction())
					{
						foreach (ObjectId id in Table(tr, OpenMode.ForRead))
						{
							var r = (LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite);
							r.IsOff = !visible(r.Name);
						}
						tr.Commit();
					}
				}
			}

			public static class gop
			{
				/// <summary>图元所在的环岛组，不在组里为 null</summary>
				public static GroupDat GetPols(ObjectId id)
				{
					return new ObjDat(id.GetObject(OpenMode.ForRead), false, false).PolsGroup;
				}

				/// <summary>新建一个组（名已占用时加序号），kind 记为组的说明</summary>
				public static GroupDat CreateGroup(string name, bool selectable, string kind)
				{
					using (Transaction tr = db.TransactionManager.StartTransaction())
					{
						var dict = (DBDictionary)tr.GetObject(db.GroupDictionaryId, OpenMode.ForWrite);
						string n = name;
						for (int i = 1; dict.Contains(n); i++)
						{
							n = name + i;
						}
						var g = new Group(kind ?? "", selectable);
						dict.SetAt(n, g);
						tr.AddNewlyCreatedDBObject(g, true);
						tr.Commit();
						return new GroupDat(g.ObjectId);
					}
				}
			}
		}
	}
}
