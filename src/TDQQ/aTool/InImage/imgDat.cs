/*
 * Turns image file paths into tree nodes for a WinForms tree and into raster image entities in the
 * drawing, placing each image from the world file found beside it. imgOp keeps the list of imgDat
 * entries and removes duplicate paths. GetNode shows each image's bounds, or the reason it has
 * none. CreateImg passes each image with a valid world file through CreateENS_ to AddImg_. AddImg_
 * first registers a RasterImageDef in the database's image dictionary through AddImageDef_, then
 * adds the entity and moves and scales it to the world file bounds. All database work goes through
 * the database and transaction exposed by SkyGIS.o.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SkyGIS;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk;
using System.Windows.Forms;
using SkyGIS.Engine.CadDatOp;

namespace TDQQ.aTool.InImage
{
    using imgNode= List<System.Windows.Forms.TreeNode>;

    /// <summary>
    /// 影像对象
    /// </summary>
    public class imgOp
    {
        /// <summary>
        /// Replaced by a new list on every Add, so other code should not keep a reference to it.
        /// </summary>
        public List<imgDat> imgs;
        /// <summary>
        /// 获得树节点
        /// </summary>
        public imgNode GetNode(ContextMenuStrip menu, out string title)
        {
            // Builds one top-level node per image in list order, so the isok and err counters
            // always add up to imgs.Count.
            imgNode nodes = new imgNode();
            int err = 0, isok = 0;
            foreach (var d in imgs)
            {
                if (d.IsTfwValid)
                {
                    // Image index 1 marks a georeferenced image; its four children use index 2 and
                    // always come in the order TOP, BOTTOM, LEFT, RIGHT.
                    TreeNode node = new TreeNode(d.imgPath, 1, 1);
                    node.Tag = d;
                    node.ContextMenuStrip = menu;
                    TreeNode tm=new TreeNode($"TOP:{d.TfwData.Bounds.maxY}",2,2);
                    TreeNode mt=new TreeNode($"BOTTOM:{d.TfwData.Bounds.minY}",2,2);
                    TreeNode lf=new TreeNode($"LEFT:{d.TfwData.Bounds.minX}",2,2);
                    TreeNode rg=new TreeNode($"RIGHT:{d.TfwData.Bounds.maxX}",2,2);
                    node.Nodes.Add(tm);
                    node.Nodes.Add(mt);
                    node.Nodes.Add(lf);
                    node.Nodes.Add(rg);
                    nodes.Add(node);
                    isok++;
                }
                else
                {
                    TreeNode node = new TreeNode(d.imgPath, 0, 0);
                    node.Tag = d;
                    // The default text is used when there is no world file data. If the image file
                    // itself was missing, tfwPath is null and only the prefix shows.
                    TreeNode func = new TreeNode("无对应TFW文件:" + d.tfwPath, 0, 0);
                    // A non-empty error from the world file reader replaces the default label.
                    if (d.TfwData != null && d.TfwData.error != "") func.Text = d.TfwData.error;
                    node.Nodes.Add(func);
                    node.ContextMenuStrip = menu;
                    nodes.Add(node);
                    err++;
                }
            }
            title = $"载入影像{imgs.Count}个,标记成功{isok},标记失败{err}";
            return nodes;
        }
        public void Add(imgDat dat)
        {
            imgs.Add(dat);
            // Deduplicates by imgPath, so adding a path that is already loaded leaves one entry
            // for it.
            imgs = CoreSYS.LinqExp.Distinct(imgs, t => t.imgPath).ToList();
        }

        /// <summary>
        /// 获得地图单元
        /// </summary>
        public List<RasterImage> CreateImg(string lay,bool isVis)
        {
            List<RasterImage> list = new List<RasterImage>();
            foreach (var d in imgs)
            {
                if (d.IsTfwValid)
                {
                    var a = d.CreateENS_(lay,isVis);
                    if (a != null)
                    {
                        list.Add(a);
                    }
                }
            }
            return list;
        }

        public imgOp()
        {
            imgs = new List<imgDat>();
        }
    }
    /// <summary>
    /// 影像源
    /// </summary>
    public class imgDat
    {
        /// <summary>
        /// 图像路径
        /// </summary>
        public string imgPath;
        /// <summary>
        /// TFW文件路径
        /// </summary>
        public string tfwPath;
        /// <summary>
        /// TFW文件内容
        /// </summary>
        public WorldFileData TfwData;

        public RasterImage CreateENS_(string lay,bool isVis=true)
        {
            // Returns null rather than throwing when there are no bounds to place the image by.
            if (TfwData == null || TfwData.Bounds == null)
                return null;
            return AddImg_(lay, imgPath, TfwData.Bounds.minX, TfwData.Bounds.minY, TfwData.Bounds.Width,isVis);
        }

        /// <summary>
        /// 从栅格文件中创建一个影像
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="minx">X轴坐标</param>
        /// <param name="miny">Y轴坐标</param>
        /// <param name="width">图像大小(以制图坐标系)</param>
        /// <returns>RasterImage对象</returns>
        public static RasterImage AddImg_(string lay,string path, double minx, double miny, double width,bool isVis=true)
        {
            RasterImageDef id = AddImageDef_(path);
            if (id == null)
                return null;
            RasterImage newImg = new RasterImage();
            {
                // When isVis is false, the entity's Show display option is turned off, so the
                // image is inserted hidden.
                if (!isVis)
                {
                    newImg.IsSetDisplayOptions(ImageDisplayOptions.Show);
                    newImg.SetDisplayOptions(ImageDisplayOptions.Show, false);
                }
                newImg.Layer = lay;
            }
            newImg.ImageDefId = id.ObjectId;
            SkyGIS.o.AddEn_(newImg);
            //设定插入位置

            LanriNex.MatrixOp.Move(newImg, minx, miny, false);
            // After the move, the inserted image's width is measured so that it can be scaled to
            // the world file extent.
            SortBox box = new SortBox(newImg);

            // The scale factor is the target width over the current width. For example, a bounds
            // width of 500 and a measured width of 1 scale the image by 500 about (minx, miny), so
            // the lower-left corner stays fixed.
            double a = width / box.Width;
            LanriNex.MatrixOp.Zoom(newImg, new SkyGe.GisBase.BoundaryPoint(minx, miny), a, false);
            return newImg;
        }
        public static RasterImageDef AddImageDef_(string imageFilespec)
        {
            // A missing file throws FileNotFoundException before the database is touched, and
            // nothing here catches it.
            if (!File.Exists(imageFilespec))
            {
                throw new FileNotFoundException(imageFilespec);
            }
            // This might throw here - higher-level code handles
            ObjectId dictId = RasterImageDef.GetImageDictionary(SkyGIS.o.db);
            if (dictId.IsNull)
            {
                // Create the named image definition dictionary if
                // it doesn't yet exist...
                //
                dictId = RasterImageDef.CreateImageDictionary(SkyGIS.o.db);

            }
            if (dictId.IsNull)
                throw new InvalidOperationException("无法获取影像字典");
            // The dictionary is opened for read and only upgraded to write just before SetAt.
            DBDictionary dict = SkyGIS.o.tr_.GetObject(dictId, OpenMode.ForRead) as DBDictionary;
            if (dict == null)
                throw new InvalidOperationException("无法读写相关影像对象");
            RasterImageDef newDef = new RasterImageDef();
            try
            {
                // This might throw if there is a problem with the file
                //
                newDef.SourceFileName = imageFilespec;

                // And this might throw for some other reason
                //
                newDef.Load();

                // NB - It's now too late to rollback using the Transaction Manager.
                // So we'll have to do things manually if we want to back out anything
                // that fails after this point...
                //
                String defName = RasterImageDef.SuggestName(dict, imageFilespec);

                // Add the object to the dictionary

                dict.UpgradeOpen();

                ObjectId defId = dict.SetAt(defName, newDef);

                if (defId.IsNull)
                {
                    throw new InvalidOperationException("无法添加影像:" + imageFilespec);
                }

                // Registers the definition with the current transaction, so it is committed or
                // discarded along with the rest of the transaction.
                SkyGIS.o.tr_.AddNewlyCreatedDBObject(newDef, true);

                // Finally, return the new definition to the caller

                return newDef;
            }
            catch (System.Exception)
            {
                // Be sure to clean up our created objects if there's
                // been a problem...
                //
                newDef.Dispose();
                // Whatever failed inside the try, callers receive an InvalidOperationException
                // that names the image path.
                throw new InvalidOperationException("无法添加影像:" + imageFilespec);
            }
        }
        /// <summary>
        /// True only when world file data exists and reports that its file was read successfully.
        /// </summary>
        public bool IsTfwValid
        {
            get
            {
                if (TfwData == null)
                    return false;
                return TfwData.isFileOK;
            }
        }
        public imgDat()
        { }
        public imgDat(string path)
        {
            imgPath = path;
            if (!File.Exists(imgPath))
                return;
            // The world file path joins the image's folder, a backslash, the image name and
            // ".tfw".
            tfwPath = CoreSYS.OSEnvironment.GetDir(imgPath) + @"\" + CoreSYS.OSEnvironment.GetDirNameNoKZM(imgPath) + ".tfw";
            // A missing image leaves tfwPath and TfwData null, which makes IsTfwValid false.
            TfwData = new WorldFileData(path, tfwPath);
        }
    }
}
