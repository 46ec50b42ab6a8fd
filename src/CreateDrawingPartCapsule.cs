/*
 * Adds a licensed command that lays out a drawing sheet for a sheet-metal design. OnUpdate enables
 * the command only when a Cryptlex license or trial check returns OK and a window is active. An
 * expired license turns the command off again. OnExecute creates a 0.42 by 0.297 sheet formatted
 * from a template document and places a small isometric overview of the main part, then, depending
 * on how the active part relates to the main part, adds a centred view and a text note for each
 * part. Per-part work opens the part in a new window, orients that window to the part's last datum
 * plane, copies the window's rotation into the drawing view and closes the window, so each step
 * depends on which window is active at that moment. Finally, every drawing sheet in the document
 * is opened in its own window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using PanelDatumPlane = SpaceClaim.Api.V22.Geometry.Plane;
using System.Globalization;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose enabled state follows the license checks and whose execution builds
    /// the drawing sheet, views and notes.
    /// </summary>
    class CreateDrawingPartCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor together with the label, image and hint taken
        /// from the resources.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.CreateDrawingPart";

        /// <summary>
        /// Binds the command name to its resource text, image and hint; no other state is set up
        /// here.
        /// </summary>
        public CreateDrawingPartCapsule()
            : base(
                CommandName,
                Properties.Resources.CreateDrawingPartText,
                Properties.Resources.CreateDrawing,
                Properties.Resources.CreateDrawingPartHint
            )
        { }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides when the command may be used.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Only whether this is null matters below, where it gates the enabled state.
            Window window = Window.ActiveWindow;
            // Reset to disabled first, so any status not matched below leaves the command off.
            command.IsEnabled = false;

            try
            {
                // Product data and id are set before the genuineness queries, which need them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID",
                   LexActivator.PermissionFlags.LA_USER);

                // Both calls return a LexStatusCodes value; LA_OK from either one is enough to
                // enable the command.
                int licenseisgenuine = LexActivator.IsLicenseGenuine();
                int trialisgenuine = LexActivator.IsTrialGenuine();

                // Either status equal to LA_OK enables the command, but only while a window is
                // open, because OnExecute reads Window.ActiveWindow without checking it.
                if (licenseisgenuine == LexStatusCodes.LA_OK |
                    trialisgenuine == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = window != null;
                }
                // Runs after the OK test, so an expired license turns the command off even when
                // the trial check returned LA_OK.
                if (licenseisgenuine == LexStatusCodes.LA_EXPIRED)
                {
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                // Any LexActivatorException raised by the setup or the checks leaves the command
                // disabled.
                command.IsEnabled = false;
            }
        }



        /// <summary>
        /// Builds the drawing in up to three branches chosen from the active part, then opens a
        /// window for each sheet. All branches share the same sheet size, template and
        /// view-placement rules.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Taken as non-null; OnUpdate only enables the command when an active window exists.
            var window = Window.ActiveWindow;

            Document document = window.Document;
            // The window is switched to solid interaction before its active context is read.
            window.InteractionMode = InteractionMode.Solid;

            Part part0 = document.MainPart;
            // part0 is the document's main part and activePart is the part being edited in the
            // window. Comparing part0.DisplayName with activePart.Master.Name tells whether the
            // user is working in the main part or inside a component.
            var activePart = window.ActiveContext.ActivePart;
            // First branch: the active part is a component other than the main part, and it is
            // sheet metal itself. Its own descendants and bodies are used, not those of the main
            // part.
            if (part0.DisplayName != activePart.Master.Name && activePart.Type == PartType.SheetMetal)
            {

                // Set the format of the drawing sheet
                double width = 0.42;
                // Every placement point below is derived from these two sheet dimensions.
                double height = 0.297;

                // Create default Drawing sheet
                DrawingSheet drawingSheet1 = DrawingSheet.Create(document, width, height);
                // The template path comes from the user settings. The template document is loaded
                // only so that the format of its first sheet can be copied.
                var temp = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.txt_drawing_template;

                var old_doc = Document.Load(temp);
                var Sheets = old_doc.DrawingSheets;

                List<DrawingSheet> ds = new List<DrawingSheet>();
                ds = Sheets.ToList<DrawingSheet>();
                // Only the format of the template's first sheet is copied. If the template has no
                // drawing sheets, ds is empty and ds[0] throws ArgumentOutOfRangeException.
                drawingSheet1.SetFormat(ds[0], DrawingSheetContents.View);

                // Create a General View
                PointUV point1 = PointUV.Create(width - 0.1, height - 0.1);
                // Overview of the whole main part, anchored at (0.42 - 0.1, 0.297 - 0.1) = (0.32,
                // 0.197). Its scale is overwritten later by each per-part view.
                var drawingView1 = DrawingView.CreateGeneralView(drawingSheet1, part0, ViewProjection.Isometric, point1);

                // Get the centre of the sheet
                double halfWidthSheet0 = width /2;
                // The centre is (0.21, 0.1485). Every per-part view is placed there, so the views
                // of several parts share the same point.
                double halfHeightSheet0 = height /2;

                // Running part number printed as "Rep" in the notes.
                int repIter = 0;
                // The count of this list decides between the unfold path and the per-part path
                // below.
                List<IPart> unfoldedParts = new List<IPart>();
                // Occurrences below the active part whose master is sheet metal are collected, and
                // a message box is shown for each one.
                var mainPartCompos = activePart.GetDescendants<IPart>();
                foreach (IPart part in mainPartCompos)
                {
                    if (part.Master.Type == PartType.SheetMetal)
                    {
                        MessageBox.Show("déplié");
                        unfoldedParts.Add(part);
                    }
                }
                // With no sheet-metal descendants, the active part is treated as a single body to
                // unfold.
                if (unfoldedParts.Count() == 0)
                {
                    var mainPartBodies = activePart.Bodies;
                    // Only a part with exactly one body is processed. With zero or several bodies,
                    // this branch adds nothing beyond the sheet and the overview.
                    if (mainPartBodies.Count == 1)
                    {
                        foreach (IDesignBody body in mainPartBodies)
                        {
                            var faces = body.Faces;

                            double baseAreaFace = 0;
                            IDesignFace face0;
                            ICollection<IDocObject> objs = new List<IDocObject>();
                            foreach (IDesignFace face in faces)
                            {
                                double areaface = face.Area;
                                if (areaface > baseAreaFace) // searching for the largest face
                                {
                                    // The strict comparison keeps the first face on ties and never
                                    // picks a face of zero area. objs holds at most one face, the
                                    // largest found so far.
                                    objs.Clear();
                                    face0 = face;
                                    baseAreaFace = areaface;
                                    objs.Add(face);
                                }
                            }
                            // The largest face becomes the window selection and is read back
                            // through SingleSelection as a DesignFace for Unfold. If no face had
                            // positive area, the existing selection is left in place and read
                            // instead.
                            if (objs.Count > 0) Window.ActiveWindow.ActiveContext.Selection = objs;
                            DesignFace interface0 = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                            DesignFace face1 = interface0;
                            IPart design0 = body.Parent;
                            // Unfolds the sheet metal of the body's parent part, using face1 as
                            // the face argument.
                            var newPart = design0.Master.SheetMetal.Unfold(face1);
                            ICollection<IComponent> component = Window.ActiveWindow.ActiveContext.ActivePart.Components;


                        }
                        // Descendants are read again after the unfold, so the drawing loop sees
                        // the part tree as it stands now.
                        var mainPartCompos0 = activePart.GetDescendants<IPart>();
                        foreach (IPart part in mainPartCompos0) // dessin des parts
                        {
                            // Opens the part's master in a new window. The next line takes
                            // Window.ActiveWindow to be that window, and every later
                            // Window.ActiveWindow read in this iteration relies on it until
                            // window0.Close.
                            Window.Create(part.Master, true);
                            var window0 = Window.ActiveWindow;
                            var activePart0 = window0.ActiveContext.ActivePart;
                            var Datums0 = activePart0.DatumPlanes;
                            IDatumPlane datumPlane0 = null;
                            // Keeps the last datum plane in the collection. If the part has none,
                            // datumPlane0 stays null and the part is skipped.
                            foreach (IDatumPlane datum in Datums0)
                            {
                                datumPlane0 = datum;
                            }
                            // A note counts as a dimension only when its layer is the "Dimension"
                            // layer of the part's own document, compared by reference.
                            var layerName0 = part.Master.Document.GetLayer("Dimension");
                            // A part without datum planes has its window closed and is skipped
                            // before it takes a Rep number.
                            if (datumPlane0 == null) { window0.Close(); continue; }
                            var notes0 = datumPlane0.Notes;
                            List<string> texts0 = new List<string>();
                            List<double> Dims = new List<double>();
                            foreach (INote truc in notes0)
                            {
                                if (truc.Master.Layer == layerName0)
                                {
                                    texts0.Add(truc.Text);
                                }
                            }
                            // Fewer than two dimension notes also skips the part. Only the first
                            // two texts are used, in the order the datum plane returns its notes.
                            if (texts0.Count < 2) { window0.Close(); continue; }
                            texts0[0] = texts0[0].TrimEnd('m');
                            texts0[1] = texts0[1].TrimEnd('m');
                            Dims.Clear();
                            Dims.Add(Convert.ToDouble(texts0[0]));
                            Dims.Add(Convert.ToDouble(texts0[1]));
                            // After sorting, Dims[1] holds the larger of the two values, and that
                            // value drives the scale choice.
                            Dims.Sort();
                            Frame frame0 = datumPlane0.Shape.Geometry.Frame;

                            // Set the part坐标系 as the window's projection
                            Window.ActiveWindow.SetProjection(frame0, 0.1);
                            Window.ActiveWindow.ZoomExtents();
                            // Incremented only for parts that get past both skips. With three
                            // parts where the second has no datum plane, the notes read Rep 1 and
                            // Rep 2.
                            repIter++;
                            var projectionSketch0 = Window.ActiveWindow.Projection;
                            var projectionView0 = ViewProjection.Isometric;
                            DrawingViewScale dvs0 = null;
                            // The larger value times 0.001 is compared with 0.5. For example, 650
                            // gives 0.65 and a 0.5 scale, while 300 gives 0.3 and full scale. A
                            // value of exactly 500 matches neither test, so dvs0 stays null.
                            if (Dims[1] * 0.001 > 0.5)
                            {
                                DrawingViewScale scale = new DecimalViewScale(0.5);
                                dvs0 = scale;
                            }
                            if (Dims[1] * 0.001 < 0.5)
                            {
                                DrawingViewScale scale = new DecimalViewScale(1);
                                dvs0 = scale;
                            }
                            // Create an isometric view and place it in the middle of the sheet
                            PointUV point00 = PointUV.Create(halfWidthSheet0, halfHeightSheet0);
                            // The view of this part's master starts isometric and is then given
                            // the rotation of the part window's projection, so it faces the datum
                            // plane the window was set to.
                            var drawingView00 = DrawingView.CreateGeneralView(drawingSheet1, part.Master, projectionView0, point00);
                            var rotation00 = projectionSketch0.Rotation;
                            drawingView00.Projection = rotation00;
                            drawingView00.ViewScale = dvs0;
                            // The overview view receives the same scale on each pass, so after the
                            // loop it carries the last part's scale.
                            drawingView1.ViewScale = dvs0;
                            // Add annotation notes

                            string leText0 = "";
                            // departure of variables, strings - for regional language 
                            CultureInfo cultureDefault = CultureInfo.InstalledUICulture;
                            string quantity0 = "";
                            // The quantity is read from the main part's custom properties, so
                            // every note in this loop shows the same value. Without a Qty
                            // property, the label is followed by nothing.
                            if (part0.CustomProperties.ContainsKey("Qty"))
                            {
                                quantity0 = part0.CustomProperties["Qty"].Value.ToString();
                            }


                            // Note text is built only when the installed UI culture's language is
                            // "FRA". In any other culture, leText0 stays empty and an empty note
                            // is still created.
                            if (cultureDefault.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                string repNumber = "Rep: " + repIter;
                                // The name and thickness come from the folded part behind the flat
                                // pattern of the part open in the active window.
                                string partName =
                                    "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                // Thickness is multiplied by 1000 and rounded to two decimals, so
                                // 0.0015 prints as 1.5.
                                string partThick =
                                    "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                string qtyParts = "Quantité: " + quantity0;
                                // The lines are joined with CRLF in the order Rep, name,
                                // thickness, quantity.
                                leText0 = repNumber + "\r\n" + partName + "\r\n" + partThick + "\r\n" + qtyParts;
                            }

                            //departure of variables, strings - for regional language END
                            

                            var point0 = PointUV.Create(0.05, 0.1);
                            // Every note in this loop is anchored bottom-left at (0.05, 0.1) with
                            // height 0.004, so the notes for several parts land on the same spot.
                            var note0 = Note.Create((IAnnotationParentMaster)drawingSheet1, point0,
                                                  LocationPoint.BottomLeft,
                                                  0.004, leText0);

                            // close the part window and go back
                            window0.Close();
                        }
                    }
                }
                // Sheet-metal descendants are each drawn at the centre with a fixed 0.5 scale and
                // a shorter note that has no Rep number or quantity.
                if (unfoldedParts.Count() > 0)
                {
                    foreach (IPart part1 in unfoldedParts)
                    {
                        Window.Create(part1.Master, true);
                        var window1 = Window.ActiveWindow;
                        var activePart1 = window1.ActiveContext.ActivePart;
                        var Datums1 = activePart1.DatumPlanes;
                        // Keeps the last datum plane of the part; its frame orients the part
                        // window below.
                        IDatumPlane datumPlane1 = null;
                        foreach (IDatumPlane datum in Datums1)
                        {
                            datumPlane1 = datum;
                        }
                        // Set the part坐标系 as the window's projection
                        Frame frame1 = datumPlane1.Shape.Geometry.Frame;
                        // The window's projection is set from the frame, and its rotation is
                        // copied into the drawing view afterwards.
                        window1.SetProjection(frame1, 0.1);
                        window1.ZoomExtents();

                        // Create an isometric view and place it in the middle of the sheet
                        var projectionSketch1 = Window.ActiveWindow.Projection;
                        var projectionView1 = ViewProjection.Isometric;
                        PointUV point11 = PointUV.Create(halfWidthSheet0, halfHeightSheet0);
                        // View of this part at the sheet centre, turned to the part window's
                        // rotation.
                        var drawingView11 = DrawingView.CreateGeneralView(drawingSheet1, part1.Master, projectionView1, point11);
                        var rotation11 = projectionSketch1.Rotation;
                        drawingView11.Projection = rotation11;

                        // Change the view scale
                        DrawingViewScale scale11 = new DecimalViewScale(0.5);
                        // The 0.5 scale does not depend on part size, and it is also applied to
                        // the overview view on every pass.
                        DrawingViewScale dvs1 = scale11;
                        drawingView11.ViewScale = dvs1;
                        drawingView1.ViewScale = dvs1;
                        // Add notes
                        string leText1 = "";

                        CultureInfo cultureDefault = CultureInfo.InstalledUICulture;
                        // Text is built only under a "FRA" UI language; otherwise the note is
                        // created with empty text.
                        if (cultureDefault.ThreeLetterWindowsLanguageName == "FRA")
                        {
                            string partName1 = 
                                "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                            string partThick1 =
                                "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                            leText1 = partName1 + "\r\n" + partThick1;
                        }
                        // Anchored at (0.1, 0.1) with height 0.003, to the right of the other
                        // loop's note position.
                        var notePoint1 = PointUV.Create(0.1, 0.1);
                        var note1 = Note.Create((IAnnotationParentMaster)drawingSheet1, notePoint1,
                                                LocationPoint.BottomLeft,
                                                0.003, leText1);
                        // Notes held by the datum plane's master are made visible in the
                        // appearance context of the original window's scene, not the part
                        // window's.
                        var drawingChilds1 = datumPlane1.Master.Notes;
                        IAppearanceContext context11 =
                            window.Scene as IAppearanceContext;
                        foreach (var note in drawingChilds1)
                        {
                            note.SetVisibility(context11, true);
                        }
                        // close the part window and go back
                        window1.Close();
                    }
                }
            }
            // Second branch: the active part is the main part itself, which the name test makes
            // exclusive with the first branch. It repeats the first branch's steps on part0's
            // descendants and bodies.
            if (part0.DisplayName == activePart.Master.Name)

            {
                // Set the format of the drawing sheet
                double width = 0.42;
                double height = 0.297;

                // Create default Drawing sheet
                DrawingSheet drawingSheet0 = DrawingSheet.Create(document, width, height);
                // The same template is loaded and its first sheet's format copied, with the same
                // empty-template behaviour.
                var temp = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.txt_drawing_template;
                var old_doc = Document.Load(temp);
                var Sheets = old_doc.DrawingSheets;
                List<DrawingSheet> ds = new List<DrawingSheet>();
                ds = Sheets.ToList<DrawingSheet>();
                drawingSheet0.SetFormat(ds[0], DrawingSheetContents.View);

                // Create a General View
                PointUV point0 = PointUV.Create(width - 0.1, height - 0.1);
                // Overview of the main part at (0.32, 0.197), later rescaled by each per-part
                // view.
                var drawingView0 = DrawingView.CreateGeneralView(drawingSheet0, part0, ViewProjection.Isometric, point0);

                // Get the centre of the sheet
                double halfWidthSheet = width / 2;
                double halfHeightSheet = height / 2;

                // Rep counter for this branch, starting again at zero.
                int repIter = 0;
                List<IPart> unfoldedParts = new List<IPart>();
                // in a loop all components 
                var mainPartCompos = part0.GetDescendants<IPart>();
                // Collects sheet-metal occurrences below the main part; unlike the first branch,
                // no message box is shown.
                foreach (IPart part in mainPartCompos)
                {
                    if (part.Master.Type == PartType.SheetMetal)
                    {
                        unfoldedParts.Add(part);

                    }
                }
                if (unfoldedParts.Count() == 0)
                {
                    var mainPartBodies = part0.Bodies;
                    // As in the first branch, only a main part with exactly one body is unfolded
                    // and drawn here.
                    if (mainPartBodies.Count == 1)
                    {
                        foreach (IDesignBody body in mainPartBodies)
                        {
                            var faces = body.Faces;
                            double baseAreaFace = 0;
                            IDesignFace face0;
                            ICollection<IDocObject> objs = new List<IDocObject>();
                            foreach (IDesignFace face in faces)
                            {
                                double areaface = face.Area;
                                if (areaface > baseAreaFace) // searching for the largest face
                                {
                                    objs.Clear();
                                    face0 = face;
                                    baseAreaFace = areaface;
                                    objs.Add(face);
                                }
                            }
                            // The largest face is selected and read back through SingleSelection
                            // for Unfold.
                            if (objs.Count > 0) Window.ActiveWindow.ActiveContext.Selection = objs;
                            DesignFace interface0 = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                            DesignFace face1 = interface0;
                            IPart design0 = body.Parent;
                            var newPart = design0.Master.SheetMetal.Unfold(face1);
                            ICollection<IComponent> component = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                        }
                        //for non flatterned parts, create each componetn in one drawing
                        var mainPartCompos0 = part0.GetDescendants<IPart>();
                        foreach (IPart part in mainPartCompos0) // dessin des parts
                        {
                            // Opens the part master in a window that stays Window.ActiveWindow
                            // until it is closed at the end of this iteration.
                            Window.Create(part.Master, true);
                            var window0 = Window.ActiveWindow;
                            var activePart0 = window0.ActiveContext.ActivePart;
                            var Datums0 = activePart0.DatumPlanes;
                            IDatumPlane datumPlane0 = null;
                            foreach (IDatumPlane datum in Datums0)
                            {
                                datumPlane0 = datum;
                            }
                            // The "Dimension" layer is looked up in the part's own document and
                            // compared with each note's layer.
                            var layerName0 = part.Master.Document.GetLayer("Dimension");
                            var notes0 = datumPlane0.Notes;
                            List<string> texts0 = new List<string>();
                            List<double> Dims = new List<double>();
                            foreach (INote truc in notes0)
                            {
                                if (truc.Master.Layer == layerName0)
                                {
                                    texts0.Add(truc.Text);
                                }
                            }
                            // Same parsing as in the first branch: trailing m characters are
                            // removed, the current culture is used, and after sorting the larger
                            // value sets the scale.
                            texts0[0] = texts0[0].TrimEnd('m');
                            texts0[1] = texts0[1].TrimEnd('m');
                            Dims.Clear();
                            Dims.Add(Convert.ToDouble(texts0[0]));
                            Dims.Add(Convert.ToDouble(texts0[1]));
                            Dims.Sort();
                            Frame frame0 = datumPlane0.Shape.Geometry.Frame;

                            // Set the part坐标系 as the window's projection
                            Window.ActiveWindow.SetProjection(frame0, 0.1);
                            Window.ActiveWindow.ZoomExtents();
                            repIter++;
                            var projectionSketch0 = Window.ActiveWindow.Projection;
                            var projectionView0 = ViewProjection.Isometric;
                            DrawingViewScale dvs0 = null;
                            // 650 gives 0.65, which is above 0.5, so half scale applies; 300 gives
                            // full scale.
                            if (Dims[1] * 0.001 > 0.5)
                            {
                                DrawingViewScale scale = new DecimalViewScale(0.5);
                                dvs0 = scale;
                            }
                            if (Dims[1] * 0.001 < 0.5)
                            {
                                DrawingViewScale scale = new DecimalViewScale(1);
                                dvs0 = scale;

                            }

                            PointUV point00 = PointUV.Create(halfWidthSheet, halfHeightSheet);
                            // The centred view takes the part window's rotation and the size-based
                            // scale.
                            var drawingView00 = DrawingView.CreateGeneralView(drawingSheet0, part.Master, projectionView0, point00);
                            var rotation00 = projectionSketch0.Rotation;
                            drawingView00.Projection = rotation00;
                            drawingView00.ViewScale = dvs0;
                            // The overview view takes each part's scale in turn, ending with the
                            // last one.
                            drawingView0.ViewScale = dvs0;

                            // Add notes
                            string leText0 = "";
                            CultureInfo cultureDefault = CultureInfo.InstalledUICulture;
                            string quantity0 = "";
                            // The quantity comes from part0, so it is the same for every part in
                            // the loop.
                            if (part0.CustomProperties.ContainsKey("Qty"))
                            {
                                quantity0 = part0.CustomProperties["Qty"].Value.ToString();
                            }
                            // The four-line note text is built only when the UI language is "FRA".
                            if (cultureDefault.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                string repNumber0 = "Rep: " + repIter;

                                string partName0 =
                                    "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                string partThick0 =
                                    "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                string qtyParts0 = "Quantité: " + quantity0;
                                leText0 = repNumber0 + "\r\n" + partName0 + "\r\n" + partThick0 + "\r\n" + qtyParts0;
                            }

                            var notePoint0 = PointUV.Create(0.05, 0.1);
                            // All notes in this loop share the anchor (0.05, 0.1) and height
                            // 0.004.
                            var note0 = Note.Create((IAnnotationParentMaster)drawingSheet0, notePoint0,
                                                  LocationPoint.BottomLeft,
                                                  0.004, leText0);

                            window0.Close();
                        }
                    }
                }
                // Sheet-metal occurrences of the main part are drawn with a fixed 0.5 scale and a
                // two-line note.
                if (unfoldedParts.Count() > 0)
                {
                    foreach (IPart part1 in unfoldedParts)
                    {
                        Window.Create(part1.Master, true);
                        var window1 = Window.ActiveWindow;
                        var activePart1 = window1.ActiveContext.ActivePart;
                        var Datums1 = activePart1.DatumPlanes;
                        IDatumPlane datumPlane1 = null;
                        foreach (IDatumPlane datum in Datums1)
                        {
                            datumPlane1 = datum;
                        }
                        // Set the part坐标系 as the window's projection
                        Frame frame1 = datumPlane1.Shape.Geometry.Frame;
                        // Orients the part window to the datum plane frame before its rotation is
                        // read into the view.
                        window1.SetProjection(frame1, 0.1);
                        window1.ZoomExtents();

                        // Create an isometric view and place it in the middle of the sheet

                        var projectionSketch1 = Window.ActiveWindow.Projection;
                        var projectionView1 = ViewProjection.Isometric;
                        PointUV point11 = PointUV.Create(halfWidthSheet, halfHeightSheet);
                        var drawingView11 = DrawingView.CreateGeneralView(drawingSheet0, part1.Master, projectionView1, point11);
                        var rotation1 = projectionSketch1.Rotation;
                        drawingView11.Projection = rotation1;

                        // Change the view scale
                        DrawingViewScale scale1 = new DecimalViewScale(0.5);
                        DrawingViewScale dvs1 = scale1;
                        drawingView11.ViewScale = dvs1;
                        // The fixed 0.5 scale also overwrites the overview view's scale.
                        drawingView0.ViewScale = dvs1;

                        // Add notes
                        string leText1 = "";
                        CultureInfo cultureDefault = CultureInfo.InstalledUICulture;
                        // The name and thickness lines are built only under a "FRA" UI language.
                        if (cultureDefault.ThreeLetterWindowsLanguageName == "FRA")
                        {
                            string partName1 = 
                                "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                            string partThick1 =
                                "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                            leText1 = partName1 + "\r\n" + partThick1;
                        }
                        var point1 = PointUV.Create(0.1, 0.1);
                        // Anchored at (0.1, 0.1) with height 0.003.
                        var note1 = Note.Create((IAnnotationParentMaster)drawingSheet0, point1,
                                                LocationPoint.BottomLeft,
                                                0.003, leText1);
                        var drawingChilds1 = datumPlane1.Master.Notes;
                        // Visibility is set in the scene of the window that was active when the
                        // command started.
                        IAppearanceContext context11 =
                            window.Scene as IAppearanceContext;
                        foreach (var note in drawingChilds1)
                        {
                            note.SetVisibility(context11, true);
                        }

                        // The part window is closed before the next occurrence opens its own.
                        window1.Close();
                    }
                }

            }

            // layout drawing
            if (activePart.Type == PartType.Sketch)
            {

                // Set the format of the drawing sheet
                double width = 0.42;
                // Third branch, for an active part of type Sketch, is tested separately from the
                // two above. When the name test of the second branch also holds, two sheets are
                // created in one run.
                double height = 0.297;

                // Create default Drawing sheet
                DrawingSheet drawingSheet0 = DrawingSheet.Create(document, width, height);
                var temp = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.txt_drawing_template;
                var old_doc = Document.Load(temp);
                var Sheets = old_doc.DrawingSheets;
                List<DrawingSheet> ds = new List<DrawingSheet>();
                ds = Sheets.ToList<DrawingSheet>();
                // The template's first sheet format is copied again for this new sheet.
                drawingSheet0.SetFormat(ds[0], DrawingSheetContents.View);

                // Create a General View
                PointUV point0 = PointUV.Create(width - 0.1, height - 0.1);
                // Overview of the main part; this branch does not change its scale afterwards.
                var drawingView0 = DrawingView.CreateGeneralView(drawingSheet0, part0, ViewProjection.Isometric, point0);

                // Get the centre of the sheet
                double halfWidthSheet = width / 2;
                double halfHeightSheet = height / 2;

                int repIter = 0;

                {
                    // Works in the already active window without opening a part window; the
                    // centred view shows activePart.Master.
                    var window0 = Window.ActiveWindow;
                    var activePart0 = window0.ActiveContext.ActivePart;
                    var Datums0 = activePart0.DatumPlanes;
                    IDatumPlane datumPlane0 = null;
                    foreach (IDatumPlane datum in Datums0)
                    {
                        datumPlane0 = datum;
                    }
                    // The "Dimension" layer is taken from the active part's document.
                    var layerName0 = activePart.Master.Document.GetLayer("Dimension");
                    var notes0 = datumPlane0.Notes;
                    List<string> texts0 = new List<string>();
                    List<double> Dims = new List<double>();
                    foreach (INote truc in notes0)
                    {
                        if (truc.Master.Layer == layerName0)
                        {
                            texts0.Add(truc.Text);
                        }
                    }
                    // Same parsing as the other branches: trailing m characters are removed, the
                    // current culture is used, and the larger value decides the scale.
                    texts0[0] = texts0[0].TrimEnd('m');
                    texts0[1] = texts0[1].TrimEnd('m');
                    Dims.Clear();
                    Dims.Add(Convert.ToDouble(texts0[0]));
                    Dims.Add(Convert.ToDouble(texts0[1]));
                    Dims.Sort();
                    Frame frame0 = datumPlane0.Shape.Geometry.Frame;

                    // Set the part坐标系 as the window's projection
                    Window.ActiveWindow.SetProjection(frame0, 0.1);
                    Window.ActiveWindow.ZoomExtents();
                    repIter++;
                    var projectionSketch0 = Window.ActiveWindow.Projection;
                    var projectionView0 = ViewProjection.Isometric;
                    DrawingViewScale dvs0 = null;
                    // For example, 650 gives a 0.5 scale, 300 gives 1, and exactly 500 leaves dvs0
                    // null.
                    if (Dims[1] * 0.001 > 0.5)
                    {
                        DrawingViewScale scale = new DecimalViewScale(0.5);
                        dvs0 = scale;
                    }
                    if (Dims[1] * 0.001 < 0.5)
                    {
                        DrawingViewScale scale = new DecimalViewScale(1);
                        dvs0 = scale;
                    }

                    // Create an isometric view and place it in the middle of the sheet
                    PointUV point00 = PointUV.Create(halfWidthSheet, halfHeightSheet);
                    // Centred view with the datum-plane rotation and the size-based scale.
                    var drawingView00 = DrawingView.CreateGeneralView(drawingSheet0, activePart.Master, projectionView0, point00);
                    var rotation00 = projectionSketch0.Rotation;
                    drawingView00.Projection = rotation00;
                    drawingView00.ViewScale = dvs0;


                    // Add annotation notes
                    string leText0 = "";
                    // departure of variables, strings - for regional language 
                    CultureInfo cultureDefault = CultureInfo.InstalledUICulture;
                    string quantity0 = "";
                    // The quantity is read from the main part's Qty property when it is present.
                    if (part0.CustomProperties.ContainsKey("Qty"))
                    {
                        quantity0 = part0.CustomProperties["Qty"].Value.ToString();
                    }
                    // Builds the same four-line Rep, name, thickness and quantity text as the
                    // other branches when the UI language is "FRA".
                    if (cultureDefault.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        string repNumber = "Rep: " + repIter;
                        string partName =
                            "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                        string partThick =
                            "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                        string qtyParts = "Quantité: " + quantity0;
                        leText0 = repNumber + "\r\n" + partName + "\r\n" + partThick + "\r\n" + qtyParts;
                    }

                    //departure of variables, strings - for regional language END
                }


            }

            // Opens a window for every drawing sheet in the document, including sheets from
            // earlier runs, whichever branch ran.
            foreach (DrawingSheet sheets in document.DrawingSheets)
            {
                Window.Create(sheets);
            }
        }
    }


}
