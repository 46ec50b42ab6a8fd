/*
 * Measures a flat-pattern part and writes the results into its custom properties. OnUpdate enables
 * the command only when the license or trial is genuine, a window is open and the active part is a
 * flat pattern. OnExecute runs a script from the add-in folder, then unites copies of every body
 * in the active part and its subcomponents into one body. From that body's largest face it stores
 * the perimeter, the loop count and the sheet size, plus the bend count of the folded part. When
 * the active part is not a flat pattern, it only shows a message in the installed UI language.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry.Primitives;
using scfill = SpaceClaim.Api.V22.Graphics.Filled;
using sctube = SpaceClaim.Api.V22.Graphics.Tubes;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Graphics;

using System.Data.SQLite;
using System.IO;
using System.Windows.Forms.VisualStyles;
using System.Numerics;
using Body = SpaceClaim.Api.V22.Modeler.Body;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using System.Globalization;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using Brushes = System.Drawing.Brushes;
using Cryptlex;
using System.Security.Cryptography;
using ExecutionContext = SpaceClaim.Api.V22.ExecutionContext;
using File = System.IO.File;
using Path = System.IO.Path;

namespace SpaceClaim.Api.V22.Examples
{
    class perimeter_unfoldCapsule : CommandCapsule
    {
        public new const string CommandName = "SheetWorks_v25r1.perimeter_unfold";
        public perimeter_unfoldCapsule()
            : base(CommandName, Resources.perimeter_unfoldCommandText, Resources.perimeter_unfold, Resources.perimeter_unfoldCommandHint)
        {
        }
        /// <summary>
        /// Returns the selected components of the active window, or an empty array when no window
        /// is open.
        /// </summary>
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
        /// <summary>
        /// Same pattern as above for selected parts.
        /// </summary>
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

        /// <summary>
        /// Works depth-first: the part's own bodies are appended before those of each child
        /// component's content, and it recurses to any depth.
        /// </summary>
        private static void GatherBodies(IPart part, List<IDesignBody> allBodies)
        {
            allBodies.AddRange(part.Bodies);
            foreach (IComponent child in part.Components)
                GatherBodies(child.Content, allBodies);
        }

        /// <summary>
        /// Returns the type of the active part, or Normal when no window is open, so OnUpdate then
        /// sees a type that is not a flat pattern.
        /// </summary>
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
                    // Both an open window and a flat-pattern active part are required; any other
                    // part leaves the command disabled.
                    command.IsEnabled = (window != null) && (partType == PartType.FlatPattern);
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
            IPart part = window.ActiveContext.ActivePart;
            Part RootPart = document.MainPart;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;

            String sResult = "";

            // Picks the message by language: French and Italian get their own text, and any other
            // language gets English. The & between the two inequality tests is a non-short-circuit
            // AND on bools, which gives the same result as && here.
            if (ci.ThreeLetterWindowsLanguageName == "FRA")
            {
                sResult = "Cette pièce n'est pas un déplié";
            }
            if (ci.ThreeLetterWindowsLanguageName != "FRA" & ci.ThreeLetterWindowsLanguageName != "ITA")
            {
                sResult = "This part is not a flatpattern";
            }
            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                sResult = "Questa parte non è un modello piatto";
            }

            // Only flat patterns are measured; for any other part, the prepared message is shown.
            if (part.Type == PartType.FlatPattern)
            {
                string m_executable_folder = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
 
                string m_addin_folder = "SheetWorks_v25r1";
           
                string m_curDir = m_executable_folder + m_addin_folder + @"\zh-Hans\";

                string script = "perimeter_assembly.scscript";
                // The script path is built from the fixed add-in folder plus a culture subfolder,
                // and the script runs before any body is read.
                global::PythonRunner.RunPythonFile(Path.Combine(m_curDir, script));

                List<IDesignBody> allBodies = new List<IDesignBody>();
                GatherBodies(part, allBodies);
                List<Body> moins2mm = new List<Body>();
                foreach (IDesignBody databody in allBodies)
                {  
                    // Each shape is passed through Copy, and these copies, not the design bodies'
                    // shapes, are what gets united below.
                    Body temp = databody.Master.Shape;

                    Body clone = temp.Copy();

                    moins2mm.Add(clone);
                }

                // J'incrément ma liste avec le nombre d'item dedant
                int count = moins2mm.Count;

                // _L_Course est la liste ou les séparer travail par body
                List<Body> _L_Course = new List<Body>();
                // The first copy is the base of the union. Indexing element 0 requires that at
                // least one body was gathered.
                Body firstbody = moins2mm[0];

                foreach (Body temp2 in moins2mm)
                {
                    // The reference comparison skips only the base body itself, so every other
                    // copy is merged into it.
                    if (temp2 == firstbody) // debut sans explication mais pour la premiere place sert de point de départ
                    {
                        continue;
                    }


                    _L_Course.Add(temp2);
                }
               
                

                // Pour ma premiere place je la fusionne avec tous les items dans _L_Course
                firstbody.Unite(_L_Course);

                // je met par defaut maxSurface à 0 
                double maxSurface = 0;

                Face facerectangle = null;

                //  je prend toutes les surfaces de pli de firstbody et je recupere le plus gros present
                ICollection<Face> faces = firstbody.Faces;

                // Strict > keeps the first face found when several faces share the largest area.
                // If the body has no faces, facerectangle stays null.
                foreach (Face f in faces)
                {
                    if (f.Area > maxSurface)
                    {
                        facerectangle = f;
                        maxSurface = f.Area;
                    }
                }


                // je selectionne tous les contours de la surface rectangle

                ICollection<Loop> ill = facerectangle.Loops;

                // Lengths come in metres and are stored in millimetres to one decimal; for
                // example, a perimeter of 1.23456 m becomes 1234.6.
                double perimetremm = Math.Round((facerectangle.Perimeter * 1000), 1);

                // The bounding box is taken in world axes (identity matrix), so each size is the
                // face's extent along X, Y and Z.
                double sizeXmm = Math.Round((facerectangle.GetBoundingBox(Matrix.Identity).Size.X * 1000), 1);
                double sizeYmm = Math.Round((facerectangle.GetBoundingBox(Matrix.Identity).Size.Y * 1000), 1);
                double sizeZmm = Math.Round((facerectangle.GetBoundingBox(Matrix.Identity).Size.Z * 1000), 1);

                List<double> sizetab = new List<double>();
                sizetab.Add(sizeXmm);
                sizetab.Add(sizeYmm);
                sizetab.Add(sizeZmm);

                // The sizes are sorted ascending. For a face lying in an axis plane, the smallest
                // size is about zero; sizes 0, 250 and 1000 mm give a sheet value of "1000x250".
                sizetab.Sort();


                // Each property is updated when it exists and created otherwise, so running the
                // command again overwrites the earlier values.
                if (part.Master.CustomProperties.ContainsKey("perimeter"))
                {
                    part.Master.CustomProperties["perimeter"].Value = perimetremm;
                }
                else
                {
                    CustomPartProperty.Create(part.Master, "perimeter", perimetremm);
                }
                if (part.Master.CustomProperties.ContainsKey("decoupe"))
                {
                    // The loop count is stored as text; for example, a face with an outer boundary
                    // and two holes has three loops and gives "3".
                    part.Master.CustomProperties["decoupe"].Value = ill.Count.ToString();
                }
                else
                {
                    CustomPartProperty.Create(part.Master, "decoupe", ill.Count.ToString());
                }
                if (part.Master.CustomProperties.ContainsKey("sheet"))
                {
                    // The sheet size is written as the largest extent by the middle extent.
                    // ToString uses the current culture's decimal separator.
                    part.Master.CustomProperties["sheet"].Value = sizetab[2].ToString() + "x" + sizetab[1].ToString();

                }
                else
                {
                    CustomPartProperty.Create(part.Master, "sheet", sizetab[2].ToString() + "x" + sizetab[1].ToString());
                }

                // Bends are counted on the sheet-metal part this flat pattern was made from, not
                // on the flat geometry. The count is stored as a number.
                double iBendQty = part.Master.FlatPattern.FoldedPart.SheetMetal.Bends.Count;

                if (part.Master.CustomProperties.ContainsKey("bend_qty"))
                {
                    part.Master.CustomProperties["bend_qty"].Value = iBendQty;
                }
                else
                {
                    CustomPartProperty.Create(part.Master, "bend_qty", iBendQty);
                }

            }
            else
            {
                // Shows the language-dependent text prepared above.
                MessageBox.Show(sResult);
            }



        }





    }

}
