// Stand-in for the CAD host's sheet-metal API (SpaceClaim.Api.V22), written from the add-in's
// calls only, and kept plain: a sheet-metal part has a thickness (measured between the body's
// largest planar face and the parallel face facing it), bends (one per coaxial pair of
// cylindrical faces) and a bend table name. Unfolding makes a flat-pattern part, placed in a
// component under the folded part, whose body lies flat on its XY plane, dimensioned by two notes.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    public interface IHasBendRadius
    {
        double InnerRadius { get; set; }
    }

    public interface ISheetMetalFeature : IDocObject
    {
    }

    public interface ICylindricalBend : ISheetMetalFeature, IHasBendRadius
    {
    }

    public interface ISheetMetalForm : ISheetMetalFeature
    {
    }

    /// <summary>A form (a shape pressed into the sheet) on a face of a sheet-metal part; the
    /// stand-in records it without changing the body.</summary>
    public class SheetMetalForm : DocObject, ISheetMetalForm
    {
        internal SheetMetalForm(DesignFace substrate, Profile profile)
        {
            Part part = substrate.Parent.Parent;
            ParentMaster = part; doc = part.Document; Substrate = substrate; Profile = profile;
            part.SheetMetal.forms.Add(this);
        }

        public DesignFace Substrate { get; }
        public Profile Profile { get; }

        /// <summary>Copies the form onto another face, its profile mapped onto the frame.</summary>
        public SheetMetalForm Copy(DesignFace substrate, Frame frame)
        {
            Matrix m = Matrix.CreateMapping(frame) * Matrix.CreateMapping(Profile.Plane.Frame).Inverse;
            var curves = Profile.Boundary.Select(c => (ITrimmedCurve)CurveSegment.Create(c.Geometry, c.Bounds).CreateTransformedCopy(m)).ToList();
            return new SheetMetalForm(substrate, new Profile(Plane.Create(frame), curves));
        }
    }

    public class ExtrusionForm : SheetMetalForm
    {
        ExtrusionForm(DesignFace substrate, Profile profile, double depth) : base(substrate, profile)
        {
            Depth = depth;
        }

        public double Depth { get; }
        public static ExtrusionForm Create(DesignFace substrate, Profile profile, double depth) => new ExtrusionForm(substrate, profile, depth);
    }

    public class CylindricalBend : DocObject, ICylindricalBend
    {
        internal CylindricalBend(Part part, double innerRadius, IEnumerable<Face> faces)
        {
            ParentMaster = part; doc = part.Document; InnerRadius = innerRadius; Faces = faces.ToList();
        }

        public double InnerRadius { get; set; }
        internal List<Face> Faces { get; }
        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new CylindricalBendGeneral(this, context);
    }

    /// <summary>A bend seen through a component.</summary>
    public class CylindricalBendGeneral : DocObjectGeneral, ICylindricalBend
    {
        internal CylindricalBendGeneral(CylindricalBend master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new CylindricalBend Master { get; }

        public double InnerRadius
        {
            get => Master.InnerRadius;
            set => Master.InnerRadius = value;
        }
    }

    public class SheetMetalAspect
    {
        internal SheetMetalAspect(Part part, double thickness)
        {
            this.part = part; Thickness = thickness;
        }

        readonly Part part;
        internal readonly List<CylindricalBend> bends = new List<CylindricalBend>();

        public double Thickness { get; set; }
        public string BendTable { get; set; }
        public ICollection<ICylindricalBend> Bends => bends.Where(b => !b.IsDeleted).Cast<ICylindricalBend>().ToList();
        public ICollection<ISheetMetalFeature> Corners => new List<ISheetMetalFeature>();
        internal readonly List<SheetMetalForm> forms = new List<SheetMetalForm>();
        public ICollection<SheetMetalForm> Forms => forms.Where(f => !f.IsDeleted).ToList();

        /// <summary>Turns the part back into a plain design part.</summary>
        public void Delete()
        {
            foreach (var b in bends)
                b.Delete();
            part.SheetMetal = null;
            part.Type = PartType.Normal;
            part.Document.Touch();
        }

        /// <summary>The sharp edges between two sheet faces: where a bend is missing.</summary>
        public ICollection<DesignEdge> GetCreaseEdges(DesignBody body)
        {
            return body.EdgeMasters.Where(e => SheetMetalMath.IsCrease(e.Shape, Thickness)).ToList();
        }

        /// <summary>A bend per fold: the inner and outer crease edges of a fold (parallel, less than
        /// two thicknesses apart) make one bend; a fold that has its bend already is skipped.</summary>
        public void CreateMissingBends(ICollection<DesignEdge> edges, double innerRadius)
        {
            foreach (DesignEdge e in edges)
            {
                if (bends.Any(b => !b.IsDeleted && e.Shape.faces.All(b.Faces.Contains)))
                    continue;
                Line axis = (Line)e.Shape.Geometry;
                var fold = edges.Where(o => o.Shape.Geometry is Line l && l.Direction.IsParallel(axis.Direction)
                    && Vector.Cross(l.Origin - axis.Origin, axis.Direction.UnitVector).Magnitude < 2 * Thickness);
                bends.Add(new CylindricalBend(part, innerRadius, fold.SelectMany(o => o.Shape.Faces).Distinct()));
            }
            part.Document.Touch();
        }

        /// <summary>The bend a face belongs to, if any.</summary>
        public ISheetMetalFeature GetFeature(DesignFace face)
        {
            return bends.FirstOrDefault(b => b.Faces.Contains(face.Shape));
        }

        /// <summary>Unfolds the part from a fixed face: a flat-pattern part ("Unfolded") under a
        /// new component of this part. Returns the flat pattern's face that the fixed face became.</summary>
        public DesignFace Unfold(IDesignFace fixedFace)
        {
            DesignFace face = fixedFace.Master;
            DesignBody body = face.Parent;
            Plane plane = face.Shape.Geometry as Plane ?? Plane.Create(Frame.Create(face.Shape.Centroid, face.Shape.Geometry.Evaluate(face.Shape.BoxUV.Center).Normal));
            Direction n = SheetMetalMath.OutwardNormal(face.Shape);
            Frame frame = Frame.Create(face.Shape.Centroid, plane.Frame.DirX, n.IsParallel(plane.Frame.DirZ) && (n * plane.Frame.DirZ) > 0 ? plane.Frame.DirY : -plane.Frame.DirY);
            // the fixed face lands on the XY plane, the sheet below it
            Matrix toFlat = Matrix.CreateMapping(frame).Inverse;
            Body flatShape = SheetMetalMath.Develop(body.Shape, face.Shape, Thickness).CreateTransformed(toFlat);

            Part flat = Part.Create(part.Document, "Unfolded");
            flat.Type = PartType.FlatPattern;
            flat.FlatPattern = new FlatPatternAspect(part, flat);
            flat.Material = part.Material;
            DesignBody flatBody = DesignBody.Create(flat, body.Name, flatShape);
            flatBody.Layer = body.Layer;
            DatumPlane flatPlane = DatumPlane.Create(flat, "Flat Pattern", Plane.PlaneXY);
            // the flat pattern's length and width, as notes on the layer "Dimension"
            Box box = flatShape.GetBoundingBox(Matrix.Identity);
            Layer dimension = part.Document.GetLayer("Dimension") ?? Layer.Create(part.Document, "Dimension", System.Drawing.Color.Black);
            Note.Create(flatPlane, PointUV.Create(box.Center.X, box.MinCorner.Y), LocationPoint.Center, 0.003, new LengthUnit().Format(box.Size.X)).Layer = dimension;
            Note.Create(flatPlane, PointUV.Create(box.MinCorner.X, box.Center.Y), LocationPoint.Center, 0.003, new LengthUnit().Format(box.Size.Y)).Layer = dimension;
            Component.Create(part, flat);
            int index = body.Shape.faceList.IndexOf(face.Shape);
            return flatBody.FaceMasters[Math.Min(index, flatBody.FaceMasters.Count - 1)];
        }
    }

    public class FlatPatternAspect
    {
        internal FlatPatternAspect(Part folded, Part flat)
        {
            FoldedPart = folded; FlatPart = flat;
        }

        public Part FoldedPart { get; }
        public Part FlatPart { get; }
    }

    public partial class Part
    {
        /// <summary>Makes the part sheet metal: thickness from its body, a bend per coaxial pair
        /// of cylindrical faces.</summary>
        public void ConvertToSheetMetal()
        {
            DesignBody body = bodies.Where(b => !b.IsDeleted).OrderByDescending(b => b.Shape.Volume).FirstOrDefault();
            double thickness = body == null ? 0 : SheetMetalMath.Thickness(body.Shape);
            Type = PartType.SheetMetal;
            SheetMetal = new SheetMetalAspect(this, thickness);
            if (body != null)
                foreach (var pair in SheetMetalMath.BendFaces(body.Shape, thickness))
                    SheetMetal.bends.Add(new CylindricalBend(this, pair.Item1, pair.Item2));
            Document.Touch();
        }
    }
}
