// Stand-in for AutoCAD's raster images in Autodesk.AutoCAD.DatabaseServices (the host can't be had here):
// an image definition names the file and knows its size in pixels; an image is a rectangle that shows it.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum ImageDisplayOptions { Show = 1, ShowUnAligned = 2, Clip = 4, Transparent = 8 }

    public class RasterImageDef : DBObject
    {
        // The drawing's image dictionary (ACAD_IMAGE_DICT); kept in memory, not in the DXF.
        static readonly ConditionalWeakTable<Database, DBDictionary> dictionaries = new ConditionalWeakTable<Database, DBDictionary>();
        public static ObjectId GetImageDictionary(Database db) => dictionaries.TryGetValue(db, out var d) && !d.IsErased ? d.ObjectId : ObjectId.Null;
        public static ObjectId CreateImageDictionary(Database db)
        {
            var d = new DBDictionary();
            db.Add(d, 0);
            dictionaries.Remove(db);
            dictionaries.Add(db, d);
            return d.ObjectId;
        }

        // The file's name without its folder and extension, numbered when the dictionary has it already.
        public static string SuggestName(DBDictionary dict, string path)
        {
            string name = Path.GetFileNameWithoutExtension(path), s = name;
            for (int i = 1; dict.Contains(s); i++) s = name + "(" + i + ")";
            return s;
        }

        public string SourceFileName { get; set; } = "";
        public Vector2d Size { get; private set; }
        // Reads the image's size in pixels; throws when the file is not an image.
        public void Load()
        {
            using (var img = System.Drawing.Image.FromFile(SourceFileName)) Size = new Vector2d(img.Width, img.Height);
        }
    }

    // Placed one unit wide at the origin, as tall as the definition's pixels give, until moved or scaled.
    public class RasterImage : Entity
    {
        Point3d origin = Point3d.Origin;
        Vector3d u = Vector3d.XAxis, v = Vector3d.YAxis;
        ImageDisplayOptions options = ImageDisplayOptions.Show;
        ObjectId defId;
        public ObjectId ImageDefId
        {
            get => defId;
            set { defId = value; if (value.obj is RasterImageDef d && d.Size.X > 0) v = Vector3d.YAxis * (d.Size.Y / d.Size.X) * u.Length; }
        }
        public bool IsSetDisplayOptions(ImageDisplayOptions o) => (options & o) == o;
        public void SetDisplayOptions(ImageDisplayOptions o, bool on) => options = on ? options | o : options & ~o;
        public override void TransformBy(Matrix3d m) { origin = origin.TransformBy(m); u = u.TransformBy(m); v = v.TransformBy(m); }

        internal override string DxfName => "IMAGE";
        internal override IEnumerable<Point3d> Outline() => new[] { origin, origin + u, origin + u + v, origin + v };
    }
}
