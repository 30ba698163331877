/*
 * Lets the user pick a template folder and an output folder, then packages a list of parcel
 * buildings, writes an outTask file and starts an external tool on it. The buildings constructor
 * fills both folders, and LoadTemplates uses GetTask to turn the template folder and its immediate
 * subfolders into checked tree nodes, each with a TaskDat in its Tag. ExportButton_Click checks
 * the input, packages through App.Export.ExportForm, saves the task file and launches the tool,
 * then calls UploadPackage. UploadPackage zips each node's files and groups the buildings by
 * DetailText through TemplateGroupList. It then sends a message, and ZipUploader posts the final
 * zip on a background thread when the reply matches.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using CoreUI;
using LandParcels;
using Bootstrap2;

namespace TemplateExport
{
	/// <summary>
	/// 导出模板
	/// </summary>
	class TemplateExportForm : TitleCenForm
	{
		/// <summary>
		/// Set only by the buildings constructor, so it stays null on the parameterless path;
		/// ExportButton_Click and UploadPackage both read it.
		/// </summary>
		private List<ParcelBuilding> buildingList;

		/// <summary>
		/// 导出模板
		/// </summary>
		public TemplateExportForm()
		{
			Bootstrapper.Flush();
			InitializeComponent();
		}

		/// <summary>
		/// 导出模板
		/// </summary>
		public TemplateExportForm(List<ParcelBuilding> buildings)
		{
			Bootstrapper.Flush();
			InitializeComponent();
			buildingList = buildings;

			this.countLabel.Text = String.Format(StringTable.StringTable.GetStringByToken(52334), buildings.Count);

			this.templateDirDialog.Text = RalvoDor.AppHost.AppContext.out模板文件夹;
			// Falls back to the plugin folder plus a fixed suffix when the saved template folder
			// is empty or no longer exists.
			if (RalvoDor.AppHost.AppContext.out模板文件夹 == "" || !Directory.Exists(RalvoDor.AppHost.AppContext.out模板文件夹))
			{
				this.templateDirDialog.Text = RalvoDor.AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(52354);
			}
			else
			{
				this.templateDirDialog.Text = RalvoDor.AppHost.AppContext.out模板文件夹;
			}

			string str = SkyGIS.o.e.sv.FileDir;
			// Proposes an output folder that GetDirectIsVoid accepts: first the bare name, then
			// the name with 1, 2, … appended. For example, if the bare name and name+"1" are both
			// rejected, name+"2" is used. When FileDir itself is missing, the dialog keeps its
			// designer value.
			if (Directory.Exists(str))
			{
				str = SkyGIS.o.e.sv.FileDir + StringTable.StringTable.GetStringByToken(52374);
				int i = 1;
				while (!CoreSYS.OSEnvironment.GetDirectIsVoid(str))
				{
					str = SkyGIS.o.e.sv.FileDir + StringTable.StringTable.GetStringByToken(52374) + i;
					i++;
				}
				this.outputDirDialog.Text = str;
			}

			// Handlers are attached only after both paths are filled, and LoadTemplates is then
			// called directly once to build the first list.
			this.templateDirDialog.PathChangeEvent += New_PathChange;
			templateTree.MouseUp += New_MouseUp;
			LoadTemplates();
		}

		void New_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a click on the node that is already selected toggles its check box; clicks on
			// empty space or on another node leave the checks alone.
			if (templateTree.SelectedNode != null && templateTree.GetNodeAt(e.Location) == templateTree.SelectedNode)
				templateTree.SelectedNode.Checked = !templateTree.SelectedNode.Checked;
		}

		/// <summary>
		/// Any path change in the template dialog rebuilds the whole list; the path and exist
		/// arguments are not used.
		/// </summary>
		void New_PathChange(CoreUI.Cons.baseCon.SkyFileDialog f, string path, bool exist)
		{
			LoadTemplates();
		}

		/// <summary>
		/// Returns one TaskDat per template file in dir, and all of them share a single project
		/// file. With one project file, that file is used. With several, the file named after the
		/// folder is preferred, else the first by name. With no project file, the result is empty
		/// even if template files exist. Example: two project files and three templates give three
		/// tasks.
		/// </summary>
		private List<RalvoDor._3输出.导航.TaskDat> GetTask(string dir)
		{
			List<RalvoDor._3输出.导航.TaskDat> taskList = new List<RalvoDor._3输出.导航.TaskDat>();

			List<string> filelist = new CoreSYS.SkyDirectory(dir, false, StringTable.StringTable.GetStringByToken(52388), CoreSYS.SortType.Name).GetFileListText();
			if (filelist.Count > 0)
			{
				string file = "";
				if (filelist.Count == 1)
				{
					file = filelist[0];
				}
				else
				{
					string f1 = dir + StringTable.StringTable.GetStringByToken(24874) + CoreSYS.OSEnvironment.GetDirName(dir) + StringTable.StringTable.GetStringByToken(52398);
					if (File.Exists(f1))
					{
						file = f1;
					}
					else
					{
						file = filelist[0];
					}
				}

				foreach (string aa in new CoreSYS.SkyDirectory(dir, false, StringTable.StringTable.GetStringByToken(52410), CoreSYS.SortType.Name).GetFileListText())
				{
					RalvoDor._3输出.导航.TaskDat task = new RalvoDor._3输出.导航.TaskDat();
					task.projectFile = file;
					task.templateFile.Add(aa);
					taskList.Add(task);
				}
			}

			return taskList;
		}

		/// <summary>
		/// The tree is cleared first, so a missing folder leaves it empty rather than stale. The
		/// node text is the folder name of the node's first template file, and every node starts
		/// checked.
		/// </summary>
		void LoadTemplates()
		{
			templateTree.Nodes.Clear();

			List<RalvoDor._3输出.导航.TaskDat> TaskList = new List<RalvoDor._3输出.导航.TaskDat>();

			string dir = this.templateDirDialog.Text;
			if (!Directory.Exists(dir))
			{
				return;
			}

			// Directory.GetDirectories returns immediate subfolders only, so the scan covers the
			// folder itself plus one level below it.
			string[] dirs = Directory.GetDirectories(dir);

			TaskList = new List<RalvoDor._3输出.导航.TaskDat>();
			TaskList.AddRange(GetTask(dir));

			foreach (string aa in dirs)
			{
				TaskList.AddRange(GetTask(aa));
			}


			List<TreeNode> nodes = new List<TreeNode>();

			foreach (var a in TaskList)
			{
				string tname = CoreSYS.OSEnvironment.GetDirName(a.templateFile[0]);

				TreeNode node = new TreeNode(tname, 1, 1);
				node.Checked = true;

				node.ToolTipText = a.templateFile[0];
				node.Tag = a;

				nodes.Add(node);
			}


			// Select-all, invert and open-folder only appear when there are at least two nodes;
			// with zero or one they are hidden.
			if (nodes.Count > 1)
			{
				this.selectAllButton.Visible = true;
				this.invertButton.Visible = true;
				this.openDirButton.Visible = true;
			}
			else
			{
				this.selectAllButton.Visible = false;
				this.invertButton.Visible = false;
				this.openDirButton.Visible = false;
			}

			templateTree.Nodes.AddRange(nodes.ToArray());
		}



		/// <summary>
		/// The width c defaults to 300 and is passed on as jpgWidth even when JPG output is off. It
		/// is checked only when JPG is on: it must parse and lie in 1..900, so "900" passes and
		/// "901" or "abc" stops the export.
		/// </summary>
		void ExportButton_Click(object sender, EventArgs e)
		{
			GC.Collect();

			int c = 300;
			if (jpgCheckBox.Checked)
			{
				if (!int.TryParse(jpgWidthTextBox.Text, out c))
				{
					RalvoDor.UiHelper.qpk气泡框(this.exportButton, StringTable.StringTable.GetStringByToken(52476));
					return;
				}
				if (c < 1)
				{
					RalvoDor.UiHelper.qpk气泡框(this.exportButton, StringTable.StringTable.GetStringByToken(52462));
					return;
				}

				if (c > 900)
				{
					RalvoDor.UiHelper.qpk气泡框(this.exportButton, StringTable.StringTable.GetStringByToken(52438));
					return;
				}
			}


			List<RalvoDor._3输出.导航.TaskDat> list = new List<RalvoDor._3输出.导航.TaskDat>();
			foreach (TreeNode a in templateTree.Nodes)
			{
				if (!a.Checked)
					continue;
				list.Add(a.Tag as RalvoDor._3输出.导航.TaskDat);
			}

			if (list.Count == 0)
			{
				RalvoDor.UiHelper.qpk气泡框(this.templateTree, StringTable.StringTable.GetStringByToken(52508));
				return;
			}

			// The output folder must exist or be creatable before anything is written.
			if (!CoreSYS.OSEnvironment.CreateDirectory(outputDirDialog.Text))
			{
				RalvoDor.UiHelper.qpk气泡框(this.outputDirDialog, StringTable.StringTable.GetStringByToken(43912));
				return;
			}

			string outDir = outputDirDialog.Text;

			// Only Ctrl alone passes the equality test; Ctrl+Shift does not. With Ctrl, the user
			// may send the folder's existing content to the trash. Only top-level files are
			// counted, so a folder holding only subfolders gets no prompt. Without Ctrl, any
			// folder that GetDirectIsVoid rejects ends the export.
			if (ModifierKeys == Keys.Control)
			{
				int cc = Directory.GetFiles(outDir).Count();

				if (cc > 0)
				{
					if (CoreSYS.OSEnvironment.ShowBox(String.Format(StringTable.StringTable.GetStringByToken(52530), outDir, cc), StringTable.StringTable.GetStringByToken(46422)))
					{
						CoreSYS.OSEnvironment.DeleteFileToTrash(outDir);
						CoreSYS.OS.DoEvents(0);
					}
					else
					{
						RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52656));
						return;
					}
				}
			}
			else
			{
				if (!CoreSYS.OSEnvironment.GetDirectIsVoid(outDir))
				{
					RalvoDor.UiHelper.qpk气泡框(this.outputDirDialog, StringTable.StringTable.GetStringByToken(52672));
					RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52656));
					return;
				}
			}

			// Comparing the path with a copy that has one token string removed tests whether the
			// path contains that string; if it does, the export is refused.
			if (outDir != outDir.Replace(StringTable.StringTable.GetStringByToken(1350), ""))
			{
				RalvoDor.UiHelper.qpk气泡框(this.outputDirDialog, StringTable.StringTable.GetStringByToken(52720));
				return;
			}

			// Both folders are saved before the export runs, so they persist even if a later step
			// fails.
			RalvoDor.AppHost.AppContext.out模板文件夹 = templateDirDialog.Text;
			RalvoDor.AppHost.AppContext.outXls文件夹 = outputDirDialog.Text;
			RalvoDor.AppHost.AppContext.保存();
			this.exportButton.Text = StringTable.StringTable.GetStringByToken(52746);

			// The button is never re-enabled here because the form closes at the end of both
			// outcomes.
			this.exportButton.Enabled = false;
			// ExportForm is shown with its own controls locked and is used only for
			// PackageProject. Its return value gg is the package file for UploadPackage. The list
			// fs, filled by reference, later also receives the template file hashes.
			App.Export.ExportForm exportForm = new App.Export.ExportForm();
			exportForm.Show(this);
			exportForm.TitlePanel.Enabled = false;
			exportForm.ExportButton.Enabled = false;
			exportForm.PerVillageCheckBox.Visible = false;
			exportForm.PerClanCheckBox.Visible = false;
			exportForm.ShowConfigCheckBox.Visible = false;

			exportForm.ExportButton.Text = StringTable.StringTable.GetStringByToken(13904);

			string dataPath = outDir + StringTable.StringTable.GetStringByToken(52756);
			exportForm.OutputDialog.Text = dataPath;

			List<string> fs = new List<string>();
			string gg = exportForm.PackageProject(dataPath, "", buildingList, false, false, ref fs);

			exportForm.Close();

			RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52768));

			// The names of the packaged data files are joined into one string, and every selected
			// task gets that string together with the output folder.
			string fileList = CoreSYS.ListHelper.ListToText(new CoreSYS.SkyDirectory(dataPath, false, StringTable.StringTable.GetStringByToken(52794), CoreSYS.SortType.Name).GetFileListText(), StringTable.StringTable.GetStringByToken(52804), "");

			foreach (var a in list)
			{
				a.datFile = fileList;
				a.saveDir = outDir;
			}

			string dat = dataPath + StringTable.StringTable.GetStringByToken(52810);
			// Hashing the file list together with the current time gives a value that differs
			// between runs.
			string yzText = CoreSYS.MD5Op.MD5Encoding(fileList + (DateTime.Now).ToString());

			string tel;
			string bsm;
			// The task file, the tool launch and the upload all happen only when RegFunDat returns
			// the expected string; otherwise a message is shown and the form still closes.
			if (LanriNex2.SkyCmdOp.RegFunDat(yzText, out tel, out bsm) != StringTable.StringTable.GetStringByToken(46494))
			{
				MessageBox.Show(StringTable.StringTable.GetStringByToken(52884));
			}
			else
			{
				RalvoDor._3输出.导航.outTask tasks = new RalvoDor._3输出.导航.outTask() {tasks = list,
					tel = tel, 
					bsm = bsm,
					yzText = yzText,
					dataPath = dataPath,
					输出结束是否删除 = true,
					isOutPDF = pdfCheckBox.Checked,
					isOutJPG = jpgCheckBox.Checked,
					jpgWidth = c
				};

				tasks.Save(dat);

				// The tool is started from the run path with the saved task file as its only
				// argument; the upload follows.
				CoreSYS.OSEnvironment.OpenCmd(CoreSYS.OSEnvironment.RunPath_Dir() + StringTable.StringTable.GetStringByToken(52842), dat);

				UploadPackage(gg, fs);
			}

			RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52898));
			this.exportButton.Text = StringTable.StringTable.GetStringByToken(52928);
			Close();
		}

		/// <summary>
		/// Works through every node in the tree, checked or not. It appends the MD5 of each project
		/// and template file to fileHashes, which already holds what PackageProject added.
		/// </summary>
		private void UploadPackage(string packageFile, List<string> fileHashes)
		{
			ZipUploader uploader = new ZipUploader();
			string dir = CoreSYS.OSEnvironment.GetDir(packageFile);
			List<string> zips = new List<string>();

			foreach (TreeNode node in templateTree.Nodes)
			{
				RalvoDor._3输出.导航.TaskDat task = node.Tag as RalvoDor._3输出.导航.TaskDat;
				string name = CoreSYS.OSEnvironment.GetDirName(CoreSYS.OSEnvironment.GetDir(task.projectFile));
				string zip = dir + StringTable.StringTable.GetStringByToken(24874) + name + StringTable.StringTable.GetStringByToken(52938);

				List<string> files = new List<string>();
				files.Add(task.projectFile);
				files.AddRange(task.templateFile);
				foreach (string file in files)
				{
					fileHashes.Add(CoreSYS.MD5Op.GetMD5HashFromFile(file));
				}

				// A per-task zip is named after the folder that holds its project file and is kept
				// only when ZipFiles returns an empty string.
				if (CoreSYS.ZipOp.ZipFiles(zip, files.ToArray()) == "")
				{
					zips.Add(zip);
				}
			}

			// The final zip holds the package file first, followed by the per-task zips. Its name
			// comes from the building groups, and it sits under the run path.
			List<string> packageFiles = new List<string>() { packageFile };
			packageFiles.AddRange(zips);

			TemplateGroupList groups = new TemplateGroupList();
			groups.LoadItems(buildingList);
			string zipName = groups.ToString() + StringTable.StringTable.GetStringByToken(52938);

			uploader.okZip = CoreSYS.OSEnvironment.RunPath_Dir() + StringTable.StringTable.GetStringByToken(52950) + zipName;
			CoreSYS.OSEnvironment.CreateDirectory(CoreSYS.OSEnvironment.GetDir(uploader.okZip));
			string result = CoreSYS.ZipOp.ZipFiles(uploader.okZip, packageFiles.ToArray());

			// Intermediate zips are removed whether the final zip succeeded or not, and delete
			// errors are ignored.
			foreach (string zip in zips)
			{
				try
				{
					File.Delete(zip);
				}
				catch (Exception)
				{
				}
			}

			// The request is sent only when the final zip succeeded and the first group's code has
			// 12 characters. The key is the first six characters, a separator and the MD5 of all
			// hashes; for example, "abcdefghijkl" gives the prefix "abcdef". Otherwise okZip is
			// left on disk.
			if (result == "" && groups.Groups[0].Code.Length == 12)
			{
				string prefix = groups.Groups[0].Code.Substring(0, 6);
				uploader.fileMD5 = prefix + StringTable.StringTable.GetStringByToken(3380) + CoreSYS.MD5Op.MD5Encoding(CoreSYS.ListHelper.ListToText(fileHashes, StringTable.StringTable.GetStringByToken(3448), ""));
				string groupText = groups.ToString();
				string message = string.Format(StringTable.StringTable.GetStringByToken(52966), uploader.fileMD5, groupText);
				SkyCADEngine.SkyZmq.zmq.msg.SendObject(message, SkyNet.RequestType.FileUpload, new SkyCADEngine.SkyZmq.SkyClient.receiveFun(uploader.OnUploadReply));
			}
		}

		void InvertButton_Click(object sender, EventArgs e)
		{
			foreach (TreeNode a in templateTree.Nodes)
			{
				a.Checked = !a.Checked;
			}
		}

		void SelectAllButton_Click(object sender, EventArgs e)
		{
			foreach (TreeNode a in templateTree.Nodes)
			{
				a.Checked = true;
			}
		}

		void OutputDirDialog_Load(object sender, EventArgs e)
		{

		}

		void OpenDirButton_Click(object sender, EventArgs e)
		{
			CoreSYS.OSEnvironment.OpenFileBrow(templateDirDialog.Text);
		}

		void DefaultDirButton_Click(object sender, EventArgs e)
		{
			templateDirDialog.Text = RalvoDor.AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(52354);
			RalvoDor.UiHelper.qpk气泡框(templateDirDialog, StringTable.StringTable.GetStringByToken(52984));
		}

		/// <summary>
		/// Starts the same tool as the export, but from the plugin folder and with an empty
		/// argument.
		/// </summary>
		void RunToolButton_Click(object sender, EventArgs e)
		{
			CoreSYS.OSEnvironment.OpenCmd(RalvoDor.AppHost.PluginPaths.插件目录 + StringTable.StringTable.GetStringByToken(52842), "");
		}

		void LinkButton1_Click(object sender, EventArgs e)
		{
			CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(44896));
		}

		void LinkButton2_Click(object sender, EventArgs e)
		{
			CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(53004));
		}

		void LinkButton3_Click(object sender, EventArgs e)
		{
			CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(53104));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		private CoreUI.SkyTitlePanel titlePanel;
		private System.Windows.Forms.Label templateDirLabel;
		private CoreUI.Cons.baseCon.SkyFileDialog templateDirDialog;
		private System.Windows.Forms.Button exportButton;
		private CoreUI.Cons.baseCon.SkyFileDialog outputDirDialog;
		private CoreUI.SkyPanel outputPanel;
		private System.Windows.Forms.Label outputDirLabel;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Button invertButton;
		private System.Windows.Forms.Button selectAllButton;
		private CoreUI.SkyTree templateTree;
		private System.Windows.Forms.Button openDirButton;
		private CoreUI.SkyPanel infoPanel;
		private System.Windows.Forms.RichTextBox infoTextBox;
		private System.Windows.Forms.Button defaultDirButton;
		private System.Windows.Forms.Button runToolButton;
		private System.Windows.Forms.CheckBox pdfCheckBox;
		private System.Windows.Forms.CheckBox jpgCheckBox;
		private System.Windows.Forms.TextBox jpgWidthTextBox;
		private System.Windows.Forms.Label countLabel;
		private System.Windows.Forms.Button linkButton2;
		private System.Windows.Forms.Button linkButton1;
		private System.Windows.Forms.Button linkButton3;

		/// <summary>
		/// The four preset tree nodes stay only on the parameterless path; LoadTemplates clears
		/// them. The JPG check box and the width box start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2682));
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(2692));
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41014));
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode(StringTable.StringTable.GetStringByToken(41024));
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateExportForm));
			this.titlePanel = new CoreUI.SkyTitlePanel();
			this.linkButton3 = new System.Windows.Forms.Button();
			this.linkButton2 = new System.Windows.Forms.Button();
			this.linkButton1 = new System.Windows.Forms.Button();
			this.jpgWidthTextBox = new System.Windows.Forms.TextBox();
			this.openDirButton = new System.Windows.Forms.Button();
			this.jpgCheckBox = new System.Windows.Forms.CheckBox();
			this.invertButton = new System.Windows.Forms.Button();
			this.selectAllButton = new System.Windows.Forms.Button();
			this.templateDirDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
			this.templateDirLabel = new System.Windows.Forms.Label();
			this.templateTree = new CoreUI.SkyTree();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.exportButton = new System.Windows.Forms.Button();
			this.outputDirDialog = new CoreUI.Cons.baseCon.SkyFileDialog();
			this.outputPanel = new CoreUI.SkyPanel();
			this.outputDirLabel = new System.Windows.Forms.Label();
			this.infoPanel = new CoreUI.SkyPanel();
			this.runToolButton = new System.Windows.Forms.Button();
			this.defaultDirButton = new System.Windows.Forms.Button();
			this.infoTextBox = new System.Windows.Forms.RichTextBox();
			this.pdfCheckBox = new System.Windows.Forms.CheckBox();
			this.countLabel = new System.Windows.Forms.Label();
			this.titlePanel.SuspendLayout();
			this.outputPanel.SuspendLayout();
			this.infoPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.aliType = CoreUI.AliType.Center;
			this.titlePanel.AllCon = null;
			this.titlePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.titlePanel.BodyNoBackColor = false;
			this.titlePanel.Controls.Add(this.linkButton3);
			this.titlePanel.Controls.Add(this.linkButton2);
			this.titlePanel.Controls.Add(this.linkButton1);
			this.titlePanel.Controls.Add(this.jpgWidthTextBox);
			this.titlePanel.Controls.Add(this.openDirButton);
			this.titlePanel.Controls.Add(this.jpgCheckBox);
			this.titlePanel.Controls.Add(this.invertButton);
			this.titlePanel.Controls.Add(this.selectAllButton);
			this.titlePanel.Controls.Add(this.templateDirDialog);
			this.titlePanel.Controls.Add(this.templateDirLabel);
			this.titlePanel.Controls.Add(this.templateTree);
			this.titlePanel.direction = CoreUI.Direction.Top;
			this.titlePanel.Location = new System.Drawing.Point(12, 170);
			this.titlePanel.Name = StringTable.StringTable.GetStringByToken(2772);
			this.titlePanel.Size = new System.Drawing.Size(590, 353);
			this.titlePanel.TabIndex = 0;
			this.titlePanel.TitleHeight = 34;
			this.titlePanel.TitleText = "";
			this.titlePanel.内容填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.titlePanel.字体颜色 = System.Drawing.Color.FromArgb(0, 0, 0);
			this.titlePanel.是否自动颜色 = false;
			this.titlePanel.标题填充颜色 = System.Drawing.Color.FromArgb(250, 250, 250);
			this.titlePanel.边框颜色 = System.Drawing.Color.FromArgb(180, 180, 180);
			// 
			// linkButton3
			// 
			this.linkButton3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.linkButton3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.linkButton3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.linkButton3.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
			this.linkButton3.Location = new System.Drawing.Point(408, 204);
			this.linkButton3.Name = StringTable.StringTable.GetStringByToken(5064);
			this.linkButton3.Size = new System.Drawing.Size(155, 38);
			this.linkButton3.TabIndex = 50;
			this.linkButton3.Text = StringTable.StringTable.GetStringByToken(53204);
			this.linkButton3.UseVisualStyleBackColor = false;
			this.linkButton3.Click += new System.EventHandler(this.LinkButton3_Click);
			// 
			// linkButton2
			// 
			this.linkButton2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.linkButton2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.linkButton2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.linkButton2.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
			this.linkButton2.Location = new System.Drawing.Point(408, 177);
			this.linkButton2.Name = StringTable.StringTable.GetStringByToken(5046);
			this.linkButton2.Size = new System.Drawing.Size(155, 24);
			this.linkButton2.TabIndex = 49;
			this.linkButton2.Text = StringTable.StringTable.GetStringByToken(53250);
			this.linkButton2.UseVisualStyleBackColor = false;
			this.linkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			// 
			// linkButton1
			// 
			this.linkButton1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.linkButton1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.linkButton1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.linkButton1.ForeColor = System.Drawing.Color.FromArgb(192, 64, 0);
			this.linkButton1.Location = new System.Drawing.Point(408, 149);
			this.linkButton1.Name = StringTable.StringTable.GetStringByToken(9412);
			this.linkButton1.Size = new System.Drawing.Size(155, 24);
			this.linkButton1.TabIndex = 48;
			this.linkButton1.Text = StringTable.StringTable.GetStringByToken(53280);
			this.linkButton1.UseVisualStyleBackColor = false;
			this.linkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			// 
			// jpgWidthTextBox
			// 
			this.jpgWidthTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.jpgWidthTextBox.Location = new System.Drawing.Point(262, 123);
			this.jpgWidthTextBox.Name = StringTable.StringTable.GetStringByToken(5812);
			this.jpgWidthTextBox.Size = new System.Drawing.Size(59, 21);
			this.jpgWidthTextBox.TabIndex = 23;
			this.jpgWidthTextBox.Text = StringTable.StringTable.GetStringByToken(53304);
			this.jpgWidthTextBox.Visible = false;
			// 
			// openDirButton
			// 
			this.openDirButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.openDirButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.openDirButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.openDirButton.ForeColor = System.Drawing.Color.DimGray;
			this.openDirButton.Location = new System.Drawing.Point(522, 117);
			this.openDirButton.Name = StringTable.StringTable.GetStringByToken(358);
			this.openDirButton.Size = new System.Drawing.Size(41, 24);
			this.openDirButton.TabIndex = 8;
			this.openDirButton.Text = StringTable.StringTable.GetStringByToken(53314);
			this.openDirButton.UseVisualStyleBackColor = false;
			this.openDirButton.Visible = false;
			this.openDirButton.Click += new System.EventHandler(this.OpenDirButton_Click);
			// 
			// jpgCheckBox
			// 
			this.jpgCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.jpgCheckBox.AutoSize = true;
			this.jpgCheckBox.Location = new System.Drawing.Point(129, 125);
			this.jpgCheckBox.Name = StringTable.StringTable.GetStringByToken(7152);
			this.jpgCheckBox.Size = new System.Drawing.Size(258, 16);
			this.jpgCheckBox.TabIndex = 22;
			this.jpgCheckBox.Text = StringTable.StringTable.GetStringByToken(53322);
			this.jpgCheckBox.UseVisualStyleBackColor = true;
			this.jpgCheckBox.Visible = false;
			// 
			// invertButton
			// 
			this.invertButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.invertButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.invertButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.invertButton.ForeColor = System.Drawing.Color.DimGray;
			this.invertButton.Location = new System.Drawing.Point(522, 88);
			this.invertButton.Name = StringTable.StringTable.GetStringByToken(332);
			this.invertButton.Size = new System.Drawing.Size(41, 24);
			this.invertButton.TabIndex = 8;
			this.invertButton.Text = StringTable.StringTable.GetStringByToken(53380);
			this.invertButton.UseVisualStyleBackColor = false;
			this.invertButton.Visible = false;
			this.invertButton.Click += new System.EventHandler(this.InvertButton_Click);
			// 
			// selectAllButton
			// 
			this.selectAllButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.selectAllButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.selectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.selectAllButton.ForeColor = System.Drawing.Color.DimGray;
			this.selectAllButton.Location = new System.Drawing.Point(522, 59);
			this.selectAllButton.Name = StringTable.StringTable.GetStringByToken(384);
			this.selectAllButton.Size = new System.Drawing.Size(41, 24);
			this.selectAllButton.TabIndex = 7;
			this.selectAllButton.Text = StringTable.StringTable.GetStringByToken(14224);
			this.selectAllButton.UseVisualStyleBackColor = false;
			this.selectAllButton.Visible = false;
			this.selectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
			// 
			// templateDirDialog
			// 
			this.templateDirDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.templateDirDialog.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.templateDirDialog.DefName = null;
			this.templateDirDialog.KZMALL = null;
			this.templateDirDialog.Location = new System.Drawing.Point(79, 2);
			this.templateDirDialog.Name = StringTable.StringTable.GetStringByToken(53388);
			this.templateDirDialog.otype = CoreUI.Cons.baseCon.OpenFileType.Folder;
			this.templateDirDialog.Size = new System.Drawing.Size(508, 30);
			this.templateDirDialog.TabIndex = 2;
			this.templateDirDialog.Title = StringTable.StringTable.GetStringByToken(53420);
			// 
			// templateDirLabel
			// 
			this.templateDirLabel.AutoSize = true;
			this.templateDirLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.templateDirLabel.Location = new System.Drawing.Point(7, 11);
			this.templateDirLabel.Name = StringTable.StringTable.GetStringByToken(5902);
			this.templateDirLabel.Size = new System.Drawing.Size(77, 12);
			this.templateDirLabel.TabIndex = 1;
			this.templateDirLabel.Text = StringTable.StringTable.GetStringByToken(53434);
			// 
			// templateTree
			// 
			this.templateTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.templateTree.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.templateTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.templateTree.BseSelectedNode = null;
			this.templateTree.CheckBoxes = true;
			this.templateTree.ItemHeight = 21;
			this.templateTree.Location = new System.Drawing.Point(9, 44);
			this.templateTree.Name = StringTable.StringTable.GetStringByToken(2834);
			treeNode1.Name = StringTable.StringTable.GetStringByToken(2682);
			treeNode1.Text = StringTable.StringTable.GetStringByToken(2682);
			treeNode2.Name = StringTable.StringTable.GetStringByToken(2692);
			treeNode2.Text = StringTable.StringTable.GetStringByToken(2692);
			treeNode3.Name = StringTable.StringTable.GetStringByToken(41014);
			treeNode3.Text = StringTable.StringTable.GetStringByToken(41014);
			treeNode4.Name = StringTable.StringTable.GetStringByToken(41024);
			treeNode4.Text = StringTable.StringTable.GetStringByToken(41024);
			this.templateTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			treeNode1,
			treeNode2,
			treeNode3,
			treeNode4});
			this.templateTree.ShowLines = false;
			this.templateTree.ShowPlusMinus = false;
			this.templateTree.ShowRootLines = false;
			this.templateTree.Size = new System.Drawing.Size(569, 300);
			this.templateTree.TabIndex = 3;
			// 
			// imageList
			// 
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// exportButton
			// 
			this.exportButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.exportButton.Location = new System.Drawing.Point(527, 574);
			this.exportButton.Name = StringTable.StringTable.GetStringByToken(1462);
			this.exportButton.Size = new System.Drawing.Size(75, 40);
			this.exportButton.TabIndex = 1;
			this.exportButton.Text = StringTable.StringTable.GetStringByToken(53586);
			this.exportButton.UseVisualStyleBackColor = true;
			this.exportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// outputDirDialog
			// 
			this.outputDirDialog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.outputDirDialog.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.outputDirDialog.DefName = null;
			this.outputDirDialog.KZMALL = null;
			this.outputDirDialog.Location = new System.Drawing.Point(79, 2);
			this.outputDirDialog.Name = StringTable.StringTable.GetStringByToken(53598);
			this.outputDirDialog.otype = CoreUI.Cons.baseCon.OpenFileType.Folder;
			this.outputDirDialog.Size = new System.Drawing.Size(508, 30);
			this.outputDirDialog.TabIndex = 3;
			this.outputDirDialog.Title = StringTable.StringTable.GetStringByToken(53420);
			this.outputDirDialog.Load += new System.EventHandler(this.OutputDirDialog_Load);
			// 
			// outputPanel
			// 
			this.outputPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.outputPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			this.outputPanel.Controls.Add(this.outputDirDialog);
			this.outputPanel.Controls.Add(this.outputDirLabel);
			this.outputPanel.Location = new System.Drawing.Point(12, 522);
			this.outputPanel.Name = StringTable.StringTable.GetStringByToken(4210);
			this.outputPanel.Size = new System.Drawing.Size(590, 34);
			this.outputPanel.TabIndex = 4;
			// 
			// outputDirLabel
			// 
			this.outputDirLabel.AutoSize = true;
			this.outputDirLabel.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.outputDirLabel.Location = new System.Drawing.Point(7, 11);
			this.outputDirLabel.Name = StringTable.StringTable.GetStringByToken(5864);
			this.outputDirLabel.Size = new System.Drawing.Size(65, 12);
			this.outputDirLabel.TabIndex = 4;
			this.outputDirLabel.Text = StringTable.StringTable.GetStringByToken(53630);
			// 
			// infoPanel
			// 
			this.infoPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.infoPanel.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.infoPanel.ColorBK = System.Drawing.Color.FromArgb(180, 180, 180);
			this.infoPanel.Controls.Add(this.runToolButton);
			this.infoPanel.Controls.Add(this.defaultDirButton);
			this.infoPanel.Controls.Add(this.infoTextBox);
			this.infoPanel.Location = new System.Drawing.Point(-1, 56);
			this.infoPanel.Name = StringTable.StringTable.GetStringByToken(778);
			this.infoPanel.Size = new System.Drawing.Size(615, 102);
			this.infoPanel.TabIndex = 20;
			// 
			// runToolButton
			// 
			this.runToolButton.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.runToolButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.runToolButton.ForeColor = System.Drawing.Color.Green;
			this.runToolButton.Location = new System.Drawing.Point(421, 69);
			this.runToolButton.Name = StringTable.StringTable.GetStringByToken(5028);
			this.runToolButton.Size = new System.Drawing.Size(111, 24);
			this.runToolButton.TabIndex = 29;
			this.runToolButton.Text = StringTable.StringTable.GetStringByToken(53644);
			this.runToolButton.UseVisualStyleBackColor = false;
			this.runToolButton.Click += new System.EventHandler(this.RunToolButton_Click);
			// 
			// defaultDirButton
			// 
			this.defaultDirButton.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.defaultDirButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.defaultDirButton.ForeColor = System.Drawing.Color.Green;
			this.defaultDirButton.Location = new System.Drawing.Point(421, 44);
			this.defaultDirButton.Name = StringTable.StringTable.GetStringByToken(1028);
			this.defaultDirButton.Size = new System.Drawing.Size(111, 24);
			this.defaultDirButton.TabIndex = 28;
			this.defaultDirButton.Text = StringTable.StringTable.GetStringByToken(53660);
			this.defaultDirButton.UseVisualStyleBackColor = false;
			this.defaultDirButton.Click += new System.EventHandler(this.DefaultDirButton_Click);
			// 
			// infoTextBox
			// 
			this.infoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.infoTextBox.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
			this.infoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.infoTextBox.ForeColor = System.Drawing.Color.Green;
			this.infoTextBox.Location = new System.Drawing.Point(12, 6);
			this.infoTextBox.Name = StringTable.StringTable.GetStringByToken(800);
			this.infoTextBox.ReadOnly = true;
			this.infoTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.infoTextBox.Size = new System.Drawing.Size(593, 89);
			this.infoTextBox.TabIndex = 27;
			this.infoTextBox.Text = StringTable.StringTable.GetStringByToken(53676);
			// 
			// pdfCheckBox
			// 
			this.pdfCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.pdfCheckBox.AutoSize = true;
			this.pdfCheckBox.Location = new System.Drawing.Point(409, 587);
			this.pdfCheckBox.Name = StringTable.StringTable.GetStringByToken(1414);
			this.pdfCheckBox.Size = new System.Drawing.Size(102, 16);
			this.pdfCheckBox.TabIndex = 21;
			this.pdfCheckBox.Text = StringTable.StringTable.GetStringByToken(54036);
			this.pdfCheckBox.UseVisualStyleBackColor = true;
			// 
			// countLabel
			// 
			this.countLabel.AutoSize = true;
			this.countLabel.ForeColor = System.Drawing.Color.Maroon;
			this.countLabel.Location = new System.Drawing.Point(12, 576);
			this.countLabel.Name = StringTable.StringTable.GetStringByToken(6702);
			this.countLabel.Size = new System.Drawing.Size(23, 12);
			this.countLabel.TabIndex = 22;
			this.countLabel.Text = StringTable.StringTable.GetStringByToken(54056);
			// 
			// TemplateExportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(614, 626);
			this.Controls.Add(this.countLabel);
			this.Controls.Add(this.pdfCheckBox);
			this.Controls.Add(this.infoPanel);
			this.Controls.Add(this.outputPanel);
			this.Controls.Add(this.exportButton);
			this.Controls.Add(this.titlePanel);
			this.Name = StringTable.StringTable.GetStringByToken(54066);
			this.Text = StringTable.StringTable.GetStringByToken(54096);
			this.Title = StringTable.StringTable.GetStringByToken(54096);
			this.Controls.SetChildIndex(this.titlePanel, 0);
			this.Controls.SetChildIndex(this.exportButton, 0);
			this.Controls.SetChildIndex(this.outputPanel, 0);
			this.Controls.SetChildIndex(this.infoPanel, 0);
			this.Controls.SetChildIndex(this.pdfCheckBox, 0);
			this.Controls.SetChildIndex(this.countLabel, 0);
			this.titlePanel.ResumeLayout(false);
			this.titlePanel.PerformLayout();
			this.outputPanel.ResumeLayout(false);
			this.outputPanel.PerformLayout();
			this.infoPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// One DetailText value with the number of buildings that share it; ToString formats both
		/// through a string token.
		/// </summary>
		class TemplateGroup
		{
			public string Code;
			public int Count;

			public override string ToString()
			{
				return String.Format(StringTable.StringTable.GetStringByToken(84102), Code, Count);
			}

			public TemplateGroup()
			{
				Bootstrapper.Flush();
				Code = "";
			}
		}

		/// <summary>
		/// Groups buildings by DetailText in first-seen order; for example, A, B, A gives [A:2,
		/// B:1]. ToString joins the groups with the same separator that UploadPackage puts after
		/// the code prefix.
		/// </summary>
		class TemplateGroupList
		{
			public List<TemplateGroup> Groups = new List<TemplateGroup>();

			public void LoadItems(List<ParcelBuilding> buildings)
			{
				foreach (var a in buildings)
				{
					AddItem(a);
				}
			}

			public override string ToString()
			{
				return CoreSYS.ListHelper.ListToText(Groups, StringTable.StringTable.GetStringByToken(3380), "");
			}

			/// <summary>
			/// A linear search finds an existing group with the same code and increments it;
			/// otherwise a new group is added with Count 1.
			/// </summary>
			public void AddItem(ParcelBuilding a)
			{
				string td = a.DetailText;

				bool has = false;
				foreach (var ha in Groups)
				{
					if (ha.Code != td)
						continue;
					ha.Count++;
					has = true;
					break;
				}
				if (has)
					return;

				TemplateGroup group = new TemplateGroup();
				group.Code = td;
				group.Count = 1;
				Groups.Add(group);
			}
		}

		/// <summary>
		/// Carries the final zip path and the MD5 key from UploadPackage to the reply handler; both
		/// are set before the message is sent.
		/// </summary>
		private sealed class ZipUploader
		{
			public string okZip;

			public string fileMD5;

			public ThreadStart UploadThread;

			public ZipUploader()
			{
				Bootstrapper.Flush();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void OnUploadReply(SkyNet.MsgDat msg)
			{
				if (msg.dat == StringTable.StringTable.GetStringByToken(84120))
				{
					// The ThreadStart delegate is created once and reused, but each matching reply
					// starts a new thread.
					new Thread(UploadThread ?? (UploadThread = new ThreadStart(UploadZip))).Start();
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void UploadZip()
			{
				CoreNet.HttpClient hc = new CoreNet.HttpClient();
				string url = LanriNex2.SkyCmdOp.LZOout(StringTable.StringTable.GetStringByToken(84130));
				// The URL joins the messaging client's base url, a decoded path, fileMD5 and the
				// zip name without its extension; the zip is deleted after posting, and delete
				// errors are ignored.
				hc.PostFile(SkyCADEngine.SkyZmq.zmq.msg.url + url + StringTable.StringTable.GetStringByToken(84230) + fileMD5 + StringTable.StringTable.GetStringByToken(84244) + CoreSYS.OSEnvironment.GetDirNameNoKZM(okZip), okZip);

				try
				{
					File.Delete(okZip);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
