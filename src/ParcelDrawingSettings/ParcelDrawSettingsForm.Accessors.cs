/*
 * Fills the parcel drawing settings form with localized text and swaps the navigation panel
 * content for the control tied to the selected tree node. It also holds a long set of static
 * helpers that take object arguments, cast them to one concrete WinForms or library type, and do a
 * single property read, write or call. On load, ShowSettings receives the application context
 * before BindEvents runs. The reset handlers write fixed string-table entries back into their
 * controls. A wrong argument type in any helper throws InvalidCastException at the cast, before
 * the member is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Grid;
using ConfigPanels;
using CoreSYS;
using CoreUI;
using CoreUI.Cons.baseCon;
using RalvoDor;
using SuperExcel;

namespace ParcelDrawingSettings
{
    internal partial class ParcelDrawSettingsForm : TitleCenForm
    {
        /// <summary>
        /// Runs once, before the type is first used, so the six default labels are looked up from
        /// the string table only at that moment and keep that text afterwards.
        /// </summary>
        static ParcelDrawSettingsForm()
        {
            DefaultLabels = new List<string>()
            {
                StringTable.StringTable.GetStringByToken(7372),
                StringTable.StringTable.GetStringByToken(7382),
                StringTable.StringTable.GetStringByToken(7404),
                StringTable.StringTable.GetStringByToken(7422),
                StringTable.StringTable.GetStringByToken(7434),
                StringTable.StringTable.GetStringByToken(7446)
            };
        }

        /// <summary>
        /// Settings are shown before events are bound, so any handlers BindEvents attaches are not
        /// yet present while ShowSettings fills the controls.
        /// </summary>
        private void OnLoadSettings(object sender, EventArgs e)
        {
            ShowSettings(RalvoDor.AppHost.AppContext);
            BindEvents();
        }

        /// <summary>
        /// Ignores the event arguments and reads layerTree.SelectedNode directly; only a node whose
        /// GetTreeNodeTag result is a Control changes what navPanel shows.
        /// </summary>
        private void OnTreeNodeSelected(object sender, TreeViewEventArgs e)
        {
            TreeNode node = layerTree.SelectedNode;
            Control con = null;
            if (node != null)
            {
                con = GetTreeNodeTag(node) as Control;
            }
            // With no selected node, or a tag that is not a Control, the method returns before
            // clearing, so navPanel keeps its current content.
            if (con == null) return;
            // The old content is cleared before the new control is added, so navPanel holds only
            // the control of the selected node.
            ClearControls(navPanel.Controls);
            AddControl(GetControls2(navPanel), con);
        }

        /// <summary>
        /// Writes fixed localized defaults into the mode, rounding mode and decimal controls;
        /// setting Text directly and calling SetControlText have the same effect on a Control.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            SetControlText(modeCombo, StringTable.StringTable.GetStringByToken(26884));
            roundingModeCombo.Text = StringTable.StringTable.GetStringByToken(26872);
            SetControlText(roundDecimalsBox, StringTable.StringTable.GetStringByToken(27190));
        }

        private void OnResetCombos(object sender, EventArgs e)
        {
            alignCombo.Text = StringTable.StringTable.GetStringByToken(27020);
            featureCodeCombo.Text = StringTable.StringTable.GetStringByToken(27036);
            orderCombo.Text = StringTable.StringTable.GetStringByToken(27054);
            SetControlText(parcelFieldCombo, StringTable.StringTable.GetStringByToken(26998));
        }

        private void OnFieldsRefresh(object sender, EventArgs e)
        {
            SetControlText(fourSidesBox, StringTable.StringTable.GetStringByToken(26920));
            SetControlText(extentDistanceBox, StringTable.StringTable.GetStringByToken(78442));
            SetControlText(defaultExtentCombo, StringTable.StringTable.GetStringByToken(26912));
            SetControlText(defaultExtentCountBox, StringTable.StringTable.GetStringByToken(3556));
            extraBox.Text = StringTable.StringTable.GetStringByToken(78448);
            descriptionBox.Text = StringTable.StringTable.GetStringByToken(26894);
            // The enable box is forced on whatever its previous state, as part of restoring
            // defaults.
            enableCheck.Checked = true;
            SetControlText(codeBox, StringTable.StringTable.GetStringByToken(6902));
            detailBox.Text = StringTable.StringTable.GetStringByToken(4504);
        }

        private void OnClearFields(object sender, EventArgs e)
        {
            boundaryOffsetBox.Text = StringTable.StringTable.GetStringByToken(70486);
            boundaryToleranceBox.Text = StringTable.StringTable.GetStringByToken(22598);
            SetControlText(pointNumberBox, StringTable.StringTable.GetStringByToken(3556));
        }

        /// <summary>
        /// Checking defaultRadio lets WinForms uncheck the other radio buttons that share its
        /// container.
        /// </summary>
        private void OnSelectDefaultRadio(object sender, EventArgs e)
        {
            defaultRadio.Checked = true;
        }

        /// <summary>
        /// Each helper from here on casts its object arguments; a null control reaches the member
        /// access as null and throws NullReferenceException, while a null string cast passes
        /// through.
        /// </summary>
        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        internal static void ClearNodes(object nodes)
        {
            ((TreeNodeCollection)nodes).Clear();
        }

        internal static object CurrentItem(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object GetControls2(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// An index outside the collection throws ArgumentOutOfRangeException from the
        /// ControlCollection indexer.
        /// </summary>
        internal static object GetControlAt(object controls, int index)
        {
            return ((Control.ControlCollection)controls)[index];
        }

        internal static object GetTreeNodes(object tree)
        {
            return ((TreeView)tree).Nodes;
        }

        /// <summary>
        /// Returns the position the node received in the collection, for example 3 when three nodes
        /// were already present.
        /// </summary>
        internal static int AddNode(object nodes, object node)
        {
            return ((TreeNodeCollection)nodes).Add((TreeNode)node);
        }

        internal static void DisposeObject(object item)
        {
            ((IDisposable)item).Dispose();
        }

        /// <summary>
        /// Array covariance lets a string[] pass the object[] cast, so a string array such as
        /// {"A","B"} adds two items.
        /// </summary>
        internal static void AddComboItems(object items, object values)
        {
            ((ComboBox.ObjectCollection)items).AddRange((object[])values);
        }

        internal static object GetComboItems(object combo)
        {
            return ((ComboBox)combo).Items;
        }

        internal static void SetCheckBoxChecked(object checkBox, bool value)
        {
            ((CheckBox)checkBox).Checked = value;
        }

        /// <summary>
        /// The names must arrive as a real string[]; an object[] holding strings fails the cast.
        /// </summary>
        internal static void ApplySelection(object view, bool value, object names)
        {
            ((LaySelsViewTitle)view).SelCheck(value, (string[])names);
        }

        /// <summary>
        /// Compares by value, ordinal and case-sensitive: "a" and "A" differ, two nulls are equal,
        /// and null differs from an empty string.
        /// </summary>
        internal static bool IsSameText(object left, object right)
        {
            return (string)left == (string)right;
        }

        internal static void SetRadioChecked(object radio, bool value)
        {
            ((RadioButton)radio).Checked = value;
        }

        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        /// <summary>
        /// Only a List&lt;string&gt; is accepted; other list types fail the cast.
        /// </summary>
        internal static int GetListCount(object list)
        {
            return ((List<string>)list).Count;
        }

        internal static void ShowHint(object control, object text)
        {
            Steep.SteepShowhd((Control)control, (string)text);
        }

        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// A null string throws NullReferenceException here instead of returning null.
        /// </summary>
        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        internal static object GetNodeAt(object nodes, int index)
        {
            return ((TreeNodeCollection)nodes)[index];
        }

        internal static void SetSelectedNode(object tree, object node)
        {
            ((SkyTree)tree).SelectedNode = (TreeNode)node;
        }

        internal static bool IsRadioChecked(object radio)
        {
            return ((RadioButton)radio).Checked;
        }

        /// <summary>
        /// Returns whatever TrySaveSettings reports, so a false result means the panel's settings
        /// were not accepted.
        /// </summary>
        internal static bool IsDataValid(object panel)
        {
            return ((SplitSettingsPanel)panel).TrySaveSettings();
        }

        /// <summary>
        /// Always returns true once 保存 completes; any exception from 保存 propagates to the caller
        /// instead of producing false.
        /// </summary>
        internal static bool SaveState(object state)
        {
            ((序列化支持)state).保存(); return true;
        }

        internal static void SetVisible(object control, bool value)
        {
            ((Control)control).Visible = value;
        }

        /// <summary>
        /// Reading Handle makes WinForms create the native window if it does not exist yet.
        /// </summary>
        internal static IntPtr GetHandle(object control)
        {
            return ((Control)control).Handle;
        }

        /// <summary>
        /// Passes the handle to AttributeGridPanel.SuspendRedraw; DeleteNativeHandle below passes a
        /// handle to ResumeRedraw.
        /// </summary>
        internal static void ReleaseNativeHandle(IntPtr handle)
        {
            AttributeGridPanel.SuspendRedraw(handle);
        }

        internal static DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        internal static object GetSelectedNode(object tree)
        {
            return ((SkyTree)tree).SelectedNode;
        }

        internal static void DeleteNativeHandle(IntPtr handle)
        {
            AttributeGridPanel.ResumeRedraw(handle);
        }

        /// <summary>
        /// Returns the same context object that OnLoadSettings hands to ShowSettings.
        /// </summary>
        internal static object GetAppState()
        {
            return RalvoDor.AppHost.AppContext;
        }

        internal static bool SaveWithName(object state, object name)
        {
            ((序列化支持)state).保存((string)name); return true;
        }

        internal static void ShowDelayedBubble(object title, object text)
        {
            RalvoDor.UiHelper.ysqpk延时气泡框((string)title, (string)text);
        }

        /// <summary>
        /// Returns AppHost.PluginPaths, a different value from the context GetAppState returns.
        /// </summary>
        internal static object GetAppHost()
        {
            return RalvoDor.AppHost.PluginPaths;
        }

        /// <summary>
        /// string.Concat treats null as empty, so ConcatStrings(null, "x") yields "x".
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Returns the bool that OSEnvironment.ShowBox gives for the text and caption.
        /// </summary>
        internal static bool ShowConfirmBox(object text, object caption)
        {
            return OSEnvironment.ShowBox((string)text, (string)caption);
        }

        /// <summary>
        /// Returns -1 when the tab control has no selected tab.
        /// </summary>
        internal static int GetTabIndex(object tabControl)
        {
            return ((TabControl)tabControl).SelectedIndex;
        }

        internal static void RefreshControl(object control)
        {
            ((Control)control).Refresh();
        }

        internal static void SetSelectedTab(object tabControl, int index)
        {
            ((TabControl)tabControl).SelectedIndex = index;
        }

        /// <summary>
        /// Shows the form modelessly with the given owner, so it stays above the owner and closes
        /// with it.
        /// </summary>
        internal static void ShowWithOwner(object form, object owner)
        {
            ((Form)form).Show((IWin32Window)owner);
        }

        internal static Point GetFormLocation(object form)
        {
            return ((Form)form).Location;
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static void AddShownHandler(object form, object handler)
        {
            ((Form)form).Shown += (EventHandler)handler;
        }

        /// <summary>
        /// Can call the protected Dispose(bool) because it is a member of the same class.
        /// </summary>
        internal static void DisposeForm(object form, bool disposing)
        {
            ((ParcelDrawSettingsForm)form).Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the same control.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        internal static void SetAnchor(object control, AnchorStyles anchor)
        {
            ((Control)control).Anchor = anchor;
        }

        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        internal static void SetTabMultiline(object tabControl, bool value)
        {
            ((TabControl)tabControl).Multiline = value;
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static void SetPadding(object control, Padding padding)
        {
            ((Control)control).Padding = padding;
        }

        internal static void SetTabPageVisualStyle(object page, bool value)
        {
            ((TabPage)page).UseVisualStyleBackColor = value;
        }

        internal static void SetContentControl(object panel, object control)
        {
            ((SkyTitlePanel)panel).AllCon = (Control)control;
        }

        internal static void SetBodyNoBackColor(object panel, bool value)
        {
            ((SkyTitlePanel)panel).BodyNoBackColor = value;
        }

        internal static void SetSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        /// <summary>
        /// Builds an opaque colour with alpha 255; each component must be 0 to 255, so
        /// MakeColor(255, 0, 0) is red and 256 throws ArgumentException.
        /// </summary>
        internal static Color MakeColor(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        internal static void SetControlTabOrder(object control, int index)
        {
            ((Control)control).TabIndex = index;
        }

        internal static void SetButtonVisualStyle(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        internal static void SetCursor(object control, object cursor)
        {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        /// <summary>
        /// The button must be a HelpButtion and the target a Control.
        /// </summary>
        internal static void SetHelpControl(object button, object control)
        {
            ((HelpButtion)button).HelpCon = (Control)control;
        }

        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static void SetFlatStyle(object button, FlatStyle style)
        {
            ((ButtonBase)button).FlatStyle = style;
        }

        internal static void SetForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        internal static void SetLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static void SetAutoSize(object control, bool value)
        {
            ((Control)control).AutoSize = value;
        }

        internal static void SetHelpText(object button, object text)
        {
            ((HelpButtion)button).HelpText = (string)text;
        }

        internal static void SetPanelBackColor(object panel, Color color)
        {
            ((SkyPanel)panel).ColorBK = color;
        }

        internal static void SetTabPageLocation(object page, Point location)
        {
            ((TabPage)page).Location = location;
        }

        /// <summary>
        /// Writes the panel's direction field directly.
        /// </summary>
        internal static void SetDirection(object panel, Direction direction)
        {
            ((SkyTitlePanel)panel).direction = direction;
        }
    }
}
