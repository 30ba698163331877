/*
 * Collects export options (a name, a grouping text, per-village or per-clan output, and whether to
 * show a configuration dialog), stores them in application settings, and exports into a chosen
 * directory. The exported items are either a supplied list of page items or the objects gathered
 * by a topology check. The two checkbox handlers keep the village and clan options from both being
 * checked by unhooking each other's handlers while they change a box. OnExportClick saves the
 * settings first. It then either packages PageItems and closes the form, or checks the directory,
 * runs the topology check, optionally shows drawing settings and runs the export job. Both paths
 * end by opening the output folder and queueing a follow-up step callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace App.Export
{
    internal partial class ExportForm : CoreUI.TitleCenForm
    {
        /// <summary>
        /// When this is non-null, OnExportClick packages these items directly and skips the
        /// directory, topology and parcel checks; when it is null, the full check-and-export path
        /// runs.
        /// </summary>
        public System.Collections.Generic.List<LandParcels.ParcelBuilding> PageItems;
        private LanriNex.CADBase.Tool.ZJDraw.MapForm.LabBrowseForm BrowseForm;
        private System.ComponentModel.IContainer components = null;
        private CoreUI.SkyPanel mainPanel;
        private System.Windows.Forms.RichTextBox infoBox;
        private CoreUI.ProgressBarControl statusLabel;
        private CoreUI.ProgressBarControl progressBar;
        private System.Windows.Forms.Button browseButton;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label noteLabel;
        public CoreUI.SkyTitlePanel TitlePanel;
        public System.Windows.Forms.Button ExportButton;
        public CoreUI.Cons.baseCon.SkyFileDialog OutputDialog;
        public System.Windows.Forms.CheckBox PerVillageCheckBox;
        public System.Windows.Forms.CheckBox PerClanCheckBox;
        public System.Windows.Forms.CheckBox ShowConfigCheckBox;
        private System.Windows.Forms.TextBox GroupTextBox;
        private System.Windows.Forms.Button CancelButton;

        public ExportForm()
        {
            BuildLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnVillageCheckChanged(object a, System.EventArgs b)
        {
            // Both handlers are detached first, so that unchecking the clan box here does not fire
            // OnClanCheckChanged, which would touch this box again.
            PerVillageCheckBox.CheckStateChanged -= new System.EventHandler(OnVillageCheckChanged);
            PerClanCheckBox.CheckStateChanged -= new System.EventHandler(OnClanCheckChanged);

            // Only checking the village box clears the clan box; unchecking it leaves the clan box
            // alone, so both boxes may end up unchecked.
            if (PerVillageCheckBox.Checked)
            {
                PerClanCheckBox.Checked = false;
            }

            // The handlers are reattached so that later clicks are handled again; without this the
            // two boxes would stop excluding each other.
            PerVillageCheckBox.CheckStateChanged += new System.EventHandler(OnVillageCheckChanged);
            AddCheckStateChanged(PerClanCheckBox, new System.EventHandler(OnClanCheckChanged));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClanCheckChanged(object a, System.EventArgs b)
        {
            // Mirrors OnVillageCheckChanged: detach both handlers, clear the village box only when
            // the clan box became checked, then reattach.
            RemoveCheckStateChanged(PerVillageCheckBox, new System.EventHandler(OnVillageCheckChanged));
            PerClanCheckBox.CheckStateChanged -= new System.EventHandler(OnClanCheckChanged);

            if (PerClanCheckBox.Checked)
            {
                SetChecked(PerVillageCheckBox, false);
            }

            AddCheckStateChanged(PerVillageCheckBox, new System.EventHandler(OnVillageCheckChanged));
            PerClanCheckBox.CheckStateChanged += new System.EventHandler(OnClanCheckChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExportClick(object a, System.EventArgs b)
        {
            // The job carries the output directory, file name and md5 list, and its ExportObjects
            // method is what ForTime runs at the end of the full path.
            ExportJob input = new ExportJob();
            input.Owner = this;

            ((RalvoDor.记忆)GetAppData()).zbx = (string)GetControlText(nameTextBox);
            ((RalvoDor.记忆)GetAppData()).zbx_弹出配置界面 = ShowConfigCheckBox.Checked;
            // A blank or whitespace-only group text is replaced by a default string from the
            // string table, so a blank box stores that default.
            if ((string)TrimText(GroupTextBox.Text) == "")
            {
                GroupTextBox.Text = StringTable.StringTable.GetStringByToken(26894);
            }
            RalvoDor.AppHost.AppContext.zbx_精简界址线分组 = (string)GetControlText(GroupTextBox);

            // Village output takes priority: when it is checked, the clan flag is not written at
            // all. Otherwise the village flag is cleared and the clan flag follows its checkbox.
            // Some flags are written through GetAppData() and others through AppHost.AppContext.
            if (GetChecked(PerVillageCheckBox))
            {
                ((RalvoDor.记忆)GetAppData()).zbx_按村输出 = true;
            }
            else
            {
                RalvoDor.AppHost.AppContext.zbx_按村输出 = false;
                if (GetChecked(PerClanCheckBox))
                {
                    RalvoDor.AppHost.AppContext.zbx_按宗输出 = true;
                }
                else
                {
                    ((RalvoDor.记忆)GetAppData()).zbx_按宗输出 = false;
                }
            }

            // Settings are saved before any check, so the chosen options persist even when a later
            // check returns early.
            InvokeSave(GetAppData());
            CollectGarbage();
            input.saveDir = (string)GetDialogText(OutputDialog);
            input.name = string.Concat(SkyGIS.o.e.sv.FileNameNoKZM, StringTable.StringTable.GetStringByToken(3380));
            // Starts empty; PackageProject fills it through the ref argument.
            input.md5s = new List<string>();

            if (PageItems != null)
            {
                // The button is disabled and relabelled but not restored, because the form closes
                // right after packaging.
                ExportButton.Enabled = false;
                SetControlText(ExportButton, StringTable.StringTable.GetStringByToken(13904));
                PackageProject(input.saveDir, input.name, PageItems, ((RalvoDor.记忆)GetAppData()).zbx_按村输出, RalvoDor.AppHost.AppContext.zbx_按宗输出, ref input.md5s);
                base.Close();
                OpenFileBrowser(input.saveDir);
                // The delegate is created once, cached in Callbacks.RunFirst, and then queued with
                // the argument 100.
                SkyGIS.o.e.eve.sRun.AddFunOne(Callbacks.RunFirst ?? (Callbacks.RunFirst = new LanriNex.Engine.Exp.SleepRun.RunFun(Callbacks.Instance.ShowSteepOne)), 100);
                return;
            }

            // Creation is attempted and then verified; if the directory still does not exist, a
            // bubble on the dialog reports it and nothing is exported.
            CoreSYS.OSEnvironment.CreateDirectory(input.saveDir);
            if (!Directory.Exists(input.saveDir))
            {
                RalvoDor.UiHelper.qpk气泡框(OutputDialog, StringTable.StringTable.GetStringByToken(54598));
                return;
            }

            // This branch runs only when Control alone is held (Ctrl+Shift does not match). It
            // lets a non-empty directory be sent to the trash after confirmation, whereas without
            // Control a non-empty directory stops the export.
            if (ModifierKeys == Keys.Control)
            {
                // Counts only top-level files. For example, three files give 3, which is formatted
                // into the confirmation message together with the path.
                int 内存 = Enumerable.Count(Directory.GetFiles(input.saveDir));
                if (内存 > 0)
                {
                    bool notuse = CoreSYS.OSEnvironment.ShowBox(string.Format(StringTable.StringTable.GetStringByToken(54634), input.saveDir, 内存), StringTable.StringTable.GetStringByToken(46422));
                    if (notuse)
                    {
                        CoreSYS.OSEnvironment.DeleteFileToTrash(input.saveDir);
                        ProcessMessages(0);
                    }
                    else
                    {
                        // Declining the confirmation restores the button and stops before any
                        // export.
                        RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52656), new object[0]);
                        ExportButton.Enabled = true;
                        ExportButton.Text = StringTable.StringTable.GetStringByToken(53586);
                        return;
                    }
                }
            }
            else if (!CoreSYS.OSEnvironment.GetDirectIsVoid(input.saveDir))
            {
                // Reached without Control when GetDirectIsVoid returns false; the user is told
                // through a bubble and the button is restored.
                RalvoDor.UiHelper.qpk气泡框(OutputDialog, StringTable.StringTable.GetStringByToken(52672));
                WriteCommandLine(StringTable.StringTable.GetStringByToken(52656), new object[0]);
                SetControlEnabled(ExportButton, true);
                SetControlText(ExportButton, StringTable.StringTable.GetStringByToken(53586));
                return;
            }

            // From here on the button is disabled. Each early return below re-enables it, except
            // the EnsureValidated failure, which closes the form instead.
            ExportButton.Enabled = false;
            ExportButton.Text = StringTable.StringTable.GetStringByToken(13904);

            // The check receives the config-popup flag read back from AppContext; a false result
            // aborts and restores the button.
            if (!new PromptHelper.TopologyCheckForm().RunTopologyCheck(RalvoDor.AppHost.AppContext.zbx_弹出配置界面, StringTable.StringTable.GetStringByToken(43170), StringTable.StringTable.GetStringByToken(43192), StringTable.StringTable.GetStringByToken(43306), false, true))
            {
                SetControlEnabled(ExportButton, true);
                ExportButton.Text = StringTable.StringTable.GetStringByToken(53586);
                return;
            }

            if (!PromptHelper.TopologyCheckForm.Instance.EnsureValidated())
            {
                CloseForm(this);
                return;
            }

            // With zero parcels, a message box is shown and a bubble points at the config
            // checkbox.
            if (GetEntryCount(PromptHelper.TopologyCheckForm.Instance.Results.ObjectCollector.Parcels) <= 0)
            {
                MessageBox.Show(StringTable.StringTable.GetStringByToken(47238));
                RalvoDor.UiHelper.qpk气泡框(ShowConfigCheckBox, StringTable.StringTable.GetStringByToken(54784));
                SetControlEnabled(ExportButton, true);
                ExportButton.Text = StringTable.StringTable.GetStringByToken(53586);
                return;
            }

            // The drawing settings dialog appears only when the config option is set. It is loaded
            // from the topology results, and closing it with isOK false aborts the export.
            if (((RalvoDor.记忆)GetAppData()).zbx_弹出配置界面)
            {
                ParcelDrawingSettings.ParcelDrawSettingsForm f = new ParcelDrawingSettings.ParcelDrawSettingsForm();
                f.LoadLists(PromptHelper.TopologyCheckForm.Instance.Results.PendingObjects, PromptHelper.TopologyCheckForm.Instance.Results.Zones, PromptHelper.TopologyCheckForm.Instance.Results.Buildings);
                f.ShowDialog();
                if (!f.isOK)
                {
                    RalvoDor.cad.sc(StringTable.StringTable.GetStringByToken(52656), new object[0]);
                    SetControlEnabled(ExportButton, true);
                    ExportButton.Text = StringTable.StringTable.GetStringByToken(53586);
                    return;
                }
            }

            // ForTime runs input.ExportObjects with two caption strings; the button and status
            // label are reset once the call returns.
            SkyGIS.o.ForTime(new SkyGIS.o.LoadFun(input.ExportObjects), StringTable.StringTable.GetStringByToken(54816), StringTable.StringTable.GetStringByToken(54838));
            ExportButton.Enabled = true;
            ExportButton.Text = StringTable.StringTable.GetStringByToken(53586);
            statusLabel.Text = StringTable.StringTable.GetStringByToken(54856);
            OpenFileBrowser(input.saveDir);
            // As with RunFirst, the delegate is cached in Callbacks.RunSecond and queued with the
            // argument 100 after the export.
            SkyGIS.o.e.eve.sRun.AddFunOne(Callbacks.RunSecond ?? (Callbacks.RunSecond = new LanriNex.Engine.Exp.SleepRun.RunFun(Callbacks.Instance.ShowSteepTwo)), 100);
        }
    }
}
