// Stand-in for the CAD host's document model (SpaceClaim.Api.V22): parts, components, design
// bodies, faces, edges, curves and their occurrences. Written from the add-in's calls only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    public enum PartType
    {
        // A plain design part.
        Normal = 0,
        // Folded sheet metal.
        SheetMetal = 1,
        // The flat pattern of a sheet-metal part.
        FlatPattern = 2,
        Group = 3, Cast = 4, Open = 5, Presentation = 6, Empty = 7, LayerFace = 8, Tube = 9, PSBody = 10, NoBodies = 11, None = 12, Sketch = 13
    }

    public interface IPart : IDocObject, IDesignCurveParent, IDeletable
    {
        new Part Master { get; }
        new IComponent Parent { get; }
        string Name { get; }
        string DisplayName { get; }
        PartType Type { get; }
        bool IsEmpty { get; }
        ICollection<IComponent> Components { get; }
        ICollection<IDesignBody> Bodies { get; }
        ICollection<IDatumPlane> DatumPlanes { get; }
        ICollection<IDesignCurve> Curves { get; }
        ICollection<ICoordinateSystem> CoordinateSystems { get; }
    }

    public interface IComponent : IDocObject, IDeletable
    {
        new Component Master { get; }
        IPart Content { get; }
        string Name { get; }
        string DisplayName { get; }
        Matrix Placement { get; }
        ICollection<IComponent> Components { get; }
    }

    public interface IHasMassProperties
    {
        MassProperties MassProperties { get; }
    }

    public interface IHasVisibility : IDocObject
    {
        bool IsVisible(IAppearanceContext context);
        void SetVisibility(IAppearanceContext context, bool? isVisible);
    }

    public interface IAppearanceContext
    {
    }

    public interface IHasColor
    {
        Color? GetColor(IAppearanceContext context);
        void SetColor(IAppearanceContext context, Color? color);
    }

    public interface IDesignBody : IDocObject, IHasVisibility, IDeletable, IHasMassProperties
    {
        new DesignBody Master { get; }
        new IPart Parent { get; }
        string Name { get; }
        Body Shape { get; }
        Layer Layer { get; }
        ICollection<IDesignFace> Faces { get; }
        ICollection<IDesignEdge> Edges { get; }
        void Transform(Matrix trans);
    }

    public interface IHasTrimmedSurface
    {
        ITrimmedSurface Shape { get; }
    }

    public interface IHasArea
    {
        double Area { get; }
    }

    public interface IDesignFace : IDocObject, IHasArea, IHasTrimmedSurface
    {
        new DesignFace Master { get; }
        new IDesignBody Parent { get; }
        new Face Shape { get; }
        ICollection<IDesignEdge> Edges { get; }
        ICollection<IDesignFace> AdjacentFaces { get; }
    }

    public interface IHasTrimmedCurve
    {
        ITrimmedCurve Shape { get; }
    }

    public interface IDesignEdge : IDocObject, IHasTrimmedCurve
    {
        new DesignEdge Master { get; }
        new IDesignBody Parent { get; }
        new Edge Shape { get; }
        ICollection<IDesignFace> Faces { get; }
    }

    public interface IDesignCurve : IDocObject, IHasTrimmedCurve
    {
        new DesignCurve Master { get; }
        new ITrimmedCurve Shape { get; set; }
        Layer Layer { get; }
    }

    public interface IDesignCurveParent : IDocObject
    {
    }

    public partial class Part : DocObject, IPart, IDesignCurveParent, IHasName
    {
        Part(Document document, string name)
        {
            doc = document; Name = name;
            CustomProperties = new CustomPropertyDictionary(this);
        }

        internal readonly List<Component> components = new List<Component>();
        internal readonly List<DesignBody> bodies = new List<DesignBody>();
        internal readonly List<DocObject> annotations = new List<DocObject>();

        public static Part Create(Document document, string name)
        {
            var part = new Part(document, name);
            document.parts.Add(part);
            document.Touch();
            return part;
        }

        public string Name { get; set; }
        public string DisplayName => Name;
        public PartType Type { get; internal set; }
        public IDictionary<string, CustomPartProperty> CustomProperties { get; }
        public DocumentMaterial Material { get; set; }
        public SheetMetalAspect SheetMetal { get; internal set; }
        public FlatPatternAspect FlatPattern { get; internal set; }
        /// <summary>Whether sheet-metal rules are held while the body is edited.</summary>
        public bool IsSheetMetalSuspended { get; set; }
        Part IPart.Master => this;
        IComponent IPart.Parent => null;
        public override IDocObject Parent => null;
        public ICollection<Component> Components => components.Where(c => !c.IsDeleted).ToList();
        public ICollection<DesignBody> Bodies => bodies.Where(b => !b.IsDeleted).ToList();
        public ICollection<DatumPlane> DatumPlanes => annotations.OfType<DatumPlane>().Where(d => !d.IsDeleted).ToList();
        public ICollection<DesignCurve> Curves => annotations.OfType<DesignCurve>().Where(d => !d.IsDeleted).ToList();
        public ICollection<CoordinateSystem> CoordinateSystems => annotations.OfType<CoordinateSystem>().Where(d => !d.IsDeleted).ToList();
        /// <summary>A part with no bodies and no components.</summary>
        public bool IsEmpty => Bodies.Count == 0 && Components.Count == 0;
        ICollection<IComponent> IPart.Components => Components.Cast<IComponent>().ToList();
        ICollection<IDesignBody> IPart.Bodies => Bodies.Cast<IDesignBody>().ToList();
        ICollection<IDatumPlane> IPart.DatumPlanes => DatumPlanes.Cast<IDatumPlane>().ToList();
        ICollection<IDesignCurve> IPart.Curves => Curves.Cast<IDesignCurve>().ToList();
        ICollection<ICoordinateSystem> IPart.CoordinateSystems => CoordinateSystems.Cast<ICoordinateSystem>().ToList();
        internal override IEnumerable<DocObject> ChildMasters => components.Cast<DocObject>().Concat(bodies).Concat(annotations).Concat(SheetMetal?.bends ?? Enumerable.Empty<DocObject>()).Concat(SheetMetal?.forms ?? Enumerable.Empty<DocObject>());

        internal override void OnDeleted()
        {
            doc.parts.Remove(this);
        }
    }

    public class Component : DocObject, IComponent, IHasName
    {
        Component(Part parent, Part template)
        {
            ParentMaster = parent; doc = parent.Document; Template = template;
        }

        internal ComponentGeneral rootGeneral;
        internal readonly Dictionary<DocObject, DocObjectGeneral> cache = new Dictionary<DocObject, DocObjectGeneral>();

        public static Component Create(Part parent, Part template)
        {
            var c = new Component(parent, template);
            parent.components.Add(c);
            parent.Document.Touch();
            return c;
        }

        public Part Template { get; internal set; }
        /// <summary>Maps the template's coordinates into the parent part.</summary>
        public Matrix Placement { get; set; } = Matrix.Identity;
        string name;

        /// <summary>The component's own name; its template's name until one is given.</summary>
        public string Name
        {
            get => name ?? Template.Name;
            set { name = value; Document.Touch(); }
        }

        public string DisplayName => Name;
        public new Part Parent => (Part)ParentMaster;
        public ICollection<IComponent> Components => Content.Components;

        /// <summary>Moves the component: the transform is applied after its placement.</summary>
        public void Transform(Matrix trans)
        {
            Placement = trans * Placement;
            Document.Touch();
        }
        Component IComponent.Master => this;
        public IPart Content => Wrap(null).Content;
        internal override IEnumerable<DocObject> ChildMasters => Enumerable.Empty<DocObject>();

        internal override IEnumerable<IDocObject> Children()
        {
            return new IDocObject[] { Wrap(null).Content };
        }

        internal ComponentGeneral Wrap(ComponentGeneral context)
        {
            if (context == null)
                return rootGeneral ?? (rootGeneral = new ComponentGeneral(this, null));
            return (ComponentGeneral)context.Wrap(this);
        }

        internal override DocObjectGeneral CreateGeneral(ComponentGeneral context) => new ComponentGeneral(this, context);

        internal override void OnDeleted()
        {
            Parent.components.Remove(this);
        }

        /// <summary>Replaces the template, keeping the placement.</summary>
        public void ReplaceTemplate(Part template)
        {
            Template = template;
            Document.Touch();
        }
    }

    /// <summary>A component seen through its parent components. Its own content part is reached
    /// through Content, whose children are seen through this occurrence.</summary>
    public class ComponentGeneral : DocObjectGeneral, IComponent
    {
        internal ComponentGeneral(Component master, ComponentGeneral context) : base(master, context)
        {
            Master = master;
            content = new PartGeneral(this);
        }

        readonly PartGeneral content;
        public new Component Master { get; }
        internal Part Template => Master.Template;
        public IPart Content => content;
        public string Name => Master.Name;
        public string DisplayName => Master.DisplayName;
        public Matrix Placement => Master.Placement;
        public ICollection<IComponent> Components => content.Components;
        /// <summary>Maps the content part's coordinates to world.</summary>
        internal Matrix ContentTransform => ToWorld * Master.Placement;
        readonly Dictionary<DocObject, DocObjectGeneral> cache = new Dictionary<DocObject, DocObjectGeneral>();

        internal IDocObject Wrap(DocObject master)
        {
            if (master is Part p && p == Template)
                return content;
            if (!cache.TryGetValue(master, out DocObjectGeneral g))
            {
                g = master.CreateGeneral(this);
                cache[master] = g;
            }
            return g;
        }

        internal override IEnumerable<IDocObject> Children()
        {
            return new IDocObject[] { content };
        }
    }

    /// <summary>The content part of a component occurrence.</summary>
    public class PartGeneral : DocObjectBase, IPart
    {
        internal PartGeneral(ComponentGeneral component)
        {
            this.component = component;
        }

        readonly ComponentGeneral component;
        internal override DocObject MasterObject => component.Template;
        internal override ComponentGeneral Context => component;
        public Part Master => component.Template;
        public override IDocObject Parent => component;
        IComponent IPart.Parent => component;
        public string Name => Master.Name;
        public string DisplayName => Master.DisplayName;
        public PartType Type => Master.Type;
        public bool IsEmpty => Master.IsEmpty;
        public override bool IsDeleted => component.IsDeleted;
        public override void Delete() => component.Delete();
        public ICollection<IComponent> Components => Master.components.Where(c => !c.IsDeleted).Select(c => (IComponent)component.Wrap(c)).ToList();
        public ICollection<IDesignBody> Bodies => Master.bodies.Where(c => !c.IsDeleted).Select(c => (IDesignBody)component.Wrap(c)).ToList();
        public ICollection<IDatumPlane> DatumPlanes => Master.DatumPlanes.Select(c => (IDatumPlane)component.Wrap(c)).ToList();
        public ICollection<IDesignCurve> Curves => Master.Curves.Select(c => (IDesignCurve)component.Wrap(c)).ToList();
        public ICollection<ICoordinateSystem> CoordinateSystems => Master.CoordinateSystems.Select(c => (ICoordinateSystem)component.Wrap(c)).ToList();
        internal override IEnumerable<IDocObject> Children() => Master.ChildMasters.Where(c => !c.IsDeleted).Select(c => c.In(component));
    }
}
