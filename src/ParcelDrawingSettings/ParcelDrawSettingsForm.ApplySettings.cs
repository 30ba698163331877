/*
 * Validates and stores the parcel-drawing options, and keeps a tree of buildings grouped by their
 * structure text. TryApplySettings reads the controls group by group. Before each group it selects
 * the next node of layerTree, from index 0 through 6. It writes each value into the shared
 * settings object passed by OnOkClick and returns false at the first rejected entry.
 * RefreshNodeTree rebuilds the building tree, and SetStructure, reached through the six structure
 * menu handlers, rewrites the structure of the buildings held by the selected nodes and then
 * rebuilds the tree. OnCheckLayers checks the layer selector against four required names.
 */
namespace ParcelDrawingSettings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using StringTable;

    internal partial class ParcelDrawSettingsForm : CoreUI.TitleCenForm
    {
        private void OnCheckLayers(object sender, EventArgs args)
        {
            List<string> layerNames = layerSelector.namesText;
            // The four names come from string-table tokens, so the comparison depends on their
            // localized text.
            List<string> requiredNames = new List<string>
            {
                StringTable.GetStringByToken(26934),
                StringTable.GetStringByToken(26946),
                StringTable.GetStringByToken(26958),
                StringTable.GetStringByToken(26970)
            };
            List<string> missing = new List<string>();
            List<string> present = new List<string>();
            foreach (string name in requiredNames)
            {
                // A new matcher per name keeps each Where predicate bound to its own Target.
                CaseInsensitiveMatcher matcher = new CaseInsensitiveMatcher();
                matcher.Target = name;
                // Each required name ends up in exactly one of present or missing, keeping the
                // text held in matcher.Target.
                if (layerNames.Where(new Func<string, bool>(matcher.MatchesUpper)).Count() == 0)
                {
                    missing.Add(matcher.Target);
                }
                else
                {
                    present.Add(matcher.Target);
                }
            }
            // Every required name that was found is checked in the selector, even when others are
            // missing.
            layerSelector.SelCheck(true, present.ToArray());
            // The hint appears only when none of the four names was found. For example, with three
            // missing and one present, the present name is checked and the method returns
            // silently.
            if (GetListCount(missing) != requiredNames.Count)
            {
                return;
            }
            // The hint text is token 72992 followed by all four required names, joined with the
            // token 3448 separator.
            ShowHint(layerSelector, StringTable.GetStringByToken(72992) + CoreSYS.ListHelper.ListToText<string>(requiredNames.ToList<string>(), StringTable.GetStringByToken(3448), "", new int[0]));
            ShowHelpTip(null, null);
        }

        private void RefreshNodeTree()
        {
            // ToList gives a private copy, so removing placed buildings below changes only this
            // working list.
            List<RalvoDor.jzw建筑物> buildings = RalvoDor.AppHost.AppContext.jz建筑.fw房屋().ToList<RalvoDor.jzw建筑物>();
            ClearNodes(GetTreeNodes(nodeTree));
            // One group node is built per default label, in the order of DefaultLabels.
            foreach (string label in DefaultLabels)
            {
                BuildingFilter filter = new BuildingFilter();
                filter.Structure = label;
                TreeNode groupNode = new TreeNode(filter.Structure);
                List<RalvoDor.jzw建筑物> matched;
                // The label for token 7446 applies no filter and takes every building that an
                // earlier label has not already removed.
                if (filter.Structure != StringTable.GetStringByToken(7446))
                {
                    // Materializing matched before the loop lets the loop remove items from
                    // buildings without changing the collection being enumerated.
                    matched = buildings.Where(new Func<RalvoDor.jzw建筑物, bool>(filter.MatchesStructure)).ToList<RalvoDor.jzw建筑物>();
                }
                else
                {
                    matched = buildings.ToList<RalvoDor.jzw建筑物>();
                }
                foreach (RalvoDor.jzw建筑物 building in matched)
                {
                    TreeNode node = building.GetTreeNode(2, null, false);
                    // Giving each building node the shared nodeMenu lets the structure menu items
                    // act on it.
                    node.ContextMenuStrip = nodeMenu;
                    // Removing each placed building means it can appear under at most one group,
                    // the first label that claims it.
                    buildings.Remove(building);
                    AddNode(groupNode.Nodes, node);
                }
                ((TreeNodeCollection)GetTreeNodes(nodeTree)).Add(groupNode);
            }
            nodeTree.ExpandAll();
        }

        private void SetStructure(string structure)
        {
            // An empty selection returns before the tree is rebuilt.
            List<TreeNode> selectedNodes = nodeTree.SelectedNodes;
            if (selectedNodes.Count == 0)
            {
                return;
            }
            foreach (TreeNode node in selectedNodes)
            {
                // Only nodes whose Tag holds a building list are changed; other selected nodes,
                // such as group nodes with no list in Tag, are skipped.
                List<RalvoDor.jzw建筑物> buildings = node.Tag as List<RalvoDor.jzw建筑物>;
                if (buildings != null)
                {
                    foreach (RalvoDor.jzw建筑物 building in buildings)
                    {
                        building.建筑结构 = structure;
                    }
                }
            }
            // The rebuild regroups the tree, so each changed building moves under the label that
            // now matches its structure.
            RefreshNodeTree();
        }

        /// <summary>
        /// Fields are written as each check passes. A false return can therefore leave earlier
        /// fields already updated, while SaveState runs only when every check passes.
        /// </summary>
        private bool TryApplySettings(RalvoDor.记忆 settings)
        {
            settings.sz绘制预览文本 = false;
            // Selecting the group's node first means that after a failed check, layerTree still
            // points at the group of the rejected control.
            layerTree.SelectedNode = ((TreeNodeCollection)GetTreeNodes(layerTree))[0];
            if (((string)GetControlText(modeCombo)).Trim() == "")
            {
                ShowHint(modeCombo, StringTable.GetStringByToken(56776));
                return false;
            }
            settings.sz权利人 = (string)TrimText(modeCombo.Text);
            if (!CoreSYS.BoxSelection.isBoxSel(roundingModeCombo, ref settings.sz四舍五入方式, true))
            {
                return false;
            }
            int decimals = 0;
            // These checks apply only while roundDecimalsBox is visible. When it is hidden, the
            // TryParse result is stored as it is: 0 for unparsable text, and a negative value if
            // one was typed.
            if (!int.TryParse((string)GetControlText(roundDecimalsBox), out decimals) && roundDecimalsBox.Visible)
            {
                CoreSYS.Steep.SteepShowhd(roundDecimalsBox, StringTable.GetStringByToken(73044));
                return false;
            }
            if (decimals < 0 && roundDecimalsBox.Visible)
            {
                ShowHint(roundDecimalsBox, StringTable.GetStringByToken(73108));
                return false;
            }
            settings.sz四舍五入小数位 = decimals;
            layerTree.SelectedNode = ((TreeNodeCollection)GetTreeNodes(layerTree))[1];
            // The flag is stored before the branch. Checked requires a parcel field; unchecked
            // requires the subzone, feature code and order values. The same flag toggles the
            // panels in OnSpecifyParcelChanged.
            settings.szzd指定宗地字段 = specifyParcelCheck.Checked;
            if (specifyParcelCheck.Checked)
            {
                if (parcelFieldCombo.Text.Trim() == "")
                {
                    CoreSYS.Steep.SteepShowhd(parcelFieldCombo, StringTable.GetStringByToken(73172));
                    return false;
                }
                settings.szzd宗地字段 = ((string)GetControlText(parcelFieldCombo)).Trim();
            }
            else
            {
                if (alignCombo.Text.Trim() == "")
                {
                    CoreSYS.Steep.SteepShowhd(alignCombo, StringTable.GetStringByToken(56776));
                    return false;
                }
                settings.szzd地籍子区 = alignCombo.Text.Trim();
                if (IsSameText(TrimText(GetControlText(featureCodeCombo)), ""))
                {
                    CoreSYS.Steep.SteepShowhd(featureCodeCombo, StringTable.GetStringByToken(56776));
                    return false;
                }
                settings.szzd特征码 = (string)TrimText(featureCodeCombo.Text);
                if ((string)TrimText(GetControlText(orderCombo)) == "")
                {
                    CoreSYS.Steep.SteepShowhd(orderCombo, StringTable.GetStringByToken(56776));
                    return false;
                }
                settings.szzd顺序号 = orderCombo.Text.Trim();
            }

            SetSelectedNode(layerTree, GetNodeAt(layerTree.Nodes, 2));
            double extentDistance = 0d;
            // The extent distance must parse and be strictly positive, so 0 is rejected. It is
            // stored later, after the owner checks.
            if (!double.TryParse(extentDistanceBox.Text, out extentDistance))
            {
                CoreSYS.Steep.SteepShowhd(extentDistanceBox, StringTable.GetStringByToken(73208));
                return false;
            }
            if (extentDistance <= 0d)
            {
                CoreSYS.Steep.SteepShowhd(extentDistanceBox, StringTable.GetStringByToken(73238));
                return false;
            }
            double startDistance = 0d;
            // The start distance is optional: unparsable or empty text leaves it at 0 with no
            // hint.
            double.TryParse(extraBox.Text, out startDistance);
            int sideCount = 0;
            // Unparsable text and values of zero or less both show the same token 73278 message.
            if (!int.TryParse(defaultExtentCountBox.Text, out sideCount))
            {
                CoreSYS.Steep.SteepShowhd(defaultExtentCountBox, StringTable.GetStringByToken(73278));
                return false;
            }
            if (sideCount <= 0)
            {
                ShowHint(defaultExtentCountBox, StringTable.GetStringByToken(73278));
                return false;
            }
            settings.sz默认四至数量 = sideCount;
            settings.sz_qlr四至 = fourSidesBox.Text;
            settings.sz_qlr开启外推 = enableCheck.Checked;
            double ownerDistance = 0d;
            // The owner extrapolation distance follows the same rule, parsable and greater than 0.
            if (!double.TryParse((string)GetControlText(codeBox), out ownerDistance))
            {
                CoreSYS.Steep.SteepShowhd(codeBox, StringTable.GetStringByToken(69790));
                return false;
            }
            if (ownerDistance <= 0d)
            {
                CoreSYS.Steep.SteepShowhd(codeBox, StringTable.GetStringByToken(45628));
                return false;
            }
            settings.sz_qlr外推距离 = ownerDistance;
            settings.sz_qlr外推超出标签 = detailBox.Text;
            settings.sz外推距离 = extentDistance;
            settings.sz外推起始距离 = startDistance;
            settings.sz四至描述 = descriptionBox.Text;
            settings.sz分组依据 = (string)GetControlText(groupBasisBox);
            settings.sz默认四至 = defaultExtentCombo.Text.Trim();
            // Duplicate names are removed from the selector's selection. The delegate passed in is
            // created once and cached in DistinctNames.ValueFour through the ??= pattern.
            settings.sz地物 = RalvoDor.DatServices.sc删除重复<string>(layerSelector.GetSelNamesText(), DistinctNames.ValueFour ?? (DistinctNames.ValueFour = new RalvoDor.DatServices.一参数<string>(DistinctNames.Instance.EchoFourth)));
            layerTree.SelectedNode = ((TreeNodeCollection)GetTreeNodes(layerTree))[3];

            double tolerance = 0d;
            // Tolerance and offset must each parse and be greater than 0. The point-number start
            // must be an integer of at least 1, and it is stored before the offset check.
            if (!double.TryParse(boundaryToleranceBox.Text, out tolerance))
            {
                CoreSYS.Steep.SteepShowhd(boundaryToleranceBox, StringTable.GetStringByToken(73300));
                return false;
            }
            if (tolerance <= 0d)
            {
                ShowHint(boundaryToleranceBox, StringTable.GetStringByToken(73332));
                return false;
            }
            int pointNumberStart = 1;
            if (!int.TryParse(pointNumberBox.Text, out pointNumberStart))
            {
                CoreSYS.Steep.SteepShowhd(pointNumberBox, StringTable.GetStringByToken(73278));
                return false;
            }
            if (pointNumberStart <= 0)
            {
                ShowHint(pointNumberBox, StringTable.GetStringByToken(73278));
                return false;
            }
            settings.sz统编界址点号 = pointNumberStart;
            settings.sz界址线容差 = tolerance;
            double offset = 0d;
            if (!double.TryParse((string)GetControlText(boundaryOffsetBox), out offset))
            {
                CoreSYS.Steep.SteepShowhd(boundaryOffsetBox, StringTable.GetStringByToken(73364));
                return false;
            }
            if (offset <= 0d)
            {
                CoreSYS.Steep.SteepShowhd(boundaryOffsetBox, StringTable.GetStringByToken(73394));
                return false;
            }
            settings.sz界址线内外推 = offset;

            SetSelectedNode(layerTree, GetNodeAt(layerTree.Nodes, 4));
            // Descending maps to token 28008 and ascending to 28024. Any other state, including
            // neither radio checked, falls back to token 26982.
            if (IsRadioChecked(sortDescRadio))
            {
                settings.zrzSort = StringTable.GetStringByToken(28008);
            }
            else if (IsRadioChecked(sortAscRadio))
            {
                settings.zrzSort = StringTable.GetStringByToken(28024);
            }
            else
            {
                settings.zrzSort = StringTable.GetStringByToken(26982);
            }
            layerTree.SelectedNode = ((TreeNodeCollection)GetTreeNodes(layerTree))[5];
            // A value in zrzCombo is required only for type 5. The combo text is still stored in
            // szzrzZD for every type.
            if (zrzTypeFiveRadio.Checked && IsSameText(zrzCombo.Text.Trim(), ""))
            {
                CoreSYS.Steep.SteepShowhd(zrzCombo, StringTable.GetStringByToken(56776));
                return false;
            }
            // These are independent ifs, so the last checked radio in this order wins. If none is
            // checked, szZRZType keeps its previous value.
            if (IsRadioChecked(defaultRadio))
            {
                settings.szZRZType = 1;
            }
            if (zrzTypeTwoRadio.Checked)
            {
                settings.szZRZType = 2;
            }
            if (zrzTypeThreeRadio.Checked)
            {
                settings.szZRZType = 3;
            }
            if (zrzNoneRadio.Checked)
            {
                settings.szZRZType = 4;
            }
            if (zrzTypeFiveRadio.Checked)
            {
                settings.szZRZType = 5;
            }
            if (IsRadioChecked(zrzTypeSixRadio))
            {
                settings.szZRZType = 6;
            }
            settings.szzrzZD = (string)GetControlText(zrzCombo);

            SetSelectedNode(layerTree, GetNodeAt(layerTree.Nodes, 6));
            // The layer settings grid is validated last, and SaveState persists the settings only
            // after that check passes.
            if (!IsDataValid(layerSettingsView))
            {
                return false;
            }
            SaveState(settings);
            return true;
        }

        private void OnSpecifyParcelChanged(object sender, EventArgs args)
        {
            if (specifyParcelCheck.Checked)
            {
                // When a parcel field is specified, three panels are hidden and ownerBodyPanel
                // takes the location of subzonePanel, filling the space they leave.
                subzonePanel.Visible = false;
                codePanel.Visible = false;
                subdistrictPanel.Visible = false;
                SetVisible(ownerBodyPanel, true);
                ownerBodyPanel.Location = subzonePanel.Location;
            }
            else
            {
                subzonePanel.Visible = true;
                codePanel.Visible = true;
                // Unchecking restores the three panels and hides ownerBodyPanel. Its moved
                // location is not reset.
                SetVisible(subdistrictPanel, true);
                SetVisible(ownerBodyPanel, false);
            }
        }

        /// <summary>
        /// Each structure handler passes one fixed string-table token to SetStructure. Token 7446
        /// is also the label that RefreshNodeTree treats as the unfiltered group.
        /// </summary>
        private void OnStructureItem1Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7382));
        }

        private void OnStructureItem2Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7372));
        }

        private void OnStructureItem3Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7404));
        }

        private void OnStructureItem4Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7422));
        }

        private void OnStructureItem5Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7434));
        }

        private void OnStructureItem6Click(object sender, EventArgs args)
        {
            SetStructure(StringTable.GetStringByToken(7446));
        }

        private void OnOkClick(object sender, EventArgs args)
        {
            // The native call made on the form handle before validation is followed by
            // ResumeRedraw and Refresh on both outcomes, so any new exit path needs the same
            // pairing.
            ReleaseNativeHandle(GetHandle(this));
            // The application-wide settings object is filled in place, so a failed validation can
            // still leave some of its fields changed.
            if (TryApplySettings(RalvoDor.AppHost.AppContext))
            {
                App.Grid.AttributeGridPanel.ResumeRedraw(base.Handle);
                this.Refresh();
                // isOK is set only on success, just before closing. On failure the form stays open
                // so the rejected entry can be corrected.
                isOK = true;
                base.Close();
            }
            else
            {
                App.Grid.AttributeGridPanel.ResumeRedraw(GetHandle(this));
                this.Refresh();
            }
        }

        /// <summary>
        /// An empty handler; attaching it to an event makes that event do nothing.
        /// </summary>
        private void IgnoreEvent(object sender, EventArgs args)
        {
        }
    }
}
