/*
 * Adds three SpaceClaim commands: one writes a text note describing a sheet-metal part, one
 * engraves a part's name into selected planar faces, and one runs a script file. The note and
 * engraving commands re-check the LexActivator license and trial on every update, and stay greyed
 * out unless one of them passes. The note command chooses its target from the active window's
 * scene: a drawing sheet gets the note directly, and otherwise the last datum plane of the active
 * part carries it. The engraving command turns note text outlines into solids, subtracts them from
 * the face's body and replaces that body with the resulting pieces.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Examples.Properties;

using Cryptlex;
using System.Threading;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that writes a multi-line note listing a part's name, thickness, material, quantity
    /// and the perimeter, cut and format custom properties, with labels in French, Italian or
    /// English.
    /// </summary>
    internal class CreateNotesCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateNotes";

        public CreateNotesCapsule() : base(CommandName, Resources.CreateNotesText, Resources.CreateNotes, Resources.CreateNotesHint)
        {
        }

        protected override void OnUpdate(Command command)
        {


            Window window = Window.ActiveWindow;
            // Cleared before the license checks, so the command stays disabled when both checks
            // fail or throw.
            command.IsEnabled = false;
            try
            {
                // Product data and id are set on every update, before the two genuineness checks
                // run.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licenseresult;
                int trialresult;

                licenseresult = LexActivator.IsLicenseGenuine();
                trialresult = LexActivator.IsTrialGenuine();

                // The non-short-circuit `|` makes both checks run every time; a result of 0 from
                // either one is enough to enable the command.
                if ((licenseresult == 0) | (trialresult == 0))
                {

                    DocObject docObject = (window != null) ? window.Scene : null;
                    DrawingSheet DS = docObject as DrawingSheet;

                    // Enabled in a flat pattern, whose note the command writes, or when a drawing
                    // sheet is shown in the active window.
                    command.IsEnabled = (window != null) && (partType == PartType.FlatPattern || DS != null);
                }
            }
            catch (LexActivatorException ex)
            {
                // Each update that throws shows this box, and the command stays disabled from the
                // earlier assignment.
                String text = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }



        /// <summary>
        /// Picks the note target: a drawing sheet in the active window, or the last datum plane of
        /// the active part for any other scene. Both non-drawing branches do the same thing.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            DocObject docObject = (Window.ActiveWindow.Scene);
            Window window = Window.ActiveWindow;
            Document document = window.Document;
            Part mastPart = document.MainPart;


            DrawingSheet DS = docObject as DrawingSheet;

            if (DS != null)
            {
                BoxUV boxUV = ((ITrimmedSurface)DS.Shape).BoxUV;
                PointUV center = ((ITrimmedSurface)DS.Shape).BoxUV.Center;
                CreateNoteDrawing(DS, center);

            }
            else if (mastPart.Type == PartType.SheetMetal)
            {

                // The loop keeps only the final plane enumerated, so a part with several datum
                // planes gets the note on the last one.
                ICollection<IDatumPlane> datumColl = Window.ActiveWindow.ActiveContext.ActivePart.DatumPlanes;
                IDatumPlane newdat = null;
                foreach (IDatumPlane dat in datumColl)
                {
                    newdat = dat;
                }
                PointUV center = PointUV.Origin;

                CreateNoteUnfold(newdat.Master, center);
            }

            else if (mastPart.Type != PartType.SheetMetal)
            {

                PointUV center = PointUV.Origin;

                ICollection<IDatumPlane> datumColl = Window.ActiveWindow.ActiveContext.ActivePart.DatumPlanes;
                IDatumPlane newdat = null;
                foreach (IDatumPlane dat in datumColl)
                {
                    newdat = dat;
                }
                CreateNoteUnfold(newdat.Master, center);
            }
        }

        /// <summary>
        /// Reads the active part's master and the folded part of its flat pattern. It builds the
        /// note text for the current culture, then places the note on the given parent in the
        /// "Notes" layer.
        /// </summary>
        private static void CreateNoteUnfold(IAnnotationParentMaster parent, PointUV center)
        {
            Debug.Assert(parent != null, "parent != null");


            Window window = Window.ActiveWindow;

            Document document = window.Document;
            string matiere = "";
            string qty = "";
            string pliageV = "";
            string plis = "";
            string perimeter = "";
            string cut = "";
            string sheet = "";
            // mainPart supplies material and the perimeter, cut and format properties. partflat,
            // the flat pattern's folded part, supplies name, thickness, bend table, bend count and
            // Qty.
            Part mainPart = Window.ActiveWindow.ActiveContext.ActivePart.Master;
            Part partflat = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;

            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
            {
                matiere = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
            }
            // The two material tests are exclusive, so matiere is set exactly once, to the French
            // fallback text when no material is assigned.
            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
            {
                matiere = "Matière non renseignée";
            }
            if (partflat.SheetMetal.BendTable == null)
            {
                pliageV = "non renseignée";
            }
            if (partflat.SheetMetal.BendTable != null)
            {
                pliageV = partflat.SheetMetal.BendTable.ToString();
            }
            // A missing "Qty" property leaves the quantity line with an empty value; the same
            // holds for perimeter, cut and format below.
            if (partflat.CustomProperties.ContainsKey("Qty"))
            {
                qty = partflat.CustomProperties["Qty"].Value.ToString();
            }
            // plis is the count of bends on the folded part, so a part with no bends prints 0.
            plis = partflat.SheetMetal.Bends.Count.ToString();
            if (mainPart.CustomProperties.ContainsKey("perimeter"))
            {
                perimeter = mainPart.CustomProperties["perimeter"].Value.ToString();
            }
            if (mainPart.CustomProperties.ContainsKey("decoupe"))
            {
                cut = mainPart.CustomProperties["decoupe"].Value.ToString();
            }
            if (mainPart.CustomProperties.ContainsKey("sheet"))
            {
                sheet = mainPart.CustomProperties["sheet"].Value.ToString();
            }



            //Adaptation a la langue du windows day'2
            CultureInfo culture = CultureInfo.CurrentCulture; //retient langue windows
            // The three culture tests are disjoint, so exactly one of them overwrites this text.
            string gravureNote = "";


            // French and Italian Windows language names get their own text; any other culture
            // gets the English note, as in the other commands.
            if (culture.ThreeLetterWindowsLanguageName == "FRA")
            {
                string s1 = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                // Thickness is scaled by 1000 and rounded to two decimals, then formatted with the
                // current culture: 0.0015 becomes 1.5, printed as "1,5" under a French culture.
                string s2 = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();

                string s3 = "Matière: " + matiere;
                string s4 = "Quantité: " + qty;
                string s5 = "Nombre de plis: " + plis;
                string s6 = "Périmètre: " + perimeter;
                string s7 = "Découpe: " + cut;
                string s8 = "Format: " + sheet;
                string s9 = "V: " + pliageV;
                // The French note has nine CRLF-separated lines, with the V (bend table) line
                // before the bend count. The English and Italian notes below have seven lines,
                // without bends or V.
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s9 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7 + "\r\n" + s8;
            }

            if (culture.ThreeLetterWindowsLanguageName != "FRA" && culture.ThreeLetterWindowsLanguageName != "ITA")
            {
                string s1 = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                string s2 = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                string s3 = "Material: " + matiere;
                string s4 = "Quantity: " + qty;
                string s5 = "Perimeter: " + perimeter;
                string s6 = "Cut: " + cut;
                string s7 = "Format: " + sheet;
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7;
            }
            if (culture.ThreeLetterWindowsLanguageName == "ITA")
            {
                string s1 = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                string s2 = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                string s3 = "Materiale: " + matiere;
                string s4 = "Quantità: " + qty;
                string s5 = "Perimetro: " + perimeter;
                string s6 = "Tagliare: " + cut;
                string s7 = "Formato: " + sheet;
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7;
            }

            // The "Notes" layer is reused if the document has one; otherwise it is created in
            // black. The note goes on it either way.
            Layer LayerNote = Window.ActiveWindow.Document.GetLayer("Notes");
            Layer LayerNote2 = null;
            if (LayerNote == null)
            {


                LayerNote2 = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                PointUV center2 = PointUV.Origin;
                // The note is anchored by its top-left corner at the parent's UV origin, with a
                // text height of 0.003.
                Note note = Note.Create(parent, center2, LocationPoint.LeftTop, 0.003, gravureNote);
                note.Layer = LayerNote2;
            }

            if (LayerNote != null)
            {
                LayerNote2 = LayerNote;

                PointUV center2 = PointUV.Origin;
                Note note = Note.Create(parent, center2, LocationPoint.LeftTop, 0.003, gravureNote);
                note.Layer = LayerNote2;
            }
        }

        /// <summary>
        /// Same note as the flat-pattern version, but the parent is a drawing sheet. Every property
        /// is read from one part: the flat pattern's folded part, or the active part's master when
        /// it has no flat pattern.
        /// </summary>
        private static void CreateNoteDrawing(IAnnotationParentMaster parent, PointUV center)
        {
            Debug.Assert(parent != null, "parent != null");


            Window window = Window.ActiveWindow;

            Document document = window.Document;
            Part mainPart = Window.ActiveWindow.ActiveContext.ActivePart.Master;
            IPart activepart = Window.ActiveWindow.ActiveContext.ActivePart;
            FlatPatternAspect db = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern;
            Part flatPart = null;
            string matiere = "";
            string qty = "";
            string pliageV = "";
            string plis = "";
            string perimeter = "";
            string cut = "";
            string sheet = "";
            // The two tests are exclusive, so flatPart is always assigned, falling back to
            // mainPart.
            if (db != null)
            {
                flatPart = db.FoldedPart;
            }
            if (db == null)
            {
                flatPart = mainPart;
            }
            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
            {
                matiere = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
            }
            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
            {
                matiere = "Matière non renseignée";
            }
            if (flatPart.CustomProperties.ContainsKey("Qty"))
            {
                qty = flatPart.CustomProperties["Qty"].Value.ToString();
            }
            // A part that is not sheet metal has no bends or thickness: those lines stay empty.
            plis = flatPart.SheetMetal?.Bends.Count.ToString();
            // Worked as in the flat-pattern note: 0.002 gives "2". An empty string stands in when
            // the part has no sheet-metal data.
            string thickness = flatPart.SheetMetal == null ? "" : Math.Round(flatPart.SheetMetal.Thickness * 1000, 2).ToString();
            if (flatPart.CustomProperties.ContainsKey("perimeter"))
            {
                perimeter = flatPart.CustomProperties["perimeter"].Value.ToString();
            }
            if (flatPart.CustomProperties.ContainsKey("decoupe"))
            {
                cut = flatPart.CustomProperties["decoupe"].Value.ToString();
            }
            if (flatPart.CustomProperties.ContainsKey("sheet"))
            {
                sheet = flatPart.CustomProperties["sheet"].Value.ToString();
            }



            //Adaptation a la langue du windows day'2
            CultureInfo culture = CultureInfo.CurrentCulture; //retient langue windows
            string gravureNote = "";


            if (culture.ThreeLetterWindowsLanguageName == "FRA")
            {
                string s1 = "Nom: " + flatPart.Name.ToString();
                string s2 = "Epaisseur: " + thickness;

                string s3 = "Matière: " + matiere;
                string s4 = "Quantité: " + qty;
                string s5 = "V: " + pliageV;
                string s6 = "Nombre de plis: " + plis;
                string s7 = "Périmètre: " + perimeter;
                string s8 = "Découpe: " + cut;
                string s9 = "Format: " + sheet;
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7 + "\r\n" + s8 + "\r\n" + s9;
            }

            if (culture.ThreeLetterWindowsLanguageName != "FRA" && culture.ThreeLetterWindowsLanguageName != "ITA")
            {
                string s1 = "Name: " + flatPart.Name.ToString();
                string s2 = "Thickness: " + thickness;

                string s3 = "Material: " + matiere;
                string s4 = "Quantity: " + qty;
                string s5 = "Perimeter: " + perimeter;
                string s6 = "Cut: " + cut;
                string s7 = "Format: " + sheet;
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7;
            }
            if (culture.ThreeLetterWindowsLanguageName == "ITA")
            {
                string s1 = "Nome: " + flatPart.Name.ToString();
                string s2 = "Spessore: " + thickness;

                string s3 = "Materiale: " + matiere;
                string s4 = "Quantità: " + qty;
                string s5 = "Perimetro: " + perimeter;
                string s6 = "Tagliare: " + cut;
                string s7 = "Formato: " + sheet;
                gravureNote = s1 + "\r\n" + s2 + "\r\n" + s3 + "\r\n" + s4 + "\r\n" + s5 + "\r\n" + s6 + "\r\n" + s7;
            }


            Layer LayerNote = Window.ActiveWindow.Document.GetLayer("Notes");
            Layer LayerNote2 = null;
            // On the sheet, the note's top-left corner sits at (0.05, 0.05) in sheet UV, whatever
            // center was passed in.
            PointUV center2 = PointUV.Create(0.05, 0.05);
            if (LayerNote == null)
            {
                LayerNote2 = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                Note note = Note.Create(parent, center2, LocationPoint.LeftTop, 0.003, gravureNote);

                note.Layer = LayerNote2;
            }

            if (LayerNote != null)
            {
                LayerNote2 = LayerNote;

                Note note = Note.Create(parent, center2, LocationPoint.LeftTop, 0.003, gravureNote);
                note.Layer = LayerNote2;
            }
        }

        /// <summary>
        /// Type of the active window's active part, or PartType.None when no window is open;
        /// OnUpdate uses it to detect a flat pattern.
        /// </summary>
        private static PartType partType
        {
            get
            {
                Window window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.ActivePart.Type : PartType.None;
            }
        }
    }




    /// <summary>
    /// Command that cuts the owning part's master name into each selected planar face. It does this
    /// by subtracting extruded text outlines from the face's body.
    /// </summary>
    internal class CreateGravureCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateGravure";

        public CreateGravureCapsule() : base(CommandName, Resources.CreateGravureText, Resources.CreateNotes, Resources.CreateGravureHint)
        {
        }

        /// <summary>
        /// Disabled at start; OnUpdate later enables it once a face is selected and the license
        /// check passes.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licenseresult;
                int trialresult;

                licenseresult = LexActivator.IsLicenseGenuine();
                trialresult = LexActivator.IsTrialGenuine();

                if ((licenseresult == 0) | (trialresult == 0))
                {
                    // At least one design face must be selected besides the license condition.
                    command.IsEnabled = (window != null) && !(SelectedFaces.Count < 1);
                }
            }
            catch (LexActivatorException ex)
            {
                String text = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }

        /// <summary>
        /// Works only when the window shows a part. Each selected face is processed in selection
        /// order, and each one gets its own datum plane and engraving.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            //QUAND MISE EN PLAN: 
            DocObject docObject = (Window.ActiveWindow.Scene);
            DrawingSheet DS = docObject as DrawingSheet;


            if (DS != null)
            {
                // Nothing is engraved on a drawing sheet; the message is the only effect.
                MessageBox.Show("Ne fonctionne pas en mise en plan");
            }
            else
            {

                ////----Mode Modele 3D
                // Creation des plan de gravure .
                // Dessiner des lignes sur les plan
                // Convertir les plan de gravure en Profile 
                // Extrusion des plans de gravures 
                Part part = docObject as Part;
                // A scene that is neither a drawing sheet nor a part falls through without any
                // action.
                if (part != null)
                {



                    Plane plane = null;
                    PointUV center = PointUV.Origin;

                    ICollection<IDocObject> selection = Window.ActiveWindow.ActiveContext.Selection;
                    foreach (IDocObject obj in selection)
                    {
                        IDesignFace s0 = obj as IDesignFace;

                        Direction directionface = Direction.Zero;
                        IDesignBody detectbody = s0?.GetAncestor<IDesignBody>();
                        if (s0 != null)
                        {

                            ITrimmedSurface trimS0 = ((IHasTrimmedSurface)s0).Shape;
                            // GetGeometry<Plane> gives null for a non-planar surface, which the
                            // check below rejects.
                            plane = trimS0.GetGeometry<Plane>();
                            // The normal is taken from the surface geometry at UV (0,0), not from
                            // the face's trimmed center.
                            SurfaceEvaluation surfaceEvaluation = ((ISurfaceShape)((IHasTrimmedSurface)s0).Shape).Geometry.Evaluate(PointUV.Create(0, 0));
                            directionface = surfaceEvaluation.Normal.UnitVector.Direction;
                            if (plane != null)
                            {
                                ITrimmedSurface faceShape = trimS0;
                                center = trimS0.BoxUV.Center;
                                if (faceShape.IsReversed)
                                {
                                    //Patch option reverse Normal
                                    Frame oldFrame = plane.Frame;
                                    // Negating DirY flips the frame normal (DirX × −DirY = −DirZ),
                                    // so the plane faces the same way as the reversed face. The
                                    // center's V is negated to stay the same point in the new
                                    // frame.
                                    plane = SpaceClaim.Api.V22.Geometry.Plane.Create(Frame.Create(oldFrame.Origin, oldFrame.DirX, -oldFrame.DirY));
                                    center = PointUV.Create(center.U, -center.V);
                                }
                            }
                        }
                        // A non-planar face, or an object that is not a face, stops the whole
                        // loop, so faces after it are not engraved, but earlier ones already are.
                        if (s0 == null || plane == null)
                        {
                            MessageBox.Show("Sélectionner une face plane");
                            return;

                        }

                        // The engraved text is the name of the master of the part containing the
                        // face.
                        string gravureNote = ((IDocObject)s0).GetAncestor<IPart>().Master.Name;
                        // A separate datum plane is created in the scene part for every face;
                        // CreateNoteFan deletes it after use.
                        DatumPlane datum = DatumPlane.Create(part, "Annotation Plane", plane);
                        CreateNoteFan(datum, center, gravureNote, plane, detectbody, directionface, s0);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a centered note on the datum plane in the configured font and extrudes its
        /// outline curves by 0.05. It shifts the resulting solids along the face normal, subtracts
        /// them from a copy of the body and swaps the original body for the pieces.
        /// </summary>
        static private void CreateNoteFan(IAnnotationParentMaster parent, PointUV center, string gravureNote, Plane plane, IDesignBody mydesbody, Direction dirface, IDesignFace face)
        {
            Debug.Assert(parent != null, "parent != null");

            // The font comes from the PoliceMarquage user setting, so engraving follows whatever
            // font is stored there.
            string police = Settings.Default.PoliceMarquage;


            PointUV center2 = PointUV.Create(center.U, center.V);

            Note note = Note.Create(parent, center2, LocationPoint.Center, 0.003, gravureNote);
            note.SetFontName(police);
            // The spacing argument is 6 × 0.001 = 0.006.
            note.SetCharacterSpacing(6 * 0.001);

            // The note's text outline curves become the profile that is extruded; the note itself
            // only serves as their source.
            ICollection<ITrimmedCurve> curves = note.TextOutline;
            Document document = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;

            Part mastpart = window.Document.MainPart;



            Vector direction = dirface.UnitVector;

            // The offset is 0.025, half of the 0.05 extrusion depth, taken against the evaluated
            // normal: for a unit normal (0,0,1) it is (0,0,−0.025).
            Vector directionValue2 = Vector.Create(-0.025 * direction.X, -0.025 * direction.Y, -0.025 * direction.Z);

            bool reverseface = (face as IHasTrimmedSurface).Shape.IsReversed;
            if (reverseface)
            {
                // For a reversed face the offset points the other way, matching the flipped plane
                // built in OnExecute.
                directionValue2 = -directionValue2;
            }

            Profile profile = new Profile(plane, curves.ToList());
            // The extrusion depth is 50 × 0.001 = 0.05 along the profile plane's normal.
            Body extrudedBody1 = Body.ExtrudeProfile(profile, 50 * 0.001); ;

            // The extrusion is split into separate solids, and each one is transformed and
            // subtracted below.
            ICollection<Body> separatedBodies = extrudedBody1.SeparatePieces();

            // The text is placed in world coordinates; it is taken into the body's master
            // coordinates, where the copy below lies.
            foreach (Body body in separatedBodies)
            {
                body.Transform(mydesbody.TransformToMaster * Matrix.CreateTranslation(directionValue2));
            }

            // The subtraction works on a copy of the master body's shape, so the original stays
            // intact until it is deleted at the end.
            Body bodyCopy = mydesbody.Master.Shape.Copy();
            String newComponentName = mydesbody.Name;
            Part tokenPart = mydesbody.Master.Parent;
            bodyCopy.Subtract(separatedBodies);
            // Subtracting text can split the body, so each disconnected piece is handled on its
            // own.
            ICollection<Body> praticalBody = bodyCopy.SeparatePieces();

            foreach (Body body in praticalBody)
            {
                // Every piece left after subtraction becomes its own design body, all under the
                // same name as the original body, in the part that owned it.
                DesignBody created = DesignBody.Create(tokenPart, newComponentName, body);
            }

            // The datum plane goes first, then the original design body, which the new bodies
            // replace.
            parent.Master.Delete();
            mydesbody.Master.Delete();
        }

        /// <summary>
        /// Faces selected in the active context, or an empty array with no window, so Count is 0
        /// and the command stays disabled.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                Window window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
    }



    /// <summary>
    /// Command that hands its work to a script file stored in the add-in's install folder; it does
    /// no licensing check.
    /// </summary>
    internal class CreateStructureCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateStructure";

        public CreateStructureCapsule() : base(CommandName, Resources.CreateStructureText, Resources.CreateStructureImage,
                                                Resources.CreateStructureHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Enabled whenever any window is open, whatever its scene.
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context,
                                         System.Drawing.Rectangle buttonRect)
        {
            CreateStructure();
        }

        /// <summary>
        /// Exécute CreateStructure.scscript depuis SheetWorks
        /// </summary>
        private static void CreateStructure()
        {
            // Checked again here because execution can start without a prior update.
            Window window = Window.ActiveWindow;
            if (window == null) return;

            // Chemin vers SheetWorks
            string basePath = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            string addInName = "SheetWorks_v25r1";
            // The script folder is built from a fixed base path, the add-in name and a zh-Hans
            // subfolder, and CreateStructure.scscript is run from there.
            string addinPath = basePath + addInName + @"\zh-Hans\";

            // Lancer le script
            PythonRunner.RunPythonFile(Path.Combine(addinPath, "CreateStructure.scscript"));
        }
    }


}
