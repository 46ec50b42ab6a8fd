// Stand-in for the CAD host's design bodies, faces, edges, curves and layers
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
    public class Layer : DocObject, IHasName
    {
        Layer(Document document, string name, Color color)
        {
            doc = document; Name = name; Color = color;
        }

        public static Layer Create(Document document, string name, Color color)
        {
            var layer = new Layer(document, name, color);
            document.layers.Add(layer);
            document.Touch();
            return layer;
        }

        public string Name { get; set; }
        public Color Color { get; set; }
        public bool IsVisible { get; set; } = true;
        public override Color? GetColor(IAppearanceContext context) => Color;

        public override void SetColor(IAppearanceContext context, Color? value)
        {
            Color = value ?? Color.Black;
        }
        public override IDocObject Parent => null;

        internal override void OnDeleted()
        {
            doc.layers.Remove(this);
        }

        public void SetVisible(IAppearanceContext context, bool? visible)
        {
            IsVisible = visible ?? true;
        }
    }

    public class DesignBody : DocObject, IDesignBody, IHasName
    {
        DesignBody(Part parent, string name, Body shape)
        {
            ParentMaster = parent; doc = parent.Document; Name = name;
            Layer = doc.DefaultLayer;
            SetShape(shape);
        }

        Body shape;
        List<DesignFace> faces = new List<DesignFace>();
        List<DesignEdge> edges = new List<DesignEdge>();
        bool? visible;

        public static DesignBody Create(Part parent, string name, Body shape)
        {
            var b = new DesignBody(parent, name, shape);
            parent.bodies.Add(b);
            parent.Document.Touch();
            return b;
        }

        void SetShape(Body value)
        {
            var oldFaces = faces;
            var oldEdges = edges;
            shape = value;
            shape.owner = this;
            // faces and edges still there keep their design objects
            faces = shape.faceList.Select(f => oldFaces.FirstOrDefault(o => o.Shape == f) ?? new DesignFace(this, f)).ToList();
            edges = shape.Edges.Select(e => oldEdges.FirstOrDefault(o => o.Shape == e) ?? new DesignEdge(this, e)).ToList();
            // the others are gone with the old shape
            foreach (DocObject gone in oldFaces.Except(faces).Cast<DocObject>().Concat(oldEdges.Except(edges)))
                gone.Delete();
            // face colours follow faces that are still there
            foreach (DesignFace nf in faces)
            {
                DesignFace old = oldFaces.FirstOrDefault(o => o.Shape == nf.Shape);
                if (old != null)
                    nf.color = old.color;
            }
        }

        public string Name { get; set; }
        public Layer Layer { get; set; }
        DesignBody IDesignBody.Master => this;
        public new Part Parent => (Part)ParentMaster;
        IPart IDesignBody.Parent => Parent;

        public Body Shape
        {
            get => shape;
            set { SetShape(value); doc.Touch(); }
        }

        public ICollection<DesignFace> Faces => faces.ToList();
        public ICollection<DesignEdge> Edges => edges.ToList();
        ICollection<IDesignFace> IDesignBody.Faces => faces.Cast<IDesignFace>().ToList();
        ICollection<IDesignEdge> IDesignBody.Edges => edges.Cast<IDesignEdge>().ToList();
        public MassProperties MassProperties => shape.MassProperties;
        internal List<DesignFace> FaceMasters => faces;
        internal List<DesignEdge> EdgeMasters => edges;
        internal override IEnumerable<DocObject> ChildMasters => faces.Cast<DocObject>().Concat(edges);

        /// <summary>The colour shown: the body's own, else its layer's.</summary>
        internal Color GetVisibleColor() => color ?? Layer?.Color ?? Color.Gray;

        public bool IsVisible(IAppearanceContext context) => (visible ?? true) && (Layer == null || Layer.IsVisible);

        public void SetVisibility(IAppearanceContext context, bool? isVisible)
        {
            visible = isVisible;
        }

        /// <summary>Applies a transform to the body's shape.</summary>
        public void Transform(Matrix trans)
        {
            shape.Transform(trans);
        }

        /// <summary>The shape was changed in place (moved, or by a modelling operation).</summary>
        internal void ShapeChanged(Body body)
        {
            if (body != shape)
                return;
            SetShape(body);
            doc.Touch();
        }

        internal override void OnDeleted()
        {
            Parent.bodies.Remove(this);
        }

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DesignBodyGeneral(this, context);
    }

    public class DesignFace : DocObject, IDesignFace
    {
        internal DesignFace(DesignBody body, Face shape)
        {
            ParentMaster = body; doc = body.Document; Shape = shape;
        }

        public Face Shape { get; }
        ITrimmedSurface IHasTrimmedSurface.Shape => Shape;
        DesignFace IDesignFace.Master => this;
        public new DesignBody Parent => (DesignBody)ParentMaster;
        IDesignBody IDesignFace.Parent => Parent;
        public double Area => Shape.Area;
        public ICollection<IDesignEdge> Edges => Parent.EdgeMasters.Where(e => Shape.Edges.Contains(e.Shape)).Cast<IDesignEdge>().ToList();
        public ICollection<IDesignFace> AdjacentFaces => Parent.FaceMasters.Where(f => Shape.AdjacentFaces.Contains(f.Shape)).Cast<IDesignFace>().ToList();

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DesignFaceGeneral(this, context);
    }

    public class DesignEdge : DocObject, IDesignEdge
    {
        internal DesignEdge(DesignBody body, Edge shape)
        {
            ParentMaster = body; doc = body.Document; Shape = shape;
        }

        public Edge Shape { get; }
        ITrimmedCurve IHasTrimmedCurve.Shape => Shape;
        DesignEdge IDesignEdge.Master => this;
        public new DesignBody Parent => (DesignBody)ParentMaster;
        IDesignBody IDesignEdge.Parent => Parent;
        public ICollection<IDesignFace> Faces => Parent.FaceMasters.Where(f => Shape.faces.Contains(f.Shape)).Cast<IDesignFace>().ToList();
        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DesignEdgeGeneral(this, context);
    }

    public class DesignCurve : DocObject, IDesignCurve
    {
        DesignCurve(DocObject parent, ITrimmedCurve shape)
        {
            ParentMaster = parent; doc = parent.Document; Shape = shape;
            Layer = doc.DefaultLayer;
        }

        public static DesignCurve Create(IDesignCurveParent parent, ITrimmedCurve shape)
        {
            var owner = (DocObject)((IDocObject)parent).Master;
            // a curve given in the parent occurrence's coordinates is stored in the master's
            ITrimmedCurve local = parent.TransformToMaster.IsIdentity ? shape : Segment(shape).CreateTransformedCopy(parent.TransformToMaster);
            var c = new DesignCurve(owner, local);
            if (owner is DatumPlane plane)
                plane.Annotations.Add(c);
            else
                ((Part)owner).annotations.Add(c);
            owner.Document.Touch();
            return c;
        }

        static CurveSegment Segment(ITrimmedCurve c) => c as CurveSegment ?? CurveSegment.Create(c.Geometry, c.Bounds);

        public ITrimmedCurve Shape { get; set; }
        public Layer Layer { get; set; }
        public string Name { get; set; }
        public DesignCurve Master => this;

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DesignCurveGeneral(this, context);
    }

    public class DesignBodyGeneral : DocObjectGeneral, IDesignBody
    {
        internal DesignBodyGeneral(DesignBody master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        Body shape; Body shapeOf; Matrix shapeAt; int shapeVersion;
        public new DesignBody Master { get; }
        public new IPart Parent => (IPart)base.Parent;
        public string Name => Master.Name;
        public Layer Layer => Master.Layer;

        /// <summary>The master's shape placed in world coordinates.</summary>
        public Body Shape
        {
            get
            {
                Matrix m = ToWorld;
                if (shape == null || shapeOf != Master.Shape || shapeVersion != Master.Shape.version || !(shapeAt * m.Inverse).IsIdentity)
                {
                    shape = Master.Shape.CreateTransformed(m);
                    shapeOf = Master.Shape; shapeAt = m; shapeVersion = Master.Shape.version;
                }
                return shape;
            }
        }

        public ICollection<IDesignFace> Faces => Master.FaceMasters.Select(f => (IDesignFace)f.In(Context)).ToList();
        public ICollection<IDesignEdge> Edges => Master.EdgeMasters.Select(e => (IDesignEdge)e.In(Context)).ToList();
        public MassProperties MassProperties => Shape.MassProperties;

        /// <summary>Transforms the master body by the transform seen in world coordinates.</summary>
        public void Transform(Matrix trans)
        {
            Master.Transform(TransformToMaster * trans * ToWorld);
        }
        public bool IsVisible(IAppearanceContext context) => Master.IsVisible(context);
        public void SetVisibility(IAppearanceContext context, bool? isVisible) => Master.SetVisibility(context, isVisible);
        internal int IndexOf(Face f) => Master.Shape.faceList.IndexOf(f);
    }

    public class DesignFaceGeneral : DocObjectGeneral, IDesignFace
    {
        internal DesignFaceGeneral(DesignFace master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new DesignFace Master { get; }
        public new IDesignBody Parent => (IDesignBody)base.Parent;
        DesignBodyGeneral Body => (DesignBodyGeneral)Master.Parent.In(Context);
        public Face Shape => Body.Shape.faceList[Master.Parent.Shape.faceList.IndexOf(Master.Shape)];
        ITrimmedSurface IHasTrimmedSurface.Shape => Shape;
        public double Area => Master.Area;
        public ICollection<IDesignEdge> Edges => Master.Edges.Select(e => (IDesignEdge)((DocObject)e).In(Context)).ToList();
        public ICollection<IDesignFace> AdjacentFaces => Master.AdjacentFaces.Select(f => (IDesignFace)((DocObject)f).In(Context)).ToList();
    }

    public class DesignEdgeGeneral : DocObjectGeneral, IDesignEdge
    {
        internal DesignEdgeGeneral(DesignEdge master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new DesignEdge Master { get; }
        public new IDesignBody Parent => (IDesignBody)base.Parent;
        DesignBodyGeneral Body => (DesignBodyGeneral)Master.Parent.In(Context);
        public Edge Shape => Body.Shape.Edges.ElementAt(Master.Parent.Shape.Edges.ToList().IndexOf(Master.Shape));
        ITrimmedCurve IHasTrimmedCurve.Shape => Shape;
        public ICollection<IDesignFace> Faces => Master.Faces.Select(f => (IDesignFace)((DocObject)f).In(Context)).ToList();
    }

    public class DesignCurveGeneral : DocObjectGeneral, IDesignCurve
    {
        internal DesignCurveGeneral(DesignCurve master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
        }

        public new DesignCurve Master { get; }
        public Layer Layer => Master.Layer;

        public ITrimmedCurve Shape
        {
            get => Segment().CreateTransformedCopy(ToWorld);
            set => Master.Shape = ((CurveSegment)(value as CurveSegment ?? CurveSegment.Create(value.Geometry, value.Bounds))).CreateTransformedCopy(TransformToMaster);
        }

        CurveSegment Segment() => Master.Shape as CurveSegment ?? CurveSegment.Create(Master.Shape.Geometry, Master.Shape.Bounds);
    }
}
