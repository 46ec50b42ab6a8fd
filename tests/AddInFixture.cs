using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Loads the add-in into a new session of the host stand-in, with default options,
    /// and builds small models.</summary>
    public abstract class AddInTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "addin-tests-" + Guid.NewGuid().ToString("N"));

        protected AddInTest()
        {
            Directory.CreateDirectory(Folder);
            Settings.Default.Reset();
            Session.Reset();
            LoadAddIn();
        }

        /// <summary>Creates and initialises the add-in's capsules as its Initialize does.</summary>
        protected virtual void LoadAddIn()
        {
            // until the add-in class builds: every capsule but those of the database mode
            var databaseOnly = new[] { "MaterialOptionsCapsule", "VautoCapsule", "shortbend_assemblyCapsule" };
            var types = typeof(Settings).Assembly.GetTypes()
                .Where(t => typeof(CommandCapsule).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && !databaseOnly.Contains(t.Name));
            foreach (Type t in types)
                ((CommandCapsule)Activator.CreateInstance(t, true)).Initialize();
        }

        public void Dispose()
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Session.Reset();
            Settings.Default.Reset();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>A new document shown in the active window.</summary>
        protected static Document NewDocument()
        {
            Document doc = Document.Create();
            Window.Create(doc.MainPart, true);
            return doc;
        }

        /// <summary>A box body: size in metres, its corner at the origin, then moved by offset.</summary>
        protected static Body Box(double x, double y, double z, Vector offset = default(Vector))
        {
            var profile = new RectangleProfile(Plane.PlaneXY, x, y, PointUV.Create(x / 2, y / 2), 0);
            Body body = Body.ExtrudeProfile(profile, z);
            body.Transform(Matrix.CreateTranslation(offset));
            return body;
        }

        /// <summary>A part holding one body, placed as a component of the parent part.</summary>
        protected static Component AddPart(Part parent, string name, Body shape, Matrix placement = default(Matrix))
        {
            Part part = Part.Create(parent.Document, name);
            DesignBody.Create(part, name, shape);
            Component c = Component.Create(parent, part);
            if (placement != default(Matrix))
                c.Placement = placement;
            return c;
        }

        protected static void Run(string commandId) => SpaceClaim.Api.V22.Command.Execute(commandId);
    }
}
