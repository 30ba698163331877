/*
 * Event handlers for a parcel drawing settings form. Settings are loaded as a RalvoDor.记忆 from a
 * chosen file or from a fixed file under the 插件目录, then shown with ShowSettings. Saving first
 * calls TryApplySettings with redraw suspended, and only then writes GetAppState to the chosen
 * path. Three lab buttons each pass a different BoundaryBuilder lab to one shared LabBrowseForm
 * window, which is kept in labBrowse.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParcelDrawingSettings
{
		partial class ParcelDrawSettingsForm : CoreUI.TitleCenForm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnPlaceholderClick(object sender, EventArgs e)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnSpareClick(object sender, EventArgs e)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnComboInit(object sender, EventArgs e)
			{
				// The initial mode text comes from the string table, not from the designer.
				modeCombo.Text = StringTable.StringTable.GetStringByToken(73424);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnOpenFileClick(object sender, EventArgs e)
			{
				// Tokens 73474 and 73490 are also passed to the save dialog, so opening and saving
				// use the same pair of string-table values.
				string path = RalvoDor.FileHelper.dkwj打开文件对话框(StringTable.StringTable.GetStringByToken(73442), StringTable.StringTable.GetStringByToken(73474), StringTable.StringTable.GetStringByToken(73490));

				if (IsSameText(path, ""))
				{
					return;
				}

				// A null result from 读 counts as unreadable. Message 73518 is shown and
				// ShowSettings is skipped, so the form keeps its current values.
				RalvoDor.记忆 memory = RalvoDor.序列化支持.读<RalvoDor.记忆>(path);

				if (memory == null)
				{
					ShowMessage(StringTable.StringTable.GetStringByToken(73518));
					return;
				}

				ShowSettings(memory);
				ShowMessage(StringTable.StringTable.GetStringByToken(82));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnSaveFileClick(object sender, EventArgs e)
			{
				// The suggested file name is the token 73474 text followed by the get年月日时分秒文件名
				// result for the current time.
				string path = RalvoDor.FileHelper.bcwj保存文件对话框(StringTable.StringTable.GetStringByToken(174), StringTable.StringTable.GetStringByToken(73474), StringTable.StringTable.GetStringByToken(73490), string.Concat(StringTable.StringTable.GetStringByToken(73474), RalvoDor.DatServices.get年月日时分秒文件名(DateTime.Now)), "");

				if (IsSameText(path, ""))
				{
					return;
				}

				// The selected tree node is captured before the apply step so it can be selected
				// again after redraw resumes.
				TreeNode selectedNode = (TreeNode)GetSelectedNode(layerTree);
				App.Grid.AttributeGridPanel.SuspendRedraw(GetHandle(this));

				// The file is written only when TryApplySettings returns true. On false, the
				// handler returns before SaveWithName.
				if (!TryApplySettings(RalvoDor.AppHost.AppContext))
				{
					DeleteNativeHandle(this.Handle);
					this.Refresh();
					return;
				}

				App.Grid.AttributeGridPanel.ResumeRedraw(GetHandle(this));
				layerTree.SelectedNode = selectedNode;

				SaveWithName(GetAppState(), path);
				// After writing, the saved path is passed to llwjj浏览文件夹, and a delayed bubble
				// follows.
				RalvoDor.FileHelper.llwjj浏览文件夹(path);
				ShowDelayedBubble(StringTable.StringTable.GetStringByToken(202), StringTable.StringTable.GetStringByToken(210));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnLoadTipClick(object sender, EventArgs e)
			{
				// The path is 插件目录 concatenated with the token 26770 text. The confirm box shows
				// this full path before anything is read.
				string path = (string)ConcatStrings(((RalvoDor.环境)GetAppHost()).插件目录, StringTable.StringTable.GetStringByToken(26770));

				if (!ShowConfirmBox(ConcatStrings(StringTable.StringTable.GetStringByToken(73548), path), StringTable.StringTable.GetStringByToken(46422)))
				{
					return;
				}

				RalvoDor.记忆 memory = RalvoDor.序列化支持.读<RalvoDor.记忆>(path);

				// The null check matches OnOpenFileClick, but here feedback appears as a bubble
				// anchored at loadButton.
				if (memory == null)
				{
					RalvoDor.UiHelper.qpk气泡框(loadButton, StringTable.StringTable.GetStringByToken(73518));
					return;
				}

				ShowSettings(memory);
				RalvoDor.UiHelper.qpk气泡框(loadButton, StringTable.StringTable.GetStringByToken(73576));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnTabRefresh(object sender, EventArgs e)
			{
				// The current tab index is read first, because the success path restores it with
				// SetSelectedTab after the apply step.
				int tabIndex = GetTabIndex(settingsTabs);
				App.Grid.AttributeGridPanel.SuspendRedraw(this.Handle);

				if (!TryApplySettings(RalvoDor.AppHost.AppContext))
				{
					DeleteNativeHandle(GetHandle(this));
					RefreshControl(this);
					return;
				}

				DeleteNativeHandle(this.Handle);
				SetSelectedTab(settingsTabs, tabIndex);
				this.Refresh();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void ShowLabBrowser(CoreSYS2.AreaReport3 lab)
			{
				// BrowserState carries the owner and the lab into the handlers attached to a newly
				// created window. The lab is passed to state.OnLoadLab, which runs as the Shown
				// handler.
				BrowserState state = new BrowserState();
				state.Owner = this;
				state.LabToLoad = lab;

				// Only one browser window is kept. The first call creates it and places it beside
				// this form. Later calls load the lab directly into labView1 and focus the
				// existing window.
				if (labBrowse == null)
				{
					labBrowse = new LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm();
					ShowWithOwner(labBrowse, this);
					// For example, a form at X=100 and Width=600 puts the browser at X=700, at the
					// same Y, and with the same height as this form.
					labBrowse.Location = new Point(this.Location.X + this.Width, this.Location.Y);
					labBrowse.Size = new Size(labBrowse.Size.Width, this.Height);
					AddShownHandler(labBrowse, new EventHandler(state.OnLoadLab));
					labBrowse.Closed += new EventHandler(state.HandleLabClosedAlt);
					return;
				}

				labBrowse.labView1.LoadLab(state.LabToLoad);
				labBrowse.Focus();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnLabButtonClick(object sender, EventArgs e)
			{
				// Each of the three lab buttons checks a different BoundaryBuilder lab. When that
				// lab is null, a hint is shown at the named control instead of opening the
				// browser.
				if (ParcelLabeling.BoundaryBuilder.CurrentPlotLab != null)
				{
					ShowLabBrowser(ParcelLabeling.BoundaryBuilder.CurrentPlotLab);
				}
				else
				{
					CoreSYS.Steep.SteepShowhd(applyAllButton, StringTable.StringTable.GetStringByToken(73590));
				}
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnApplyClick(object sender, EventArgs e)
			{
				if (ParcelLabeling.BoundaryBuilder.ActiveBodyLab != null)
				{
					ShowLabBrowser(ParcelLabeling.BoundaryBuilder.ActiveBodyLab);
				}
				else
				{
					ShowHint(applyButton2, StringTable.StringTable.GetStringByToken(73648));
				}
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnOtherButtonClick(object sender, EventArgs e)
			{
				if (ParcelLabeling.BoundaryBuilder.DatLabTertiary != null)
				{
					ShowLabBrowser(ParcelLabeling.BoundaryBuilder.DatLabTertiary);
				}
				else
				{
					CoreSYS.Steep.SteepShowhd(fourSidesButton, StringTable.StringTable.GetStringByToken(73590));
				}
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnFeedbackClick(object sender, EventArgs e)
			{
				// The address opened comes from string-table token 73706.
				CoreSYS.OSEnvironment.OpenUrl(StringTable.StringTable.GetStringByToken(73706));
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			void OnFormShown(object sender, EventArgs e)
			{
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected override void Dispose(bool disposing)
			{
				// Designer components are disposed only when disposing is true. base.Dispose is
				// called in both cases.
				if (disposing)
				{
					if (this.components != null)
					{
						this.components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
		}
}
