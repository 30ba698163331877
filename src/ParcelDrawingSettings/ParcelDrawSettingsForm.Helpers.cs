/*
 * Static helpers that take their targets as plain objects, cast each one to a concrete WinForms or
 * SkyTitlePanel type, and then set one property, read one value or make one call on it. The nested
 * classes at the end hold values for delegates. CaseInsensitiveMatcher and BuildingFilter are
 * predicates over a stored string. BrowserState ties the owner form's labBrowse window to a
 * report: it subscribes a Closed handler and then loads the report, and that handler later clears
 * the form's reference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RalvoDor;
using CoreUI;
using System.Drawing;
using System.Data;
using SkyNet;
using CoreSYS2;

namespace ParcelDrawingSettings
{
    partial class ParcelDrawSettingsForm : TitleCenForm
    {
        /// <summary>
        /// Every helper below uses a direct cast. An argument of the wrong type throws
        /// InvalidCastException, a null target throws NullReferenceException when its member is
        /// touched, and a null string argument passes through the (string) cast as null.
        /// </summary>
        internal static void SetTitleHeight(object panel, int height)
        {
            ((SkyTitlePanel)panel).TitleHeight = height;
        }

        internal static void SetFontColor(object panel, Color color)
        {
            ((SkyTitlePanel)panel).字体颜色 = color;
        }

        internal static Color DimGrayColor()
        {
            return Color.DimGray;
        }

        internal static object GetResourceString(object resources, object name)
        {
            // GetString returns null when the manager has no string resource with that name, so
            // callers get null rather than an exception for a missing key.
            return ((System.Resources.ResourceManager)resources).GetString((string)name);
        }

        internal static object HandCursor()
        {
            return Cursors.Hand;
        }

        internal static object GetSplitPanel2(object container)
        {
            return ((SplitContainer)container).Panel2;
        }

        internal static void SetSplitterDistance(object container, int distance)
        {
            ((SplitContainer)container).SplitterDistance = distance;
        }

        internal static void SetAliType(object panel, AliType aliType)
        {
            ((SkyTitlePanel)panel).aliType = aliType;
        }

        internal static void SetDock(object control, DockStyle dock)
        {
            ((Control)control).Dock = dock;
        }

        internal static object GetResourceObject(object resources, object name)
        {
            // Like GetResourceString, but GetObject returns the resource as an untyped object,
            // which callers cast themselves. A missing name yields null.
            return ((System.Resources.ResourceManager)resources).GetObject((string)name);
        }

        internal static void SetTabIndex(object page, int index)
        {
            ((TabPage)page).TabIndex = index;
        }

        internal static void SetTitleText(object panel, object text)
        {
            ((SkyTitlePanel)panel).TitleText = (string)text;
        }

        internal static void SetTitleFillColor(object panel, Color color)
        {
            ((SkyTitlePanel)panel).标题填充颜色 = color;
        }

        internal static void SetContentFillColor(object panel, Color color)
        {
            ((SkyTitlePanel)panel).内容填充颜色 = color;
        }

        internal static void SetAutoColor(object panel, bool autoColor)
        {
            ((SkyTitlePanel)panel).是否自动颜色 = autoColor;
        }

        internal static void SetTreeNodeName(object node, object name)
        {
            ((TreeNode)node).Name = (string)name;
        }

        internal static void SetTreeNodeText(object node, object text)
        {
            ((TreeNode)node).Text = (string)text;
        }

        /// <summary>
        /// The range must really be a TreeNode[]; an array of another element type fails the cast
        /// before any node is added.
        /// </summary>
        internal static void AddTreeNodes(object nodes, object range)
        {
            ((TreeNodeCollection)nodes).AddRange((TreeNode[])range);
        }

        internal static void SetImageStream(object imageList, object stream)
        {
            ((ImageList)imageList).ImageStream = (ImageListStreamer)stream;
        }

        internal static void SetImageListTransparentColor(object imageList, Color color)
        {
            ((ImageList)imageList).TransparentColor = color;
        }

        /// <summary>
        /// The index is handed straight to SetKeyName, so it has to point at an image already in
        /// the collection, for example one loaded through SetImageStream.
        /// </summary>
        internal static void SetImageKeyName(object images, int index, object name)
        {
            ((ImageList.ImageCollection)images).SetKeyName(index, (string)name);
        }

        internal static object GetImageListImages(object imageList)
        {
            return ((ImageList)imageList).Images;
        }

        internal static void SetRadioTabStop(object radio, bool tabStop)
        {
            ((RadioButton)radio).TabStop = tabStop;
        }

        internal static void SetFormattingEnabled(object listControl, bool enabled)
        {
            ((ListControl)listControl).FormattingEnabled = enabled;
        }

        internal static void SetTreeViewBorderStyle(object treeView, BorderStyle style)
        {
            ((TreeView)treeView).BorderStyle = style;
        }

        internal static void SetShowRootLines(object treeView, bool show)
        {
            ((TreeView)treeView).ShowRootLines = show;
        }

        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        internal static void AddToolStripItems(object items, object range)
        {
            ((ToolStripItemCollection)items).AddRange((ToolStripItem[])range);
        }

        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        internal static void SetToolStripItemText(object item, object text)
        {
            ((ToolStripItem)item).Text = (string)text;
        }

        internal static void SetAutoScaleDimensions(object container, SizeF dimensions)
        {
            ((ContainerControl)container).AutoScaleDimensions = dimensions;
        }

        internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
        {
            ((ContainerControl)container).AutoScaleMode = mode;
        }

        internal static object GetControls(object control)
        {
            return ((Control)control).Controls;
        }

        /// <summary>
        /// SetChildIndex changes the z-order of a child that must already be in this collection.
        /// With docked controls, that order decides which control claims its edge first.
        /// </summary>
        internal static void SetControlChildIndex(object controls, object child, int index)
        {
            ((Control.ControlCollection)controls).SetChildIndex((Control)child, index);
        }

        /// <summary>
        /// With performLayout false, the pending layout is only re-enabled and not run.
        /// PerformControlLayout can then apply it in one pass.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        internal static object GetSplitPanel1(object container)
        {
            return ((SplitContainer)container).Panel1;
        }

        internal static void InvokeStaticInitializer()
        {
            // This makes a single call to Bootstrap3.StaticInitializer.Initialize and adds nothing
            // of its own.
            Bootstrap3.StaticInitializer.Initialize();
        }

        internal static object GetTreeNodeTag(object node)
        {
            return ((TreeNode)node).Tag;
        }

        /// <summary>
        /// Clear detaches every child from the collection but does not dispose them.
        /// </summary>
        internal static void ClearControls(object controls)
        {
            ((Control.ControlCollection)controls).Clear();
        }

        /// <summary>
        /// Instance is the one shared object whose Echo methods can be bound as delegates. Each
        /// Echo method returns its string argument unchanged as an object, and the four static
        /// DatServices.一参数&lt;string&gt; fields start out null.
        /// </summary>
        [Serializable]
        private sealed class DistinctNames
        {
            public static readonly DistinctNames Instance = new DistinctNames();
            public static DatServices.一参数<string> ValueOne;
            public static DatServices.一参数<string> ValueTwo;
            public static DatServices.一参数<string> ValueThree;
            public static DatServices.一参数<string> ValueFour;

            internal object EchoFirst(string t)
            {
                return t;
            }

            internal object EchoSecond(string t)
            {
                return t;
            }

            internal object EchoThird(string t)
            {
                return t;
            }

            internal object EchoFourth(string t)
            {
                return t;
            }
        }

        private sealed class CaseInsensitiveMatcher
        {
            /// <summary>
            /// Target must be set before MatchesUpper is used; if either string is null, the
            /// comparison throws.
            /// </summary>
            public string Target;

            internal bool MatchesUpper(string t)
            {
                // Both sides are upper-cased with the current culture before comparing. For
                // example, "abc" against a Target of "ABC" gives "ABC" == "ABC", which is true.
                return t.ToUpper() == Target.ToUpper();
            }
        }

        private sealed class BuildingFilter
        {
            public string Structure;

            /// <summary>
            /// Plain string equality, which is case-sensitive. A building whose 建筑结构 is null
            /// matches only when Structure is also null.
            /// </summary>
            internal bool MatchesStructure(jzw建筑物 t)
            {
                return t.建筑结构 == Structure;
            }
        }

        /// <summary>
        /// Holds the owner form and the report that OnLoadLab loads into the owner's labBrowse
        /// window.
        /// </summary>
        private sealed class BrowserState
        {
            public ParcelDrawSettingsForm Owner;
            public AreaReport3 LabToLoad;
            public EventHandler closedHandler;

            internal void OnLoadLab(object x, EventArgs xx)
            {
                // The ?? creates HandleLabClosed's delegate on the first call and caches it in
                // closedHandler, so later calls reuse that same instance. The handler is
                // subscribed before LoadLab runs.
                Owner.labBrowse.Closed += closedHandler ?? (closedHandler = new EventHandler(HandleLabClosed));
                Owner.labBrowse.labView1.LoadLab(LabToLoad);
            }

            internal void HandleLabClosed(object a, EventArgs b)
            {
                // Drops the form's reference to the browser window once it has closed.
                // HandleLabClosedAlt has the same effect, but OnLoadLab does not subscribe it.
                Owner.labBrowse = null;
            }

            internal void HandleLabClosedAlt(object a, EventArgs b)
            {
                Owner.labBrowse = null;
            }
        }
    }
}
