/*
 * Wraps one reflected property of a script-backed object as a field entry, tying it to its 字段项
 * definition and its owning ObjDat. ResolveRawValue takes a raw value from the owner's zd store,
 * or else from 字段值, and WriteBackValue puts that value into the property. GetCachedValue fills 引用值
 * on first read: BuildDatLabOp gathers a label set from every field in ItemGroup, and
 * ApplyDatLabOp evaluates this field against that set. ApplyDatLabOp also sets IsRuleChecked and
 * copies the result into the owner's labels. SaveFieldValue sends edited property text back to zd.
 */
using System;
using System.Linq;
using SkyGIS.Engine.CadDatOp;
using System.Reflection;
using System.ComponentModel;
using CoreSYS2;
using RalvoDor;
using CadLabeling;


namespace FieldData
{
    /// <summary >
    /// 窗口面板中的一个字段项
    /// </summary >
    internal class DataFieldItem
    {

        /// <summary>
        /// Read and written on TargetObject by ReadPropertyValue and WritePropertyValue.
        /// </summary>
        public PropertyInfo ValueProperty;
        public DisplayNameAttribute displayName;
        public 扩展Attribute ExtendedAttribute;
        public object LinkedObject;
        public object DefaultObject;
        /// <summary>
        /// Its Fields supply sibling values, and its Dat.Lab.dats supplies extra labels, when
        /// BuildDatLabOp builds the label set.
        /// </summary>
        public CadLabelTag ItemGroup;
        public int SortIndex;
        public object TargetObject;
        public 字段项 FieldDefinition;
        public object Tag;
        public ObjDat OwnerData;
        /// <summary>
        /// Set by ResolveDictionaryValue during ApplyDatLabOp.
        /// </summary>
        public bool IsRuleChecked;
        /// <summary>
        /// Null means not yet computed; GetCachedValue then evaluates it.
        /// </summary>
        private string 引用值;
        /// <summary>
        /// SaveFieldValue compares this with 字段值; a difference alone counts as a change.
        /// </summary>
        public string OriginalValue;
        public DataFieldItem()
        {
        }
        /// <summary >
        /// 由字段脚本类的一个属性生成字段项
        /// </summary >
        public DataFieldItem(PropertyInfo property)
        {
            ValueProperty = property;
            // GetCustomAttribute returns null when the attribute is absent, so both fields may be
            // null.
            displayName = property.GetCustomAttribute<DisplayNameAttribute>();
            ExtendedAttribute = property.GetCustomAttribute<扩展Attribute>();
        }
        public override string ToString()
        {
            // May trigger full evaluation, including script runs, on first call.
            return GetCachedValue();
        }
        /// <summary >
        /// 获取该字段项对应的值
        /// </summary >
        public string GetScriptedValue()
        {
            // Runs 字段值 as a script against the owner's labels each time; the result is not cached.
            return OwnerData.Lab.RunScript(FieldDefinition.字段值, "", true, StringTable.StringTable.GetStringByToken(1858));
        }
        public string GetEvaluatedDefault()
        {
            // An empty default returns "" without running a script.
            if (FieldDefinition.默认值 == "")
            {
                return "";
            }
            else
            {
                return OwnerData.Lab.RunScript(FieldDefinition.默认值, "", true, StringTable.StringTable.GetStringByToken(1858));
            }
        }
        public string GetCachedValue()
        {
            if (this.引用值 == null)
            {
                RefreshCachedValue();
            }
            return this.引用值;
        }
        public void SetCachedValue(string a)
        {
            this.引用值 = a;
        }
        public static bool HasScriptMarker(string a)
        {
            // True only when both marker strings occur somewhere in the text, in any order.
            return a.Contains(StringTable.StringTable.GetStringByToken(10750)) && a.Contains(StringTable.StringTable.GetStringByToken(10756));
        }
        public string 调用脚本(string a)
        {
            return YZ_渲染文本(FieldDefinition, OwnerData, a, true);
        }
        public AreaReport3 BuildDatLabOp()
        {
            AreaReport3 dats = new AreaReport3();
            // Each field's current property text is rendered through its own definition and
            // becomes a label named by its 字段名.
            foreach (DataFieldItem one in ItemGroup.Fields)
            {
                string txt = one.ReadPropertyValue();
                txt = YZ_渲染文本(one.FieldDefinition, OwnerData, txt, true);
                dats.dats.Add(new DataLabel(one.FieldDefinition.字段名, txt, false));
            }
            // Stored labels are added only when no field already gave that name, so field values
            // win. Example: fields give A and B, Dat holds B and C, and the result is A, B (from
            // the field), C.
            foreach (DataLabel one in ItemGroup.Dat.Lab.dats)
            {
                if (dats.dats.Where(t => t.name == one.name).Count() == 0)
                {
                    dats.dats.Add(new DataLabel(one.name, one.value, false));
                }
            }

            return dats;
        }
        public void ApplyDatLabOp(AreaReport3 dats)
        {
            string current = ReadPropertyValue();
            引用值 = YZ_渲染文本(FieldDefinition, OwnerData, current, true);
            if (HasScriptMarker(引用值))
            {
                // Removes the marker that wraps this field's own name, so the field does not
                // evaluate a reference to itself.
                引用值 = 引用值.Replace(string.Concat(StringTable.StringTable.GetStringByToken(10750), FieldDefinition.字段名, StringTable.StringTable.GetStringByToken(10756)), "");
                引用值 = dats.RunScript(引用值, "", true, StringTable.StringTable.GetStringByToken(1858));
                // Re-runs while markers remain, at most 64 more passes, so nested references
                // resolve; any markers left after that stay in the text.
                for (int count = 1; count <= 64 && HasScriptMarker(引用值); count++)
                {
                    引用值 = dats.RunScript(引用值, "", true, StringTable.StringTable.GetStringByToken(1858));
                }
                引用值 = ResolveDictionaryValue(FieldDefinition, 引用值, out IsRuleChecked);
            }
            else
            {
                引用值 = YZ_渲染文本(FieldDefinition, OwnerData, current, false);
                引用值 = ResolveDictionaryValue(FieldDefinition, 引用值, out IsRuleChecked);
            }
            // Updates every label with this name, duplicates included; no label is added if none
            // matches.
            foreach (DataLabel one in OwnerData.Lab.dats)
            {
                if (one.name == FieldDefinition.字段名)
                {
                    one.value = 引用值;
                }
            }
        }
        public void RefreshCachedValue()
        {
            ApplyDatLabOp(BuildDatLabOp());
        }
        /// <summary>
        /// With no dictionary, c comes from TextYZ.YZ using 检查规则. Otherwise b is looked up first as
        /// a code, then as a name, and maps to 名称 with c true. Unmatched text is returned unchanged
        /// with c false. Example: a code that matches an entry returns that entry's 名称 and true.
        /// </summary>
        public static string ResolveDictionaryValue(字段项 a, string b, out bool c)
        {
            string result;
            c = false;
            字典 dict = AppHost.zd字典.GetObj(a.字典);
            if (dict == null)
            {
                result = b;
                c = CoreSYS.TextYZ.YZ(result, a.检查规则);
                return result;
            }
            字典项 byCode = dict.GetObj_Code(b);
            if (byCode != null)
            {
                result = byCode.名称;
                c = true;
            }
            else
            {
                字典项 byName = dict.GetObj_NameFine(b);
                if (byName != null)
                {
                    result = byName.名称;
                    c = true;
                }
                else
                {
                    result = b;
                }
            }
            // Reached only when a dictionary exists; a matching 检查规则 forces c to true even for
            // unmatched text.
            if (a.检查规则.Trim() == StringTable.StringTable.GetStringByToken(24142))
            {
                c = true;
            }
            return result;
        }
        public static string YZ_渲染文本(字段项 a, ObjDat b, string c, bool d = false)
        {
            // Empty input is replaced by the default before the script runs.
            if (c == "")
            {
                c = a.默认值;
            }
            return b.Lab.RunScript(c, "", true, d, StringTable.StringTable.GetStringByToken(1858));
        }
        public void WriteBackValue()
        {
            string a = ResolveRawValue(FieldDefinition, OwnerData);
            WritePropertyValue(a);
        }
        public static string ResolveAndRun(字段项 a, ObjDat b, bool c = false)
        {
            string d = ResolveRawValue(a, b);
            return YZ_渲染文本(a, b, d, c);
        }
        public static string ResolveRawValue(字段项 a, ObjDat b)
        {
            // A read-only field returns 字段值 without consulting zd.
            if (a.类型 == autoType.只读字段)
            {
                return a.字段值;
            }
            ZDdat dat = null;
            if (b.zd != null)
            {
                // A non-blank 引用字段 overrides 字段名 as the lookup key; a null 字段名 becomes "".
                if (a.引用字段 != null && a.引用字段.Trim() != "")
                {
                    dat = b.zd.GetZDALLNamedat(a.引用字段, false, CADCode.All, false);
                }
                else
                {
                    dat = b.zd.GetZDALLNamedat(a.字段名 ?? "", false, CADCode.All, false);
                }
            }
            if (dat != null)
            {
                return dat.value;
            }
            // Used when zd is null or the key is not found.
            return a.字段值;
        }
        public bool SaveFieldValue()
        {
            // Returns false when there is no store, when the field is read-only, or when nothing
            // changed; returns true after writing.
            if (OwnerData.zd == null)
            {
                return false;
            }
            if (FieldDefinition.类型 == autoType.只读字段)
            {
                return false;
            }
            bool changed = false;
            string text = ReadPropertyValue();
            // A change is either property text differing from 字段值, or OriginalValue differing from
            // 字段值 even when the text matches.
            if (text != FieldDefinition.字段值 || OriginalValue != FieldDefinition.字段值)
            {
                changed = true;
            }
            if (!changed)
            {
                return false;
            }
            if (FieldDefinition.引用字段 != null && FieldDefinition.引用字段.Trim() != "")
            {
                // changed is always true at this point.
                OwnerData.zd.SetZDvalue(FieldDefinition.引用字段, text, changed, false, CADCode.All);
            }
            else
            {
                OwnerData.zd.SetZDvalue(FieldDefinition.字段名, text, changed, false, CADCode.All);
            }
            return true;
        }
        /// <summary>
        /// True only when a store exists, the field is not read-only, and the property text equals
        /// 字段值.
        /// </summary>
        public bool IsReadOnlyUnchanged()
        {
            if (OwnerData.zd == null)
            {
                return false;
            }
            if (FieldDefinition.类型 == autoType.只读字段)
            {
                return false;
            }
            if (ReadPropertyValue() != FieldDefinition.字段值)
            {
                return false;
            }
            return true;
        }
        public DataFieldItem CloneItem()
        {
            // Copies references only. ItemGroup, LinkedObject, DefaultObject, OriginalValue,
            // IsRuleChecked and the cached value are not copied, so the clone needs ItemGroup set
            // before GetCachedValue.
            return new DataFieldItem()
            {
                ValueProperty = ValueProperty,
                displayName = displayName,
                ExtendedAttribute = ExtendedAttribute,
                SortIndex = SortIndex,
                TargetObject = TargetObject,
                FieldDefinition = FieldDefinition,
                OwnerData = OwnerData,
                Tag = Tag
            };
        }
        /// <summary >
        /// 该字段值发生改变
        /// </summary >
        /// <returns></returns>
        public bool IsPropertyChanged()
        {
            string 当前值 = ReadPropertyValue();
            // On first call this runs the full evaluation.
            string 最新值 = this.GetCachedValue();

            if (当前值 != 最新值)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 获取当前字段项的值
        /// </summary>
        /// <returns></returns>
        public string ReadPropertyValue() {
            object tag = this.ValueProperty.GetValue(this.TargetObject, null);
            // A null value reads as "", so null and empty cannot be told apart.
            if (tag == null) { return ""; }
            return tag.ToString();
        }
        /// <summary >
        /// 为当前字段项赋值
        /// </summary >
        /// <param name="a"></param >
        public void WritePropertyValue(object a)
        {
            // No conversion is done; a value not assignable to the property type makes reflection
            // throw.
            this.ValueProperty.SetValue(this.TargetObject, a, null);
        }


    }
}
