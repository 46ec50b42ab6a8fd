/*
 * Builds drawing sheets for the sheet metal parts of the active document. OnUpdate enables the
 * command only when a window is open and a Cryptlex license or trial check passes. OnExecute asks
 * before deleting the existing drawing sheets, runs the SuppressUnfold command when group parts
 * exist, and requires a Qty property on every sheet metal part. It then builds a summary sheet
 * from a template background and, for each unmarked part, a sheet that holds views sized from
 * dimension notes. Finally it makes datum planes visible on every sheet of the document and
 * activates one of its windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Interop.Sds;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose base constructor receives the command id together with the resource
    /// text, image and hint that the button shows.
    /// </summary>
    class CreateDrawingComponentCapsule : CommandCapsule
    {

        /// <summary>
        /// The same literal is passed to the base constructor, so changing one without the other
        /// leaves this constant naming a different command id.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.CreateDrawingComponent";

        public CreateDrawingComponentCapsule() :

            base("SheetWorks_v25r1.CreateDrawingComponent", SpaceClaim.Api.V22.Examples.Properties.Resources.CreateDrawingCompText,
                 SpaceClaim.Api.V22.Examples.Properties.Resources.CreateDrawing,
                SpaceClaim.Api.V22.Examples.Properties.Resources.CreateDrawingCompHint)
        { }

        /// <summary>
        /// The command starts disabled, and OnUpdate decides when it becomes available.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

        }
        /// <summary>
        /// Recomputes the enabled state on each update, starting from disabled so that every path
        /// not listed below leaves the command off.
        /// </summary>
        protected override void OnUpdate(Command command)
        {

            Window ActiveWindow = Window.ActiveWindow;
            command.IsEnabled = false;

            // If the license library throws, the catch ignores it and the command stays disabled
            // from the assignment above.
            try
            {
                // Product data and id are set before the two checks that follow, because those
                // checks read them.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int IsLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // The single bar evaluates both results; either check returning 0 enables the
                // command when a window is open. For example, a license result of 3 with a trial
                // result of 0 still enables it.
                if (IsLicenseGenuine == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = (ActiveWindow != null);
                }
                // A license result of 20 overrides an enabled state set by the trial check and
                // turns the command off again.
                if (IsLicenseGenuine == 20)
                {
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {

            }
        }
        /// <summary>
        /// Reads the active window without a null check; OnUpdate enables the command only while
        /// one exists.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window ActiveWindow = Window.ActiveWindow;
            Document document = ActiveWindow.Document;
            ActiveWindow.InteractionMode = InteractionMode.Solid;
            Part tol = document.MainPart;
            string str1 = "";
            string str2 = "";
            // The installed UI culture picks the message language: FRA and ITA get their own text,
            // and every other culture falls through to English.
            System.Globalization.CultureInfo calg = System.Globalization.CultureInfo.InstalledUICulture;
            if (calg.ThreeLetterWindowsLanguageName == "FRA")
            {
                str1 = "Ajouter au préalable la quantité";
                str2 = "Des mises en plan existent dans le document. Celles-ci seront supprimées. Souhaitez vous continuer?";
            }
            if (calg.ThreeLetterWindowsLanguageName == "ITA")
            {
                str1 = "Aggiungere la quantità di";
                str2 = "Il documento contiene una serie di layout. Questi saranno rimossi. Vuole continuare?";
            }
            // Both comparisons must fail, so this English branch is the default for any culture
            // other than the two above.
            if (calg.ThreeLetterWindowsLanguageName != "ITA" & calg.ThreeLetterWindowsLanguageName != "FRA")
            {
                str1 = "Add the quantity beforehand";
                str2 = "There are drawings in the document. These will be removed. Would you like to continue?";
            }
            ICollection<DrawingSheet> drawingSheet = document.DrawingSheets;
            DialogResult dlgRes = DialogResult.Yes;
            // The prompt appears only when sheets already exist; dlgRes starts as Yes, so a
            // document with no sheets goes straight on.
            if (drawingSheet.Count() != 0)
            {
                dlgRes = MessageBox.Show(str2, "Avertissement",MessageBoxButtons.YesNo );
            }
            if(dlgRes == DialogResult.No) { return; };
            // Every existing sheet is deleted before any new one is built, so a run always starts
            // from an empty set of sheets.
            foreach (DrawingSheet existingSheet in drawingSheet)
            {
                existingSheet.Delete();
            }

            // This list of descendants is gathered before SuppressUnfold runs and is reused later
            // by the single-sheet placement loop.
            ICollection<IPart> components = tol.GetDescendants<IPart>();
            List<IPart> subfold = new List<IPart>();
            foreach (IPart comp in components)
            {
                // Any part whose master is a group triggers the SuppressUnfold command once,
                // before the quantity checks.
                if (comp.Master.Type == PartType.Group)
                {
                    subfold.Add(comp);
                }
            }
            if (subfold.Count > 0)
            {
                Command.Execute("SheetWorks_v25r1.SuppressUnfold");
            }
            // verification quantité
            ICollection<IPart> children = tol.GetDescendants<IPart>();
            // The tree is read again after SuppressUnfold. Each sheet metal part must carry Qty;
            // the first one without it shows the message and ends the command. Sheets are already
            // gone by then, and parts checked earlier have already lost their drawing marker.
            foreach (IPart comp in children)
            {
                if (comp.Master.Type != PartType.SheetMetal)
                {
                    continue;
                }
                if (!comp.Master.CustomProperties.ContainsKey("Qty"))
                {
                    MessageBox.Show(str1);
                    return;
                }
                if (comp.Master.CustomProperties.ContainsKey("drawing"))
                {

                    // Removing the drawing marker from every sheet metal part lets the per-part
                    // loop below build their sheets again.
                    comp.Master.CustomProperties["drawing"].Delete();
                }


            }
            // BL_2DCOTE picks one of the two placement loops below, and BL_NOTE turns on the text
            // notes inside them.
            bool BL_2DCOTE = false;
            bool BL_NOTE = false;
            DrawingSheet FinalDS = null;

            // Chargement d'un modèle de planche de mise en plan
            string str = Settings.Default.txt_drawing_template;

            // The template path comes from the settings. Only the first sheet of the template is
            // used, so the template must contain at least one sheet.
            Document doc = Document.Load(str);
            // Sheet sizes are in metres: 0.42 by 0.297 is an A3 landscape sheet.
            FinalDS = DrawingSheet.Create(document, 0.42, 0.297);
            var ds = doc.DrawingSheets;

            List<DrawingSheet> dslist = new List<DrawingSheet>();
            dslist = ds.ToList<DrawingSheet>();
            // Only the template's background is copied onto the summary sheet.
            FinalDS.SetFormat(dslist[0], DrawingSheetContents.Background);


            // placement des composants sur planche unique

            double UCoord = 0.1;
            // Each component in the single-sheet loop moves V up by 0.05 at a fixed U of 0.1, so
            // the first lands at (0.1, 0.05) and the second at (0.1, 0.1).
            double VCoord = 0;

            double deca;
            // Single-sheet mode: each component is opened in its own window and looked at along
            // its last datum plane. Its view is then placed on the summary sheet at half scale.
            if (BL_2DCOTE == true)
                foreach (IPart ipart in components)
                {
                    deca = 0.05;
                    VCoord = VCoord + deca;
                    Window.Create(ipart.Master, true);
                    Window wi = Window.ActiveWindow;
                    // The part is read back from the new window, which the code treats as active
                    // right after Window.Create.
                    IPart comp = wi.ActiveContext.ActivePart;
                    // On recense les datums du composant
                    ICollection<IDatumPlane> datumPlanes = comp.DatumPlanes;
                    IDatumPlane datum = null;
                    foreach (IDatumPlane datumPlane in datumPlanes)
                    {
                        datum = datumPlane;
                    }
                    // The frame of the last datum plane becomes the window projection, and its
                    // rotation is later copied onto the drawing view.
                    Frame frame = (datum as IHasSurfaceShape<Plane>).Shape.Geometry.Frame;
                    wi.SetProjection(frame, 0.1);
                    wi.ZoomExtents();
                    //Calcul du placement
                    Matrix matrix = Window.ActiveWindow.Projection;
                    Matrix matrix2 = ViewProjection.Isometric;
                    PointUV VUOrigin = PointUV.Create(UCoord, VCoord);
                    // The view is created isometric and then given the window's rotation, so it
                    // ends up facing the datum plane.
                    DrawingView view2d = DrawingView.CreateGeneralView(FinalDS, ipart.Master, matrix2, VUOrigin);
                    Matrix rotation = matrix.Rotation;
                    view2d.Projection = rotation;
                    DecimalViewScale DVS = new DecimalViewScale(0.5);
                    DrawingViewScale vs = DVS;
                    view2d.ViewScale = vs;
                    if (BL_NOTE == true)
                    {
                        string str4 = "";
                        if (calg.ThreeLetterWindowsLanguageName == "FRA")
                        {
                            string str7 = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                            string str8 = "Epaisseur: " + Math.Round((double)(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000), 2).ToString();
                            str4 = str7 + "\r\n" + str8;
                        }
                        // The note is centred on the view's own origin.
                        PointUV NPU = PointUV.Create(VUOrigin.U, VUOrigin.V);
                        Note note = Note.Create(FinalDS, NPU, LocationPoint.Center, 0.003, str4);
                    }
                    // The datum's notes are made visible in the scene of the window that was
                    // active when the command began.
                    ICollection<Note> notes = datum.Master.Notes;
                    IAppearanceContext appearanceContext = ActiveWindow.Scene as IAppearanceContext;
                    foreach (Note item in notes)
                    {
                        item.SetVisibility(appearanceContext, true);
                    }
                    wi.Close();
                };
            // Per-part mode: each unmarked part gets its own sheet, with flat views of its
            // descendants when it has a single body.
            if (BL_2DCOTE == false)
                foreach (IPart ipart in children)
                {
                    // Parts carrying Occ are skipped.
                    if (ipart.Master.CustomProperties.ContainsKey("Occ"))
                    {
                        continue;
                    }

                    if (ipart.Master.CustomProperties.ContainsKey("Occ"))
                    {
                        continue;
                    }
                    // The marker lives on the master, so a master reached again through another
                    // occurrence is skipped, and each master gets at most one sheet.
                    if (ipart.Master.CustomProperties.ContainsKey("drawing"))
                    {
                        continue;
                    }
                    // The marker is written before the type test, so normal parts are marked too
                    // but get no sheet.
                    CustomPartProperty.Create(ipart.Master, "drawing", "yes");
                    if (ipart.Master.Type == PartType.Normal)
                    {
                        continue;
                    }

                    Window.Create(ipart.Master, true);
                    Window activeW = Window.ActiveWindow;
                    IPart activeP = Window.ActiveWindow.ActiveContext.ActivePart;
                    ICollection<IDesignBody> bodies = activeP.Bodies;
                    double width = 0.42;
                    double height = 0.297;

                    // The sheet is created in the document of the window just opened on the part,
                    // with the same A3 size and template background.
                    DrawingSheet DS = DrawingSheet.Create(activeW.Document, width, height);
                    DS.SetFormat(dslist[0], DrawingSheetContents.Background);


                    DrawingView drawingview = null;
                    // When the settings flag is true, an isometric view of the whole part sits 0.1
                    // in from the top right corner, at (0.32, 0.197).
                    if (Settings.Default.CB_drawing_3dviewText.Equals(true))
                    {
                        PointUV point = PointUV.Create(width - 0.1, height - 0.1);
                        PointUV pointLow = PointUV.Create(width - 0.1, 0.1);
                        drawingview = DrawingView.CreateGeneralView(DS, ipart.Master, ViewProjection.Isometric, point);
                    }

                    // Only single-body parts are unfolded and get flat views; multi-body parts
                    // keep just their empty sheet and optional 3D view.
                    if (bodies.Count == 1)
                    {
                        int layerCreated = 0;
                        //load body
                        foreach (IDesignBody ib in bodies)
                        {
                            ICollection<IDesignFace> df = ib.Faces;
                            double area = 0;
                            IDesignFace selectD;

                            ICollection<IDocObject> docObjs = new List<IDocObject>();
                            // Keeps the face with the largest area. The strict comparison keeps
                            // the first of several equal faces, and docObjs never holds more than
                            // one.
                            foreach (IDesignFace d in df)
                            {
                                double tArea = d.Area;
                                if (tArea > area)
                                {
                                    docObjs.Clear(); //clear the previous entries
                                    selectD = d;
                                    area = tArea;
                                    docObjs.Add(d);
                                }
                            }
                            // The face reaches Unfold through the selection: it is selected, then
                            // read back as a DesignFace.
                            if (docObjs.Count > 0) Window.ActiveWindow.ActiveContext.Selection = docObjs;
                            DesignFace selectDesign = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                            DesignFace df2 = selectDesign;
                            IPart part = ib.Parent;
                            // The unfold starts from the largest face, and the descendants read
                            // below are taken from the active part after it.
                            IDocObject unfold = part.Master.SheetMetal.Unfold(df2);

                            ICollection<IComponent> folds = Window.ActiveWindow.ActiveContext.ActivePart.Components;

                        }
                        // find faces & sort...

                        ICollection<IPart> bComps = activeP.GetDescendants<IPart>();
                        List<double> finalX1 = new List<double>();
                        List<double> finalY1 = new List<double>();

                        // Each descendant is opened in its own window, which is closed again on
                        // every path through the loop.
                        foreach (IPart fold in bComps)
                        {
                            Window.Create(fold.Master, true);
                            Window activeWindow = Window.ActiveWindow;
                            IPart activePart = activeWindow.ActiveContext.ActivePart;
                            ICollection<IDatumPlane> datumPlanes = activePart.DatumPlanes;
                            IDatumPlane datum = null;
                            // Only the last datum plane is kept; a part without one is skipped.
                            foreach (IDatumPlane datumPlane in datumPlanes)
                            {
                                datum = datumPlane;
                            }
                            if (datum == null)
                            {
                                activeWindow.Close();
                                continue;
                            }

                            // The dimension layer is looked up by name: "Quota" in Italian and
                            // "Dimension" otherwise.
                            Layer myLayer = null;
                            if (calg.ThreeLetterWindowsLanguageName == "ITA")
                            {
                                myLayer = fold.Master.Document.GetLayer("Quota");
                            }

                            if (calg.ThreeLetterWindowsLanguageName != "FRA" & calg.ThreeLetterWindowsLanguageName != "ITA")
                            {
                                myLayer = fold.Master.Document.GetLayer("Dimension");
                            }
                            if (calg.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                myLayer = fold.Master.Document.GetLayer("Dimension");
                            }

                            ICollection<INote> notes = (datum as IAnnotationParent).Notes;
                            List<string> xyz = new List<string>();
                            List<double> xyzOrd = new List<double>();
                            foreach (INote note in notes)
                            {
                                // Notes are matched to the layer by comparing the layer objects
                                // themselves.
                                if (note.Master.Layer == myLayer)
                                {
                                    xyz.Add(note.Text);
                                    ;
                                }
                            }
                            // Only notes on the dimension layer are collected, and the first two
                            // are read as the part's extents; the trailing 'm' of a unit suffix is
                            // trimmed before parsing. A part with fewer than two such notes is
                            // skipped.
                            if (xyz.Count < 2)
                            {
                                activeWindow.Close();
                                continue;
                            }
                            xyz[0] = xyz[0].TrimEnd(new char[] { 'm' });
                            xyz[1] = xyz[1].TrimEnd(new char[] { 'm' });
                            xyzOrd.Clear();
                            xyzOrd.Add(Convert.ToDouble(xyz[0]));
                            xyzOrd.Add(Convert.ToDouble(xyz[1]));
                            // Ascending sort leaves the larger extent at index 1. That value is
                            // taken as millimetres and multiplied by 0.001 to compare in metres.
                            xyzOrd.Sort();

                            Frame frame = (datum as IHasSurfaceShape<Plane>).Shape.Geometry.Frame;
                            Window.ActiveWindow.SetProjection(frame, 0.1);
                            Window.ActiveWindow.ZoomExtents();


                            DrawingViewScale viewscale = null;

                            // The thresholds run in order, and each later match overwrites the
                            // scale. For 650 mm, 0.65 passes 0.3 and 0.5 but not 0.8, giving 0.25;
                            // for 1200 mm all four pass, giving 0.1.
                            if (xyzOrd[1] * 0.001 > 0.3)
                            {
                                DecimalViewScale DVS = new DecimalViewScale(0.5);
                                viewscale = DVS;
                            }
                            if (xyzOrd[1] * 0.001 > 0.5)
                            {
                                DecimalViewScale DVS = new DecimalViewScale(0.25);
                                viewscale = DVS;
                            }
                            if (xyzOrd[1] * 0.001 > 0.8)
                            {
                                DecimalViewScale DVS = new DecimalViewScale(0.2);
                                viewscale = DVS;
                            }
                            if (xyzOrd[1] * 0.001 > 1)
                            {
                                DecimalViewScale DVS = new DecimalViewScale(0.1);
                                viewscale = DVS;
                            }
                            // A larger extent up to and including 300 mm keeps full scale.
                            if (xyzOrd[1] * 0.001 <= 0.3)
                            {
                                DecimalViewScale DVS = new DecimalViewScale(1);
                                viewscale = DVS;
                            }


                            Matrix matrix = Window.ActiveWindow.Projection;
                            Matrix matrix2 = ViewProjection.Isometric;
                            // The flat view is centred on the sheet at (0.21, 0.1485).
                            PointUV point3 = PointUV.Create(width / 2, height / 2);
                            DrawingView view2d = DrawingView.CreateGeneralView(DS, fold.Master, matrix2, point3);

                            // The isometric start is replaced by the rotation of the window
                            // projection set from the datum frame, so the view faces the datum
                            // plane.
                            Matrix rotation = matrix.Rotation;
                            view2d.Projection = rotation;

                            view2d.ViewScale = viewscale;
                            // The 3D view is rescaled on every pass, so it ends with the scale of
                            // the last descendant drawn.
                            if (!(drawingview is null))
                            {
                                drawingview.ViewScale = viewscale;
                            }
                            // The note text is built from custom properties that default to empty;
                            // matiere is never filled in.
                            if (BL_NOTE == true)
                            {
                                string str5 = "";
                                string matiere = "";
                                string Qty = "";
                                string plis = "";
                                string Peri = "";
                                string Forma = "";
                                string Det = "";
                                if (ipart.Master.CustomProperties.ContainsKey("Qty"))
                                {
                                    Qty = ipart.Master.CustomProperties["Qty"].Value.ToString();
                                }
                                if (ipart.Master.CustomProperties.ContainsKey("Qty"))
                                {
                                    Qty = ipart.Master.CustomProperties["Qty"].Value.ToString();
                                }
                                if (ipart.Master.CustomProperties.ContainsKey("bend_qty"))
                                {
                                    plis = ipart.Master.CustomProperties["bend_qty"].Value.ToString();
                                }
                                if (ipart.Master.CustomProperties.ContainsKey("perimeter"))
                                {
                                    Peri = ipart.Master.CustomProperties["perimeter"].Value.ToString();
                                }
                                if (ipart.Master.CustomProperties.ContainsKey("sheet"))
                                {
                                    Forma = ipart.Master.CustomProperties["sheet"].Value.ToString();
                                }
                                if (ipart.Master.CustomProperties.ContainsKey("decoupe"))
                                {
                                    Det = ipart.Master.CustomProperties["decoupe"].Value.ToString();
                                }
                                if (calg.ThreeLetterWindowsLanguageName == "FRA")
                                {
                                    string str7 = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                    // The thickness is multiplied by 1000 to give millimetres and
                                    // rounded to two decimals, so 0.0015 prints as 1.5.
                                    string str8 = "Epaisseur: " + Math.Round((double)(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000), 2).ToString();
                                    string str9 = "Matière: " + matiere;
                                    string str10 = "Quantité: " + Qty;
                                    string str11 = "Périmètre: " + Peri;
                                    string str12 = "Découpe: " + Det;
                                    string str13 = "Format: " + Forma;
                                    str5 = str7 + "\r\n" + str8 + "\r\n" + str9 + "\r\n" + str10 + "\r\n" + str11 + "\r\n" + str12 + "\r\n" + str13;
                                }
                                if (calg.ThreeLetterWindowsLanguageName == "ITA")
                                {
                                    string str7 = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                    string str8 = "Spessore: " + Math.Round((double)(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000), 2).ToString();
                                    string str9 = "Materiale: " + matiere;
                                    string str10 = "Quantità: " + Qty;
                                    string str11 = "Perimetro: " + Peri;
                                    string str12 = "Tagliare: " + Det;
                                    string str13 = "Formato: " + Forma;
                                    str5 = str7 + "\r\n" + str8 + "\r\n" + str9 + "\r\n" + str10 + "\r\n" + str11 + "\r\n" + str12 + "\r\n" + str13;
                                }
                                // Cultures other than FRA and ITA leave str5 empty, so the note is
                                // created without text.
                                PointUV NPU = PointUV.Create(0.05, 0.1);
                                Note note = Note.Create(DS, NPU, LocationPoint.Center, 0.005, str5);
                            }
                            activeWindow.Close();
                        }

                    }

                    // Closes the window opened on the part once all of its descendants have been
                    // drawn.
                    activeW.Close();
                };




            // An isometric view of the whole main part goes on the summary sheet at (0.3, 0.15),
            // at one tenth scale.
            PointUV point2 = PointUV.Create(0.3, 0.15);
            DrawingView view3 = DrawingView.CreateGeneralView(FinalDS, tol, ViewProjection.Isometric, point2);
            DecimalViewScale DVS3 = new DecimalViewScale(0.1);
            DrawingViewScale vs3 = DVS3;
            view3.ViewScale = vs3;
            // With this flag set to true, the visibility pass below always runs.
            bool BL_NOTE_DS = true;

            if (BL_NOTE_DS == true)
            {
                ICollection<DrawingSheet> DS = document.DrawingSheets;
                // BOUCLE:SUR TOUTES LES PLANCHES
                foreach (DrawingSheet sdraw in DS)
                {
                    // A window is opened for each sheet so that its scene can serve as the
                    // appearance context for the datum planes.
                    Window.Create(sdraw);
                    ICollection<DrawingView> dvws = sdraw.Views;
                    // BOUCLE:SUR TOUTES LES VUES
                    foreach (DrawingView dvw in dvws)
                    {
                        // The datum planes come from the master of each view's content.
                        ICollection<DatumPlane> datumPlanes = dvw.Content.Master.DatumPlanes;
                        foreach (DatumPlane datumPlane in datumPlanes)
                        {
                            // The scene is read from the active window, which the code treats as
                            // the window just created for this sheet.
                            DrawingSheet documentScene = (DrawingSheet)Window.ActiveWindow.Scene;
                            datumPlane.SetVisibility(documentScene as IAppearanceContext, isVisible: true);
                            ICollection<Note> notes = datumPlane.Notes;
                        }
                    }


                }



            }

            // The document's windows are copied into a list so one can be picked by index. Index 1
            // needs at least two windows, and which window it is depends on the order GetWindows
            // returns.
            IEnumerable<Window> wins = Window.GetWindows(document);
            List<Window> wins2 = new List<Window>();
            foreach (Window wind in wins)
            {
                wins2.Add(wind);
            }
            Window.ActiveWindow = wins2[1];



        }
        /// <summary>
        /// Reports whether the object is visible in the scene of the given window, using that scene
        /// as the appearance context.
        /// </summary>
        static bool IsVisible(IHasVisibility obj, Window window)
        {
            IAppearanceContext context = window.Scene as IAppearanceContext;
            return obj.IsVisible(context);
        }
       



    }
}
