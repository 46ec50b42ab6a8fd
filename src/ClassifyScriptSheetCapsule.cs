/*
 * Adds a SpaceClaim command that sorts the active document's design bodies onto the layers "tube",
 * "sheet", "divers" and "multi", and is enabled when a LexActivator license or trial check passes.
 * ClassifyTube first moves the bodies of components that have several bodies, or that also have
 * sub-components, to "multi" and resets all colours. It then settles each body from its part tag,
 * sheet-metal type, current layer, volume or largest-face type. The remaining bodies are measured,
 * partly through scripted selections on the shared active selection, and matched against fixed
 * size tables. Planar matches write "classification" and "ProfilName" on the part master, and the
 * loop reads these back to skip tagged parts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Examples;

using Cryptlex;
using System.Collections;

using System.Data.SQLite;
using Dapper;

using System.Globalization;
using SpaceClaim.Serialization;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The CommandCapsule base hosts the command: the host calls OnUpdate to set the enabled state
    /// and OnExecute when the user runs it. All classification methods are static, so nothing is
    /// kept between runs except what is written into the document: layers, body colours and custom
    /// properties on part masters.
    /// </summary>
    class ClassifyScriptSheetCapsule : CommandCapsule
    {
        /// <summary>
        /// Command id. The constructor passes the same text as a literal instead of using this
        /// constant, so the two must be changed together. The RemoveEmptyLayer command run at the
        /// end of ClassifyTube uses the same prefix.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ClassifyScriptSheet";

        /// <summary>
        /// Registers the command under its id, with its label, image and hint taken from the
        /// resource file. No other state is set up, so a new capsule instance carries nothing from
        /// earlier runs.
        /// </summary>
        public ClassifyScriptSheetCapsule()
            : base("SheetWorks_v25r1.ClassifyScriptSheet", Properties.Resources.ClassifySheetText, Properties.Resources.Classify, Properties.Resources.ClassifySheetHint)
        {
        }

        /// <summary>
        /// Gate for the command's enabled state. It is recomputed on every update, starts from
        /// disabled, and becomes enabled only when one of the two LexActivator status calls reports
        /// success.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disabling first means that a LexActivatorException, which the empty catch swallows,
            // leaves the command off instead of keeping the enabled state from the previous
            // update.
            command.IsEnabled = false;
            // Only LexActivatorException is caught here. Any other exception type thrown by the
            // license calls passes on to the code that invoked OnUpdate.
            try
            {
                // The product data and id are set before each status query, on every update, so
                // that the following calls read the status of this product. The LA_USER flag
                // passed with the id selects the user-scope permission of the library.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                
                // Both calls return LexActivator status codes, where 0 is LA_OK. They run one
                // after the other on every update, whatever the first one returns.
                int IsLicenseGenuine = LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = LexActivator.IsTrialGenuine();
                // The non-short-circuit | evaluates both comparisons. The command is enabled when
                // either status is 0. For example, a non-zero license status combined with a trial
                // status of 0 still enables it, and two non-zero statuses leave it disabled.
                if (IsLicenseGenuine == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }

        }
        /// <summary>
        /// Entry point when the user runs the command. The execution context and button rectangle
        /// are not consulted: the whole main part of the active document is classified, whatever is
        /// selected at the time.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // ClassifyTube reads Window.ActiveWindow many times without checking it. This early
            // return is the only guard, so the method must not be called from elsewhere without an
            // active window.
            if (Window.ActiveWindow == null)
                return;
            // The current selection is overwritten while ClassifyTube runs, because the scripted
            // face queries work through the active selection.
            ClassifyTube();
        }

        /// <summary>
        /// Classifies in two passes over the main part's tree. The first pass goes over components
        /// and marks multi-body cases. The second goes over bodies and decides one layer per body,
        /// ending each iteration with continue as soon as the layer is known. Layers, colours, the
        /// active selection and part custom properties are all changed in place, so running it
        /// twice reads the first run's results back.
        /// </summary>
        static void ClassifyTube()
        {
            // The window, the main part and the document all come from the same active window. The
            // document is used for the layer lookups and creation, and the main part is the root
            // for both descendant walks.
            Window activeWnd = Window.ActiveWindow;
            Part part = Window.ActiveWindow.Document.MainPart;
            Document oDoc = Window.ActiveWindow.Document;

            // GetLayer returns null when no layer has that name, and the tests below then create
            // it. The names matter further down too: the body loop compares Layer.Name with
            // "multi", "sheet" and "tube" as strings, so renaming a layer here requires changing
            // those comparisons as well.
            Layer layerTube = oDoc.GetLayer("tube");
            Layer layerSheet = oDoc.GetLayer("sheet");
            Layer layerDivers = oDoc.GetLayer("divers");
            Layer layerMulti = oDoc.GetLayer("multi");

            // The sheet and tube colours come from user settings. The sheet colour is also applied
            // directly to sheet bodies with SetColor later, so sheet bodies carry it as their own
            // colour after the reset further down. The divers colour is fixed in code.
            System.Drawing.Color cTextSheet = Properties.Settings.Default.CB_color_sheetText;
            System.Drawing.Color cTextTube = Properties.Settings.Default.CB_color_tubeText;
            // These colours only matter when a layer has to be created. A layer that already
            // exists keeps whatever colour it has, even if the settings have changed since.
            System.Drawing.Color cTextDivers = Color.FromArgb(255, 175, 143, 175);
            
            // A missing tube layer is created with the tube colour from settings. Creation happens
            // before any body is visited, so every later assignment can rely on the four layer
            // variables being non-null.
            if (layerTube == null)
            {
                layerTube = Layer.Create(oDoc, "tube", cTextTube);
            }

            // Whichever value the setting checkBox_color_cut holds, the same Layer.Create call
            // runs. A missing sheet layer therefore always gets cTextSheet.
            if (layerSheet == null)
            {
                if (Properties.Settings.Default.checkBox_color_cut.Equals(true))
                {
                    layerSheet = Layer.Create(oDoc, "sheet", cTextSheet);
                }

                if (Properties.Settings.Default.checkBox_color_cut.Equals(false))
                {
                    layerSheet = Layer.Create(oDoc, "sheet", cTextSheet);
                }    
            }

            // divers receives every body that is not settled as tube, sheet or multi: bodies that
            // are too small, have a curved largest face, fail a measurement precondition, or match
            // no table entry.
            if (layerDivers == null)
            {
                cTextDivers = Color.FromArgb(255, 175, 143, 175);
                layerDivers = Layer.Create(oDoc, "divers", cTextDivers);
            }

            // The multi layer is created with a fixed colour. It collects bodies flagged in the
            // first pass, and the body loop skips bodies on this layer without measuring them,
            // unless the part is sheet metal.
            if (layerMulti == null)
            {
                layerMulti = Layer.Create(oDoc, "multi", Color.FromArgb(255, 143, 175, 143));
            }

            // First pass. It visits every component below the main part and marks multi-body cases
            // before any body is classified, so that the body loop can recognise those bodies by
            // their layer name alone.
            ICollection<IComponent> iComponents = part.GetDescendants<IComponent>();
            Boolean control = false;
            foreach (IComponent child in iComponents)
            {
                // Two collections per component: Components are the component's sub-components,
                // and Content.Bodies are the bodies held by its own part. Either being non-trivial
                // can put the bodies on multi.
                ICollection<IComponent> iChild = child.Components;
                ICollection<IDesignBody> desBodies1 = child.Content.Bodies;
                // A component whose part holds no bodies, such as a pure assembly node, has
                // nothing to mark and is skipped, even if it has sub-components.
                if (desBodies1.Count == 0)
                {
                    continue; //continue sur le prochain IComponent
                }

                // Example: a component whose part holds 3 bodies sets control and moves all 3 to
                // multi. A component with 1 body and no sub-components is left alone here and
                // handled by the body loop.
                if (desBodies1.Count > 1)
                {
                    // control records that at least one multi case exists. It is read only after
                    // the body loop, where it triggers the warning message and the early return
                    // that skips the final clean-up.
                    control = true;
                    foreach (IDesignBody a in desBodies1)
                    {
                        // The layer is set on the master body, so every occurrence of the same
                        // part sees it, including occurrences in components this loop has not
                        // reached yet.
                        a.Master.Layer = layerMulti;
                    }
                }
                // Count is already at least 1 here, because empty components were skipped, so this
                // test depends on sub-components alone: one body plus any child component is
                // enough. When the previous test has already fired, the same bodies are simply set
                // to multi again.
                if (desBodies1.Count >= 1 & iChild.Count != 0)
                {
                    control = true;
                    foreach (IDesignBody a in desBodies1)
                    {
                        a.Master.Layer = layerMulti;
                    }
                }
            }

            // Second pass list: every design body in the tree, including bodies inside components.
            // This list drives the colour reset and the main classification loop.
            ICollection<IDesignBody> desBodies = part.GetDescendants<IDesignBody>();

            //Create a selection
            List<IDocObject> selection = new List<IDocObject>();

            // Colours are cleared on every body before classification. A colour applied by an
            // earlier run, such as the sheet colour, does not survive unless this run applies it
            // again.
            foreach (var b in desBodies)
            {
                b.Master.SetColor(null, null); // Return to default color        
            }

            // Main loop. The order of the tests below is the priority order: part tag and
            // sheet-metal type first, then the existing layer name, then volume, then the type of
            // the largest face, and last the measured size tables. The first test that decides
            // ends the iteration with continue.
            foreach (IDesignBody mybody in desBodies)
            {
                // selection is reused across bodies and must contain only the current body,
                // because its first element is later made the single selection that the
                // FilterMaxArea script works on.
                selection.Clear();
                // myPart is set in one of the two type-name blocks. For a body that matches
                // neither runtime type name, it stays null and is not read again.
                IPart myPart = null;
                //1) traiter tous les tubes qui ont des congés
                //**********************************************
                if (mybody.GetType().Name == "DesignBodyGeneral") //only the tube
                {
                    // The part is found through the owning component's content, and the tag and
                    // type tests read its master. They therefore apply to all bodies of that part
                    // and to every occurrence of it.
                    myPart = mybody.GetAncestor<IComponent>().Content.Master;
                    //-->Pour résoudre le problème de calque sur les tubes découpés
                    if (myPart.Master.CustomProperties.ContainsKey("classification"))
                    {
                        // A part tagged "tube" by AddPropertyTube, either on an earlier run or by
                        // an earlier occurrence in this run, is not measured again: all of its
                        // bodies go straight to tube. A part tagged "sheet" does not take this
                        // shortcut and is measured again.
                        if (myPart.Master.CustomProperties["classification"].Value.ToString() == "tube")
                        {
                            // Every body of the tagged part is moved, not just the current one.
                            // Small or unrelated bodies of that part therefore also land on tube,
                            // even ones the volume test would have sent to divers.
                            ICollection<IDesignBody> desBodies2 = myPart.GetDescendants<IDesignBody>();
                            foreach (IDesignBody one in desBodies2)
                            {
                                one.Master.Layer = layerTube;
                            }
                            // Skipping here also skips the multi test below, so a tagged part's
                            // bodies leave multi and go to tube even when the first pass flagged
                            // its component.
                            continue;
                        }
                    }

                    // Sheet-metal parts have all their bodies moved to sheet, and there is no
                    // continue. The current body then reaches the layer-name tests below, finds
                    // "sheet" and is coloured there. Because the multi test comes afterwards, this
                    // overrides a multi mark from the first pass.
                    if (myPart.Master.Type == PartType.SheetMetal)
                    {
                        ICollection<IDesignBody> desBodies2 = myPart.GetDescendants<IDesignBody>();
                        foreach (IDesignBody one in desBodies2)
                        {
                            one.Master.Layer = layerSheet;
                        }
                    }

                    // Bodies marked in the first pass stay on multi and are never measured. Unlike
                    // the block for DesignBody below, a "tube" layer name alone does not end the
                    // checks here; only the part tag does, so such bodies fall through to
                    // measurement.
                    if (mybody.Master.Layer.Name == "multi")
                    {
                        continue;
                    }
                    // A body already on sheet, either from the sheet-metal step just above or from
                    // a previous run, is reassigned and given the sheet colour again, since the
                    // colour reset before the loop removed it.
                    if (mybody.Master.Layer.Name == "sheet")
                    {
                        mybody.Master.Layer = layerSheet;
                        mybody.Master.SetColor(null, cTextSheet);
                        continue; //continue sur le prochain IDesignBody
                    }
                }
                //2) traiter tous les tubes 
                //**********************************************
                if (mybody.GetType().Name == "DesignBody") //only the the main tube
                {
                    // This block judges bodies of runtime type DesignBody only by the layer they
                    // already carry. Bodies with any other layer name, including the default one,
                    // continue to the volume test.
                    myPart = mybody.GetAncestor<IPart>();

                    // Same treatment as in the block above: the sheet layer is kept and the colour
                    // cleared by the reset is restored.
                    if (mybody.Master.Layer.Name == "sheet")
                    {
                        mybody.Master.Layer = layerSheet;
                        mybody.Master.SetColor(null, cTextSheet);
                        continue; //continue sur le prochain IDesignBody
                    }
                    // An existing tube layer is kept without re-measuring. For these bodies,
                    // moving them off the tube layer is what makes the next run measure them
                    // again.
                    if (mybody.Master.Layer.Name == "tube")
                    {
                        continue; //continue sur le prochain IDesignBody
                    }
                    // Bodies of this type on multi are skipped like those of the other type. For
                    // these bodies, though, no sheet-metal override runs first.
                    if (mybody.Master.Layer.Name == "multi")
                    {
                        continue; //continue sur le prochain IDesignBody
                    }
                }
                //3) traiter le reste

                if (mybody.Shape.Volume < 0.000006)
                {
                    // Volume is in cubic metres, so the threshold is 6,000 mm³ (6 cm³). For
                    // example, a 10 × 10 × 50 mm block (5,000 mm³) goes to divers, while a 20 × 20
                    // × 20 mm block (8,000 mm³) continues.
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }

                //Find biggest surface (infinite face)
                ICollection<IDesignFace> faces = mybody.Faces;

                List<IDocObject> selectionSurface = new List<IDocObject>();
                // Largest-face search. area starts at 0, so the first face with a positive area is
                // taken. Because the comparison is strict, the earliest of several faces with the
                // same largest area is kept, which makes the chosen main face depend on the order
                // of the faces.
                double area = 0;
                IDesignFace mainFace = null;
                foreach (IDesignFace face in faces)
                {
                    double faceArea = face.Shape.Area;
                    // Example: faces of 0.5, 0.8 and 0.8 m² in that order give mainFace = the
                    // first 0.8 m² face. The second one does not replace it.
                    if (faceArea > area)
                    {
                        area = faceArea;
                        mainFace = face;
                    }
                }

                // Geometry.ToString() is compared with full type names, so this chain tests the
                // runtime geometry class of the largest face. A procedural, conical, spherical,
                // NURBS or toroidal largest face sends the body to divers without any measurement.
                if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
                {
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }
                else if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
                {
                    // A body whose largest face is conical, for example a tapered piece, lands
                    // here even if it also has cylindrical or planar faces, because only the
                    // largest face is looked at.
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }
                else if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Sphere")
                {
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }
                else if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.NurbsSurface")
                {
                    // A body whose largest face is a NURBS surface goes to divers even when its
                    // cross-section would match a table size, since the diameter and box
                    // measurements run only for Cylinder and Plane largest faces.
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }
                else if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Torus")
                {
                    // A toroidal largest face also ends in divers. All five curved types share
                    // this outcome, so their order in the chain has no effect.
                    mybody.Master.Layer = layerDivers;
                    continue; //continue sur le prochain IDesignBody
                }
                else  //"SpaceClaim.Api.V22.Geometry.Cylinder" ou 
                {     //"SpaceClaim.Api.V22.Geometry.Plane"     ==> nouvelle indentification d'un tube carré ou IPE
                    // Longest-edge search, used in the planar case as the profile's length
                    // direction. The strict comparison keeps the first of several edges with the
                    // same greatest length.
                    ICollection<IDesignEdge> edges = mybody.Edges;  //find the biggest line
                                                                    //Create a selection
                    List<IDocObject> selectionCurve = new List<IDocObject>();
                    double length = 0;
                    IDesignEdge increase = null;
                    foreach (IDesignEdge edge in edges)
                    {
                        double edgeLength = edge.Shape.Length;
                        // Lengths are in metres. Example: edges of 3.0, 0.06 and 3.0 m leave
                        // increase on the first 3.0 m edge.
                        if (edgeLength > length)
                        {
                            length = edgeLength;
                            increase = edge;
                        }
                    }

                    // The body becomes the active selection. The scripted steps further down read
                    // Window.ActiveWindow.ActiveContext.SingleSelection, so they depend on this
                    // assignment and on the SingleSelection assignments that follow.
                    selection.Add(mybody);
                    Window.ActiveWindow.ActiveContext.Selection = selection;

                    string cat11 = "C:\\ProgramData\\SpaceClaim\\AddIns\\SpaceClaimTools\\";
                    string cat22 = "SheetWorks_v25r1";
                    string cat33 = cat11 + cat22 + "\\zh-Hans\\";

                    string st1 = "";
                    string st2 = "";
                    string st3 = "";
                    string st4 = "";
                    string st5 = "";
                    string st6 = "";
                    // These start at 0 and are filled only in the round-tube path. The planar path
                    // does not use them.
                    double dext = 0;
                    double dint = 0;
                    double epaisseur = 0;

                    // Round-tube path. It is taken only when the largest face is a cylinder, so a
                    // tube counts as round only if its outer or inner cylindrical skin has more
                    // area than any end or cut face.
                    if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                    {
                        // Collects diameters, in millimetres, of the cylinders parallel to the
                        // main cylinder. Holes at an angle to the axis are left out, while
                        // parallel ones, including the main face itself, are counted.
                        List<double> dextl = new List<double>();
                        foreach (IDesignFace face2 in faces)
                        {
                            if (face2.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                            {
                                Line axe1 = face2.Shape.GetGeometry<Cylinder>().Axis;
                                Line axe2 = mainFace.Shape.GetGeometry<Cylinder>().Axis;
                                // Only the axis directions are compared, not their positions. An
                                // off-axis cylinder running parallel to the tube, such as a
                                // longitudinal groove, is therefore counted like a coaxial one.
                                if (axe1.Direction.IsParallel(axe2.Direction))
                                {
                                    // The radius is in metres, so × 2 × 1000 gives the diameter in
                                    // millimetres. Example: a radius of 0.02415 m gives 48.3 mm.
                                    dextl.Add((face2.Shape.GetGeometry<Cylinder>().Radius) * 2 * 1000);
                                }
                            }
                        }

                        // Sort and then Reverse put the largest diameter first. Only the first two
                        // entries are used: dext is the largest and dint the next, whichever faces
                        // they come from.
                        dextl.Sort();
                        dextl.Reverse();
                        // Example: diameters [41.9, 48.3] become [48.3, 41.9], so dext = 48.3 and
                        // dint = 41.9. A third, smaller parallel bore would not change either
                        // value.
                        if (dextl.Count >= 2)
                        {
                            dext = dextl[0];
                            dint = dextl[1];
                            // The wall thickness is half the diameter difference. Example: (48.3 −
                            // 41.9) / 2 = 3.2, which matches the 48.3 / 3.2 entry below. If the
                            // outer skin is split into two faces with the same radius, both are
                            // listed, dint equals dext, the thickness is 0, no entry matches and
                            // the body goes to divers.
                            epaisseur = (dext - dint) / 2;
                        }

                        // With fewer than two parallel cylinders no thickness can be derived, as
                        // with a solid bar whose only cylinder is its outside, so the body goes to
                        // divers.
                        if (dextl.Count < 2)
                        {
                            mybody.Master.Layer = layerDivers;
                            continue; //continue sur le prochain IDesignBody
                        }
                        //décrire les tubes avec congé
                        //tube rond AP == > 4 faces cylindre, 2 plans, 1 delprf, epaisseur 2.9/3.2 réellement épaisseur de 2.7
                        else if (Math.Round(dext, 1) == 21.3 && Math.Round(epaisseur, 1) == 2.3)
                        {
                            // Both values are rounded to one decimal before the exact comparison.
                            // A dext of 21.26 becomes 21.3 and matches, while 21.24 becomes 21.2
                            // and does not. Round tubes that match only get the tube layer: no
                            // classification or ProfilName property is written, so the part-tag
                            // shortcut never applies to them.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 21.3 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 26.9 && Math.Round(epaisseur, 1) == 2.3)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 26.9 && Math.Round(epaisseur, 1) == 2.6)
                        {
                            // Example: an inner diameter of 21.7 with dext 26.9 gives (26.9 −
                            // 21.7) / 2 = 2.6, which lands here and not on the 2.3 or 3.2 entries
                            // for the same diameter.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 26.9 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 33.7 && Math.Round(epaisseur, 1) == 2.6)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 33.7 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 33.7 && Math.Round(epaisseur, 1) == 4)
                        {
                            // Example: dext 33.7 and dint 25.7 give a thickness of 4.0, which
                            // rounds to 4 and matches this entry.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 42.4 && Math.Round(epaisseur, 1) == 2.6)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 42.4 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 48.3 && Math.Round(epaisseur, 1) == 2.9)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 48.3 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 48.3 && Math.Round(epaisseur, 1) == 4)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 48.3 && Math.Round(epaisseur, 1) == 5)
                        {
                            // Example: dext 48.3 and dint 38.3 give (48.3 − 38.3) / 2 = 5.0. A
                            // measured 4.96 would still round to 5.0 and land here.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 60.3 && Math.Round(epaisseur, 1) == 2.9)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 60.3 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 60.3 && Math.Round(epaisseur, 1) == 4)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 60.3 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 76.1 && Math.Round(epaisseur, 1) == 2.9)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 76.1 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 76.1 && Math.Round(epaisseur, 1) == 4)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 76.1 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 88.9 && Math.Round(epaisseur, 1) == 3.2)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 88.9 && Math.Round(epaisseur, 1) == 4)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 88.9 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 88.9 && Math.Round(epaisseur, 1) == 6.3)
                        {
                            // Example: dext 88.9 and dint 76.3 give (88.9 − 76.3) / 2 = 6.3, which
                            // is distinct from the 88.9 / 5 entry just above.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 101.6 && Math.Round(epaisseur, 1) == 3.6)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }

                        //***********************************
                        else if (Math.Round(dext, 1) == 101.6 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 101.6 && Math.Round(epaisseur, 1) == 6.3)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 101.6 && Math.Round(epaisseur, 1) == 8)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 101.6 && Math.Round(epaisseur, 1) == 10)
                        {
                            // Example: dext 101.6 and dint 81.6 give a thickness of 10.0. A
                            // measured 9.96 also rounds to 10.0 and matches.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 114.3 && Math.Round(epaisseur, 1) == 3.6)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue; // 3.2 en réalité
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 114.3 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 114.3 && Math.Round(epaisseur, 1) == 6.3)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 114.3 && Math.Round(epaisseur, 1) == 8)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 114.3 && Math.Round(epaisseur, 1) == 10.3)
                        {
                            // Example: dext 114.3 and dint 93.7 give (114.3 − 93.7) / 2 = 10.3,
                            // the only 114.3 entry above 8.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 139.7 && Math.Round(epaisseur, 1) == 4)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 139.7 && Math.Round(epaisseur, 1) == 5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 139.7 && Math.Round(epaisseur, 1) == 6.3)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 139.7 && Math.Round(epaisseur, 1) == 8)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 139.7 && Math.Round(epaisseur, 1) == 10)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 168.3 && Math.Round(epaisseur, 1) == 4.5)
                        {
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue; // 4 en réalité
                        }
                        //***********************************
                        else if (Math.Round(dext, 1) == 168.3 && Math.Round(epaisseur, 1) == 5)
                        {
                            // Last table entry. Example: dext 168.3 and dint 158.3 give 5.0. A
                            // 168.3 tube with any thickness other than 4.5 or 5 falls to the else
                            // below.
                            st1 = "profil"; st2 = "Tube"; mybody.Master.Layer = layerTube; continue;
                        }
                        //***********************************
                        else
                        {
                            // Any pair outside the table, for example 48.3 with a 2.0 wall, goes
                            // to divers. No two round entries share the same pair, so the
                            // top-to-bottom order does not change which entry matches.
                            mybody.Master.Layer = layerDivers; continue;
                        }

                    }
                    else if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        // These are only defaults. Inside this branch the largest face is a plane,
                        // so the block below replaces dirt and also replaces dire, either with the
                        // longest line's direction or with an arbitrary perpendicular.
                        Direction dirt = Direction.DirX;
                        Direction dire = Direction.DirY;
                        if (mainFace.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                        {
                            //diretion du plan étudié
                            SurfaceEvaluation se = mainFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

                            SpaceClaim.Api.V22.Geometry.Point pt = se.Point;
                            // A plane has the same normal everywhere, so evaluating it at
                            // parameter (0, 0) gives the main face's normal. This normal becomes
                            // the first axis of the measuring frame.
                            dirt = se.Normal.UnitVector.Direction;

                            //recherche du plus grand bout = la longueur du profil
                            if (increase.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                // When the longest edge is straight, its direction becomes the
                                // second frame axis. Example: for a 3 m long tube, the longest
                                // edge runs along the 3 m length, so the frame's Y axis follows
                                // the profile.
                                dire = increase.Shape.GetGeometry<Line>().Direction;
                            }

                            //S'il y a un cone par ex, alors il faut trouver la droite perpendiculaire à la normale ==> existe toujours
                            if (!(increase.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")) //cone ou NurbsCurve
                            {
                                // For a curved longest edge, ArbitraryPerpendicular gives some
                                // direction perpendicular to dirt. The bounding box is then taken
                                // in an arbitrary in-plane orientation, so its sizes need not
                                // follow the profile's edges.
                                dire = dirt.ArbitraryPerpendicular;
                            }
                        }

                        // Frame.Create below is given two axes, and this test makes sure they are
                        // perpendicular. Example: a longest straight edge running along the face
                        // normal's direction fails the test, and the body goes to divers.
                        if (!(dire.IsPerpendicular(dirt)))
                        {
                            mybody.Master.Layer = layerDivers;
                            continue;
                        }

                        // The frame sits at the world origin, with X along the face normal and Y
                        // along the profile axis. CreateMapping maps frame coordinates to world
                        // coordinates; its Inverse, used below, expresses the body in frame
                        // coordinates, so the box follows the profile instead of the world axes.
                        Frame frame = Frame.Create(SpaceClaim.Api.V22.Geometry.Point.Origin, dirt, dire);
                        Matrix inver = Matrix.CreateMapping(frame);

                        // The second argument asks GetBoundingBox for a box that fits the body
                        // tightly in the transformed coordinates, so the sizes reflect the
                        // geometry and not a padded box.
                        Box box6 = mybody.Shape.GetBoundingBox(inver.Inverse, true);
                        List<double> profilRectAutre = new List<double>();
                        // Box sizes are converted from metres to millimetres and then sorted,
                        // which discards the axis each came from. After Sort, index 0 is the
                        // smallest extent, 1 the middle one and 2 the largest.
                        profilRectAutre.Add((box6.Size.X) * 1000);
                        profilRectAutre.Add((box6.Size.Y) * 1000);
                        profilRectAutre.Add((box6.Size.Z) * 1000);
                        // Example: a 60 × 40 tube, 3000 mm long, gives [40, 60, 3000], so st1 = 60
                        // and st2 = 40. The same tube cut to 50 mm gives [40, 50, 60], so st1 = 50
                        // and matches no 60 × 40 entry.
                        profilRectAutre.Sort();

                        //recherche la plus petite distance avec une autre surface parallèle ==> epaisseur
                        double distance = Double.PositiveInfinity;
                        // myEpaisseurs receives a value only when it beats the smallest distance
                        // found so far. Its entries therefore decrease in order of discovery, and
                        // after sorting, index 0 is the overall minimum.
                        List<double> myEpaisseurs = new List<double>();
                        List<IDocObject> selection2 = new List<IDocObject>();

                        IDesignFace face2x = null;

                        // Thickness search over the planar faces parallel to the main face. It
                        // runs over all faces of the body, including the main face itself.
                        foreach (IDesignFace face2 in faces)
                        {
                            // This test uses the geometry's class name rather than the ToString
                            // comparison used above. Both forms pick out plane faces.
                            if (face2.Shape.Geometry.GetType().Name != "Plane")
                            {
                                continue;
                            }
                            SurfaceEvaluation se2 = face2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            // Only planes whose normal, taken at (0, 0) as for the main face, is
                            // parallel to dirt are kept. Side walls and end faces are
                            // perpendicular to it and are skipped.
                            if (! (se2.Normal.UnitVector.Direction.IsParallel(dirt))) 
                            {
                                continue;
                            }
                            // Distance between the two faces, in metres. The main face itself and
                            // any coplanar face give 0 and are dropped by the > 0 test, so the
                            // thickness is the gap to the nearest distinct parallel face, such as
                            // the inner skin of the same tube wall.
                            double epaisseurTest = face2.Shape.GetClosestSeparation(mainFace.Shape).Distance;

                            if (epaisseurTest > 0)
                            {
                                if (epaisseurTest < distance)
                                {
                                    distance = epaisseurTest;
                                    // Example: faces at 36.8, 3.2 and 40 mm, met in that order.
                                    // 36.8 is stored, then 3.2 is stored and becomes the bound,
                                    // and 40 is ignored. The sorted list is [3.2, 36.8], so face2x
                                    // is the 3.2 mm face.
                                    myEpaisseurs.Add(epaisseurTest * 1000);
                                    face2x = face2;
                                }
                            }
                        }
                        // face2x is added before the count check. When no parallel face was found
                        // it is null, and the body leaves through the divers branch just below,
                        // before selection2[0] is read.
                        selection2.Add(face2x);
                        // No parallel face at a positive distance means no wall thickness can be
                        // derived. This happens, for instance, for a body whose only face parallel
                        // to the largest face is coplanar with it.
                        if (myEpaisseurs.Count == 0)
                        {
                            mybody.Master.Layer = layerDivers;
                            continue;
                        }

                        myEpaisseurs.Sort();
                        double EpMin = myEpaisseurs[0];

                        // The current body, held as the only element of selection, becomes the
                        // single selection so that the first script works on its faces.
                        Window.ActiveWindow.ActiveContext.SingleSelection = selection[0];

                        //Selection mtt 2 faces perpendiculaires à l'axe principal

                        ScriptEnvironment oEnv = ScriptEnvironment.GetOrCreate(false);
                        // Runs a SpaceClaim script command: the single selection is converted to
                        // its faces, FilterMaxArea is applied, and the result becomes the active
                        // selection, which the next line counts.
                        Boolean test5 = oEnv.RunCommand(@"Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");
                        // tailleProtoType is the number of faces left by FilterMaxArea. It becomes
                        // st6: the plate test requires exactly 2 and the bend test at least 2.
                        double tailleProtoType = System.Linq.Enumerable.Count(Window.ActiveWindow.ActiveContext.Selection);

                        // The selection now moves to the largest face. The result of the previous
                        // script has already been counted, so replacing it loses nothing.
                        Window.ActiveWindow.ActiveContext.SingleSelection = mainFace;

                        // GetTangentChain on the selected face selects the faces tangent-connected
                        // to it. Its count becomes st4, which the tables compare with 8 for closed
                        // tubes and with 1 for channels and angles.
                        Boolean test2 = oEnv.RunCommand(@"Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double articleTube1 = System.Linq.Enumerable.Count(Window.ActiveWindow.ActiveContext.Selection);

                        // selection2[0] is face2x, the face that gave the thickness. Its
                        // tangent-chain count becomes st5, which is compared with 8 for tubes, 9
                        // for UPN, 5 for UPE and at least 7 for angles.
                        Window.ActiveWindow.ActiveContext.SingleSelection = selection2[0];

                        Boolean test3 = oEnv.RunCommand(@"Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double articleTube2 = System.Linq.Enumerable.Count(Window.ActiveWindow.ActiveContext.Selection);

                        double articleTubeFinal = 0;
                        if (face2x != null)
                        {
                            articleTubeFinal = articleTube2;
                        }

                        if (face2x == null)
                        {
                            articleTubeFinal = 1;
                        }

                        // The measured values are turned into strings and parsed back in every
                        // test below. ToString and double.Parse both use the current culture, so a
                        // value such as 3.2 round-trips even where the decimal separator is a
                        // comma.
                        st1 = profilRectAutre[1].ToString();
                        // st1 is the middle bounding-box size and st2 the smallest. For a piece
                        // longer than its cross-section, these are the larger and the smaller
                        // cross-section dimensions.
                        st2 = profilRectAutre[0].ToString();
                        // st3 is the wall thickness in millimetres: the smallest positive gap
                        // between the main face and a parallel face.
                        st3 = myEpaisseurs[0].ToString();
                        // The counts were stored as double. A whole number such as 8 prints as
                        // "8", so int.Parse on st4, st5 and st6 succeeds.
                        st4 = articleTube1.ToString();
                        st5 = articleTubeFinal.ToString();
                        st6 = tailleProtoType.ToString();

                        //TUBE CARRE

                        if (Math.Round(double.Parse(st1), 1) == 20 && Math.Round(double.Parse(st2), 1) == 20 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Square tubes: both sizes, the thickness and both chain counts must
                            // match. These first entries round sizes to one decimal, so st1
                            // "20.04" gives 20.0 and matches, while "20.06" gives 20.1 and does
                            // not. The first matching branch wins, AddPropertyTube tags the part
                            // master, and continue ends the body.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1), 1) == 20 && Math.Round(double.Parse(st2), 1) == 20 && Math.Round(double.Parse(st3), 1) == 2.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1), 1) == 22 && Math.Round(double.Parse(st2), 1) == 22 && Math.Round(double.Parse(st3), 1) == 2.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1), 1) == 25 && Math.Round(double.Parse(st2), 1) == 25 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 28 && Math.Round(double.Parse(st2)) == 28 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // From here on, sizes are rounded with Math.Round, which sends halves
                            // to the even neighbour: 27.5 and 28.5 both give 28. Every size from
                            // 27.5 to 28.5 inclusive therefore matches this entry.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 1.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // The thickness still uses one decimal. A st3 of 1.46 rounds to 1.5
                            // and matches this 30 × 30 × 1.5 entry, while 1.44 rounds to 1.4 and
                            // matches nothing in the 30 group.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 35 && Math.Round(double.Parse(st2)) == 35 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // For an odd target such as 35, half-to-even rounding makes the band
                            // exclusive: 34.5 gives 34 and 35.5 gives 36, so only sizes strictly
                            // between them give 35.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 35 && Math.Round(double.Parse(st2)) == 35 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 2.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // A 40 × 40 tube measured at 3.96 mm rounds to 4.0 and lands here
                            // rather than on the 3 mm entry. One measured at 3.04 lands on 40 × 40
                            // × 3.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 45 && Math.Round(double.Parse(st2)) == 45 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 45 && Math.Round(double.Parse(st2)) == 45 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Every square entry writes the same ProfilName, "Tube carré", so the
                            // part property does not record which size matched. Only the layer and
                            // the tag separate these bodies from unmatched ones.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 3.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // The 3.2 and 3.6 entries are 0.4 apart. A measured thickness that
                            // rounds to 3.4 matches neither and falls through the rest of the
                            // chain, normally reaching divers.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // The 6 and 6.3 entries are separate. A st3 of 6.26 rounds to 6.3 and
                            // lands here, while 6.04 rounds to 6.0 and takes the previous entry.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 110 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 110 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Here AddPropertyTube runs before the layer assignment. The result is
                            // the same as in the other entries, because AddPropertyTube sets the
                            // tube layer itself.
                            string st11 = "profil"; string st22 = "Tube carré"; AddPropertyTube(mybody, st22, layerTube); mybody.Master.Layer = layerTube; continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 125 && Math.Round(double.Parse(st2)) == 125 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 125 && Math.Round(double.Parse(st2)) == 125 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 125 && Math.Round(double.Parse(st2)) == 125 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 3.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 12.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Example: st1 "179.7", st2 "180.2" and st3 "12.46" give 180, 180 and
                            // 12.5, and with both chain counts at 8 they match this entry.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 12.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 5.9 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Example: a thickness of 5.94 rounds to 5.9 and lands here, while
                            // 5.96 rounds to 6.0 and takes the next 250 entry.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 12 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 260 && Math.Round(double.Parse(st3), 1) == 5.9 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 260 && Math.Round(double.Parse(st3), 1) == 6.3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 260 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 260 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 300 && Math.Round(double.Parse(st3), 1) == 7.1 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 300 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 300 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 350 && Math.Round(double.Parse(st2)) == 350 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 350 && Math.Round(double.Parse(st2)) == 350 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 400 && Math.Round(double.Parse(st2)) == 400 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Largest square entry. A 400 × 400 body with any other thickness or
                            // chain count continues into the rectangular, beam, channel and angle
                            // tests below.
                            string st11 = "profil"; string st22 = "Tube carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //TUBE RECTANGULAIRE

                        else if (Math.Round(double.Parse(st1)) == 35 && Math.Round(double.Parse(st2)) == 20 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Rectangular tubes: st1 must be the larger side and st2 the smaller,
                            // which the sorted box provides for pieces longer than their
                            // cross-section. Unlike the square entries, ProfilName carries the
                            // dimensions, for example "Tube rectangle 35x20x2.5".
                            string st11 = "profil"; string st22 = "Tube rectangle 35x20x2.5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 25 && Math.Round(double.Parse(st3), 1) == 2.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 50x25x2.5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 50x30x2"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2.6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 50x30x2.6"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 50x30x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 60x30x2"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 60x30x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3.2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Full trace for a 60 × 40 × 3.2 tube, 3 m long: the largest face is
                            // an outer 60 mm wall, the box is sorted to [40, 60, 3000], and the
                            // nearest parallel face is 3.2 mm away. With both chain counts at 8,
                            // it is written as "Tube rectangle 60x40x3.2".
                            string st11 = "profil"; string st22 = "Tube rectangle 60x40x3.2"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 35 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 70x35x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 70x40x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 2 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 80x30x2"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 80x40x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 80x40x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 80x40x6"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 6.5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // The 6 and 6.5 entries for 80 × 40 are separate. A st3 of 6.46 rounds
                            // to 6.5 and lands here, while 6.04 rounds to 6.0 and takes the
                            // previous entry.
                            string st11 = "profil"; string st22 = "Tube rectangle 80x40x6.5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 80x60x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 90x50x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 100x40x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 100x50x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 100x50x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 100x50x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 100x60x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 120x60x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 120x60x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 120x60x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 120x80x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 120x80x8"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 140x40x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 140x60x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 140x80x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 150x50x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 150x50x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 150x80x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 150 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Example: st1 "150.3", st2 "99.8" and st3 "3.02" give 150, 100 and
                            // 3.0. The earlier 150 × 50 entries need st2 50, so this is the first
                            // one that matches.
                            string st11 = "profil"; string st22 = "Tube rectangle 150x100x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 160x80x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 180x80x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 200x80x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 200x100x3"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 200x100x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 250 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            string st11 = "profil"; string st22 = "Tube rectangle 250x100x5"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 8 && int.Parse(st5) == 8)
                        {
                            // Last rectangular entry. Bodies with chain counts other than 8 and 8
                            // reach the beam tables that follow, whatever their sizes.
                            string st11 = "profil"; string st22 = "Tube rectangle 300x100x4"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //IPE
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 8)
                        {
                            // HEA entries test only the two sizes and the thickness. Neither chain
                            // count is checked, so any face counts pass. HEA100 is accepted with a
                            // smaller size of either 90 or 96.
                            string st11 = "profil"; string st22 = "HEA100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 96 && Math.Round(double.Parse(st3), 1) == 8)
                        {
                            string st11 = "profil"; string st22 = "HEA100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 8)
                        {
                            string st11 = "profil"; string st22 = "HEA120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 114 && Math.Round(double.Parse(st3), 1) == 8)
                        {
                            // Like HEA100, HEA120 has two entries, accepting a smaller size of 110
                            // or 114 with a thickness of 8.
                            string st11 = "profil"; string st22 = "HEA120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 130 && Math.Round(double.Parse(st3), 1) == 8.5)
                        {
                            string st11 = "profil"; string st22 = "HEA140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 133 && Math.Round(double.Parse(st3), 1) == 8.5)
                        {
                            string st11 = "profil"; string st22 = "HEA140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 9)
                        {
                            // Example: st1 "159.8", st2 "150.3" and st3 "9.04" round to 160, 150
                            // and 9.0 and match here.
                            string st11 = "profil"; string st22 = "HEA160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 9)
                        {
                            string st11 = "profil"; string st22 = "HEA160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 170 && Math.Round(double.Parse(st3), 1) == 9.5)
                        {
                            string st11 = "profil"; string st22 = "HEA180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 174 && Math.Round(double.Parse(st3), 1) == 9.5)
                        {
                            string st11 = "profil"; string st22 = "HEA180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 190 && Math.Round(double.Parse(st3), 1) == 10)
                        {
                            string st11 = "profil"; string st22 = "HEA200"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 210 && Math.Round(double.Parse(st3), 1) == 11)
                        {
                            string st11 = "profil"; string st22 = "HEA220"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 230 && Math.Round(double.Parse(st3), 1) == 12)
                        {
                            string st11 = "profil"; string st22 = "HEA240"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 250 && Math.Round(double.Parse(st3), 1) == 12.5)
                        {
                            string st11 = "profil"; string st22 = "HEA260"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 280 && Math.Round(double.Parse(st2)) == 270 && Math.Round(double.Parse(st3), 1) == 13)
                        {
                            string st11 = "profil"; string st22 = "HEA280"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 290 && Math.Round(double.Parse(st3), 1) == 14)
                        {
                            string st11 = "profil"; string st22 = "HEA300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        // profils HEB 100 à 300 étude
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 10)
                        {
                            // The order of the chain decides here. A 100 × 100 body with st3 10
                            // and both chain counts at 8 has already matched the square tube 100 ×
                            // 100 × 10 entry, so only bodies with other counts receive this name.
                            string st11 = "profil"; string st22 = "HEb100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 11)
                        {
                            string st11 = "profil"; string st22 = "HEB120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 140 && Math.Round(double.Parse(st3), 1) == 12)
                        {
                            string st11 = "profil"; string st22 = "HEB140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 160 && Math.Round(double.Parse(st3), 1) == 13)
                        {
                            string st11 = "profil"; string st22 = "HEB160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 180 && Math.Round(double.Parse(st3), 1) == 14)
                        {
                            string st11 = "profil"; string st22 = "HEB180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 200 && Math.Round(double.Parse(st3), 1) == 15)
                        {
                            string st11 = "profil"; string st22 = "HEB200"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 220 && Math.Round(double.Parse(st3), 1) == 16)
                        {
                            string st11 = "profil"; string st22 = "HEB220"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 240 && Math.Round(double.Parse(st3), 1) == 17)
                        {
                            string st11 = "profil"; string st22 = "HEB240"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 260 && Math.Round(double.Parse(st3), 1) == 17.5)
                        {
                            string st11 = "profil"; string st22 = "HEB260"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 280 && Math.Round(double.Parse(st2)) == 280 && Math.Round(double.Parse(st3), 1) == 18)
                        {
                            string st11 = "profil"; string st22 = "HEB280"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 300 && Math.Round(double.Parse(st3), 1) == 11)
                        {
                            // HEB300 has two entries, accepting a thickness of 11 or 19. The other
                            // thicknesses leave a 300 × 300 body to the later tables.
                            string st11 = "profil"; string st22 = "HEB300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 300 && Math.Round(double.Parse(st3), 1) == 19)
                        {
                            string st11 = "profil"; string st22 = "HEB300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //UPN
                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            // UPN entries add chain-count conditions: st4 must be exactly 1 and
                            // st5 exactly 9. Each writes a ProfilName that includes its size, for
                            // example "UPN60".
                            string st11 = "profil"; string st22 = "UPN60"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 45 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN80"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            // The order matters against the angle table: a 100 × 50 × 6 body with
                            // st4 1 and st5 9 is named UPN100 here before the angle entry with the
                            // same sizes, which accepts st5 of 7 or more, is reached.
                            string st11 = "profil"; string st22 = "UPN100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 7.5 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 8.5 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN200"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 9 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN220"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 85 && Math.Round(double.Parse(st3), 1) == 9.5 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN240"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN260"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 280 && Math.Round(double.Parse(st2)) == 95 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN280"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 320 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 14 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            // UPN320 and UPN350 share the thickness 14 and the smaller size 100.
                            // Only the rounded larger size, 320 or 350, separates them.
                            string st11 = "profil"; string st22 = "UPN320"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 350 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 14 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN350"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 400 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 14 && int.Parse(st4) == 1 && int.Parse(st5) == 9)
                        {
                            string st11 = "profil"; string st22 = "UPN400"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //UPE
                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            // UPE entries need st4 1 and st5 exactly 5. Every size writes the same
                            // ProfilName, "UPE", so the part property does not record which size
                            // matched.
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 4.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 5.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 5.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 85 && Math.Round(double.Parse(st3), 1) == 6.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 270 && Math.Round(double.Parse(st2)) == 95 && Math.Round(double.Parse(st3), 1) == 7.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 9.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 330 && Math.Round(double.Parse(st2)) == 105 && Math.Round(double.Parse(st3), 1) == 11 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 360 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 12 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 400 && Math.Round(double.Parse(st2)) == 115 && Math.Round(double.Parse(st3), 1) == 13.5 && int.Parse(st4) == 1 && int.Parse(st5) == 5)
                        {
                            string st11 = "profil"; string st22 = "UPE"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //IPE
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 4.1)
                        {
                            // IPE entries have no chain-count test and are reached only when
                            // nothing above matched. For example, a body at 100, 55 and 4.1 lands
                            // here.
                            string st11 = "profil"; string st22 = "IPE100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 64 && Math.Round(double.Parse(st3), 1) == 4.4)
                        {
                            string st11 = "profil"; string st22 = "IPE120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 73 && Math.Round(double.Parse(st3), 1) == 4.7)
                        {
                            string st11 = "profil"; string st22 = "IPE140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 82 && Math.Round(double.Parse(st3), 1) == 5)
                        {
                            // The thickness 5 is compared after rounding to one decimal, so a st3
                            // of 4.96 or 5.04 both match this 160 × 82 entry.
                            string st11 = "profil"; string st22 = "IPE160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 91 && Math.Round(double.Parse(st3), 1) == 5.3)
                        {
                            string st11 = "profil"; string st22 = "IPE180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 5.6)
                        {
                            string st11 = "profil"; string st22 = "IPE200"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 110 && Math.Round(double.Parse(st3), 1) == 5.9)
                        {
                            string st11 = "profil"; string st22 = "IPE220"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 120 && Math.Round(double.Parse(st3), 1) == 6.2)
                        {
                            string st11 = "profil"; string st22 = "IPE240"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 270 && Math.Round(double.Parse(st2)) == 135 && Math.Round(double.Parse(st3), 1) == 6.6)
                        {
                            string st11 = "profil"; string st22 = "IPE270"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 7.1)
                        {
                            string st11 = "profil"; string st22 = "IPE300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //IPN
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4.5)
                        {
                            // IPN100 and IPE100 share the larger size 100 but differ in the
                            // smaller size (50 against 55) and in thickness, so neither can take
                            // the other's bodies.
                            string st11 = "profil"; string st22 = "IPN100"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 120 && Math.Round(double.Parse(st2)) == 58 && Math.Round(double.Parse(st3), 1) == 5.1)
                        {
                            string st11 = "profil"; string st22 = "IPN120"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 140 && Math.Round(double.Parse(st2)) == 66 && Math.Round(double.Parse(st3), 1) == 5.7)
                        {
                            string st11 = "profil"; string st22 = "IPN140"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 160 && Math.Round(double.Parse(st2)) == 74 && Math.Round(double.Parse(st3), 1) == 6.3)
                        {
                            string st11 = "profil"; string st22 = "IPN160"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 180 && Math.Round(double.Parse(st2)) == 82 && Math.Round(double.Parse(st3), 1) == 6.9)
                        {
                            string st11 = "profil"; string st22 = "IPN180"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 200 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 7.5)
                        {
                            string st11 = "profil"; string st22 = "IPN200"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 220 && Math.Round(double.Parse(st2)) == 98 && Math.Round(double.Parse(st3), 1) == 8.1)
                        {
                            string st11 = "profil"; string st22 = "IPN220"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 240 && Math.Round(double.Parse(st2)) == 106 && Math.Round(double.Parse(st3), 1) == 8.7)
                        {
                            string st11 = "profil"; string st22 = "IPN240"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 260 && Math.Round(double.Parse(st2)) == 119 && Math.Round(double.Parse(st3), 1) == 9.4)
                        {
                            string st11 = "profil"; string st22 = "IPN260"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 280 && Math.Round(double.Parse(st2)) == 150 && Math.Round(double.Parse(st3), 1) == 10.1)
                        {
                            string st11 = "profil"; string st22 = "IPN280"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 300 && Math.Round(double.Parse(st2)) == 125 && Math.Round(double.Parse(st3), 1) == 10.8)
                        {
                            string st11 = "profil"; string st22 = "IPN300"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //cornière
                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 20 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            // Angle entries need st4 exactly 1 and st5 of at least 7. The >= test
                            // lets the chain of face2x be any count from 7 upwards, and all
                            // unequal-leg entries write "Cornière rectangle".
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 20 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 20 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 25 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 45 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            // The 4 and 5 mm entries for 50 × 30 are separate. A st3 of 4.96
                            // rounds to 5.0 and lands here, while 4.04 takes the previous entry.
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 65 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 65 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 65 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 75 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 75 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 13 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            // Because of the UPN100 entry above, bodies with these sizes and st5
                            // of 9 are already named there. Only st5 values of 7, 8 or 10 and more
                            // reach this angle entry.
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 75 && Math.Round(double.Parse(st3), 1) == 12 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 13 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière rectangle"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 20 && Math.Round(double.Parse(st2)) == 20 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            // Equal-leg angles: st1 and st2 round to the same size, with the same
                            // chain conditions as the unequal-leg ones, and all write "Cornière
                            // carré".
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 25 && Math.Round(double.Parse(st2)) == 25 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 25 && Math.Round(double.Parse(st2)) == 25 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 30 && Math.Round(double.Parse(st2)) == 30 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 35 && Math.Round(double.Parse(st2)) == 35 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 35 && Math.Round(double.Parse(st2)) == 35 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 3 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 40 && Math.Round(double.Parse(st2)) == 40 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 45 && Math.Round(double.Parse(st2)) == 45 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 45 && Math.Round(double.Parse(st2)) == 45 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 50 && Math.Round(double.Parse(st2)) == 50 && Math.Round(double.Parse(st3), 1) == 9 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 55 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 55 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 55 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 55 && Math.Round(double.Parse(st2)) == 55 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 4 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 5 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 60 && Math.Round(double.Parse(st2)) == 60 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 65 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 65 && Math.Round(double.Parse(st2)) == 65 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 70 && Math.Round(double.Parse(st2)) == 70 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 6 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 80 && Math.Round(double.Parse(st2)) == 80 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 7 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 9 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 90 && Math.Round(double.Parse(st2)) == 90 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 8 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 10 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }
                        else if (Math.Round(double.Parse(st1)) == 100 && Math.Round(double.Parse(st2)) == 100 && Math.Round(double.Parse(st3), 1) == 12 && int.Parse(st4) == 1 && int.Parse(st5) >= 7)
                        {
                            // Last angle entry. After it, only the plate and bend tests remain
                            // before a planar body goes to divers.
                            string st11 = "profil"; string st22 = "Cornière carré"; mybody.Master.Layer = layerTube; AddPropertyTube(mybody, st22, layerTube); continue;
                        }

                        //plaques carré ou rectangulaire
                        //sheet with width==Epaisseur ==> square or rectangula SHEET

                        //square sheet
                        else if (Math.Round(double.Parse(st2), 1) == Math.Round(double.Parse(st3), 1) && int.Parse(st6) == 2 && Math.Round(double.Parse(st3), 1) <= 20)
                        {
                            // Plate test: the smallest size equals the thickness at one decimal,
                            // FilterMaxArea left exactly 2 faces, and the thickness is at most 20
                            // mm. Example: a 200 × 100 × 10 plate sorts to [10, 100, 200], so st2
                            // = st3 = 10.0, and with st6 = 2 it becomes sheet. A 25 mm plate fails
                            // the thickness test.
                            string st11 = "sheet"; string st22 = "platine"; mybody.Master.Layer = layerSheet; AddPropertySheet(mybody, layerSheet); mybody.Master.SetColor(null, cTextSheet);
                            continue;
                        }

                        //Cintrée
                        // ==> st4 faces principales indentiques ==> nombre des faces du sheet, cintrée possible==> bend 180°....
                        else if (st4 == st5 && int.Parse(st5) >= 2 && Math.Round(double.Parse(st3), 1) <= 10 && int.Parse(st6) >= 2)
                        {
                            // st4 == st5 compares the strings, so the two chain counts must be
                            // equal, at least 2, with a thickness of at most 10 and st6 of at
                            // least 2. Example: counts "3" and "3", thickness 2.0 and st6 2 give
                            // sheet. A thickness of 12 fails and goes to divers.
                            string st11 = "sheet"; string st22 = "bend"; mybody.Master.Layer = layerSheet; AddPropertySheet(mybody, layerSheet); mybody.Master.SetColor(null, cTextSheet);
                            continue;
                        }

                        //le reste = ==> divers 
                        else mybody.Master.Layer = layerDivers;
                    }
                    else
                    {
                        // A largest face that is neither a plane nor a cylinder, and is of none of
                        // the five curved types tested earlier, sends the body to divers without
                        // measurement.
                        mybody.Master.Layer = layerDivers;
                    }
                }
            }

            // When any multi case was flagged, a message is shown and every language branch
            // returns. The selection then stays on the last body or face that was measured, and
            // RemoveEmptyLayer is not run.
            if (control)
            {
                // InstalledUICulture is the UI language of the Windows installation, not the
                // thread's CurrentUICulture, so the choice of message follows the operating system
                // installation.
                CultureInfo cir = System.Globalization.CultureInfo.InstalledUICulture;
                // "FRA" gives the French message, "ITA" the Italian one, and any other
                // three-letter name the English one. The three tests cover every value, so exactly
                // one message appears.
                if (cir.ThreeLetterWindowsLanguageName == "FRA")
                {
                    MessageBox.Show("Le fichier contient des composants avec plusieurs corps. Vérifier les calques. Utiliser les fonctions Break et Qty pour construire une nouvelle structure et obtenir les quantités.");
                    return;
                }

                if (cir.ThreeLetterWindowsLanguageName != "FRA" && cir.ThreeLetterWindowsLanguageName != "ITA")
                {
                    MessageBox.Show("The file contains components with several bodies. Check the layers. Use the Break and Qty functions to build a new structure and get the quantities.");
                    return;
                }
                if (cir.ThreeLetterWindowsLanguageName == "ITA")
                {
                    MessageBox.Show("Il file contiene componenti con diversi corpi. Controllare gli strati. Utilizzate le funzioni Break e Qty per costruire una nuova struttura e ottenere le quantità.");
                    return;
                }
            }

            // Clears the selection left behind by the scripted face queries. This runs only when
            // no multi case was flagged.
            Window.ActiveWindow.ActiveContext.Selection = null;
            // Runs the add-in's RemoveEmptyLayer command by its id once classification is done. It
            // is reached only on the path without the multi-body warning.
            Command.Execute("SheetWorks_v25r1.RemoveEmptyLayer");
        }

        /// <summary>
        /// This sets the layer, then writes "classification" = "tube" and "ProfilName" on the
        /// master of the body's part. Existing values are overwritten and
        /// missing ones are created. The tags live on the part master, so every body of that part
        /// shares them, and a later body of the same part overwrites ProfilName.
        /// </summary>
        static void AddPropertyTube(IDesignBody mybody, string profilName, Layer layerTube)
        {
            mybody.Master.Layer = layerTube;

            // GetAncestor<IPart>() is resolved anew at each access. Master gives the part
            // definition, whose "classification" value the check at the top of the body loop reads
            // on later bodies and later runs.
            if (mybody.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IPart>().Master.CustomProperties["classification"].Value = "tube";
            }
            else
            {
                // Create runs only when ContainsKey was false, so a second property with the same
                // key is never added.
                CustomPartProperty.Create(mybody.GetAncestor<IPart>().Master, "classification", "tube");
            }

            if (mybody.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("ProfilName"))
            {
                mybody.GetAncestor<IPart>().Master.CustomProperties["ProfilName"].Value = profilName;
            }
            else
            {
                CustomPartProperty.Create(mybody.GetAncestor<IPart>().Master, "ProfilName", profilName);
            }
        }

        /// <summary>
        /// Counterpart of AddPropertyTube for plates and bent sheets: it sets the layer and writes
        /// classification "sheet". ProfilName is left untouched, so a part earlier named as a tube
        /// keeps its old ProfilName next to the new tag. A "sheet" tag does not trigger the
        /// shortcut at the top of the body loop, so such parts are measured again on the next run.
        /// </summary>
        static void AddPropertySheet(IDesignBody mybody, Layer layerSheet)
        {
            mybody.Master.Layer = layerSheet;

            // The tag lives on the part master, so every occurrence and every body of that part
            // carries "sheet" after this call, even bodies that were classified differently.
            if (mybody.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IPart>().Master.CustomProperties["classification"].Value = "sheet";
            }
            else
            {
                CustomPartProperty.Create(mybody.GetAncestor<IPart>().Master, "classification", "sheet");
            }
        }


        static void UPN(IDesignBody mybody, string profilName)
        {
            String name = mybody.Master.Name;
        }
    }
}
