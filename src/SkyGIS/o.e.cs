using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using SkyGe.GisBase;
using SkyGIS.Engine.CadDatOp;

namespace SkyGIS
{
	public static partial class o
	{
		/// <summary>编辑器：选择、输入提示、消息（sel），延时执行（eve）</summary>
		public static partial class e
		{
			public static class sel
			{
				static Editor ed
				{
					get { return doc.Editor; }
				}

				public static void OutMsg(string msg)
				{
					ed.WriteMessage("\n" + msg);
				}

				/// <summary>进度：每 step 个输出一次</summary>
				public static void outJD(int i, int count, string text, int step)
				{
					if (step <= 1 || i % step == 0)
					{
						OutMsg(text + i + "/" + count);
					}
				}

				// types：图元类型（DXF 名）；layers：图层名，逗号分隔，可带 * ?
				static SelectionFilter Filter(string types, string layers)
				{
					var tv = new List<TypedValue>();
					if (!string.IsNullOrEmpty(types))
					{
						tv.Add(new TypedValue((int)DxfCode.Start, types));
					}
					if (!string.IsNullOrEmpty(layers))
					{
						tv.Add(new TypedValue((int)DxfCode.LayerName, layers));
					}
					return tv.Count == 0 ? null : new SelectionFilter(tv.ToArray());
				}

				static List<ObjectId> Select(string msg, string types, string layers, bool single)
				{
					var opt = new PromptSelectionOptions { MessageForAdding = msg, SingleOnly = single };
					PromptSelectionResult r = ed.GetSelection(opt, Filter(types, layers));
					return r.Status == PromptStatus.OK ? r.Value.GetObjectIds().ToList() : new List<ObjectId>();
				}

				/// <summary>选择图元；取消或没选中时为空表</summary>
				public static List<ObjectId> SelectObjs(string msg)
				{
					return Select(msg, null, null, false);
				}

				public static List<ObjectId> SelectObjs(string msg, string layers)
				{
					return Select(msg, null, layers, false);
				}

				public static bool SelectObj(out ObjectId id, string msg)
				{
					PromptEntityResult r = ed.GetEntity(msg);
					id = r.Status == PromptStatus.OK ? r.ObjectId : ObjectId.Null;
					return !id.IsNull;
				}

				public static ObjectId SelectObj(string msg)
				{
					SelectObj(out ObjectId id, msg);
					return id;
				}

				// 选中的图元读成 ObjDat（折点、字段）；onlyClosed 时只留闭合的
				static List<ObjDat> Read(List<ObjectId> ids, bool onlyClosed)
				{
					var list = new List<ObjDat>();
					foreach (ObjectId id in ids)
					{
						Entity en = GetEn_(id, OpenMode.ForWrite);
						if (en != null && (!onlyClosed || (en is Curve c && c.Closed)))
						{
							list.Add(new ObjDat(en, true, true));
						}
					}
					return list;
				}

				static List<ObjDat> SelectDats(string msg, string types, string layers, bool onlyClosed, Action<List<ObjDat>> fn)
				{
					List<ObjectId> ids = Select(msg, types, layers, false);
					var list = new List<ObjDat>();
					if (ids.Count > 0)
					{
						t(x =>
						{
							list = Read(ids, onlyClosed);
							if (fn != null && list.Count > 0)
							{
								fn(list);
							}
						});
					}
					return list;
				}

				/// <summary>选择图元，在一个事务里交给 fn（全部 ObjDat 一次给）</summary>
				public static List<ObjDat> SelectObjsAll(string msg, TarCPU2 fn)
				{
					return SelectDats(msg, null, null, false, fn == null ? null : new Action<List<ObjDat>>(fn));
				}

				/// <summary>选择多段线（onlyClosed：只要闭合的），在一个事务里交给 fn</summary>
				public static List<ObjDat> SelectObjsPolAll(string msg, TarCPU2 fn, bool onlyClosed)
				{
					return SelectDats(msg, "LWPOLYLINE", null, onlyClosed, fn == null ? null : new Action<List<ObjDat>>(fn));
				}

				public static List<ObjDat> SelectObjsPol(string msg, TarCPU fn, bool onlyClosed)
				{
					return SelectDats(msg, "LWPOLYLINE", null, onlyClosed, fn == null ? null : new Action<List<ObjDat>>(l => fn(msg, l)));
				}

				/// <summary>选择多段线，layers 为图层过滤（null 不过滤），返回读好的 ObjDat</summary>
				public static List<ObjDat> SelectObjsPolAll_(string msg, string layers = null, bool onlyClosed = false)
				{
					return SelectDats(msg, "LWPOLYLINE", layers, onlyClosed, null);
				}

				/// <summary>点选一条多段线；取消或不是多段线时为 null</summary>
				public static ObjDat SelectObjPol(string msg, string layers, bool onlyClosed)
				{
					var opt = new PromptEntityOptions(msg);
					opt.SetRejectMessage("\n请选择多段线。");
					opt.AddAllowedClass(typeof(Polyline), true);
					PromptEntityResult r = ed.GetEntity(opt);
					if (r.Status != PromptStatus.OK)
					{
						return null;
					}
					ObjDat dat = null;
					t(x =>
					{
						Entity en = GetEn_(r.ObjectId, OpenMode.ForRead);
						if (string.IsNullOrEmpty(layers) || layers.Split(',').Contains(en.Layer, StringComparer.OrdinalIgnoreCase))
						{
							dat = Read(new List<ObjectId> { r.ObjectId }, onlyClosed).FirstOrDefault();
						}
					});
					return dat;
				}

				/// <summary>取一点；取消时为 null</summary>
				public static BoundaryPoint PrickPoint(string msg)
				{
					PromptPointResult r = ed.GetPoint(msg);
					return r.Status == PromptStatus.OK ? new BoundaryPoint(r.Value.X, r.Value.Y) : null;
				}

				public static BoundaryPoint CinV3d(string msg)
				{
					return PrickPoint(msg);
				}

				/// <summary>输入文字（可答关键字）；取消时为 null，空行为 ""</summary>
				public static string CinString(string msg, string[] keywords)
				{
					var opt = new PromptKeywordOptions(msg) { AllowNone = true };
					if (keywords == null || keywords.Length == 0)
					{
						PromptResult s = ed.GetString(new PromptStringOptions(msg) { AllowSpaces = true });
						return s.Status == PromptStatus.OK ? s.StringResult : null;
					}
					foreach (string k in keywords)
					{
						opt.Keywords.Add(k);
					}
					PromptResult r = ed.GetKeywords(opt);
					return r.Status == PromptStatus.OK || r.Status == PromptStatus.Keyword ? r.StringResult : r.Status == PromptStatus.None ? "" : null;
				}

				/// <summary>输入整数；空行或取消时为 def</summary>
				public static int CinInt(string msg, int def)
				{
					PromptIntegerResult r = ed.GetInteger(new PromptIntegerOptions(msg) { DefaultValue = def, UseDefaultValue = true, LowerLimit = int.MinValue, UpperLimit = int.MaxValue });
					return r.Status == PromptStatus.OK ? r.Value : def;
				}

				public static double CinDouble(string msg, double def)
				{
					PromptDoubleResult r = ed.GetDouble(new PromptDoubleOptions(msg) { DefaultValue = def, UseDefaultValue = true });
					return r.Status == PromptStatus.OK ? r.Value : def;
				}
			}

			public static class eve
			{
				/// <summary>延时执行：界面空闲处理消息时运行</summary>
				public static readonly LanriNex.Engine.Exp.SleepRun sRun = new LanriNex.Engine.Exp.SleepRun();
			}
		}
	}
}
