// Part of the stand-in for the AutoCAD .NET API (AutoCAD can't be had here): texts, points, block references, dimensions, multileaders, faces, regions, tables.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum AttachmentPoint
    {
        TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9,
    }

    /// <summary>Measures of plain text in a style whose characters are about 0.6 of the height wide.</summary>
    internal static class TextMetrics
    {
        internal const double CharWidth = 0.6;
        internal const double LineSpacing = 5.0 / 3.0;

        /// <summary>MText contents without its formatting codes, one string per paragraph.</summary>
        internal static string[] Lines(string contents)
        {
            var s = contents ?? "";
            s = Regex.Replace(s, @"\\[Pp]", "\n");
            s = Regex.Replace(s, @"\\[A-OQ-Za-oq-z][^;\\{}]*;", "");
            s = Regex.Replace(s, @"\\[LlOoKk]", "");
            s = s.Replace("{", "").Replace("}", "").Replace("\\\\", "\\").Replace("%%d", "°").Replace("%%c", "Ø").Replace("%%p", "±");
            return s.Split('\n');
        }
    }

    public class DBText : Entity
    {
        private string textString = "";
        private Point3d position;
        private double height = 0.2, rotation;
        private ObjectId textStyleId;

        public DBText() { }

        public string TextString { get => textString; set => textString = value ?? ""; }
        public Point3d Position { get => position; set => position = value; }
        public double Height { get => height; set => height = value; }
        public double Rotation { get => rotation; set => rotation = value; }
        public ObjectId TextStyleId { get => textStyleId; set => textStyleId = value; }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            var w = textString.Length * height * TextMetrics.CharWidth;
            var u = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0); var v = new Vector3d(-Math.Sin(rotation), Math.Cos(rotation), 0);
            yield return position; yield return position + u * w; yield return position + v * height; yield return position + u * w + v * height;
        }

        public override void TransformBy(Matrix3d transform)
        {
            var dir = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0).TransformBy(transform);
            height *= transform.ScaleFactor;
            position = position.TransformBy(transform);
            rotation = Math.Atan2(dir.Y, dir.X);
        }
    }

    public class MText : Entity
    {
        private string contents = "";
        private Point3d location;
        private double textHeight = 0.2, rotation;
        private AttachmentPoint attachment = AttachmentPoint.TopLeft;
        private ObjectId textStyleId;

        public MText() { }

        public string Contents { get => contents; set => contents = value ?? ""; }
        public Point3d Location { get => location; set => location = value; }
        public double TextHeight { get => textHeight; set => textHeight = value; }
        public double Rotation { get => rotation; set => rotation = value; }
        public AttachmentPoint Attachment { get => attachment; set => attachment = value; }
        public ObjectId TextStyleId { get => textStyleId; set => textStyleId = value; }
        public Vector3d Direction => new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0);

        /// <summary>Width of the longest paragraph (no wrapping is done).</summary>
        public double ActualWidth => TextMetrics.Lines(contents).Max(l => l.Length) * textHeight * TextMetrics.CharWidth;

        public double ActualHeight { get { var n = TextMetrics.Lines(contents).Length; return textHeight + (n - 1) * textHeight * TextMetrics.LineSpacing; } }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            // The width and height are estimates from character counts and the 0.6 width ratio,
            // whereas AutoCAD measures the glyphs of the text style, so these bounds only
            // approximate AutoCAD's.
            double w = ActualWidth, h = ActualHeight;
            var a = (int)attachment;
            var col = (a - 1) % 3; var row = (a - 1) / 3;
            var x0 = -w * col / 2.0; var y0 = -h + h * row / 2.0;
            var u = Direction; var v = new Vector3d(-Math.Sin(rotation), Math.Cos(rotation), 0);
            foreach (var (x, y) in new[] { (x0, y0), (x0 + w, y0), (x0, y0 + h), (x0 + w, y0 + h) }) yield return location + u * x + v * y;
        }

        public override void TransformBy(Matrix3d transform)
        {
            var dir = Direction.TransformBy(transform);
            textHeight *= transform.ScaleFactor;
            location = location.TransformBy(transform);
            rotation = Math.Atan2(dir.Y, dir.X);
        }
    }

    public class DBPoint : Entity
    {
        private Point3d position;
        public DBPoint(Point3d position) { this.position = position; }
        public Point3d Position { get => position; set => position = value; }
        internal override IEnumerable<Point3d> ExtentPoints() { yield return position; }
        public override void TransformBy(Matrix3d transform) => position = position.TransformBy(transform);
    }

    public class BlockReference : Entity
    {
        private Point3d position;
        private ObjectId blockTableRecord;
        private Scale3d scaleFactors = new Scale3d(1);
        private double rotation;

        public BlockReference(Point3d position, ObjectId blockTableRecord) { this.position = position; this.blockTableRecord = blockTableRecord; }

        public Point3d Position { get => position; set => position = value; }
        public ObjectId BlockTableRecord { get => blockTableRecord; set => blockTableRecord = value; }
        public Scale3d ScaleFactors { get => scaleFactors; set => scaleFactors = value; }
        public double Rotation { get => rotation; set => rotation = value; }
        public string Name => (blockTableRecord.Target as BlockTableRecord)?.Name ?? "";

        /// <summary>Block coordinates to drawing coordinates: scale, then rotate, then move to the position.</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                var origin = (blockTableRecord.Target as BlockTableRecord)?.Origin ?? Point3d.Origin;
                var scale = new Matrix3d(new double[] { scaleFactors.X, 0, 0, 0, 0, scaleFactors.Y, 0, 0, 0, 0, scaleFactors.Z, 0, 0, 0, 0, 1 });
                return Matrix3d.Displacement(position.GetAsVector()) * Matrix3d.Rotation(rotation, Vector3d.ZAxis, Point3d.Origin) * scale * Matrix3d.Displacement(-origin.GetAsVector());
            }
        }

        private IEnumerable<Entity> BlockEntities()
            => blockTableRecord.Target is BlockTableRecord b ? b.Select(i => i.Target).OfType<Entity>() : Enumerable.Empty<Entity>();

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            var m = BlockTransform;
            var pts = BlockEntities().SelectMany(e => e.ExtentPoints()).Select(p => p.TransformBy(m)).ToList();
            return pts.Count > 0 ? pts : new List<Point3d> { position };
        }

        /// <summary>Copies of the block's entities placed as this reference places them.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var m = BlockTransform;
            foreach (var e in BlockEntities())
            {
                var c = (Entity)e.Clone();
                c.TransformBy(m);
                entitySet.Add(c);
            }
        }

        /// <summary>
        /// Only the position, one uniform scale factor and the rotation about Z follow the matrix,
        /// so mirroring, non-uniform scaling and a change of normal are lost; AutoCAD applies the
        /// whole transform to the reference.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            var dir = new Vector3d(Math.Cos(rotation), Math.Sin(rotation), 0).TransformBy(transform);
            var s = transform.ScaleFactor;
            scaleFactors = new Scale3d(scaleFactors.X * s, scaleFactors.Y * s, scaleFactors.Z * s);
            position = position.TransformBy(transform);
            rotation = Math.Atan2(dir.Y, dir.X);
        }
    }

    public abstract class Dimension : Entity
    {
        private string dimensionText = "";
        private ObjectId textStyleId, dimensionStyle;
        private double dimgap = 0.09;

        /// <summary>Override text; empty shows the measurement and "&lt;&gt;" stands for it.</summary>
        public string DimensionText { get => dimensionText; set => dimensionText = value ?? ""; }
        public ObjectId TextStyleId { get => textStyleId; set => textStyleId = value; }
        public ObjectId DimensionStyle { get => dimensionStyle; set => dimensionStyle = value; }
        public double Dimgap { get => dimgap; set => dimgap = value; }
    }

    public class AlignedDimension : Dimension
    {
        private Point3d xLine1Point, xLine2Point, dimLinePoint;

        public AlignedDimension() { }
        public Point3d XLine1Point { get => xLine1Point; set => xLine1Point = value; }
        public Point3d XLine2Point { get => xLine2Point; set => xLine2Point = value; }
        public Point3d DimLinePoint { get => dimLinePoint; set => dimLinePoint = value; }

        internal override IEnumerable<Point3d> ExtentPoints() { yield return xLine1Point; yield return xLine2Point; yield return dimLinePoint; }

        public override void TransformBy(Matrix3d transform)
        {
            xLine1Point = xLine1Point.TransformBy(transform); xLine2Point = xLine2Point.TransformBy(transform); dimLinePoint = dimLinePoint.TransformBy(transform);
        }
    }

    public enum ContentType { NoneContent = 0, MTextContent = 2 }

    /// <summary>Multileader: leaders holding leader lines, each line a list of vertices from the arrow (first) to the dogleg (last).</summary>
    public class MLeader : Entity
    {
        [Serializable]
        private sealed class LeaderLine : ICloneable
        {
            public int Leader;
            public List<Point3d> Vertices = new List<Point3d>();
            public double ArrowSize = 0.18;
            public object Clone() => new LeaderLine { Leader = Leader, Vertices = Vertices.ToList(), ArrowSize = ArrowSize };
        }

        private List<Vector3d> doglegs = new List<Vector3d>();
        private List<LeaderLine> lines = new List<LeaderLine>();
        private double doglegLength = 0.36;
        private bool enableDogleg = true;
        private ContentType contentType = ContentType.MTextContent;

        public double DoglegLength { get => doglegLength; set => doglegLength = value; }
        public bool EnableDogleg { get => enableDogleg; set => enableDogleg = value; }
        public ContentType ContentType { get => contentType; set => contentType = value; }

        public int AddLeader() { doglegs.Add(Vector3d.XAxis); return doglegs.Count - 1; }

        public int AddLeaderLine(int leaderIndex)
        {
            if (leaderIndex < 0 || leaderIndex >= doglegs.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            lines.Add(new LeaderLine { Leader = leaderIndex });
            return lines.Count - 1;
        }

        private LeaderLine Line(int index)
        {
            if (index < 0 || index >= lines.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            return lines[index];
        }

        public void AddFirstVertex(int leaderLineIndex, Point3d point) => Line(leaderLineIndex).Vertices.Insert(0, point);
        public void AddLastVertex(int leaderLineIndex, Point3d point) => Line(leaderLineIndex).Vertices.Add(point);

        public void SetFirstVertex(int leaderLineIndex, Point3d point)
        {
            var l = Line(leaderLineIndex);
            if (l.Vertices.Count == 0) l.Vertices.Add(point); else l.Vertices[0] = point;
        }

        public void SetLastVertex(int leaderLineIndex, Point3d point)
        {
            var l = Line(leaderLineIndex);
            if (l.Vertices.Count == 0) l.Vertices.Add(point); else l.Vertices[l.Vertices.Count - 1] = point;
        }

        public Point3d GetLastVertex(int leaderLineIndex)
        {
            var l = Line(leaderLineIndex);
            if (l.Vertices.Count == 0) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            return l.Vertices[l.Vertices.Count - 1];
        }

        public void SetDogleg(int leaderIndex, Vector3d value)
        {
            if (leaderIndex < 0 || leaderIndex >= doglegs.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            doglegs[leaderIndex] = value;
        }

        public void SetArrowSize(int leaderLineIndex, double arrowSize) => Line(leaderLineIndex).ArrowSize = arrowSize;

        /// <summary>Adds the multileader to the drawing's current space if it is not in a drawing yet.</summary>
        public void PostMLeaderToDb(Database db)
        {
            if (!ObjectId.IsNull) return;
            ((BlockTableRecord)db.CurrentSpaceId.Target).AppendEntity(this);
        }

        internal override IEnumerable<Point3d> ExtentPoints() => lines.SelectMany(l => l.Vertices);

        public override void TransformBy(Matrix3d transform)
        {
            foreach (var l in lines) l.Vertices = l.Vertices.Select(p => p.TransformBy(transform)).ToList();
            doglegs = doglegs.Select(d => d.TransformBy(transform)).ToList();
            doglegLength *= transform.ScaleFactor;
        }
    }

    public class Face : Entity
    {
        private Point3d[] vertices = new Point3d[4];

        /// <summary>Three-sided face: the fourth vertex repeats the third (edge visibility is not kept).</summary>
        public Face(Point3d pointer1, Point3d pointer2, Point3d pointer3, bool edge1Visibility, bool edge2Visibility, bool edge3Visibility, bool edge4Visibility)
        {
            vertices = new[] { pointer1, pointer2, pointer3, pointer3 };
        }

        public Point3d GetVertexAt(short index)
        {
            if (index < 0 || index > 3) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            return vertices[index];
        }

        public void SetVertexAt(short index, Point3d point)
        {
            if (index < 0 || index > 3) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            vertices[index] = point;
        }

        internal override IEnumerable<Point3d> ExtentPoints() => vertices;
        public override void TransformBy(Matrix3d transform) { for (int i = 0; i < 4; i++) vertices[i] = vertices[i].TransformBy(transform); }

        /// <summary>The outline: the edges between consecutive distinct vertices, closing on the first.</summary>
        internal List<Seg> Edges() => Enumerable.Range(0, 4).Where(i => vertices[i] != vertices[(i + 1) % 4]).Select(i => Seg.Line(vertices[i], vertices[(i + 1) % 4])).ToList();
    }

    /// <summary>A region; the parts only test for the type.</summary>
    public class Region : Entity { }

    /// <summary>Polygon with holes: its loops are closed polylines; IsPointInsideMPolygon gives the indexes of the loops that hold a point.</summary>
    public class MPolygon : Entity
    {
        private List<Polyline> loops = new List<Polyline>();

        public MPolygon() { }

        public void AppendLoopFromBoundary(Polyline plBoundary, bool excludeCrossing, double tolerance)
        {
            // excludeCrossing and tolerance are ignored here, and the boundary is added as a
            // closed copy without any checks; AutoCAD's method uses both when it builds the loop.
            var p = (Polyline)plBoundary.Clone();
            p.Closed = true;
            loops.Add(p);
        }

        public List<int> IsPointInsideMPolygon(Point3d worldPoint, double tolerance)
            => Enumerable.Range(0, loops.Count).Where(i => Inside(loops[i], worldPoint, tolerance)).ToList();

        private static bool Inside(Polyline loop, Point3d p, double tolerance)
        {
            var segs = loop.Segments();
            if (segs.Count == 0) return false;
            // On the boundary counts as inside.
            if (loop.GetClosestPointTo(new Point3d(p.X, p.Y, loop.Elevation), false).DistanceTo(new Point3d(p.X, p.Y, loop.Elevation)) <= tolerance) return true;
            // Ray casting on a fine tracing of the loop (arcs traced by short chords).
            var pts = new List<Point3d>();
            foreach (var s in segs)
            {
                var n = s.IsArc ? Math.Max(8, (int)(Math.Abs(s.Sweep) * 32)) : 1;
                for (int k = 0; k < n; k++) pts.Add(s.At((double)k / n));
            }
            var inside = false;
            for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
                if ((pts[i].Y > p.Y) != (pts[j].Y > p.Y) && p.X < (pts[j].X - pts[i].X) * (p.Y - pts[i].Y) / (pts[j].Y - pts[i].Y) + pts[i].X) inside = !inside;
            return inside;
        }

        internal override IEnumerable<Point3d> ExtentPoints() => loops.SelectMany(l => l.ExtentPoints());
        public override void TransformBy(Matrix3d transform) { foreach (var l in loops) l.TransformBy(transform); }
    }

    /// <summary>A layout viewport; the parts only test for the type.</summary>
    public class Viewport : Entity { }

    public class TableStyle : DBObject
    {
        public string Name { get; set; } = "";
    }

    public enum CellAlignment { TopLeft = 1, MiddleCenter = 5 }

    public class CellContent
    {
        public bool IsAutoScale { get; set; }
    }

    public class CellContentsCollection
    {
        private readonly List<CellContent> contents = new List<CellContent> { new CellContent() };
        public CellContent this[int index] => contents[index];
        internal CellContentsCollection Copy() { var c = new CellContentsCollection(); c.contents[0].IsAutoScale = contents[0].IsAutoScale; return c; }
    }

    public class Cell : ICloneable
    {
        internal int Row, Column;
        public string TextString { get; set; } = "";
        public double TextHeight { get; set; } = 0.18;
        public CellAlignment Alignment { get; set; } = CellAlignment.TopLeft;
        public Color ContentColor { get; set; } = Color.FromColorIndex(ColorMethod.ByBlock, 0);
        public CellContentsCollection Contents { get; private set; } = new CellContentsCollection();
        internal CellRange Merged;
        public object Clone() { var c = (Cell)MemberwiseClone(); c.Contents = Contents.Copy(); return c; }
    }

    public sealed class CellRange
    {
        private CellRange(int topRow, int leftColumn, int bottomRow, int rightColumn) { TopRow = topRow; LeftColumn = leftColumn; BottomRow = bottomRow; RightColumn = rightColumn; }
        public int TopRow { get; }
        public int LeftColumn { get; }
        public int BottomRow { get; }
        public int RightColumn { get; }
        public static CellRange Create(Table table, int topRow, int leftColumn, int bottomRow, int rightColumn)
        {
            if (topRow < 0 || leftColumn < 0 || bottomRow >= table.Rows || rightColumn >= table.ColumnCount || bottomRow < topRow || rightColumn < leftColumn)
                throw new Runtime.Exception(ErrorStatus.InvalidIndex);
            return new CellRange(topRow, leftColumn, bottomRow, rightColumn);
        }
    }

    public class Column : ICloneable
    {
        public double Width { get; set; } = 2.5;
        public object Clone() => MemberwiseClone();
    }

    public sealed class Columns
    {
        private readonly Table table;
        internal Columns(Table table) { this.table = table; }
        public Column this[int index] => table.ColumnList[index];
    }

    public sealed class Cells
    {
        private readonly Table table;
        internal Cells(Table table) { this.table = table; }
        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || row >= table.Rows || column < 0 || column >= table.ColumnCount) throw new Runtime.Exception(ErrorStatus.InvalidIndex);
                return table.CellList[row * table.ColumnCount + column];
            }
        }
    }

    /// <summary>Table of rows and columns of text cells, placed with its top-left corner at Position.</summary>
    public class Table : Entity
    {
        private Point3d position;
        private int rows;
        private double rowHeight = 0.5;
        private List<Column> columns = new List<Column>();
        private List<Cell> cells = new List<Cell>();
        private List<CellRange> merged = new List<CellRange>();
        private ObjectId tableStyle;

        public Table() { }

        public Point3d Position { get => position; set => position = value; }
        public ObjectId TableStyle { get => tableStyle; set => tableStyle = value; }
        public int Rows => rows;
        internal int ColumnCount => columns.Count;
        internal List<Column> ColumnList => columns;
        internal List<Cell> CellList => cells;
        public Columns Columns => new Columns(this);
        public Cells Cells => new Cells(this);
        public double Width => columns.Sum(c => c.Width);
        public double Height => rows * rowHeight;

        public void SetSize(int rows, int columns)
        {
            this.rows = rows;
            this.columns = Enumerable.Range(0, columns).Select(i => new Column()).ToList();
            cells = Enumerable.Range(0, rows * columns).Select(i => new Cell { Row = i / columns, Column = i % columns }).ToList();
            merged.Clear();
        }

        public void SetRowHeight(double height) => rowHeight = height;
        public void SetColumnWidth(double width) { foreach (var c in columns) c.Width = width; }

        /// <summary>
        /// This only stores the range; AutoCAD merges the cells so that the top-left one spans the
        /// whole range.
        /// </summary>
        public void MergeCells(CellRange range) => merged.Add(range);

        /// <summary>Rows grow to hold their tallest text.</summary>
        public void GenerateLayout()
        {
            // A fixed rule based on each cell's text height stands in for AutoCAD's measuring of
            // the cell text, and all rows share the one height. For example, text 0.18 high needs
            // 0.18 * 1.5 + 0.12 = 0.39, which is less than the 0.5 default, so the rows stay 0.5
            // high.
            var needed = cells.Count == 0 ? 0 : cells.Max(c => c.TextHeight * 1.5 + 0.12);
            if (needed > rowHeight) rowHeight = needed;
        }

        internal override IEnumerable<Point3d> ExtentPoints() { yield return position; yield return position + new Vector3d(Width, -Height, 0); }
        public override void TransformBy(Matrix3d transform) => position = position.TransformBy(transform);
    }
}
