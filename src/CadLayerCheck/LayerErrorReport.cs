/*
 * Classifies the objects on the selected framework layers and shows the result as a checkable tree
 * in a ViewCon window, along with a button that moves objects between each base layer and its
 * token-19044 variant. BuildErrorTree reads objects through SkyGIS and attaches texts to the
 * closed shapes that contain them. It then sorts shapes into lists by code prefix and building
 * lookup, and can test house objects against closed polylines from the checked layers. Each
 * object's tagText and tagText2 carry its verdict, and BuildGroupNode and AddCategoryNodes turn
 * the filtered lists into nodes grouped by full code. The run and refresh buttons reuse those
 * tagged objects and the viewControl field after the window is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using GisMath;
using RalvoDor;
using SkyGIS;
using LanriNex;
using LanriNex.Engine.DatError;
using SkyGIS.Engine.CadDatOp;
using CadDataOps;
using ParcelAttributeEditor;
using CadBuildingGrouping;
using CadAnnotations;
using Str = StringTable.StringTable;

namespace CadLayerCheck
{
    class LayerErrorReport
    {
          private List<EntityBinding> entityBindings;
          private List<ObjectId> objectIds;
          /// <summary>
          /// Window returned by the last ViewCon.Show. The refresh handler closes it before
          /// rebuilding; it is assigned right after the buttons are wired, which is before any
          /// click can reach that handler.
          /// </summary>
          private ViewCon viewControl;

          /// <summary>
          /// Builds the whole report in one pass: it gathers objects, tags them, builds nodes,
          /// replaces the static ViewCon.errorList and shows the window. With selectLayers false
          /// the layer dialog is skipped and the current context layer lists are used, which is how
          /// the refresh button reruns it.
          /// </summary>
          public void BuildErrorTree(bool selectLayers = true) {
                  #region 准备数据
                  var lays = AppHost.AppContext.layer_qs.ToList();
                  var fwlays = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), true);
                  // If the dialog ends with isOK false, nothing is read, tagged or shown.
                  if(selectLayers)
                  {
                        var frm1 = new LayerSelection4.LayerSelectForm();
                        frm1.ShowDialog();
                        if(frm1.isOK==false)
                            return;

                        // Both lists are read again after the dialog so they reflect the context
                        // as it stands once the selection is confirmed. The framework list is
                        // expanded with ExpandWithVariants again.
                        lays = AppHost.AppContext.layer_qs.ToList();
                        fwlays = LayerCheckForm.ExpandWithVariants(AppHost.AppContext.layer_fw.ToList(), true);
                  }

                  // layerObjects only feed the container search below. FrameworkObjects are the
                  // objects that are classified, reported and later moved by the run button.
                  var layerObjects = SkyGIS.o.GetAllObjs_(lays.ToArray());
                  var FrameworkObjects = SkyGIS.o.GetAllObjs_(fwlays.ToArray());
                  var ContainerObjects = new List<ObjDat>();
                  #endregion

                  // Collects closed polylines with geometry from the checked layers to serve as
                  // containers for the coverage test further down. Objects of any other CAD type
                  // are skipped before their vertices are read.
                  ObjListExtensions.ForEachWithProgress(layerObjects, Str.GetStringByToken(23720), obj => {
                        if(obj.type.typeCAD != CadObjType.多段线) return;
                        // With zl未被权属线包含 off, ContainerObjects stays empty, and the coverage test
                        // that reads it is skipped as well.
                        if(!AppHost.AppContext.zl未被权属线包含) return;
                        obj.ReadVer_(false);
                        obj.ReadZD_(false);
                        // Only closed outlines with a built geometry g are kept as containers.
                        if(obj.ver.isClosed && obj.ver.g != null)
                            ContainerObjects.Add(obj);
                  }, 100, true);

                  var 房屋 = new List<ObjDat>();
                  var 房屋附属 = new List<ObjDat>();
                  var 其他设施 = new List<ObjDat>();
                  var 未知图形 = new List<ObjDat>();
                  var 文本 = new List<ObjDat>();
                  var buildingObjects = new List<ObjDat>();
                  var 装饰物 = new List<ObjDat>();
                  var temfws = new List<ObjDat>();

                  // Every framework object gets its vertices and code data read and starts with
                  // the token-82046 tag. Texts are split off so they can be matched to shapes in
                  // the next pass.
                  ObjListExtensions.ForEachWithProgress(FrameworkObjects, Str.GetStringByToken(81954), obj => {
                        obj.ReadVer_(false);
                        obj.ReadZD_(false);
                        obj.tagText = Str.GetStringByToken(82046);
                        if(obj.type.typeCAD == CadObjType.文本) 文本.Add(obj);
                        else temfws.Add(obj);
                  }, 100, true);

                  var 次要文本 = new List<ObjDat>();
                  // Attaches each framework text to the first closed framework shape on the same
                  // base layer that contains it, copying that shape's tag to the text. Texts that
                  // find no shape are tagged with token 82116 and reason token 84500. They go to
                  // 次要文本, which gets its own tree node and may be moved by the run button.
                  ObjListExtensions.ForEachWithProgress(文本, Str.GetStringByToken(81972), txt => {
                        var find = false;
                        foreach(var x2 in FrameworkObjects) {
                             // Cheap bounding-box test with a 0.0001 tolerance comes before the
                             // polygon tests.
                             if(!x2.ver.box.包围盒是否重叠(txt.ver.box, 0.0001)) continue;
                             // Layer names are compared with every token-19044 substring removed.
                             // A text on the base layer therefore matches a shape on the variant
                             // layer, and the other way round.
                             if(!x2.ver.isClosed || txt.layerName.Replace(Str.GetStringByToken(19044),"") != x2.layerName.Replace(Str.GetStringByToken(19044),"")) continue;
                             // Either the first text point or the text box centre lying inside the
                             // shape is enough.
                             if(!GisSelect.PointInGeometry(txt.ver.ps[0], x2.ver.ps.ToArray()) && !GisSelect.PointInGeometry(txt.ver.box.CenV3d, x2.ver.ps.ToArray())) continue;
                             txt.tagText = x2.tagText;
                             // Stored under key 82468 on the shape's body. The building lookup,
                             // the tree labels and the run button all read attached texts back
                             // through that key.
                             x2.body.Add(Str.GetStringByToken(82468), txt);
                             find = true;
                             break;
                        }
                        if(find) return;
                        txt.tagText = Str.GetStringByToken(82116);
                        txt.tagText2 = Str.GetStringByToken(84500);
                        次要文本.Add(txt);
                  }, 100, true);

                  // Classification pass: resets each framework object's tag to token 82046 and
                  // puts each non-text object into one list or none. It must run after the text
                  // pass, because the attached texts it fills in are used here for the building
                  // lookup.
                  ObjListExtensions.ForEachWithProgress(FrameworkObjects, Str.GetStringByToken(81954), obj => {
                        obj.tagText = Str.GetStringByToken(82046);
                        if(obj.type.typeCAD == CadObjType.文本) { 文本.Add(obj); return; }
                        // An object whose code prefix differs from its full code goes to 装饰物 when
                        // zl不属于房屋和房屋附属物 is on. With that option off, it stays in no list and keeps
                        // the token-82046 tag, so it appears in no tree node but is still treated
                        // as unflagged by the run button.
                        if(obj.zd.CASS码_前缀 != obj.zd.CASS码_完整) {
                            if(!AppHost.AppContext.zl不属于房屋和房屋附属物) return;
                            obj.tagText = Str.GetStringByToken(82116);
                            obj.tagText2 = Str.GetStringByToken(82266);
                            装饰物.Add(obj);
                            return;
                        }

                        //找建筑物对象
                        var TheJz = new List<RalvoDor.jzw建筑物>();
                        // Candidates come first from the code prefix, then from each attached text
                        // through zjqdx注记取对象. The prefix match sits first in the list, so it is
                        // the first one checked in the type test below.
                        var jz = AppHost.AppContext.jz建筑.Get取建筑物(obj.zd.CASS码_前缀);
                        if(jz != null) TheJz.Add(jz);
                        foreach(var x in obj.body.GetObjRef(Str.GetStringByToken(82468)).objs) {
                            var av = AppHost.AppContext.jz建筑.zjqdx注记取对象(x.DBTextString);
                            if(av != null) TheJz.Add(av);
                        }

                        // With no candidate, the object always lands in 未知图形. Only when
                        // zl无CASS码或未知 is on is it also flagged with reason token 82248; otherwise
                        // it is reported under the main node.
                        if(TheJz.Count == 0) {
                            if(AppHost.AppContext.zl无CASS码或未知) {
                                obj.tagText = Str.GetStringByToken(82116);
                                obj.tagText2 = Str.GetStringByToken(82248);
                            }
                            未知图形.Add(obj);
                            return;
                        }

                        var IsJzwOK = false;
                        // The first candidate whose lx类型 equals token 7012 or token 7020 decides
                        // the list, and later candidates are not looked at.
                        foreach(var jz1 in TheJz) {
                            if(jz1.lx类型 == Str.GetStringByToken(7012)) { 房屋.Add(obj); IsJzwOK = true; break; }
                            if(jz1.lx类型 == Str.GetStringByToken(7020)) { 房屋附属.Add(obj); IsJzwOK = true; break; }
                        }
                        if(IsJzwOK) return;

                        // Objects whose candidates are all of other types go to 其他设施. They are
                        // flagged with reason token 82086 only when zl不属于房屋和房屋附属物 is on.
                        if(AppHost.AppContext.zl不属于房屋和房屋附属物) {
                            obj.tagText = Str.GetStringByToken(82116);
                            obj.tagText2 = Str.GetStringByToken(82086);
                        }
                        其他设施.Add(obj);
                  }, 100, true);

                  buildingObjects.AddRange(房屋);
                  buildingObjects.AddRange(房屋附属);
                  // Coverage test: a 房屋 or 房屋附属 object still carrying the token-82046 tag is
                  // flagged with reason 82316 unless some container covers it. Objects without
                  // geometry g are skipped and keep their tag.
                  if(AppHost.AppContext.zl未被权属线包含) {
                      ObjListExtensions.ForEachWithProgress(buildingObjects, Str.GetStringByToken(82010), obj => {
                            if(obj.ver.g == null) return;
                            if(obj.tagText != Str.GetStringByToken(82046)) return;
                            var 共边 = false;
                            foreach(var qx in ContainerObjects) {
                                // Containers are first filtered by bounding-box overlap with a 0.2
                                // tolerance.
                                if(qx.ver.g == null || !qx.ver.box.包围盒是否重叠(obj.ver.box, 0.2)) continue;
                                if(obj.ver.isClosed && obj.ver.g != null && obj.ver.g.Area > 0.01) {
                                    try {
                                        // A closed outline counts as covered when its overlap area
                                        // exceeds 0.01. An exception from Intersection is
                                        // swallowed, and the point tests below still run for that
                                        // container.
                                        if(qx.ver.g.Intersection(obj.ver.g).Area > 0.01) { 共边 = true; break; }
                                    } catch(Exception) {
                                    }
                                }
                                // An open outline counts as covered when any vertex lies inside
                                // the container.
                                if(!obj.ver.isClosed) {
                                    foreach(var pt in obj.ver.ps) {
                                        if(GisSelect.PointInGeometry(pt, qx.ver.ps.ToArray())) { 共边 = true; break; }
                                    }
                                }
                                // Fallback for both kinds: the z质心最佳点 point or the box centre
                                // lying inside the container.
                                if(!共边) {
                                    if(GisSelect.PointInGeometry(obj.ver.z质心最佳点, qx.ver.ps.ToArray())) { 共边 = true; break; }
                                    if(GisSelect.PointInGeometry(obj.ver.box.CenV3d, qx.ver.ps.ToArray())) { 共边 = true; break; }
                                }
                                // With zl共边情况划分到主要图层 on, a GetMaxInnerSpan result above 0.2,
                                // computed with tolerance 0.01, also counts as covered.
                                if(!共边 && AppHost.AppContext.zl共边情况划分到主要图层 && ObjDatClassifier.GetMaxInnerSpan(obj.ver.ps, qx.ver.ps, 0.01) > 0.2) { 共边 = true; break; }
                            }
                            if(!共边) {
                                obj.tagText = Str.GetStringByToken(82116);
                                obj.tagText2 = Str.GetStringByToken(82316);
                            }
                      }, 100, true);
                  }

                  var layerNamesText = "";
                  var layerPathsText = "";
                  var fwNames = new List<string>();
                  // Builds two display strings from the framework layers, using base names with
                  // every token-19044 substring removed and duplicates dropped. For base names A
                  // and B, layerNamesText is A, the token-3448 separator, then B. layerPathsText
                  // is A plus token 19044, the separator, then B plus token 19044, with no
                  // separator after the last name.
                  foreach(var z in fwlays)
                      fwNames.Add(z.Replace(Str.GetStringByToken(19044), ""));
                  fwNames = DatServices.sc删除重复<string>(fwNames, name => name);
                  for(var k = 0; k < fwNames.Count; k++) {
                      layerNamesText += fwNames[k];
                      layerPathsText = layerPathsText + fwNames[k] + Str.GetStringByToken(19044);
                      if(k == fwNames.Count - 1) continue;
                      layerNamesText += Str.GetStringByToken(3448);
                      layerPathsText += Str.GetStringByToken(3448);
                  }

                  #region  输出数据
                  // Main node: only objects still tagged 82046, drawn from the four lists. 装饰物 is
                  // never part of it.
                  var mainNode = BuildGroupNode(Str.GetStringByToken(82046), Str.GetStringByToken(82058) + layerNamesText + Str.GetStringByToken(82074),
                        房屋.Where(t => t.tagText == Str.GetStringByToken(82046)).ToList(),
                        房屋附属.Where(t => t.tagText == Str.GetStringByToken(82046)).ToList(),
                        其他设施.Where(t => t.tagText == Str.GetStringByToken(82046)).ToList(),
                        未知图形.Where(t => t.tagText == Str.GetStringByToken(82046)).ToList());

                  // Each flagged node takes objects tagged 82116 whose tagText2 matches the given
                  // reason token.
                  var otherNode = BuildGroupNode(Str.GetStringByToken(82086), Str.GetStringByToken(82058) + layerPathsText + Str.GetStringByToken(82074),
                        FilterByTags(房屋, Str.GetStringByToken(82086), Str.GetStringByToken(82116)),
                        FilterByTags(房屋附属, Str.GetStringByToken(82086), Str.GetStringByToken(82116)),
                        FilterByTags(其他设施, Str.GetStringByToken(82086), Str.GetStringByToken(82116)),
                        FilterByTags(未知图形, Str.GetStringByToken(82086), Str.GetStringByToken(82116)));
                  // When exactly one category was added, that category level is removed and its
                  // children are lifted straight under otherNode, with par updated. The context
                  // menus below are attached only in that case.
                  if(otherNode.body.Count == 1) {
                      var children = otherNode.body[0].body;
                      otherNode.body.Clear();
                      otherNode.body.AddRange(children);
                      foreach(var x2 in children) {
                            x2.par = otherNode;
                            // Only children whose text contains token 17550 and not token 17544
                            // are marked maroon, suffixed with token 82128 and given a menu.
                            // otherNode itself turns maroon as soon as one child qualifies.
                            if(!x2.text.Contains(Str.GetStringByToken(17550)) || x2.text.Contains(Str.GetStringByToken(17544)))
                                continue;
                            x2.SetFontColor(Color.Maroon);
                            x2.text += Str.GetStringByToken(82128);
                            // The code is the label text before the first '(', and it is looked up
                            // again in jz建筑 to choose the menu item.
                            var casscode = x2.text.Split('(')[0];
                            var Building = AppHost.AppContext.jz建筑.Get取建筑物(casscode);
                            var menu = new ContextMenuStrip();
                            ToolStripMenuItem item = null;
                            // Without a building, the menu creates one: a new jzw建筑物 of type 房屋
                            // with this code is edited in ParcelAttributeForm. It is added to qb全部
                            // and saved only if the form reports ownershipChanged.
                            if(Building == null) {
                                item = new ToolStripMenuItem(Str.GetStringByToken(82228));
                                item.Click += (ll, aa) => {
                                    var jz2 = new RalvoDor.jzw建筑物();
                                    jz2.lx类型 = RalvoDor.jzwType.房屋;
                                    jz2.dm代码 = casscode;
                                    jz2.mjxs面积系数 = Str.GetStringByToken(6896);
                                    // kllc考虑楼层 is chosen by comparing the area coefficient, just
                                    // set from token 6896, against token 3680.
                                    if(jz2.mjxs面积系数 == Str.GetStringByToken(3680)) jz2.kllc考虑楼层 = Str.GetStringByToken(4630);
                                    else jz2.kllc考虑楼层 = Str.GetStringByToken(4636);
                                    var frm = new ParcelAttributeForm(true, jz2);
                                    frm.ShowDialog();
                                    if(!frm.ownershipChanged) return;
                                    AppHost.AppContext.jz建筑.qb全部.Add(jz2);
                                    AppHost.AppContext.保存();
                                };
                            } else {
                                item = new ToolStripMenuItem(Str.GetStringByToken(82208));
                                item.Click += (ll, aa) => {
                                    // The form edits the object returned by copy(). SetCopy with
                                    // Building and a save follow only when ownershipChanged is
                                    // set.
                                    var jz2 = Building.copy();
                                    var frm = new ParcelAttributeForm(false, jz2);
                                    frm.ShowDialog();
                                    if(!frm.ownershipChanged) return;
                                    jz2.SetCopy(Building);
                                    AppHost.AppContext.保存();
                                };
                            }
                            menu.Items.Add(item);
                            x2.menu = menu;
                            otherNode.SetFontColor(Color.Maroon);
                      }
                  }
                  // otherNode is marked OK and not an error whatever its content.
                  otherNode.isOK = true;
                  otherNode.isError = false;

                  var unknownNode = BuildGroupNode(Str.GetStringByToken(82248), Str.GetStringByToken(82058) + layerPathsText + Str.GetStringByToken(82074),
                        FilterByTags(房屋, Str.GetStringByToken(82248), Str.GetStringByToken(82116)),
                        FilterByTags(房屋附属, Str.GetStringByToken(82248), Str.GetStringByToken(82116)),
                        FilterByTags(其他设施, Str.GetStringByToken(82248), Str.GetStringByToken(82116)),
                        FilterByTags(未知图形, Str.GetStringByToken(82248), Str.GetStringByToken(82116)));
                  var decorationNode = BuildGroupNode(Str.GetStringByToken(82266), Str.GetStringByToken(82058) + layerPathsText + Str.GetStringByToken(82074),
                        FilterByTags(房屋, Str.GetStringByToken(82266), Str.GetStringByToken(82116)),
                        FilterByTags(房屋附属, Str.GetStringByToken(82266), Str.GetStringByToken(82116)),
                        FilterByTags(其他设施, Str.GetStringByToken(82266), Str.GetStringByToken(82116)),
                        FilterByTags(未知图形, Str.GetStringByToken(82266), Str.GetStringByToken(82116)));
                  // Titled with token 82286 but filtered by reason token 82316, the value set by
                  // the coverage test.
                  var uncoveredNode = BuildGroupNode(Str.GetStringByToken(82286), Str.GetStringByToken(82058) + layerPathsText + Str.GetStringByToken(82074),
                        FilterByTags(房屋, Str.GetStringByToken(82316), Str.GetStringByToken(82116)),
                        FilterByTags(房屋附属, Str.GetStringByToken(82316), Str.GetStringByToken(82116)),
                        FilterByTags(其他设施, Str.GetStringByToken(82316), Str.GetStringByToken(82116)),
                        FilterByTags(未知图形, Str.GetStringByToken(82316), Str.GetStringByToken(82116)));

                  #region 添加文本
                  // Node for the unmatched texts, marked both error and OK.
                  var dd = new NodeItem(Str.GetStringByToken(82338) + layerPathsText + Str.GetStringByToken(82074), true, false, false);
                  dd.isError = true;
                  dd.isOK = true;
                  // Texts with equal zd.Text form one group, so equal texts are listed one after
                  // another under dd.
                  foreach(var pp in DatServices.fz分组<ObjDat>(次要文本, (t1, t2) => t1.zd.Text == t2.zd.Text)) {
                      foreach(var en in pp)
                          new NodeItem(en.zd.Text, en, dd, null, false);
                  }
                  #endregion

                  // errorList is static on ViewCon, so it is cleared before the new roots go in;
                  // afterwards it holds exactly mainNode and b2.
                  ViewCon.errorList.Clear();
                  var b2 = new NodeItem(Str.GetStringByToken(82116), false, true, false);
                  // b2 gets the 装饰物 category first (when non-empty), then whichever of the text,
                  // coverage, decoration, other and unknown nodes have at least one child, in that
                  // order.
                  AddCategoryNodes(装饰物, b2, Str.GetStringByToken(82370));
                  var list3 = new List<NodeItem>();
                  list3.Add(dd);
                  list3.Add(uncoveredNode);
                  list3.Add(decorationNode);
                  list3.Add(otherNode);
                  list3.Add(unknownNode);
                  var errorlist = new List<NodeItem>();
                  foreach(var zx in list3) {
                      if(zx.body.Count <= 0)
                          continue;
                      errorlist.Add(zx);
                  }
                  b2.body.AddRange(errorlist);

                  ViewCon.errorList.AddRange(new List<NodeItem> { mainNode, b2 });
                  ViewCon.isShowMsg = false;
                  #endregion

                  var RunButton = new Button();
                  RunButton.Width = 80;
                  RunButton.Text = Str.GetStringByToken(82384);
                  // Applies the verdicts inside one CAD command, using the tags as they stand when
                  // the button is clicked. Each non-text framework object flagged 82116 goes to
                  // its base name plus token 19044, every other one goes to its base name, and
                  // texts attached under key 82468 follow their shape.
                  RunButton.Click += (ll, zz) => {
                      SkyGIS.o.RunCmdT_One(cmd => {
                          var moved = 0;
                          var all = new List<ObjDat>();
                          all.AddRange(FrameworkObjects);
                          foreach(var qx in all) {
                              if(qx.type.typeCAD == CadObjType.文本) continue;
                              if(qx.tagText == Str.GetStringByToken(82116)) {
                                  var entity = SkyGIS.o.GetEn_(qx.en.Id, OpenMode.ForWrite);
                                  if(entity == null) continue;
                                  // Replace removes every token-19044 occurrence before one is
                                  // appended, so an object already on the variant layer stays
                                  // there. For a layer named X, or X plus the suffix, l1 is X plus
                                  // the suffix and l0 is X.
                                  var l1 = entity.Layer.Replace(Str.GetStringByToken(19044), "") + Str.GetStringByToken(19044);
                                  var l0 = entity.Layer.Replace(Str.GetStringByToken(19044), "");
                                  var cc2 = SkyGIS.o.d.layer.GetLayer(l0);
                                  SkyGIS.o.d.layer.CreateLayer1_(l1, "", (short)CADColorIndex.白, false);
                                  // The variant layer is created white, then given the base
                                  // layer's colour.
                                  SkyGIS.o.d.layer.GetLayer(l1).Color = cc2.Color;
                                  entity.Layer = l1;
                                  foreach(var qz in qx.body.GetObjRef(Str.GetStringByToken(82468)).objs)
                                      SkyGIS.o.GetEn_(qz.en.Id, OpenMode.ForWrite).Layer = l1;
                                  moved++;
                              }
                              else {
                                  // Unflagged objects, including those left with the token-82046
                                  // tag, are moved to the base layer after CreateLayer1_ is called
                                  // for it.
                                  var entity = SkyGIS.o.GetEn_(qx.en.Id, OpenMode.ForWrite);
                                  if(entity == null) continue;
                                  var l = entity.Layer.Replace(Str.GetStringByToken(19044), "");
                                  SkyGIS.o.d.layer.CreateLayer1_(l, "", (short)CADColorIndex.白, false);
                                  entity.Layer = l;
                                  foreach(var qz in qx.body.GetObjRef(Str.GetStringByToken(82468)).objs)
                                      SkyGIS.o.GetEn_(qz.en.Id, OpenMode.ForWrite).Layer = l;
                              }
                          }

                          // Unmatched texts are moved to the variant layer only when zl不属于房屋和房屋附属物
                          // is on, and each one adds to moved.
                          if(AppHost.AppContext.zl不属于房屋和房屋附属物) {
                              foreach(var txt in 次要文本) {
                                  var entity = SkyGIS.o.GetEn_(txt.en.Id, OpenMode.ForWrite);
                                  if(entity == null) continue;
                                  var str2 = entity.Layer.Replace(Str.GetStringByToken(19044), "") + Str.GetStringByToken(19044);
                                  SkyGIS.o.d.layer.CreateLayer1_(str2, "", (short)CADColorIndex.白, false);
                                  entity.Layer = str2;
                                  foreach(var oo in txt.body.GetObjRef(Str.GetStringByToken(82468)).objs)
                                      SkyGIS.o.GetEn_(oo.en.Id, OpenMode.ForWrite).Layer = str2;
                                  moved++;
                              }
                          }

                          var shown = new List<string>();
                          shown.AddRange(lays);
                          shown.AddRange(fwlays);
                          // Splits the selected layers into variant names, which are listed in the
                          // message, and base names, which are the only layers left visible
                          // afterwards.
                          var fwShown = shown.Where(layer => layer.Contains(Str.GetStringByToken(19044))).ToList();
                          shown = shown.Where(layer => !layer.Contains(Str.GetStringByToken(19044))).ToList();
                          // Disabled after one run. The refresh button rebuilds the report along
                          // with a new run button.
                          RunButton.Enabled = false;
                          var msg = string.Format(Str.GetStringByToken(84520), moved, CoreSYS.ListHelper.ListToText<string>(fwShown, Str.GetStringByToken(3448), ""));
                          RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());
                          RalvoDor.cad.图层.显示(shown.ToArray());
                          SkyGIS.o.e.sel.OutMsg(msg);
                          MessageBox.Show(msg);
                      });
                  };

                  var but = new Button();
                  but.Text = Str.GetStringByToken(19606);
                  // Refresh: inside a read-write transaction, closes the current window and reruns
                  // BuildErrorTree without the layer dialog, reusing the context layer lists.
                  but.Click += (ll, zz) => {
                      SkyGIS.o.RunCmdT_One(cmd => {
                          TransactionHost.读写(tr => {
                              viewControl.Winx.Close();
                              BuildErrorTree(false);
                          });
                      });
                  };
                  // Shows the report window with the two buttons, and keeps the returned window
                  // for the refresh handler.
                  viewControl = ViewCon.Show(Str.GetStringByToken(81940), new Control[] { RunButton, but });

                  // Only the top-level nodes are expanded.
                  foreach(TreeNode x in viewControl.skyTree1.Nodes) {
                      x.Expand();
                  }
                  // Hides every layer, then shows only the checked and framework layers, variants
                  // included.
                  RalvoDor.cad.图层.隐藏(RalvoDor.cad.图层.名称集.ToArray());

                  var visibleLayers = new List<string>();
                  visibleLayers.AddRange(lays);
                  visibleLayers.AddRange(fwlays);
                  RalvoDor.cad.图层.显示(visibleLayers.ToArray());
          }

          /// <summary>
          /// Keeps objects whose tagText and tagText2 both equal the given strings exactly; an
          /// empty input yields an empty list. Every caller here passes tagText explicitly, so the
          /// default is not used.
          /// </summary>
          private List<ObjDat> FilterByTags(List<ObjDat> objs, string tagText2, string tagText = "次要图层") {
                return objs.Where(t => t.tagText == tagText).Where(t => t.tagText2 == tagText2).ToList();
          }

          /// <summary>
          /// Creates a root titled title plus suffix and adds one child per non-empty list, in the
          /// order houses, attachments, facilities, unknowns. The children are labelled with tokens
          /// 7012, 7020, 7032 and 15514. BuildErrorTree's single-category check counts these
          /// children.
          /// </summary>
          private NodeItem BuildGroupNode(string title, string suffix, List<ObjDat> houses, List<ObjDat> attachments, List<ObjDat> facilities, List<ObjDat> unknowns) {
                var zz1 = new NodeItem(title + suffix, false, true, false);
                AddCategoryNodes(houses, zz1, Str.GetStringByToken(7012));
                AddCategoryNodes(attachments, zz1, Str.GetStringByToken(7020));
                AddCategoryNodes(facilities, zz1, Str.GetStringByToken(7032));
                AddCategoryNodes(unknowns, zz1, Str.GetStringByToken(15514));
                return zz1;
          }

          /// <summary>
          /// Adds one category node under parent, then one group node per distinct full code, then
          /// one leaf per object. An empty list adds nothing, so no empty category appears.
          /// </summary>
          private void AddCategoryNodes(List<ObjDat> objs, NodeItem parent, string title) {
                if(objs.Count == 0)
                    return;
                var categoryNode = new NodeItem(title, parent, null, true);
                categoryNode.objs = objs;
                foreach(var qzz in DatServices.fz分组<ObjDat>(objs, (t1, t2) => t1.zd.CASS码_完整 == t2.zd.CASS码_完整)) {
                    // The building is looked up from the first member's prefix only, although
                    // members are grouped by full code.
                    var building = AppHost.AppContext.jz建筑.Get取建筑物(qzz[0].zd.CASS码_前缀);
                    var label = Str.GetStringByToken(15514);
                    var relation = Str.GetStringByToken(82400);
                    // relation is appended only when prefix and full code differ. Label choice:
                    // with a building it is code, 4492, name, relation, 4498. With no building but
                    // a code it is 82410, code, 4498. With an empty code it is 82430.
                    if(qzz[0].zd.CASS码_前缀 == qzz[0].zd.CASS码_完整) relation = "";
                    if(building != null) label = qzz[0].zd.CASS码_完整 + Str.GetStringByToken(4492) + building.mc名称 + relation + Str.GetStringByToken(4498);
                    else if(qzz[0].zd.CASS码_完整 != "") label = Str.GetStringByToken(82410) + qzz[0].zd.CASS码_完整 + Str.GetStringByToken(4498);
                    else label = Str.GetStringByToken(82430);

                    var str2 = "";
                    var mt = new List<string>();
                    // A group whose building exists but is of neither type 7012 nor 7020, and
                    // whose first member is still tagged 82046, is shown in red with suffix 82446.
                    // Such a group collects the attached texts of all its members for the label.
                    if(building != null && building.lx类型 != Str.GetStringByToken(7012) && building.lx类型 != Str.GetStringByToken(7020) && qzz[0].tagText == Str.GetStringByToken(82046)) {
                        str2 = Str.GetStringByToken(82446);
                        foreach(var wtewx in qzz) {
                            foreach(var x in wtewx.body.GetObjRefObjDats(new[] { Str.GetStringByToken(82468) }))
                                mt.Add(x.DBTextString);
                        }
                    }
                    // Duplicate texts are dropped. notes stays empty unless the red case above
                    // applied, and that case guarantees the building-form label.
                    mt = CoreSYS.LinqExp.Distinct<string, string>(mt, tt => tt).ToList();
                    var notes = "";
                    if(mt.Count != 0) notes = CoreSYS.ListHelper.ListToText<string>(mt, Str.GetStringByToken(1858), "");
                    // Drops the label's last character, the closing token appended above, then
                    // closes the label again after the notes joined with token 1858.
                    if(notes != "") label = label.Substring(0, label.Length - 1) + Str.GetStringByToken(1858) + notes + Str.GetStringByToken(4498);

                    var groupNode = new NodeItem(label + str2, categoryNode, null, true);
                    if(str2 != "") groupNode.SetFontColor(Color.Red);
                    groupNode.objs = qzz;
                    foreach(var obj in qzz) {
                        var tag2 = "";
                        // A reason, when present, is shown after token 82476; null and empty both
                        // mean none.
                        if(obj.tagText2 != "" && obj.tagText2 != null) tag2 = Str.GetStringByToken(82476) + obj.tagText2;
                        var texts = new List<string>();
                        foreach(var me in obj.body.GetObjRefObjDats(new[] { Str.GetStringByToken(82468) }))
                            texts.Add(me.DBTextString);
                        var textList = CoreSYS.ListHelper.ListToText<string>(texts, Str.GetStringByToken(3448), "");
                        // This object's attached texts are joined with token 3448 and wrapped in
                        // 4492 and 4498. With none, nothing is added after the code.
                        if(textList != "") textList = Str.GetStringByToken(4492) + textList + Str.GetStringByToken(4498);
                        var objNode = new NodeItem(obj, groupNode, string.Format(Str.GetStringByToken(20684), obj.zd.CASS码_完整 + textList, tag2), true);
                        if(str2 != "") objNode.SetFontColor(Color.Red);
                    }
                }
          }

          public LayerErrorReport() {
          }
    }
}
