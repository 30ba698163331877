/*
 * Updates building floor counts and floor codes for label tags, then rebuilds the CAD text
 * annotation for each tag. FloorDataUpdater.UpdateFloors drives the work. For each tag it rewrites
 * three floor-count labels, refreshes the matching grid cells, stores the floor code in the main
 * building's extended data and deletes referenced objects of one kind. It then creates a DBText
 * whose setup callback is TextLabelStyler.ApplyStyle. LabelContext.WriteLabel and ApplyStyle pick
 * text height, font, style and layer from the same application settings. DelegateCache holds
 * static delegate slots and small instance methods that fit those delegate types.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BuildingModel;
using CadLabeling;
using CadNoteValidation;
using CoreSYS;
using CoreSYS2;
using FieldData;
using HouseholdMembers;
using Households;
using RalvoDor;
using LanriNex;
using LanriNex.Engine.Exp;
using SkyGe.GisBase;
using SkyGIS;
using SkyGIS.Engine.CadDatOp;
using SourceGrid.Cells;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace App.Grid
{
    internal partial class AttributeGridPanel : UserControl
    {
        private sealed partial class LabelCreator
        {
            // Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InvokeSetup() { Bootstrap2.Bootstrapper.Flush(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReturnTrue() { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool ReturnFalse() { return false; }
            /// <summary>
            /// Casts both arguments to string, so any non-string argument throws
            /// InvalidCastException. The comparison is by value, and two nulls count as equal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object a, object b) { return (string)a == (string)b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static ObjectId GetObjectId(object a) { return ((DBObject)a).ObjectId; }
            /// <summary>
            /// Both arguments are cast to DisposableWrapper and compared with that type's !=
            /// operator, not with a plain object reference test.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsNotSameWrapper(object a, object b) { return (DisposableWrapper)a != (DisposableWrapper)b; }
            /// <summary>
            /// Returns whatever ObjZD.SaveObjZD_ reports, so the caller sees whether the save
            /// succeeded.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SaveZdData(object a) { return ((ObjZD)a).SaveObjZD_(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DeleteObject(object a) { ((ObjDat)a).Del(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntity(object a) { return ((ObjDat)a).en; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCentroid(object a) { return ((ObjVer)a).z质心最佳点; }
            /// <summary>
            /// Casts the arguments in order to Entity, BoundaryPoint and BoundaryPoint, then
            /// forwards them and the flag unchanged to MatrixOp.MoveToPoint.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void MoveEntityToPoint(object a, object b, object c, bool d) { MatrixOp.MoveToPoint((Entity)a, (BoundaryPoint)b, (BoundaryPoint)c, d); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InvokeRuntimeInit()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }
        }

        /// <summary>
        /// Per-label state for WriteLabel: the tag whose geometry places the text, the floor code
        /// suffix, and the LabelCreator that supplies the text prefix.
        /// </summary>
        private sealed class LabelContext
        {
            // Fields
            public CadLabelTag Item;
            public string FloorCode;
            public AttributeGridPanel.LabelCreator Accessors;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static LabelContext()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }

            // Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LabelContext()
            {
                Bootstrap2.Bootstrapper.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetText(object a, object b) { ((DBText)a).TextString = (string)b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCentroid(object a) { return ((ObjVer)a).z质心最佳点; }
            /// <summary>
            /// Converts a BoundaryPoint into an AutoCAD Point3d so it can be assigned to
            /// DBText.Position.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Point3d ToCadPoint(object a) { return SkyGIS.o.ToPoint3d_cad((BoundaryPoint)a); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetTextStyle(object a, ObjectId b) { ((DBText)a).TextStyle = b; }

            /// <summary>
            /// Fills in a new DBText with content, position, height, style and layer. Each step
            /// writes a different property, so the order between steps does not matter.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void WriteLabel(DBText obj2)
            {
                FontCAD fontCAD;
                ObjectId objectId3;
                double num;
                // Builds the text as the creator's FloorText followed by FloorCode. String
                // concatenation treats a null FloorCode as empty, so the text is then just the
                // prefix.
                SetText(obj2, Accessors.FloorText + FloorCode);
                // Places the text's insertion point at the best centroid point of the tag's data
                // vertices.
                obj2.Position = ToCadPoint(GetCentroid(Item.Dat.ver));
                // 1.5 is the fallback height. The configured font size replaces it only when it
                // converts to a positive number: "2.5" gives 2.5, while "0" or a negative value
                // keeps 1.5.
                obj2.Height = 1.5;
                num = DatServices.toDouble(AppHost.AppContext.jz建筑.zj_fw_fontSize);
                if (num > 0.0)
                {
                    obj2.Height = num;
                }
                // Chooses the font in three steps: the font named in the building settings, then
                // the font named by string token 1556, then the first entry in the font list.
                fontCAD = SkyGIS.o.d.font.GetObj(AppHost.AppContext.jz建筑.zj_fw_fontName);
                if (fontCAD == null)
                {
                    if (SkyGIS.o.d.font.GetObj(StringTable.StringTable.GetStringByToken(1556)) != null)
                    {
                        fontCAD = SkyGIS.o.d.font.GetObj(StringTable.StringTable.GetStringByToken(1556));
                    }
                    else
                    {
                        fontCAD = SkyGIS.o.d.font.objs[0];
                    }
                }
                // The text style is set from the ObjectId of the chosen font's underlying object.
                objectId3 = fontCAD.font.ObjectId;
                SetTextStyle(obj2, objectId3);
                // The text always goes on the first layer in layer_fw.
                obj2.Layer = AppHost.AppContext.layer_fw[0];
            }
        }

        /// <summary>
        /// The caller fills in the tags, the three floor counts, the floor code and the owning
        /// panel, then calls UpdateFloors. That method reads these fields once for every tag.
        /// </summary>
        private sealed class FloorDataUpdater
        {
            // Fields
            public List<CadLabelTag> 实例化对象;
            public int 地下层数;
            public int 地上层数;
            public int 总层数;
            /// <summary>
            /// The floor code is written into each main building's extended data and appended to
            /// the annotation text. When it equals the string for token 3556, it is replaced by an
            /// empty string.
            /// </summary>
            public string 楼层码;
            public AttributeGridPanel Panel;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static FloorDataUpdater()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }

            // Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            public FloorDataUpdater()
            {
                Bootstrap2.Bootstrapper.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NameEquals(object a, object b) { return (string)a == (string)b; }
            /// <summary>
            /// Forwards to ObjZD.SetZDvalue with name, value, two flags and the data code, and
            /// returns its result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool SetZdValue(object a, object b, object c, bool d, bool e, CADCode f) { return ((ObjZD)a).SetZDvalue((string)b, (string)c, d, e, f); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetCassPrefix(object a) { return ((ObjZD)a).CASS码_前缀; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetBuilding(object a, object b) { return ((jz建筑)a).Get取建筑物((string)b); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntity(object a) { return ((ObjDat)a).en; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool NameNotEquals(object a, object b) { return (string)a != (string)b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetDatLabOp(object a) { return ((CadLabelTag)a).LabOp; }

            /// <summary>
            /// The parameter t is not read. All inputs come from the instance fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void UpdateFloors(object t)
            {
                using (List<CadLabelTag>.Enumerator enumerator = 实例化对象.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        // A new styler is made for each tag. ApplyStyle reads its fields when
                        // CreateDBText calls back, so each text uses its own tag, floor code and
                        // annotation.
                        AttributeGridPanel.TextLabelStyler styler = new AttributeGridPanel.TextLabelStyler();
                        styler.Item = enumerator.Current;

                        // The tag's Source is read as a BuildingGroup, and its MainBuilding
                        // supplies the building object used below.
                        BuildingGroup gwj建筑物 = styler.Item.Source as BuildingGroup;
                        // Every label in the tag's AreaReport3 is checked against three names. A
                        // matching label gets the decimal string of the matching count; for
                        // example, 地上层数 = 5 writes "5".
                        foreach (DataLabel lab in ((AreaReport3)GetDatLabOp(styler.Item)).dats)
                        {
                            if (lab.name == StringTable.StringTable.GetStringByToken(26022))
                            {
                                lab.value = 地下层数.ToString();
                            }
                            if (lab.name == StringTable.StringTable.GetStringByToken(26008))
                            {
                                lab.value = 地上层数.ToString();
                            }
                            if (NameEquals(lab.name, StringTable.StringTable.GetStringByToken(26036)))
                            {
                                lab.value = 总层数.ToString();
                            }
                        }
                        // Each field's cell is refreshed with the flag true, so the grid shows the
                        // label values changed above.
                        foreach (DataFieldItem rt in styler.Item.Fields)
                        {
                            Panel.RefreshCellOnUi(rt.DefaultObject as Cell, true);
                        }
                        ObjDat dat = gwj建筑物.MainBuilding.BuildingObject;
                        // Opens the main building's entity for writing through its zd database
                        // ObjectId. When nothing is returned, no extended data is written and the
                        // loop goes on.
                        Entity en_ = SkyGIS.o.GetEn_(dat.zd.db.ObjectId, OpenMode.ForWrite);
                        if (en_ != null)
                        {
                            ObjZD objzd = new ObjZD(en_);
                            // Stores the floor code as an extended-data ASCII string under the
                            // name from token 21160, then saves the ObjZD so the change lands on
                            // the entity.
                            SetZdValue(objzd, StringTable.StringTable.GetStringByToken(21160), 楼层码, false, false, CADCode.ExtendedDataAsciiString);
                            objzd.SaveObjZD_();
                        }

                        // Deletes every object that the tag's body refers to under the key from
                        // token 16684. This happens before a new annotation text is created.
                        foreach (ObjDat dat2 in styler.Item.Dat.body.GetObjRefObjDats(new string[] { StringTable.StringTable.GetStringByToken(16684) }))
                        {
                            dat2.Del();
                        }
                        ObjDat gwjItem = null;
                        styler.FloorCode = 楼层码;
                        // A floor code equal to the token 3556 string is cleared. The annotation
                        // then gets no suffix, and the split step further down is skipped.
                        if (styler.FloorCode == StringTable.StringTable.GetStringByToken(3556))
                        {
                            styler.FloorCode = "";
                        }
                        // The building record is looked up by the CASS prefix of the main
                        // building's zd. When it is not found, no annotation text is created for
                        // this tag.
                        jzw建筑物 fjzw = (jzw建筑物)GetBuilding(AppHost.AppContext.jz建筑, GetCassPrefix(dat.zd));
                        if (fjzw != null)
                        {
                            styler.Annotation = fjzw.zjwb注记文本;
                            // Only an annotation with visible characters produces text. An empty
                            // or whitespace-only annotation is skipped.
                            if (styler.Annotation.Trim() != "")
                            {
                                // CreateDBText receives ApplyStyle as its setup callback, so the
                                // text content, position, height, style and layer come from this
                                // tag's styler.
                                gwjItem = ObjDat.CreateDBText(new ObjDat.SetFun1(styler.ApplyStyle));
                                // Passes the new text entity, the center of its bounding box and
                                // the tag's best centroid point to MatrixOp.MoveToPoint, with the
                                // flag false.
                                MatrixOp.MoveToPoint((Entity)GetEntity(gwjItem), gwjItem.ver.box.CenV3d, styler.Item.Dat.ver.z质心最佳点, false);
                                // The composite text is split only when a floor code was appended.
                                // For example, annotation "A" with floor code "3" gives "A3",
                                // which is then split.
                                if (NameNotEquals(styler.FloorCode, ""))
                                {
                                    BuildingNoteChecker.SplitCompositeText(gwjItem);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-tag state read by ApplyStyle: the tag for positioning, plus the annotation and floor
        /// code that are joined into the text.
        /// </summary>
        private sealed class TextLabelStyler
        {
            // Fields
            public CadLabelTag Item;
            public string FloorCode;
            public string Annotation;

            // Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            static TextLabelStyler()
            {
                Bootstrap3.StaticInitializer.Initialize();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TextLabelStyler()
            {
                InitializeBase();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeBase() { Bootstrap2.Bootstrapper.Flush(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatText(object a, object b) { return string.Concat((string)a, (string)b); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteText(object a, object b) { ((DBText)a).TextString = (string)b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Point3d ToCadPoint(object a) { return SkyGIS.o.ToPoint3d_cad((BoundaryPoint)a); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void SetTextHeight(object a, double b) { ((DBText)a).Height = b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetMemory() { return AppHost.AppContext; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static ObjectId GetObjectId(object a) { return ((DBObject)a).ObjectId; }

            /// <summary>
            /// Sets up text the same way as LabelContext.WriteLabel, but the content is Annotation
            /// followed by FloorCode rather than a prefix followed by a floor code.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ApplyStyle(DBText obj2)
            {
                FontCAD fontCAD;
                ObjectId objectId3;
                WriteText(obj2, ConcatText(Annotation, FloorCode));
                obj2.Position = ToCadPoint(Item.Dat.ver.z质心最佳点);
                SetTextHeight(obj2, 1.5);
                // GetMemory returns AppHost.AppContext, so this reads the same font-size setting
                // that the font lookup below uses.
                double num = DatServices.toDouble(((记忆)GetMemory()).jz建筑.zj_fw_fontSize);
                if (num > 0.0)
                {
                    obj2.Height = num;
                }
                fontCAD = SkyGIS.o.d.font.GetObj(AppHost.AppContext.jz建筑.zj_fw_fontName);
                if (fontCAD == null)
                {
                    if (SkyGIS.o.d.font.GetObj(StringTable.StringTable.GetStringByToken(1556)) != null)
                    {
                        fontCAD = SkyGIS.o.d.font.GetObj(StringTable.StringTable.GetStringByToken(1556));
                    }
                    else
                    {
                        fontCAD = SkyGIS.o.d.font.objs[0];
                    }
                }
                // Reads the chosen font object's ObjectId through the DBObject cast and uses it as
                // the text style.
                objectId3 = GetObjectId(fontCAD.font);
                obj2.TextStyle = objectId3;
                obj2.Layer = AppHost.AppContext.layer_fw[0];
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            // Fields
            public static readonly AttributeGridPanel.DelegateCache Instance;
            /// <summary>
            /// Static delegate slots. They are null until assigned, and the static constructor sets
            /// only Instance.
            /// </summary>
            public static DatServices.一参数<string> LabelNameSetter;
            public static DatServices.一参数<string> LabelValueSetter;
            public static Func<DataFieldItem, bool> VisibleAttributePredicate;
            public static Func<DataFieldItem, bool> VisibleAttributeFilter;
            public static ThreadTask<AttributeGridPanel.CellListHolder>.TaskOKEvent TaskOkHandler;
            public static AttributeGridPanel.CellFormatHandler ItemCallback;
            public static AttributeGridPanel.CellFormatHandler ItemAction;
            public static DatServices.一参数<ObjDat> ObjDatCallback;
            public static DatServices.一参数<string> TextCallback;
            public static DatServices.一参数<string> TitleCallback;
            public static DatServices.一参数<Cell> CellCallback;
            public static Func<HouseholdMember, bool> ItemPredicate;
            public static Func<Household, bool> EntryPredicate;
            public static DatServices.一参数<string> NameCallback;
            public static Func<List<Cell>, bool> CellListPredicate;

            // Methods
            [MethodImpl(MethodImplOptions.NoInlining)]
            static DelegateCache()
            {
                if (!AlwaysFalseFlag())
                {
                    Bootstrap3.StaticInitializer.Initialize();
                }
                InitializeModule();
                // Instance is created last in the static constructor, after module initialization.
                Instance = new AttributeGridPanel.DelegateCache();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DelegateCache()
            {
                Bootstrap2.Bootstrapper.Flush();
            }

            /// <summary>
            /// Returns the input string unchanged, typed as object.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object WrapText(string t)
            {
                return t;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal object PassText(string t)
            {
                return t;
            }

            /// <summary>
            /// True unless the field definition's type is autoType.隐藏字段, so hidden fields are
            /// filtered out. The method matches the Func&lt;DataFieldItem, bool&gt; slots.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNotHidden(DataFieldItem t)
            {
                return t.FieldDefinition.类型 != autoType.隐藏字段;
            }

            /// <summary>
            /// Same test as IsNotHidden, kept as a separate method with the same result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsNotHiddenAttr(DataFieldItem t)
            {
                return t.FieldDefinition.类型 != autoType.隐藏字段;
            }

            /// <summary>
            /// Sends t through cad.sc with an empty argument array, then calls OS.DoEvents(0) so
            /// pending messages are processed before control returns.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SendCommand(string t)
            {
                RalvoDor.cad.sc(t, new object[0]);
                OS.DoEvents(0);
            }

            /// <summary>
            /// Copies the field's cached value into the grid cell without recomputing it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetCellValue(Cell cell, DataFieldItem dat)
            {
                cell.Value = dat.GetCachedValue();
            }
        }
    }
}
