// Stand-in for the CAD host's datum planes, notes, tables and drawing sheets
// (SpaceClaim.Api.V22), written from the add-in's calls only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    public enum LocationPoint
    {
        Auto = 0, TopLeft, LeftTop, BottomLeft, Center, Origin
    }

    /// <summary>What can hold notes and tables: a datum plane or a drawing sheet.</summary>
    public interface IAnnotationParentMaster
    {
        DocObject Master { get; }
        Document Document { get; }
        /// <summary>The plane the annotations lie on, in the owner's coordinates.</summary>
        Plane AnnotationPlane { get; }
        List<DocObject> Annotations { get; }
    }

    public interface ISurfaceShape<T> where T : Surface
    {
        T Geometry { get; }
    }

    public interface IHasSurfaceShape<T> where T : Surface
    {
        ISurfaceShape<T> Shape { get; }
    }

    public class DatumPlaneShape : ISurfaceShape, ISurfaceShape<Plane>
    {
        internal DatumPlaneShape(Plane plane)
        {
            Geometry = plane;
        }

        public Plane Geometry { get; }
        Surface ISurfaceShape.Geometry => Geometry;
        public T GetGeometry<T>() where T : class => Geometry as T;
    }

    /// <summary>What holds notes.</summary>
    public interface IAnnotationParent : IDocObject
    {
        ICollection<INote> Notes { get; }
    }

    public interface IDatumPlane : IDocObject, IAnnotationParent, IHasVisibility, IDeletable, IHasSurfaceShape<Plane>
    {
        new DatumPlane Master { get; }
        new DatumPlaneShape Shape { get; }
        string Name { get; }
        Layer Layer { get; }
    }

    public class DatumPlane : DocObject, IDatumPlane, IAnnotationParentMaster, IHasName, IDesignCurveParent
    {
        DatumPlane(Part parent, string name, Plane plane)
        {
            ParentMaster = parent; doc = parent.Document; Name = name; Shape = new DatumPlaneShape(plane);
            Layer = doc.DefaultLayer;
        }

        public static DatumPlane Create(Part parent, string name, Plane plane)
        {
            var d = new DatumPlane(parent, name, plane);
            parent.annotations.Add(d);
            parent.Document.Touch();
            return d;
        }

        bool? visible;
        public string Name { get; set; }
        public Layer Layer { get; set; }
        public DatumPlaneShape Shape { get; private set; }
        ISurfaceShape<Plane> IHasSurfaceShape<Plane>.Shape => Shape;
        DatumPlane IDatumPlane.Master => this;
        DocObject IAnnotationParentMaster.Master => this;
        Plane IAnnotationParentMaster.AnnotationPlane => Shape.Geometry;
        public List<DocObject> Annotations { get; } = new List<DocObject>();
        internal override IEnumerable<DocObject> ChildMasters => Annotations;
        public ICollection<Note> Notes => Annotations.OfType<Note>().ToList();
        ICollection<INote> IAnnotationParent.Notes => Notes.Cast<INote>().ToList();
        /// <summary>The curves sketched on the plane.</summary>
        public ICollection<DesignCurve> Curves => Annotations.OfType<DesignCurve>().ToList();
        public bool IsVisible(IAppearanceContext context) => visible ?? true;

        public void SetVisibility(IAppearanceContext context, bool? isVisible)
        {
            // The context is ignored, so one setting holds in every context, unlike the host,
            // which keeps visibility for each context.
            visible = isVisible;
        }

        /// <summary>Moves the plane with what lies on it.</summary>
        public void Transform(Matrix trans)
        {
            Shape = new DatumPlaneShape(Plane.Create(trans * Shape.Geometry.Frame));
            Document.Touch();
        }

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DatumPlaneGeneral(this, context);
    }

    public class DatumPlaneGeneral : DocObjectGeneral, IDatumPlane
    {
        internal DatumPlaneGeneral(DatumPlane master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new DatumPlane Master { get; }
        public DatumPlaneShape Shape => new DatumPlaneShape(Plane.Create(ToWorld * Master.Shape.Geometry.Frame));
        ISurfaceShape<Plane> IHasSurfaceShape<Plane>.Shape => Shape;
        public string Name => Master.Name;
        public Layer Layer => Master.Layer;
        public ICollection<INote> Notes => Master.Notes.Cast<INote>().ToList();
        public bool IsVisible(IAppearanceContext context) => Master.IsVisible(context);
        public void SetVisibility(IAppearanceContext context, bool? isVisible) => Master.SetVisibility(context, isVisible);
    }

    public interface INote : IDocObject, IHasVisibility
    {
        new Note Master { get; }
        string Text { get; }
    }

    public class Note : DocObject, INote, IHasVisibility
    {
        Note(IAnnotationParentMaster parent, PointUV location, LocationPoint anchor, double height, string text)
        {
            ParentMaster = parent as DocObject; doc = parent.Document; Location = location; Anchor = anchor; Height = height; Text = text;
            Layer = doc.DefaultLayer;
        }

        public static Note Create(IAnnotationParentMaster parent, PointUV location, LocationPoint anchor, double height, string text)
        {
            var n = new Note(parent, location, anchor, height, text);
            parent.Annotations.Add(n);
            parent.Document.Touch();
            return n;
        }

        bool? visible;
        public Note Master => this;
        public IAnnotationParentMaster Owner => (IAnnotationParentMaster)ParentMaster;
        public bool IsVisible(IAppearanceContext context) => visible ?? true;

        public void SetVisibility(IAppearanceContext context, bool? isVisible)
        {
            visible = isVisible;
        }

        /// <summary>The outline of the text, in the owner's coordinates: the stand-in has no
        /// fonts, so each character is drawn as its box (0.6 of the height wide, a character
        /// and the spacing apart). The location is the text's centre for a centred note, else
        /// its lower left corner.</summary>
        public ICollection<ITrimmedCurve> TextOutline
        {
            get
            {
                var curves = new List<ITrimmedCurve>();
                Plane plane = Owner.AnnotationPlane;
                double w = Height * 0.6;
                double step = w + CharacterSpacing;
                double u0 = Location.U, v0 = Location.V;
                if (Anchor == LocationPoint.Center)
                {
                    u0 -= ((Text.Length - 1) * step + w * 0.8) / 2;
                    v0 -= Height / 2;
                }
                for (int i = 0; i < Text.Length; i++)
                {
                    if (char.IsWhiteSpace(Text[i]))
                        continue;
                    double u = u0 + i * step;
                    var uv = new[] { (u, v0), (u + w * 0.8, v0), (u + w * 0.8, v0 + Height), (u, v0 + Height) };
                    var pts = uv.Select(p => plane.Evaluate(PointUV.Create(p.Item1, p.Item2)).Point).ToList();
                    for (int k = 0; k < 4; k++)
                        curves.Add(CurveSegment.Create(pts[k], pts[(k + 1) % 4]));
                }
                return curves;
            }
        }
        public PointUV Location { get; set; }
        public LocationPoint Anchor { get; }
        public double Height { get; }
        public string Text { get; set; }
        public string FontName { get; private set; } = "Arial";
        /// <summary>The gap added between characters (a length).</summary>
        public double CharacterSpacing { get; private set; }
        public Layer Layer { get; set; }

        /// <summary>The note's position in its owner's coordinates.</summary>
        public Point Position => Owner.AnnotationPlane.Evaluate(Location).Point;

        public void SetFontName(string font)
        {
            FontName = font;
        }

        public void SetCharacterSpacing(double spacing)
        {
            CharacterSpacing = spacing;
        }
    }

    public interface ICoordinateSystem : IDocObject
    {
        Frame Frame { get; }
    }

    public class CoordinateSystem : DocObject, ICoordinateSystem
    {
        CoordinateSystem(Part parent, string name, Frame frame)
        {
            ParentMaster = parent; doc = parent.Document; Name = name; Frame = frame;
        }

        public static CoordinateSystem Create(Part parent, string name, Frame frame)
        {
            var c = new CoordinateSystem(parent, name, frame);
            parent.annotations.Add(c);
            parent.Document.Touch();
            return c;
        }

        public string Name { get; set; }
        public Frame Frame { get; private set; }

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new CoordinateSystemGeneral(this, context);
    }

    public class CoordinateSystemGeneral : DocObjectGeneral, ICoordinateSystem
    {
        internal CoordinateSystemGeneral(CoordinateSystem master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new CoordinateSystem Master { get; }
        public Frame Frame => ToWorld * Master.Frame;
    }

    /// <summary>A construction axis.</summary>
    public class DatumLine : DocObject
    {
        DatumLine(Part parent, string name, Line line)
        {
            ParentMaster = parent; doc = parent.Document; Name = name; Line = line;
        }

        public static DatumLine Create(Part parent, string name, Line line)
        {
            var d = new DatumLine(parent, name, line);
            parent.annotations.Add(d);
            parent.Document.Touch();
            return d;
        }

        public string Name { get; set; }
        public Line Line { get; private set; }
        public ITrimmedCurve Shape => CurveSegment.Create(Line, Interval.Create(-1, 1));

        public void Transform(Matrix trans)
        {
            Line = Line.Create(trans * Line.Origin, trans * Line.Direction);
            Document.Touch();
        }
    }

    public class Table : DocObject
    {
        Table(IAnnotationParentMaster parent, PointUV location, LocationPoint anchor, double rowHeight, double columnWidth, double textHeight, string[,] cells)
        {
            // The anchor is not kept, so the table sits at Location whatever anchor is passed.
            ParentMaster = parent as DocObject; doc = parent.Document; Location = location; RowHeight = rowHeight; ColumnWidth = columnWidth; TextHeight = textHeight;
            Cells = (string[,])cells.Clone();
        }

        public static Table Create(IAnnotationParentMaster parent, PointUV location, LocationPoint anchor, double rowHeight, double columnWidth, double textHeight, string[,] cells)
        {
            var t = new Table(parent, location, anchor, rowHeight, columnWidth, textHeight, cells);
            t.MakeColumns();
            parent.Annotations.Add(t);
            parent.Document.Touch();
            return t;
        }

        public PointUV Location { get; }
        public double RowHeight { get; }
        public double ColumnWidth { get; }
        public double TextHeight { get; }
        public string[,] Cells { get; }
        public int RowCount => Cells.GetLength(0);
        public int ColumnCount => Cells.GetLength(1);
        public IList<TableColumn> Columns { get; private set; }

        internal void MakeColumns()
        {
            Columns = Enumerable.Range(0, ColumnCount).Select(i => new TableColumn { Width = ColumnWidth }).ToList();
        }
    }

    public class TableColumn
    {
        public double Width { get; set; }
    }

    public enum DrawingSheetContents
    {
        View, Background, All
    }

    public class DrawingSheet : DocObject, IAnnotationParentMaster, IHasName
    {
        DrawingSheet(Document document, double width, double height)
        {
            doc = document; Width = width; Height = height; Name = "Sheet" + (document.sheets.Count + 1);
        }

        public static DrawingSheet Create(Document document, double width, double height)
        {
            var s = new DrawingSheet(document, width, height);
            document.sheets.Add(s);
            document.Touch();
            return s;
        }

        public string Name { get; set; }
        public double Width { get; }
        public double Height { get; }
        public DrawingSheet Format { get; private set; }
        DocObject IAnnotationParentMaster.Master => this;
        public Plane AnnotationPlane => Plane.PlaneXY;
        /// <summary>The sheet as a face: its rectangle on the XY plane.</summary>
        public ITrimmedSurface Shape => BodyBuilder.PlanarFace(new List<List<List<Point>>> { new List<List<Point>> {
            new List<Point> { Point.Origin, Point.Create(Width, 0, 0) }, new List<Point> { Point.Create(Width, 0, 0), Point.Create(Width, Height, 0) },
            new List<Point> { Point.Create(Width, Height, 0), Point.Create(0, Height, 0) }, new List<Point> { Point.Create(0, Height, 0), Point.Origin } } });
        public ICollection<Table> Tables => Annotations.OfType<Table>().ToList();
        public List<DocObject> Annotations { get; } = new List<DocObject>();
        internal override IEnumerable<DocObject> ChildMasters => Annotations;
        public ICollection<Note> Notes => Annotations.OfType<Note>().ToList();
        public ICollection<DrawingView> Views => Annotations.OfType<DrawingView>().ToList();

        /// <summary>Takes the format (border, title block) of a sheet of another document.</summary>
        public void SetFormat(DrawingSheet format, DrawingSheetContents contents)
        {
            // Only the reference is kept and contents is ignored, so nothing of the other sheet's
            // border or title block is copied onto this one.
            Format = format;
        }

        internal override void OnDeleted()
        {
            doc.sheets.Remove(this);
        }
    }

    /// <summary>Standard view orientations, as projection matrices.</summary>
    public static class ViewProjection
    {
        /// <summary>Looking along (-1, -1, -1).</summary>
        public static readonly Matrix Isometric = Matrix.CreateMapping(Frame.Create(Point.Origin, Direction.Create(1, -1, 0), Direction.Create(-1, -1, 2))).Inverse;
    }

    public abstract class DrawingViewScale
    {
        public abstract double Value { get; }
    }

    public class DecimalViewScale : DrawingViewScale
    {
        public DecimalViewScale(double value)
        {
            this.value = value;
        }

        readonly double value;
        public override double Value => value;
    }

    public class DrawingView : DocObject
    {
        DrawingView(DrawingSheet sheet, Part part, Matrix projection, PointUV location)
        {
            ParentMaster = sheet; doc = sheet.Document; Part = part; Projection = projection; Location = location;
        }

        public static DrawingView CreateGeneralView(DrawingSheet sheet, Part part, Matrix projection, PointUV location)
        {
            var v = new DrawingView(sheet, part, projection, location);
            sheet.Annotations.Add(v);
            sheet.Document.Touch();
            return v;
        }

        public Part Part { get; }
        /// <summary>The part the view shows.</summary>
        public IPart Content => Part;
        public PointUV Location { get; }
        public Matrix Projection { get; set; }
        public DrawingViewScale ViewScale { get; set; }
    }
}
