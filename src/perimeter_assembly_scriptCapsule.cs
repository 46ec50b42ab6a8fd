/*
 * Reads sheet-metal figures for each single-body component under the active part and stores them
 * as custom properties on that component's master part. OnUpdate enables the command only when the
 * licensing library reports a genuine license or trial and a window is open. OnExecute clears old
 * "done" marks, opens each eligible master in its own window, and unfolds its body from its
 * largest face. For each sheet-metal part it then runs helper scripts from a fixed add-in folder.
 * It reads the results back from datum-plane notes and from a text file in that folder, and writes
 * them as "perimeter", "decoupe", "bend_qty" and "sheet" properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Scripting;
using System.Threading;
using SpaceClaim.Api.V22.Unsupported;
using System.Globalization;
using Cryptlex;




namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command button for the perimeter tool; text, image and hint come from the add-in resources.
    /// </summary>
    class perimeter_assembly_scriptCapsule : CommandCapsule
    {
        public perimeter_assembly_scriptCapsule()
            : base(
                CommandName,
                Properties.Resources.perimeter_assemblyCommandText,
                Properties.Resources.perimeter_assembly,
                Properties.Resources.perimeter_assemblyCommandHint)
        {
        }

        /// <summary>
        /// Identifier under which the command is registered and looked up.
        /// </summary>
        public const string CommandName = "EvleNia.perimeter_assembly_script";

        /// <summary>
        /// The command starts disabled; OnUpdate is what turns it on once the license check passes.
        /// </summary>
        protected override void OnInitialize(SpaceClaim.Api.V22.Command command)
        {

            //Initially nothing is done
            command.IsEnabled = false;

        }
        protected override void OnUpdate(SpaceClaim.Api.V22.Command command)
        {

            Window activeWindow = Window.ActiveWindow;
            // Disabled by default, so any path that does not reach the enabling line, including a
            // thrown licensing exception, leaves the button off.
            command.IsEnabled = false;

            try
            {
                //Set the product data before other methods
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
          
            // Product data and product id must be set before the genuine checks below can be
            // asked.
            LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
            
           
                // Both checks return a status code, where 0 is the value the code treats as valid.
                int H = LexActivator.IsLicenseGenuine();
                int TrialGenuineStatus = LexActivator.IsTrialGenuine();

                // Either a valid license or a valid trial is enough; with neither, the command
                // stays disabled.
                if (H == 0 | TrialGenuineStatus == 0)
                {   
                    command.IsEnabled = activeWindow != null;
                }



            }
            catch (LexActivatorException)
            {
                

            }
           
            
            

        }

       
        /// <summary>
        /// Runs in the active window, switched to solid mode first, over every component below the
        /// active part.
        /// </summary>
        protected override void OnExecute(SpaceClaim.Api.V22.Command command, ExecutionContext context, Rectangle buttonRect)
        {   
            Window win = Window.ActiveWindow;

            //check if view is direct
            win.InteractionMode = InteractionMode.Solid;

            //call doc
            Document doc_view = win.Document;
            IPart thePart = win.ActiveContext.ActivePart;
            // Runs another command of the same add-in before any part is processed.
            Command.Execute("EvleNia.SuppressUnfold");

            //clear previous marks
            ICollection<IComponent> components = thePart.GetDescendants<IComponent>();
            
            // First pass: removes the "done" mark left by an earlier run, so every master is
            // eligible again.
            foreach (IComponent comp in components)
            {

                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    comp.Content.Master.CustomProperties["done"].Delete();
                }


            }

            // Second pass: the "done" mark is set on the master as soon as it is processed, so a
            // later component using the same master is skipped here.
            foreach (IComponent comp in components)
            {

                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    continue;
                }

                //do not iterate occurences
                if (comp.Content.Master.CustomProperties.ContainsKey("Occ"))
                {
                    // Components whose master carries an "Occ" property are passed over entirely.
                    continue;
                }

                //selection filter
                if (comp.Content.Type == PartType.PSBody)
                {
                    
                    // prop
                    CustomPartProperty.Create(comp.Content.Master, "done", "ok");

                    //Creates a window showing the given part.

                    Window.Create(comp.Content.Master, true);

                    //open part window
                    Window doc = Window.ActiveWindow;

                    // The new window is now the active one, so its active part is the component's
                    // master.
                    IPart thePartComp = doc.ActiveContext.ActivePart;


                    // if body > 1 -> isssue
                    ICollection<IDesignBody> MasterBodiesComp = thePartComp.Bodies;
                    // Only single-body masters are handled; with two or more bodies the component
                    // is skipped after a message.
                    if (MasterBodiesComp.Count > 1)
                    {

                        MessageBox.Show("les fichiers multi - corps ne sont pas prise en compte par l'outil Périmètre");

                        continue;
                    }

                    //unfolding part
                    foreach (IDesignBody designbody in MasterBodiesComp)
                    {
                        ICollection<IDesignFace> faces = designbody.Faces;
                        double maxArea = 0.0;
                        // The largest face is found with a strict "greater than", so on equal
                        // areas the first face met is kept.
                        IDesignFace maxFace;
                        ICollection<IDocObject> facesIfMaxArea = new List<IDocObject>();


                        //get faces

                        foreach (IDesignFace faceSurface in faces)
                        {
                            double Area = faceSurface.Area;
                            if (Area > maxArea)
                            {
                                facesIfMaxArea.Clear();
                                maxFace = faceSurface;
                                maxArea = Area;
                                facesIfMaxArea.Add(faceSurface);
                            }
                        }

                        // The face is passed to Unfold through the selection; SingleSelection
                        // reads it back as a DesignFace.
                        if (facesIfMaxArea.Count > 0) Window.ActiveWindow.ActiveContext.Selection = facesIfMaxArea;
                        DesignFace myFace = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                        DesignFace face = myFace;

                 
                        //Create sheet metal part from a face o maxarea
                        IPart designBody = designbody.Parent;

                        // Unfolds the master's sheet-metal body using the largest face as the
                        // fixed face.
                        IDocObject unfolded = designBody.Master.SheetMetal.Unfold(face);

                    }

                    //gather part in branch

                    ICollection<IPart> parts = thePartComp.GetDescendants<IPart>();
                    // Each part gathered below the opened master gets its own window, and its
                    // selection is cleared before any script runs.
                    foreach (IPart part in parts)
                    {
                        //creates a new window
                        Window.Create(part.Master, true);
                        Window win1 = Window.ActiveWindow;
                        Window.ActiveWindow.ActiveContext.Selection = null;

                        if (part.Type == PartType.SheetMetal)
                        {
                            //Script part
                            //script path walking
                            string path1 = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
                            string path2 = @"EvleNia";
                            string path3 = @"\zh-Hans\";
                            string path = path1 + path2 + path3;
                            //add reference   
                            string scriptPath = "perimeter_assembly.scscript";

                            // Runs the perimeter script against the part in the newly active
                            // window, from the add-in's folder.
                            PythonRunner.RunPythonFile(Path.Combine(path, scriptPath));

                            ICollection<IDesignBody> bodies_design = Window.ActiveWindow.ActiveContext.ActivePart.Bodies;

                            //perimeter and quantity values
                            IDesignBody firstBody = null;
                            // The loop ends holding the last body of the collection, which is the
                            // one measured below.
                            foreach (IDesignBody design in bodies_design)
                            {
                                firstBody = design;
                            }

                            ICollection<IDesignFace> designFaces = firstBody.Faces;
                            double maxAreaforScript = 0.0;
                            IDesignFace designFace = null;
                            //find deisng face

                            foreach (IDesignFace sub in designFaces)
                            {
                                // Largest face of that body; its edges and perimeter give the cut
                                // outline.
                                if (sub.Area > maxAreaforScript)
                                {
                                    designFace = sub;
                                    maxAreaforScript = sub.Area;
                                }
                            }

                            //using surface shape
                            ICollection<IDesignEdge> designEdges = designFace.Edges;

                            List<IDocObject> physicalEntities = new List<IDocObject> { };

                            foreach (IDesignEdge sub in designEdges)
                            {
                                ITrimmedCurve shape = sub.Shape;

                                // Each edge of the face is copied as a design curve into the
                                // active document's main part, so the next script can work on a
                                // selection of curves.
                                DesignCurve curve = DesignCurve.Create(Window.ActiveWindow.Document.MainPart, shape);
                                physicalEntities.Add(curve);


                            }

                            //select curves to script quantity

                            Window.ActiveWindow.ActiveContext.Selection = physicalEntities;

                            string scriptPath1 = "script_nb_decoupe.scscript";

                            // The cutting-count script runs on the selected curves; afterwards the
                            // curves are removed unless already deleted.
                            PythonRunner.RunPythonFile(Path.Combine(path, scriptPath1));

                            foreach (IDocObject created in physicalEntities)
                            {
                                DesignCurve createdCurve = created as DesignCurve;
                                if (createdCurve != null && !createdCurve.IsDeleted)
                                {
                                    createdCurve.Delete();
                                }
                            }

                            // Closing this window makes another window active, and the datum
                            // planes and notes below are read from that window's active part.
                            Window.ActiveWindow.Close();

                            string filePath = "temp_qty_decoupe.txt";
                            // Cutting quantity read as raw text from the add-in folder and stored
                            // unchanged as "decoupe".
                            string txtLines = File.ReadAllText(Path.Combine(path, filePath));

                            ICollection<IDatumPlane> datumPlanes = Window.ActiveWindow.ActiveContext.ActivePart.DatumPlanes;

                            IDatumPlane datumPlane = null;
                            // The loop ends holding the last datum plane, whose notes are read
                            // below.
                            foreach (IDatumPlane datum in datumPlanes)
                            {
                                datumPlane = datum;
                            }

                            //depending of language
                            CultureInfo culture = CultureInfo.InstalledUICulture;

                            Layer layer = null;
                            //add notes id any
                            if (culture.ThreeLetterWindowsLanguageName == "ITA")
                            {
                                layer = part.Master.Document.GetLayer("Quota");
                            }
                            // Italian UI uses the "Quota" layer; French and every other language
                            // use "Dimension".
                            if (culture.ThreeLetterWindowsLanguageName != "FRA" && culture.ThreeLetterWindowsLanguageName != "ITA")
                            {
                                layer = part.Master.Document.GetLayer("Dimension"); 
                            }
                            if (culture.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                layer = part.Master.Document.GetLayer("Dimension");
                            }

                            ICollection<INote> notes = datumPlane.Notes;
                            List<string> tableNotesList = new List<string>();
                            List<double> tableNotesListDouble = new List<double>();

                            foreach (INote note in notes)
                            {
                                // Only notes on the chosen layer are kept, in the order the datum
                                // plane returns them.
                                if (note.Master.Layer == layer)
                                {
                                    tableNotesList.Add(note.Text);
                                }
                            }

                            //rid of string the m
                            tableNotesList[0] = tableNotesList[0].TrimEnd('m');
                            // The first two notes are taken as the sheet sizes; a trailing "m" is
                            // stripped before parsing with the current culture.
                            tableNotesList[1] = tableNotesList[1].TrimEnd('m');

                            //convert to double same bodies
                            tableNotesListDouble.Clear();

                            // The first value is rounded to one decimal place, the second is kept
                            // as read.
                            tableNotesListDouble.Add(Math.Round(Convert.ToDouble(tableNotesList[0]), 1));
                            tableNotesListDouble.Add(Convert.ToDouble(tableNotesList[1]));

                            // Sorted ascending, so x is the larger size and y the smaller; for
                            // example 1250.0 and 2500 give "2500 x 1250".
                            tableNotesListDouble.Sort();


                            var x = tableNotesListDouble[1].ToString();

                            var y = tableNotesListDouble[0].ToString();


                            //List needed for design tables
                            List<double> design_interMediate = new List<double>();
                            // Perimeter of the largest face times 1000, rounded to a whole number;
                            // 1.23456 becomes 1235.
                            double perimetreValue = Math.Round(designFace.Shape.Perimeter * 1000, 0);

                            //Add perimeter properties
                            if (comp.Content.Master.CustomProperties.ContainsKey("perimeter"))
                            {
                                // Each property is updated in place when present and created
                                // otherwise, so repeated runs overwrite rather than duplicate.
                                comp.Content.Master.CustomProperties["perimeter"].Value = perimetreValue;
                            }
                            else
                            {
                                CustomPartProperty.Create(comp.Content.Master, "perimeter", perimetreValue);
                            }


                            //add decoupe qty to properties
                            if (comp.Content.Master.CustomProperties.ContainsKey("decoupe"))
                            {
                                comp.Content.Master.CustomProperties["decoupe"].Value = txtLines;
                            }
                            else
                            {
                                CustomPartProperty.Create(comp.Content.Master, "decoupe", txtLines);
                            }

                            //bends qty add in properties

                            double bendValue = comp.Content.Master.SheetMetal.Bends.Count;

                            //add bend qty to properties
                            if (comp.Content.Master.CustomProperties.ContainsKey("bend_qty"))
                            {
                                // Bend count of the component's master sheet-metal data, stored as
                                // a number.
                                comp.Content.Master.CustomProperties["bend_qty"].Value = bendValue;
                            }
                            else
                            {
                                CustomPartProperty.Create(comp.Content.Master, "bend_qty", bendValue);
                            }

                            if (comp.Content.Master.CustomProperties.ContainsKey("sheet"))
                            {
                                // Stored as text, larger dimension first.
                                comp.Content.Master.CustomProperties["sheet"].Value = x + " x " + y;
                            }
                            else
                            {
                                CustomPartProperty.Create(comp.Content.Master, "sheet", x + " x " + y);
                            }

                            //close sub
                            win1.Close();

                        }
                        else
                        {
                            // Reached for any gathered part that is not sheet metal; the part's
                            // window is left open.
                            MessageBox.Show("Cette pièce n'est pas un déplié");
                        }


                    }

                    //Close child Window
                    doc.Close();
                }
            }

        }

        /// <summary>
        /// Components selected in the active window, or an empty array when no window is open.
        /// </summary>
        private static ICollection<IComponent> SelectedComponents
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                {
                    return win.ActiveContext.GetSelection<IComponent>();
                }
                return new IComponent[0];
            }
        }

        /// <summary>
        /// Parts selected in the active window, or an empty array when no window is open.
        /// </summary>
        private static ICollection<IPart> SelectedParts
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                {
                    return win.ActiveContext.GetSelection<IPart>();
                }
                return new IPart[0];
            }
        }

        /// <summary>
        /// Depth-first: adds the part's own bodies, then recurses into each child component's
        /// content, appending everything to the caller's list.
        /// </summary>
        private static void GatherBodies(IPart part, List<IDesignBody> allBodies)
        {
            allBodies.AddRange(part.Bodies);
            foreach (IComponent child in part.Components)
                GatherBodies(child.Content, allBodies);
        }

        /// <summary>
        /// Type of the active part, or NoBodies when no window is open.
        /// </summary>
        private static PartType partType
        {
            get
            {
                Window win = Window.ActiveWindow;
                if (win != null)
                {
                    return win.ActiveContext.ActivePart.Type;
                }
                return PartType.NoBodies;
            }
        }


    }

}
