using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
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

        protected SheetWorks_v25r1 AddIn { get; private set; }

        /// <summary>Loads the add-in as the host does.</summary>
        protected virtual void LoadAddIn()
        {
            AddIn = new SheetWorks_v25r1();
            AddIn.Connect();
            AddIn.Initialize();
        }

        /// <summary>A database made from src/Schema.sql (copied beside the add-in), with rows
        /// inserted as parameters: a table, its columns and their values.</summary>
        protected string Database(params (string Table, string Columns, object[] Values)[] rows)
        {
            string path = Path.Combine(Folder, "sheet.db");
            using (var db = new System.Data.SQLite.SQLiteConnection("Data Source=" + path))
            {
                db.Open();
                using (var schema = db.CreateCommand())
                {
                    schema.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
                    schema.ExecuteNonQuery();
                }
                foreach (var row in rows)
                    using (var insert = db.CreateCommand())
                    {
                        var names = row.Values.Select((v, i) => "@p" + i).ToList();
                        insert.CommandText = "INSERT INTO " + row.Table + " (" + row.Columns + ") VALUES (" + string.Join(", ", names) + ")";
                        for (int i = 0; i < names.Count; i++)
                            insert.Parameters.AddWithValue(names[i], row.Values[i]);
                        insert.ExecuteNonQuery();
                    }
            }
            return path;
        }

        /// <summary>Starts a new session with the add-in in database mode, on the given database.</summary>
        protected void LoadAddInWithDatabase(string databasePath)
        {
            Session.Reset();
            Settings.Default.checkBoxActiveDataBase = true;
            Settings.Default.textBoxDataBase = databasePath;
            LoadAddIn();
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

        /// <summary>An L-shaped bracket with a sharp fold (no bend radius), profile in XY extruded
        /// along Z: a leg a along X (outer face y = 0), a leg b along Y (outer face x = 0), wall t,
        /// length l.</summary>
        protected static Body SharpBracket(double a, double b, double t, double l)
        {
            var p = new[] { Point.Create(0, 0, 0), Point.Create(a, 0, 0), Point.Create(a, t, 0), Point.Create(t, t, 0), Point.Create(t, b, 0), Point.Create(0, b, 0) };
            var curves = Enumerable.Range(0, 6).Select(i => (ITrimmedCurve)CurveSegment.Create(p[i], p[(i + 1) % 6])).ToList();
            return Body.ExtrudeProfile(new Profile(Plane.PlaneXY, curves), l);
        }

        /// <summary>A plate 5 mm thick bent up at 90° round a 5 mm inner radius: flanges of 150 and
        /// 60 mm, 100 mm wide. A chamfer cuts the free end of the long flange, so that one side of
        /// it is the largest face.</summary>
        protected static Body BentPlate(double chamfer = 0)
        {
            const double t = 0.005, r = 0.005, a = 0.15, h = 0.06;
            Point P(double x, double z) => Point.Create(x, 0, z);
            Frame axis = Frame.Create(P(a, r + t), Direction.DirX, Direction.DirZ);
            var profile = new ITrimmedCurve[]
            {
                CurveSegment.Create(P(0, 0), P(a, 0)),
                CurveSegment.Create(Circle.Create(axis, r + t), Interval.Create(-Math.PI / 2, 0)),
                CurveSegment.Create(P(a + r + t, r + t), P(a + r + t, h)), CurveSegment.Create(P(a + r + t, h), P(a + r, h)),
                CurveSegment.Create(P(a + r, h), P(a + r, r + t)),
                CurveSegment.Create(Circle.Create(axis, r), Interval.Create(-Math.PI / 2, 0)),
                CurveSegment.Create(P(a, t), P(chamfer, t)), CurveSegment.Create(P(chamfer, t), P(0, 0)),
            };
            return Body.ExtrudeProfile(new Profile(Plane.Create(Frame.Create(Point.Origin, Direction.DirX, Direction.DirZ)), profile), 0.1);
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

        protected static void Select(params IDocObject[] objects) => Window.ActiveWindow.ActiveContext.Selection = objects;

        protected static void InCulture(string name, Action action)
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try { action(); }
            finally { CultureInfo.CurrentCulture = old; }
        }

        /// <summary>Runs an action and answers the modal dialogs it opens, in turn: a message box
        /// with the next DialogResult, a file dialog with the next file name (a string); when the
        /// answers run out, OK. Returns the text each dialog showed (a message box's message, a
        /// file dialog's title).</summary>
        protected static List<string> Answering(Action action, params object[] answers)
        {
            var shown = new List<string>();
            var queue = new Queue<object>(answers);
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (form == null)
                    return;
                object answer = queue.Count > 0 ? queue.Dequeue() : DialogResult.OK;
                var owner = form.GetType().GetField("owner", flags)?.GetValue(form) as FileDialog;
                if (owner != null)
                {
                    shown.Add(form.Text);
                    if (answer is string file)
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(owner)).Text = file;
                        ((Button)form.AcceptButton).PerformClick();
                        return;
                    }
                    form.DialogResult = DialogResult.Cancel;
                    form.Close();
                    return;
                }
                shown.Add(form.GetType().GetField("msgbox_text", flags)?.GetValue(form) as string ?? form.Text);
                form.DialogResult = (DialogResult)answer;
                form.Close();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        /// <summary>An open (modeless) form of the add-in.</summary>
        protected static T OpenForm<T>() where T : Form => System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault();
    }
}
