// Stand-in for the CAD host's document model (SpaceClaim.Api.V22), written from the add-in's
// calls only. Masters (Part, Component, DesignBody, ...) live in one in-memory model; occurrences
// (the *General classes) walk it through the component tree and its placements, so that a body
// seen through a placed component has its shape in world coordinates.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    public interface IDeletable
    {
        void Delete();
        bool IsDeleted { get; }
    }

    public interface IDocObject
    {
        IDocObject Parent { get; }
        IDocObject Master { get; }
        Document Document { get; }
        /// <summary>Maps this occurrence's (world) coordinates to its master's coordinates.</summary>
        Matrix TransformToMaster { get; }
        /// <summary>The top master this object belongs to: its part, or its drawing sheet.</summary>
        DocObject Root { get; }
        T GetAncestor<T>() where T : class, IDocObject;
        ICollection<T> GetDescendants<T>() where T : class, IDocObject;
        ICollection<T> GetChildren<T>() where T : class, IDocObject;
    }

    /// <summary>Walks and wraps the model: the shared part of masters and occurrences.</summary>
    public abstract class DocObjectBase : IDocObject, IDeletable, IAppearanceContext
    {
        internal abstract DocObject MasterObject { get; }
        /// <summary>The component occurrence this object is seen through (null: its own part).</summary>
        internal abstract ComponentGeneral Context { get; }

        public abstract IDocObject Parent { get; }
        IDocObject IDocObject.Master => MasterObject;
        public Document Document => MasterObject.doc;
        public virtual bool IsDeleted => MasterObject.IsDeleted || (Context != null && Context.IsDeleted);
        internal Matrix ToWorld => Context == null ? Matrix.Identity : Context.ContentTransform;
        public Matrix TransformToMaster => ToWorld.Inverse;
        public DocObject Root => MasterObject.RootMaster;

        public virtual void Delete()
        {
            MasterObject.Delete();
        }

        public T GetAncestor<T>() where T : class, IDocObject
        {
            for (IDocObject o = this; o != null; o = o.Parent)
            {
                if (o is T t)
                    return t;
                // a component of the main part, seen from the main part, is the component itself
                if (o is ComponentGeneral g && g.Context == null && g.Master is T m)
                    return m;
            }
            return null;
        }

        public ICollection<T> GetChildren<T>() where T : class, IDocObject
        {
            return MasterObject.ChildMasters.Where(c => !c.IsDeleted).Select(c => c.In(Context)).OfType<T>().ToList();
        }

        public ICollection<T> GetDescendants<T>() where T : class, IDocObject
        {
            var result = new List<T>();
            var stack = new Stack<IDocObject>();
            foreach (IDocObject c in Children().Reverse())
                stack.Push(c);
            while (stack.Count > 0)
            {
                IDocObject o = stack.Pop();
                if (o is T t)
                    result.Add(t);
                foreach (IDocObject c in ((DocObjectBase)o).Children().Reverse())
                    stack.Push(c);
            }
            return result;
        }

        internal virtual IEnumerable<IDocObject> Children()
        {
            return MasterObject.ChildMasters.Where(c => !c.IsDeleted).Select(c => c.In(Context));
        }

    }

    internal interface IHasName
    {
        string Name { get; }
    }

    /// <summary>A master object of the model.</summary>
    public abstract class DocObject : DocObjectBase
    {
        bool deleted;
        internal DocObject ParentMaster;
        internal Document doc;
        internal override DocObject MasterObject => this;
        internal override ComponentGeneral Context => null;
        public override IDocObject Parent => ParentMaster;
        public override bool IsDeleted => deleted || (ParentMaster != null && ParentMaster.IsDeleted);
        internal virtual IEnumerable<DocObject> ChildMasters => Enumerable.Empty<DocObject>();

        public override void Delete()
        {
            if (deleted)
                return;
            deleted = true;
            OnDeleted();
            doc?.Touch();
        }

        /// <summary>Takes the object off its owner's list; by default the annotations of its part
        /// or of its annotation owner (datum plane, drawing sheet).</summary>
        internal virtual void OnDeleted()
        {
            if (ParentMaster is Part part)
                part.annotations.Remove(this);
            else if (ParentMaster is IAnnotationParentMaster owner)
                owner.Annotations.Remove(this);
        }

        /// <summary>This master as seen through a component occurrence.</summary>
        internal IDocObject In(ComponentGeneral context)
        {
            if (context == null)
                return this;
            return context.Wrap(this);
        }

        internal virtual DocObjectGeneral CreateGeneral(ComponentGeneral context) => new DocObjectGeneral(this, context);

        internal DocObject RootMaster => ParentMaster == null ? this : ParentMaster.RootMaster;

        internal Color? color;
        public virtual Color? GetColor(IAppearanceContext context) => color;

        public virtual void SetColor(IAppearanceContext context, Color? value)
        {
            color = value;
        }
    }

    /// <summary>An occurrence of a master seen through a component.</summary>
    public class DocObjectGeneral : DocObjectBase
    {
        internal DocObjectGeneral(DocObject master, ComponentGeneral context)
        {
            master_ = master; context_ = context;
        }

        readonly DocObject master_;
        readonly ComponentGeneral context_;
        internal override DocObject MasterObject => master_;
        internal override ComponentGeneral Context => context_;

        public override IDocObject Parent
        {
            get
            {
                DocObject p = master_.ParentMaster;
                if (p == null || context_ == null)
                    return p;
                // the top of the context is the component's content part
                if (p == context_.Template)
                    return context_.Content;
                return p.In(context_);
            }
        }
    }
}
