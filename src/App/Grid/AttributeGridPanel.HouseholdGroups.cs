/*
 * Nested helpers for the attribute grid, most holding one captured value and exposing one method
 * used as a predicate or callback: matching config items by name or value, matching ObjectIds by
 * OldId, writing a saved flag into AppHost.AppContext, and forwarding an action to the owner's
 * scheduler. GroupBuilder turns the RowBundles attached to an ObjDat into a ReportDocument of
 * Household sections. It then either replaces the label editor's WorkingRoot or merges into it by
 * comparing RunScript key strings. ConfigItems and Owner must be set before BuildGroups runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using CadLabeling;
using CoreSYS2;
using FieldData;
using HouseholdMembers;
using Households;
using PropertyAreas;
using Reporting;
using RowData.Export;
using RalvoDor;
using SkyGIS.Engine.CadDatOp;
using Strings = StringTable.StringTable;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        private sealed partial class ActionInvoker
        {
            /// <summary>
            /// A non-DataFieldItem argument throws InvalidCastException, and a null one throws
            /// NullReferenceException.
            /// </summary>
            internal static void InvokeAction(object a, object b)
            {
                ((DataFieldItem)a).WritePropertyValue(b);
            }
        }

        /// <summary>
        /// Lab must be assigned before Matches is passed to a filter; the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private sealed class ConfigNameMatcher
        {
            public DataLabel Lab;

            internal bool Matches(配置项 t)
            {
                return t.名称 == Lab.name;
            }
        }

        /// <summary>
        /// Matches a field item whose FieldDefinition.字段名 equals the captured config's 值.
        /// </summary>
        private sealed class ConfigValueMatcher
        {
            public 配置项 Config;

            internal bool Matches(DataFieldItem t)
            {
                return t.FieldDefinition.字段名 == Config.值;
            }
        }

        /// <summary>
        /// Holds a captured flag, and ApplyDisabledFlag copies it back into the global
        /// sz禁用耗时字段属性自动生成 setting.
        /// </summary>
        private sealed class AutoGenFlagSetter
        {
            public bool SavedDisplayFlag;

            internal void ApplyDisabledFlag()
            {
                AppHost.AppContext.sz禁用耗时字段属性自动生成 = SavedDisplayFlag;
            }
        }

        /// <summary>
        /// AutoGenFlagWriter writes the same global setting from its own captured value.
        /// </summary>
        private sealed class AutoGenFlagWriter
        {
            public bool SavedDisplayFlag;

            internal void ApplyFlag()
            {
                AppHost.AppContext.sz禁用耗时字段属性自动生成 = SavedDisplayFlag;
            }
        }

        /// <summary>
        /// Owner and Action must both be set before RunAction hands Action to Owner.ScheduleAction.
        /// </summary>
        private sealed class DeferredAction
        {
            public AttributeGridPanel Owner;
            public ActionDelegate Action;

            internal void RunAction()
            {
                Owner.ScheduleAction(Action);
            }
        }

        /// <summary>
        /// Compares ObjectIds by their OldId values against the held object's entity.
        /// </summary>
        private sealed class ObjectHolder
        {
            public ObjDat objdat;

            internal bool MatchesObjectId(ObjectId x)
            {
                return x.OldId == objdat.en.ObjectId.OldId;
            }
        }

        private sealed partial class GroupBuilder
        {
            public List<配置项> ConfigItems;
            public AttributeGridPanel Owner;

            /// <summary>
            /// Precondition: tag2 must be a CadLabelTag and tag3 a List&lt;RowBundle&gt;. Otherwise
            /// the as casts give null and the first dereference throws.
            /// </summary>
            internal void BuildGroups(ObjDat obj)
            {
                var tag = obj.tag2 as CadLabelTag;
                var bundles = obj.tag3 as List<RowBundle>;
                tag.Editor.RebuildTable();
                tag.Editor.IsLoaded = true;
                var doc = new ReportDocument();
                doc.ColumnNames = tag.Editor.WorkingRoot.ColumnNames;
                bool hasValue = false;

                foreach (var bundle in bundles)
                {
                    var household = new Household();
                    // In a bundle with three refObjs, index 0 fills the household's Keys and
                    // indices 1 and 2 each become a HouseholdMember. Every column adds exactly one
                    // entry, so Keys and Values stay aligned with doc.ColumnNames.
                    for (int i = 0; i < bundle.refObjs.Count; i++)
                    {
                        if (i == 0)
                        {
                            foreach (var key in doc.ColumnNames)
                            {
                                var item = new GroupItem();
                                item.ExpectedValue = key;
                                // Only the household row treats the column named by token 24712
                                // specially, storing token 2472's string without a config lookup.
                                // Member rows have no such case.
                                if (item.ExpectedValue == Strings.GetStringByToken(24712))
                                {
                                    household.Keys.Add(Strings.GetStringByToken(2472));
                                    continue;
                                }
                                var configs = ConfigItems.Where(item.MatchesValue).ToList();
                                // Zero or several matching config items leave an empty
                                // placeholder, so the column positions do not shift.
                                if (configs.Count != 1)
                                {
                                    household.Keys.Add("");
                                    continue;
                                }
                                var value = bundle.refObjs[i].GetNameValue(configs[0].名称);
                                // hasValue is set only by household key values, never by member
                                // values, and it later decides whether Refresh2 runs.
                                if (value.Trim() != "")
                                    hasValue = true;
                                household.Keys.Add(value);
                            }
                            household.Row = bundle.refObjs[i];
                        }
                        else
                        {
                            var member = new HouseholdMember(household, new List<string>());
                            member.Row = bundle.refObjs[i];
                            foreach (var key in doc.ColumnNames)
                            {
                                var matcher = new ExactValueMatcher();
                                matcher.ExpectedValue = key;
                                var configs = ConfigItems.Where(matcher.MatchesExactValue).ToList();
                                if (configs.Count != 1)
                                {
                                    member.Values.Add("");
                                    continue;
                                }
                                var value = bundle.refObjs[i].GetNameValue(configs[0].名称);
                                member.Values.Add(value);
                            }
                            household.Members.Add(member);
                        }
                    }
                    doc.Sections.Add(household);
                }

                // In 覆盖模式 the freshly built document simply replaces the editor's existing root.
                if (AppHost.AppContext.gj户信息.is覆盖模式)
                {
                    tag.Editor.WorkingRoot = doc;
                }
                else
                {
                    tag.Editor.WorkingRoot.BuildOperations();
                    doc.BuildOperations();

                    // Each existing section is paired with the first candidate whose Excel-field
                    // key equals its CAD-field key. Setting IsLoaded on the candidate prevents it
                    // from pairing with a second existing section.
                    foreach (var existing in tag.Editor.WorkingRoot.Sections)
                    {
                        Household match = null;
                        string cadField = AppHost.AppContext.gj户信息.CAD户主关联字段;
                        string existingKey = existing.DataLabel.RunScript(cadField, "", true, Strings.GetStringByToken(1858));
                        foreach (var candidate in doc.Sections)
                        {
                            if (candidate.IsLoaded)
                                continue;
                            string excelField = AppHost.AppContext.gj户信息.Excel户主关联字段;
                            string candidateKey = candidate.Row.Lab.RunScript(excelField, "", true, Strings.GetStringByToken(1858));
                            if (existingKey != candidateKey)
                                continue;
                            match = candidate;
                            candidate.IsLoaded = true;
                            break;
                        }

                        if (match != null)
                        {
                            // Owner.MergeValues combines the existing keys with the matched keys.
                            existing.Keys = Owner.MergeValues(existing.Keys, match.Keys);
                            foreach (var member in existing.Members)
                            {
                                HouseholdMember matchedMember = null;
                                string memberKey = member.DataLabel.RunScript(AppHost.AppContext.gj户信息.CAD户主关联字段, "", true, Strings.GetStringByToken(1858));
                                // Members are paired the same way, and IsFlagged keeps each
                                // candidate member to at most one existing member.
                                foreach (var other in match.Members)
                                {
                                    if (other.IsFlagged)
                                        continue;
                                    string otherKey = other.Row.Lab.RunScript(AppHost.AppContext.gj户信息.Excel户主关联字段, "", true, Strings.GetStringByToken(1858));
                                    if (memberKey == otherKey)
                                    {
                                        matchedMember = other;
                                        other.IsFlagged = true;
                                        break;
                                    }
                                }
                                if (matchedMember != null)
                                    member.Values = Owner.MergeValues(member.Values, matchedMember.Values);
                            }
                            // Members of the matched household that pass IsNotLocked are appended
                            // to the existing household.
                            var remaining = match.Members.Where(DelegateCache.Instance.IsNotLocked).ToList();
                            existing.Members.AddRange(remaining);
                        }
                    }

                    // Sections of the new document that pass IsNotDisabled are appended to the
                    // working root.
                    var added = doc.Sections.Where(DelegateCache.Instance.IsNotDisabled).ToList();
                    tag.Editor.WorkingRoot.Sections.AddRange(added);
                }

                tag.Editor.WorkingRoot.FillEmptyCells(true);
                // When every household key value is blank, no refresh happens, even after the root
                // was replaced or merged.
                if (hasValue)
                    Refresh2(tag.Editor);
            }
        }
    }
}
