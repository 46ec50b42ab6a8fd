/*
 * Finds sheet-metal components whose flat pattern is too narrow for the minimum bend length, and
 * lists them in a form. OnExecute first deletes existing flat-pattern components and the "done"
 * markers under the active part. It then handles the master of each sheet-metal component once: it
 * records the bend count, looks up a minimum bend length in an SQLite database by bend table or
 * else by thickness, and unfolds the single body from a blue face or from the largest face. It
 * then opens each resulting flat pattern and compares the UV spans of its largest face with that
 * length. Each hit adds a CompToCheck row; with no hits, a message is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using scfill = SpaceClaim.Api.V22.Graphics.Filled;
using sctube = SpaceClaim.Api.V22.Graphics.Tubes;
using SpaceClaim.Api.V22.Graphics;
using System.Data.SQLite;
using System.IO;
using System.Data;
using System.Globalization;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class shortbend_assemblyCapsule : CommandCapsule
    {
        public new const string CommandName = "SheetWorks_v25r1.shortbend_assembly";
        public shortbend_assemblyCapsule()
            : base(CommandName, Resources.shortbend_assemblyText, Resources.ShortBend, Resources.shortbend_assemblyHint)
        {
        }
        static ICollection<IComponent> SelectedComponents
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                return new IComponent[0];
            }
        }
        static ICollection<IPart> SelectedParts
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IPart>();
                return new IPart[0];
            }
        }

        private static void GatherBodies(IPart part, List<IDesignBody> allBodies)
        {
            allBodies.AddRange(part.Bodies);
            foreach (IComponent child in part.Components)
                GatherBodies(child.Content, allBodies);
        }

        private static PartType partType
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.ActivePart.Type;
                return PartType.Normal;
            }
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        // Enabled or not ?

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int lic = LexActivator.IsLicenseGenuine();
                int trial = LexActivator.IsTrialGenuine();

                if (lic == LexStatusCodes.LA_OK || trial == LexStatusCodes.LA_OK)
                {
                    // Besides a genuine license or trial, the document must hold at least one
                    // design body anywhere under its main part.
                    command.IsEnabled = window != null && window.Document.MainPart.GetDescendants<IDesignBody>().Count != 0;
                }
            }
            catch (LexActivatorException)
            { }
        }


        // Command execution
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Solid;
            Document document = window.Document;
            IPart rootpart = window.ActiveContext.ActivePart;
            // Collects the components to report; this list becomes the grid's data source at the
            // end.
            List<CompToCheck> List = new List<CompToCheck>();

            ICollection<IPart> result = rootpart.GetDescendants<IPart>();
            foreach (IPart part in result)
            {
                String name = part.Master.Name;
                if (part.Type.Equals(PartType.FlatPattern))
                {
                    // Deleting each flat pattern's parent component clears the flat patterns
                    // before the unfold below creates new ones.
                    part.Parent.Delete();
                }
            }
            // Delete CustomProperties done
            ICollection<IComponent> resultcomp = rootpart.GetDescendants<IComponent>();
            foreach (IComponent components in resultcomp)
            {
                // The markers are cleared first so that every master is processed again on this
                // run.
                if (components.Content.Master.CustomProperties.ContainsKey("done"))
                {                    
                    components.Content.Master.CustomProperties["done"].Delete();
                }
            }

            foreach (IComponent comp in resultcomp)
            {
                // Several components can share one master. The marker created below means only the
                // first of them is processed, and later ones are skipped.
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    continue;
                }
                if (comp.Content.Type == PartType.SheetMetal)
                {
                    // The bend count is read from the master's sheet-metal data and stored as a
                    // number before the part is opened.
                    double iBendQty = comp.Content.Master.SheetMetal.Bends.Count;

                    if (comp.Content.Master.CustomProperties.ContainsKey("bend_qty"))
                    {
                        comp.Content.Master.CustomProperties["bend_qty"].Value = iBendQty;
                    }
                    else
                    {
                        CustomPartProperty.Create(comp.Content.Master, "bend_qty", iBendQty);
                    }
                    // Created without a check, because the test above ensures no marker exists
                    // yet.
                    CustomPartProperty.Create(comp.Content.Master, "done", "ok");
      
                    // The master is opened in its own window and read back through ActiveWindow,
                    // which relies on that new window being the active one.
                    Window.Create(comp.Content.Master, true);
                    Window windowPart = Window.ActiveWindow;
                    IPart part = windowPart.ActiveContext.ActivePart;
                    double minbendlengthtemp = 0;
          
                    // Lookup order: rows for the part's bend table come first. The thickness table
                    // is used only when that gave no value or a zero.
                    if (!string.IsNullOrEmpty(part.Master.SheetMetal.BendTable))
                    {
                        string bendtableID = (string)part.Master.SheetMetal.BendTable;
                        SQLiteConnection database = new SQLiteConnection("Data Source=" + SpaceClaim.Api.V22.Examples.Properties.Settings.Default.textBoxDataBase);
                        database.Open();
                        SQLiteDataAdapter reader = new SQLiteDataAdapter("SELECT * FROM MiniBendLengthTable", database);
                        System.Data.DataSet ds = new System.Data.DataSet();
                        ds = new System.Data.DataSet();
                        reader.Fill(ds, "infos");
                        // Single quotes are doubled for DataTable.Select expression syntax, so an
                        // ID a'b becomes the literal 'a''b'.
                        string a = "bendtableID = '" + bendtableID.Replace("'", "''") + "'";
                        string b = "minibendlength";

                        DataRow[] CodeReferenceeRows;
                        DataTable table = ds.Tables[0];

                        // Matching rows are sorted ascending by minibendlength, and each row
                        // overwrites the result, so the column at index 1 of the last row is kept.
                        // No match leaves 0.
                        CodeReferenceeRows = table.Select(a, b);
                        for (int j = 0; j < CodeReferenceeRows.Length; j++)
                        {
                            minbendlengthtemp = double.Parse((CodeReferenceeRows[j][1]).ToString());
                        }
                    }
                    if (minbendlengthtemp == 0)
                    {
                        // Thickness is given in metres and turned into millimetres to match
                        // epaisseurID as text; for example, 0.0015 m gives "1.5". The text is
                        // rounded to 15 significant digits and always uses a decimal point.
                        string epaisseur = (part.Master.SheetMetal.Thickness * 1000).ToString("G15", CultureInfo.InvariantCulture);
                        // A second connection to the same database file serves the thickness
                        // lookup.
                        SQLiteConnection database = new SQLiteConnection("Data Source=" + SpaceClaim.Api.V22.Examples.Properties.Settings.Default.textBoxDataBase);
                        database.Open();
                        SQLiteDataAdapter reader = new SQLiteDataAdapter("SELECT * FROM MiniBendLengthFactorK", database);
                        System.Data.DataSet ds = new System.Data.DataSet();
                        ds = new System.Data.DataSet();
                        reader.Fill(ds, "infos");
                        // The match is textual, so the database value must be written the same
                        // way, for example "1.5" rather than "1.50".
                        string a = "epaisseurID = '" + epaisseur + "'";
                        string b = "minibendlength";

                        DataRow[] CodeReferenceeRows;
                        DataTable table = ds.Tables[0];

                        CodeReferenceeRows = table.Select(a, b);
                        for (int i = 0; i < CodeReferenceeRows.Length; i++)
                        {
                            minbendlengthtemp = double.Parse((CodeReferenceeRows[i][1]).ToString());
                        }
                    }


                    ICollection<IDesignBody> bodies = part.Bodies;

                    // A multi-body part is reported and skipped without unfolding.
                    if (bodies.Count > 1)
                    {
                        MessageBox.Show(Resources.MessageMultiBodyText);
                        continue;
                    }

                    DesignFace designfaceunfold = null;

                    foreach (IDesignBody body in bodies)
                    {
                        ICollection<IDesignFace> faces = body.Faces;

                        foreach (IDesignFace f in faces)
                        {
                            Color? color = f.Master.GetColor(null);
                            // The last face coloured Color.Blue becomes the fixed face for
                            // unfolding. Uncoloured faces return null and are passed over.
                            if (color != null && (color ?? Color.Blue) == Color.Blue)
                            {
                                designfaceunfold = f.Master;
                            }
                        }
                        // Without a blue face, the largest face is selected and then read back
                        // from the selection, so the user also sees which face was used.
                        if (designfaceunfold == null)
                        {
                            // Select biggest face - For screen only
                            double maxSurface = 0;
                            IDesignFace planusing = null;
                            ICollection<IDocObject> ListeBorneDeSelect = new List<IDocObject>();

                            foreach (IDesignFace frectangle in faces)
                            {
                                double surface = frectangle.Area;
                                if (surface > maxSurface)
                                {
                                    ListeBorneDeSelect.Clear();
                                    planusing = frectangle;
                                    maxSurface = surface;
                                    ListeBorneDeSelect.Add(frectangle);
                                }
                            }
                            if (ListeBorneDeSelect.Count > 0)
                                Window.ActiveWindow.ActiveContext.Selection = ListeBorneDeSelect;
                            DesignFace facerectangle = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                            designfaceunfold = facerectangle;
                        }
                        // Unfold is called on the sheet metal of the body's parent master, with
                        // the chosen face as the fixed face.
                        var parent = body.Parent;
                        // surligner et dépacker
                        var designunfold = parent.Master.SheetMetal.Unfold(designfaceunfold);
                    }


                    // Every descendant part is opened in its own window. Only flat patterns are
                    // measured, and any other part shows a message.
                    ICollection<IPart> parts = part.GetDescendants<IPart>();
                    
                    foreach (IPart p in parts)
                    {
                        

                        Window.Create(p.Master, true);
                        Window windowunfold = Window.ActiveWindow;
                        Window.ActiveWindow.ActiveContext.Selection = null;

                        if (p.Type == PartType.FlatPattern)
                        {
                            List<IDesignBody> allBodies = new List<IDesignBody>();
                            GatherBodies(p.Master, allBodies);
                            List<SpaceClaim.Api.V22.Modeler.Body> moins2mm2 = new List<SpaceClaim.Api.V22.Modeler.Body>();
                            foreach (IDesignBody databody in allBodies)
                            {
                                // Bodies whose name equals Resources.MessagePliText are left out
                                // of the size check.
                                if( databody.Master.Name == Resources.MessagePliText )
                                {
                                    continue;

                                }

                                SpaceClaim.Api.V22.Modeler.Body temp = databody.Master.Shape;

                                ICollection<SpaceClaim.Api.V22.Modeler.Face> facesdeDepliequelconque = temp.Faces;
                                double maxSurfaceplandedepli = 0;
                                SpaceClaim.Api.V22.Modeler.Face planuse = null;
                                foreach (SpaceClaim.Api.V22.Modeler.Face fdepli in facesdeDepliequelconque)
                                {
                                    if (fdepli.Area > maxSurfaceplandedepli)
                                    {
                                        planuse = fdepli;
                                        maxSurfaceplandedepli = fdepli.Area;
                                    }
                                }
                                // The parameter-space box of the largest face gives its extent in
                                // U and V; these are compared with the converted minimum below.
                                double x2 = planuse.BoxUV.RangeU.Span;
                                double y2 = planuse.BoxUV.RangeV.Span;
                               
                                // The minimum is in millimetres and converted to metres: 6 mm
                                // gives 0.006, so a span of 0.005 flags the component. The else-if
                                // adds one row per body, even when both spans are short.
                                if (x2 <= minbendlengthtemp*0.001)
                                {                                    
                                    List.Add(new CompToCheck { CompSpaceClaim = comp.Content.Master,
                                    Name = comp.Content.Master.Name});
                                }
                                else if (y2 <= minbendlengthtemp * 0.001)
                                {                                    
                                    List.Add(new CompToCheck
                                    {
                                        CompSpaceClaim = comp.Content.Master,
                                        Name = comp.Content.Master.Name
                                    });
                                }
                            }
                            // The flat-pattern window is closed once its bodies are measured.
                            windowunfold.Close();
                        }
                        else
                        {
                            MessageBox.Show("Cette pièce n'est pas un déplié");
                        }
                    }
                    // Closes the master's window after all its descendant parts are handled.
                    windowPart.Close();  
                }
            }
            
            if (List.Count > 0)
            {
                // Shows the results non-modally and binds the list to the grid found by name. The
                // CompSpaceClaim column, which holds the part object, is hidden so that only names
                // show.
                FormCheck form2 = new FormCheck();
                form2.Show();
                DataGridView t2 = (DataGridView)form2.Controls.Find("dataGridView1", true)[0];
                t2.DataSource = List;
                t2.Columns["CompSpaceClaim"].Visible = false;
            }
            if (List.Count == 0)
            {
                // When no short flange was found, only a message is shown.
                MessageBox.Show(Resources.MessageMiniBendLength);
            }
        } 
    }
}
