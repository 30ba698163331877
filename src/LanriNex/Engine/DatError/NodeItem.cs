using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.DatabaseServices;
using SkyGIS.Engine.CadDatOp;
using SkyGe.GisBase;

namespace LanriNex.Engine.DatError
{
	/// <summary>
	/// 错误树的一个节点：根节点是一类检查结果（isError 错误、isOK 正确/提示，isXF 带批量修复），
	/// 子节点挂着出错的图元（objs）或点（ps），右键菜单（menu）跑修复，定位（fly）选中它的图元。
	/// </summary>
	public class NodeItem
	{
		/// <summary>批量修复：对 tagObjs 里的每个图元</summary>
		public delegate void delegateXF(ObjDat obj);

		/// <summary>批量修复：对整个 tagObjs</summary>
		public delegate void delegateXF2(List<ObjDat> objs);

		public string text = "";
		public NodeItem par;
		public List<NodeItem> body = new List<NodeItem>();

		/// <summary>节点的图元（定位时选中它们）</summary>
		public List<ObjDat> objs = new List<ObjDat>();

		/// <summary>节点的点（错误位置）</summary>
		public List<BoundaryPoint> ps = new List<BoundaryPoint>();

		/// <summary>定位时改选这些图元（不为空时）</summary>
		public List<ObjDat> flyObjs;

		/// <summary>批量修复所针对的图元</summary>
		public List<ObjDat> tagObjs = new List<ObjDat>();

		public object tag;
		public object tag2;
		public ContextMenuStrip menu;
		public TreeNode treeNode;

		public bool isError;
		public bool isOK;

		/// <summary>带批量修复（XFcode/XFcode2），在修复项选择框里列出</summary>
		public bool isXF;

		/// <summary>选择框里勾选了：RunXF 时才修复</summary>
		public bool isRunXF = true;

		/// <summary>已修复（ErrorStatic.xf修复选中项目 修过）</summary>
		public bool isFixed;

		public bool is是否显示统计信息 = true;
		public delegateXF XFcode;
		public delegateXF2 XFcode2;

		/// <summary>树上的图标序号（-1 无）</summary>
		public int ICO = -1;

		/// <summary>定位时的缩放范围</summary>
		public double defZoom = 60;

		/// <summary>点节点：点连成闭合的线</summary>
		public bool isClosed;

		/// <summary>子节点构造函数最后的标志（原意不明，留存）</summary>
		public bool flag;

		public Color? FontColor;

		public NodeItem(string text, bool isError, bool isOK, bool isXF)
		{
			this.text = text ?? "";
			this.isError = isError;
			this.isOK = isOK;
			this.isXF = isXF;
		}

		/// <summary>挂着一个图元的根节点</summary>
		public NodeItem(string text, ObjDat obj) : this(text, obj, null, null, true)
		{
		}

		public NodeItem(string text, NodeItem par, ContextMenuStrip menu, bool flag)
			: this(text, null, par, menu, flag)
		{
		}

		public NodeItem(string text, ObjDat obj, NodeItem par, ContextMenuStrip menu, bool flag)
		{
			Init(text, obj == null ? null : new List<ObjDat> { obj }, null, par, flag);
			this.menu = menu;
		}

		public NodeItem(ObjDat obj) : this(obj, null, true)
		{
		}

		public NodeItem(List<ObjDat> objs) : this(objs, null, true)
		{
		}

		public NodeItem(ObjDat obj, NodeItem par, bool flag) : this(obj, par, null, flag)
		{
		}

		public NodeItem(ObjDat obj, NodeItem par, string text, bool flag)
		{
			Init(text, obj == null ? null : new List<ObjDat> { obj }, null, par, flag);
		}

		public NodeItem(List<ObjDat> objs, NodeItem par, bool flag) : this(objs, par, null, flag)
		{
		}

		public NodeItem(List<ObjDat> objs, NodeItem par, string text, bool flag)
		{
			Init(text, objs, null, par, flag);
		}

		public NodeItem(BoundaryPoint p, NodeItem par, string text, bool isClosed, bool flag)
			: this(new List<BoundaryPoint> { p }, par, text, isClosed, flag)
		{
		}

		public NodeItem(BoundaryPoint[] ps, NodeItem par, string text, bool isClosed, bool flag)
			: this(ps.ToList(), par, text, isClosed, flag)
		{
		}

		public NodeItem(List<BoundaryPoint> ps, NodeItem par, string text, bool isClosed, bool flag)
		{
			Init(text, null, ps, par, flag);
			this.isClosed = isClosed;
		}

		/// <summary>从 p1 到 p2 的一段，属于图元 obj</summary>
		public NodeItem(BoundaryPoint p1, BoundaryPoint p2, ObjDat obj, NodeItem par, string text, bool isClosed, bool flag)
			: this(new List<BoundaryPoint> { p1, p2 }, par, text, isClosed, flag)
		{
			if (obj != null)
			{
				objs.Add(obj);
			}
		}

		private void Init(string text, List<ObjDat> objs, List<BoundaryPoint> ps, NodeItem par, bool flag)
		{
			if (objs != null)
			{
				this.objs = objs.Where(t => t != null).ToList();
			}
			if (ps != null)
			{
				this.ps = ps.Where(t => t != null).ToList();
			}
			this.flag = flag;
			this.text = text ?? DefaultText();
			if (par != null)
			{
				this.par = par;
				par.body.Add(this);
			}
		}

		// 没给文字时：图元的句柄，或第一个点的坐标
		private string DefaultText()
		{
			if (objs.Count != 0 && objs[0].en != null)
			{
				return objs[0].en.Handle.ToString() + " " + objs[0].layerName;
			}
			if (ps.Count != 0)
			{
				return ps[0].x.ToString("0.###") + "," + ps[0].y.ToString("0.###");
			}
			return "";
		}

		/// <summary>第一个图元</summary>
		public ObjDat obj
		{
			get { return objs.Count == 0 ? null : objs[0]; }
			set
			{
				objs.Clear();
				if (value != null)
				{
					objs.Add(value);
				}
			}
		}

		/// <summary>错误数：子节点数</summary>
		public int ErrorNum
		{
			get { return body.Count; }
		}

		/// <summary>错误数：错误节点的子节点数，别的是 0</summary>
		public int GetErrorCout()
		{
			return isError ? ErrorNum : 0;
		}

		public NodeItem SetFontColor(Color color)
		{
			FontColor = color;
			if (treeNode != null)
			{
				treeNode.ForeColor = color;
			}
			return this;
		}

		/// <summary>节点的标识：图元的 OldId，没有图元时是文字</summary>
		public string GetID()
		{
			var ids = objs.Where(t => t.en != null).Select(t => t.en.ObjectId.OldId.ToString()).ToList();
			return ids.Count == 0 ? text : string.Join(",", ids);
		}

		/// <summary>树上显示的文字</summary>
		public string DisplayText
		{
			get
			{
				string s = isFixed ? "[已修复]" + text : text;
				return body.Count != 0 && is是否显示统计信息 ? s + "(" + body.Count + ")" : s;
			}
		}

		/// <summary>建树节点（连同子节点），count 是子节点数</summary>
		public TreeNode GetNode(out int count)
		{
			count = body.Count;
			treeNode = new TreeNode(DisplayText) { Tag = this, ContextMenuStrip = menu };
			if (ICO >= 0)
			{
				treeNode.ImageIndex = treeNode.SelectedImageIndex = ICO;
			}
			treeNode.ForeColor = FontColor ?? (isFixed ? Color.Gray : par == null ? RootColor() : isError || !isOK ? Color.Black : Color.Green);
			foreach (NodeItem item in body)
			{
				int n;
				treeNode.Nodes.Add(item.GetNode(out n));
			}
			return treeNode;
		}

		public TreeNode GetNode()
		{
			int count;
			return GetNode(out count);
		}

		private Color RootColor()
		{
			if (body.Count == 0)
			{
				return Color.Green;
			}
			return isError ? Color.Red : isOK ? Color.Green : Color.Blue;
		}

		/// <summary>重画树上的节点文字与颜色（修复后）</summary>
		public void Refresh()
		{
			if (treeNode == null)
			{
				return;
			}
			treeNode.Text = DisplayText;
			if (FontColor == null && isFixed)
			{
				treeNode.ForeColor = Color.Gray;
			}
		}

		/// <summary>定位用的图元：flyObjs，否则本节点的，否则子节点的</summary>
		public List<ObjDat> GetFlyObjs()
		{
			if (flyObjs != null && flyObjs.Count != 0)
			{
				return flyObjs;
			}
			if (objs.Count != 0)
			{
				return objs;
			}
			return body.SelectMany(t => t.GetFlyObjs()).Distinct().ToList();
		}

		/// <summary>
		/// 定位：在编辑器里选中节点的图元（写出它们的句柄）；没有图元时写出点的坐标。
		/// 替身里没有真的缩放，zoom 只记下。
		/// </summary>
		public List<ObjectId> fly(double zoom, bool isSel, bool isClear = true)
		{
			defZoom = zoom;
			Document doc = Application.DocumentManager.MdiActiveDocument;
			var ids = GetFlyObjs().Where(t => t.en != null && !t.en.IsErased).Select(t => t.en.ObjectId).Distinct().ToList();
			if (doc == null)
			{
				return ids;
			}
			if (ids.Count != 0)
			{
				if (isSel)
				{
					doc.Editor.SetImpliedSelection(ids.ToArray());
				}
				doc.Editor.WriteMessage("\n定位: " + string.Join(" ", ids.Select(t => t.Handle.ToString())) + "\n");
			}
			else if (ps.Count != 0)
			{
				if (isSel && isClear)
				{
					doc.Editor.SetImpliedSelection(new ObjectId[0]);
				}
				doc.Editor.WriteMessage("\n定位: " + string.Join(" ", ps.Select(p => p.x.ToString("0.###") + "," + p.y.ToString("0.###"))) + "\n");
			}
			return ids;
		}

		public List<ObjectId> fly(double zoom, bool isSel)
		{
			return fly(zoom, isSel, true);
		}

		/// <summary>定位并高亮（替身里同 fly）</summary>
		public List<ObjectId> flyhd(double zoom, bool isSel)
		{
			return fly(zoom, isSel, true);
		}

		/// <summary>批量修复：勾选了才跑，XFcode 对 tagObjs 的每个图元，XFcode2 对整个 tagObjs</summary>
		public void RunXF()
		{
			if (!isRunXF)
			{
				return;
			}
			if (XFcode != null)
			{
				foreach (ObjDat obj in tagObjs.ToList())
				{
					XFcode(obj);
				}
			}
			if (XFcode2 != null)
			{
				XFcode2(tagObjs);
			}
		}

		public override string ToString()
		{
			return text;
		}
	}
}
