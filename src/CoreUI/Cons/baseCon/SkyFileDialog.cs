using System;
using System.IO;
using System.Windows.Forms;

namespace CoreUI.Cons.baseCon
{
	// 选文件或文件夹
	public enum OpenFileType
	{
		OpenFile,
		Folder,
		SaveFile
	}

	/// <summary>
	/// 路径框：一个文本框和“...”按钮，按钮按 otype 打开选文件或文件夹的对话框；YZ 验证路径。
	/// </summary>
	public class SkyFileDialog : UserControl
	{
		private readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
		private readonly Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 36 };

		/// <summary>默认文件名</summary>
		public string DefName;

		/// <summary>扩展名（不带点），空为任意</summary>
		public string KZMALL;

		public OpenFileType otype;

		/// <summary>对话框的标题</summary>
		public string Title;

		public SkyFileDialog()
		{
			Controls.Add(box);
			Controls.Add(browse);
			browse.Click += (s, e) => Browse();
			box.TextChanged += (s, e) => PathChangeEvent?.Invoke(this, Text, File.Exists(Text) || Directory.Exists(Text));
		}

		/// <summary>路径改变：新路径 path，exist 为文件或文件夹在</summary>
		public delegate void PathChange(SkyFileDialog f, string path, bool exist);

		public event PathChange PathChangeEvent;

		public override string Text
		{
			get { return box.Text; }
			set { box.Text = value ?? ""; }
		}

		private void Browse()
		{
			if (otype == OpenFileType.Folder)
			{
				using (var d = new FolderBrowserDialog { Description = Title, SelectedPath = Text })
				{
					if (d.ShowDialog() == DialogResult.OK)
					{
						Text = d.SelectedPath;
					}
				}
				return;
			}
			string filter = string.IsNullOrEmpty(KZMALL) ? "*.*|*.*" : "*." + KZMALL + "|*." + KZMALL;
			using (FileDialog d = otype == OpenFileType.SaveFile ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
			{
				d.Title = Title;
				d.Filter = filter;
				d.FileName = DefName ?? "";
				if (d.ShowDialog() == DialogResult.OK)
				{
					Text = d.FileName;
				}
			}
		}

		/// <summary>路径可用（文件夹在，要打开的文件在且扩展名相符，要存的文件扩展名相符）时记到 value，得 true；否则提示，得 false</summary>
		public bool YZ(ref string value)
		{
			string path = Text.Trim();
			bool kzm = string.IsNullOrEmpty(KZMALL) || string.Equals(Path.GetExtension(path).TrimStart('.'), KZMALL, StringComparison.OrdinalIgnoreCase);
			bool ok = path != "" && (otype == OpenFileType.Folder ? Directory.Exists(path) : kzm && (otype == OpenFileType.SaveFile || File.Exists(path)));
			if (!ok)
			{
				CoreSYS.Steep.SteepShowhd(this, otype == OpenFileType.Folder ? "请选择文件夹" : "请选择文件");
				return false;
			}
			value = path;
			return true;
		}
	}
}
