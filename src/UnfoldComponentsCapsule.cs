/*
 * Adds a command that flattens sheet-metal parts found in the current selection and shows each
 * flat pattern in its own window, optionally with a note giving name, thickness, material and
 * quantity. OnUpdate enables the button only when LexActivator reports a genuine license or trial
 * and the active window has a selection. OnExecute clears "unfolded" custom properties, then
 * handles each selected object by its runtime class name. A selected face is unfolded from that
 * face. Bodies, components and parts are first purged of earlier flat-pattern parts, then unfolded
 * body by body from each body's largest face.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Surface = SpaceClaim.Api.V22.Geometry.Surface;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose base constructor receives CommandName together with the text, image
    /// and hint taken from the project resources.
    /// </summary>
    internal class UnfoldComponentsCapsule : CommandCapsule
    {
        /// <summary>
        /// The name of the command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.UnfoldComponents";

        /// <summary>
        /// Creates a new instance of <see cref="UnfoldComponentsCapsule"/>.
        /// </summary>
        public UnfoldComponentsCapsule()
            : base(
                CommandName,
                Properties.Resources.UnfoldComponentsCommandText,
                Properties.Resources.UnfoldComponents,
                Properties.Resources.UnfoldComponentsCommandHint)
        {
        }

        /// <summary>
        /// Sets the initial state of the command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnInitialize(Command command)
        {
            // The button is disabled by default.
            command.IsEnabled = false;

        }

        /// <summary>
        /// Sets the current state of the command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnUpdate(Command command)
        {
            Window activeWindow = Window.ActiveWindow;
            // Cleared first so that every path that does not enable it explicitly leaves the
            // command disabled, including the LexActivator exception path.
            command.IsEnabled = false;

            // Set the command disabled if no license
            try
            {
                // The product data and product id must be set before the genuineness queries below
                // can be answered, and the permission flag selects user-level activation. These
                // calls run again on every update rather than once per session.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // Each query returns a LexStatusCodes value instead of throwing for an ordinary
                // failure, and only LA_OK counts as success.
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();


                // Either source is enough: a genuine license with no trial enables the command,
                // and so does a genuine trial with no license.
                if (isLicenseGenuine == LexStatusCodes.LA_OK || isTrialGenuine == LexStatusCodes.LA_OK)
                {

                    string msg10 = "License is activated: " + isLicenseGenuine.ToString();
                    // Even with a valid license, the button still needs a window and at least one
                    // selected object. When no window exists, the && stops before ActiveContext is
                    // read.
                    command.IsEnabled = (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count != 0);

                }
                else
                {
                    // Only when neither check returns LA_OK does this branch run, and it keeps the
                    // command off.
                    string msg0 = "License is not activated: " + isLicenseGenuine.ToString();
                    command.IsEnabled = false;
                }


            }

            catch (LexActivatorException e)
            {
                // A LexActivator exception shows its numeric code and message in a message box.
                // IsEnabled keeps the false value set at the top of the method.
                string msg2 = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                MessageBox.Show(msg2);
            }


            Window newWin = Window.ActiveWindow;
        }

        /// <summary>
        /// Executes the command with the supplied context.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">The button on which the command was triggered.</param>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // The command is only enabled while a window exists, and this line relies on one.
            // Solid mode is set before any selection or geometry work.
            Window window = Window.ActiveWindow; //Gets the active window.
            window.InteractionMode = InteractionMode.Solid; //Sets up the interation mode.
            Document doc = window.Document;
            // root is the top-level part whose whole component tree is cleared of "unfolded"
            // markers below.
            Part root = doc.MainPart;

            string pathToFile = Window.ActiveWindow.Document.Path;



            // Only these three message texts are chosen here. The note labels are chosen
            // separately inside each branch that writes a note.
            string err1 = "";
            string err2 = "";
            string err3 = "";

            // ThreeLetterWindowsLanguageName picks the language: a culture reporting "FRA" gets
            // French, "ITA" gets Italian, and any other culture, for example de-DE, gets English.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            if (ci.ThreeLetterWindowsLanguageName == "FRA")
            {
                err1 = "Le fichier doit être une pièce en tôle";
                err2 = "Matière non renseignée";
                err3 = "Le fichier doit être un assemblage";
            }

            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                err1 = "Parte deve essere un parte di lamiera";
                err2 = "Materiale non specificato: ";
                err3 = "Il file deve essere un assieme";
            }

            // The three tests are independent, but their conditions cannot overlap and together
            // cover every culture, so exactly one block assigns the texts.
            if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
            {
                err1 = "Part must be a sheetmetal part";
                err2 = "Material not specified";
                err3 = "The file must be an assembly";
            }

            // Every component below the main part, at any depth, has the "unfolded" custom
            // property removed from its master before anything is unfolded. ContainsKey guards the
            // delete, so when two components share one master, the second finds the key gone and
            // skips it.
            ICollection<IComponent> component = root.GetDescendants<IComponent>();
            foreach (IComponent doDis in component)
            {
                string Name002 = doDis.Content.Master.Name;
                if(doDis.Content.Master.CustomProperties.ContainsKey("unfolded") == true)
                {
                    doDis.Content.Master.CustomProperties["unfolded"].Delete();
                }
            }

            // The selection is read once, and each object is tested against several exact runtime
            // class names. An object whose class matches none of them is skipped without a
            // message.
            ICollection<IDocObject> docobj = window.ActiveContext.Selection;
            foreach (IDocObject doCambur in docobj)
            {
                // Face branch for a face reached through a component. GetAncestor finds the owning
                // component, and that component's master part must be sheet metal.
                if (doCambur.GetType().Name == "DesignFaceGeneral")
                {


                    IDesignFace doCombi2 = doCambur as IDesignFace;
                    IComponent comp = doCambur.GetAncestor<IComponent>();
                    // The descendant parts are collected before the type check so that the
                    // clean-up loop below can remove earlier flat patterns held inside this
                    // component.
                    ICollection<IPart> parts = ((IDocObject)comp).GetDescendants<IPart>();

                    // The part type is compared through its string form "SheetMetal". Any other
                    // type shows err1 and moves on to the next selected object instead of ending
                    // the command.
                    if (comp.Content.Master.Type.ToString() != "SheetMetal")
                    {
                        MessageBox.Show(err1);
                        continue;
                    }

                    
                    // Earlier flat-pattern parts are recognised only by their master name in
                    // English, French or Italian. For a match, the part's parent is deleted rather
                    // than the part itself. The comparison is exact, so a name such as "Unfolded
                    // 2" does not match.
                    foreach (IPart partName in parts)
                    {
                        string Name003 = partName.Master.Name;
                        
                        if (Name003 == "Unfolded" || Name003 == "Déplié" || Name003 == "Spiegato")
                        {
                            partName.Parent.Delete();

                        }
                    }

                    // This repeats the test above, so it always holds once the loop has not
                    // continued.
                    if (comp.Content.Master.Type.ToString() == "SheetMetal")
                    {
                        // The selected face is mapped to its master so that Unfold, which is
                        // called on the master part's sheet-metal data, receives a face from that
                        // same master part.
                        DesignFace faceExcl = (DesignFace)doCombi2.Master;
                        IPart dos = comp.Content.Master;
                        IDocObject result = null;
                        
                        try
                        {
                            // An InvalidOperationException from Unfold is shown, and then return
                            // ends the whole command, so objects later in the selection are not
                            // processed.
                            result = dos.Master.SheetMetal.Unfold(faceExcl); //Performs the unfolding.

                        }
                        catch (InvalidOperationException ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }

                        // The returned object lies inside the new flat-pattern part, and
                        // GetAncestor climbs to that part so Window.Create can open it. Everything
                        // below reads Window.ActiveWindow, so it relies on the new window having
                        // become active.
                        var unfoldedPart = result.GetAncestor<Part>(); //Returns the unfolded part.
                        Window.Create(unfoldedPart, true); //Opens the part in a new window.
                        Window activeWindow = Window.ActiveWindow; //Activates the new window.
                        var part01 = activeWindow.ActiveContext.ActivePart;
                        var plane = part01.DatumPlanes;
                        IDatumPlane pl = null;
                        // Walks all datum planes and keeps the last one. Both the view orientation
                        // and the note below use this plane, so the flat-pattern part must contain
                        // at least one.
                        foreach (IDatumPlane ppl in plane)
                        {
                            pl = ppl;
                        }

                        var frame = pl.Shape.Geometry.Frame;
                        // The projection is set from the plane's frame before zooming, so
                        // ZoomExtents fits the pattern in that orientation.
                        Window.ActiveWindow.SetProjection(frame, 0.1);
                        Window.ActiveWindow.ZoomExtents();
                        // The note is added only when the user setting notesUnfold is true.
                        // Otherwise the window is left with the view as set above.
                        if (Properties.Settings.Default.notesUnfold == true)
                        {

                            // The quantity comes from the "Qty" custom property of the folded
                            // part's master. It stays empty when the property is absent, so the
                            // quantity line then ends right after its label.
                            string Qty = "";
                            string matU = "";
                            if (dos.Master.CustomProperties.ContainsKey("Qty") == true)
                            {
                                Qty = dos.Master.CustomProperties["Qty"].Value.ToString();
                            }

                            // The material is read from the active flat-pattern part's master.
                            // When it has none, err2 takes its place, so the note always has a
                            // material line.
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                            {
                                matU = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                            }

                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                            {
                                matU = err2;
                            }

                            string notesText = "";

                            // FlatPattern.FoldedPart leads back from the flat pattern to its
                            // folded source for the name and thickness. The thickness, a length in
                            // metres, is multiplied by 1000 and rounded to two decimals: 0.0015
                            // gives 1.5 and 0.00123456 gives 1.23. The four lines are joined with
                            // CRLF in a fixed order.
                            if (ci.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                string nomPlaq = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                string epaisPla = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Matière: " + matU;
                                Qty = "Quantité: " + Qty;

                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }

                            // Builds the same four lines with Italian labels. The material and
                            // quantity values carry over unchanged.
                            if (ci.ThreeLetterWindowsLanguageName == "ITA")
                            {
                                string nomPlaq = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                string epaisPla = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Materiale: " + matU;
                                Qty = "quantità: " + Qty;

                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }

                            // Any other language gets English labels, so exactly one block fills
                            // notesText.
                            if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                            {
                                string nomPlaq = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                string epaisPla = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Material: " + matU;
                                Qty = "Quantity: " + Qty;
                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }

                            // The "Notes" layer of the flat-pattern document is reused when it
                            // exists, and otherwise created in black. Either way, one note is
                            // created on the chosen datum plane at its UV origin and moved onto
                            // that layer.
                            Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                            Layer dastu = null;

                            if (notesLayer == null)
                            {
                                dastu = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                                PointUV selectedLocation = PointUV.Origin;
                                var note = Note.Create(pl.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                note.Layer = dastu;
                            }
                            if (notesLayer != null)
                            {
                                dastu = notesLayer;
                                PointUV selectedLocation = PointUV.Origin;
                                var note = Note.Create(pl.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                note.Layer = dastu;
                            }


                        }
                    }
                }

                // Body branch. The component owning the selected body must have a sheet-metal
                // master; otherwise err1 is shown and the next object is taken.
                if (doCambur.GetType().Name == "DesignBodyGeneral")
                {


                    IComponent comp2 = doCambur.GetAncestor<IComponent>();

                    

                    ICollection<IPart> parts = ((IDocObject)comp2).GetDescendants<IPart>();

                    if (comp2.Content.Master.Type.ToString() != "SheetMetal")
                    {
                        MessageBox.Show(err1);
                        continue;
                    }



                    // Applies the same name-based clean-up as the face branch, deleting the parent
                    // of each matching part.
                    foreach (IPart partName in parts)
                    {
                        string Name003 = partName.Master.Name;

                        if (Name003 == "Unfolded" || Name003 == "Déplié" || Name003 == "Spiegato")
                        {
                            partName.Parent.Delete();

                        }
                    }

                    
                        // The parts are read again after the clean-up, so deleted flat patterns
                        // are no longer listed. Each sheet-metal descendant is opened in its own
                        // window, which becomes the active context for the selection and unfolding
                        // below.
                        ICollection<IPart> parts2 = ((IDocObject)comp2).GetDescendants<IPart>();
                        foreach (IPart p in parts2)
                        {
                            
                            if (p.Type.ToString() == "SheetMetal")
                            {
                                Window.Create(p.Master, true);

                                Window activeWindow = Window.ActiveWindow;

                                var part01 = activeWindow.ActiveContext.ActivePart;

                                ICollection<IDesignBody> doCambur2 = part01.Bodies;

                                

                                // For every body of the opened part, the face with the largest
                                // area is chosen. The test is strictly greater, so on a tie the
                                // first face wins: areas 0.02, 0.05 and 0.05 select the second
                                // face. The list holds at most that one face.
                                foreach (IDesignBody doCambur3 in doCambur2)
                                {
                                    ICollection<IDesignFace> doCombi3 = doCambur3.Faces;

                                    double faceAr = 0.0;
                                    IDesignFace doCombi4 = null;
                                    ICollection<IDocObject> docobj11 = new List<IDocObject>();
                                    foreach (IDesignFace faceFace in doCombi3)
                                    {
                                        double faceA = faceFace.Area;
                                       
                                        if (faceA > faceAr)
                                        {
                                            docobj11.Clear();
                                            doCombi4 = faceFace;
                                            faceAr = faceA;
                                            docobj11.Add(faceFace);

                                        }
                                    }
                                    // The chosen face becomes the window's selection and is read
                                    // back through SingleSelection, so Unfold receives a
                                    // DesignFace from the active part. If no face has a positive
                                    // area, the list stays empty and the selection is not
                                    // replaced.
                                    if (docobj11.Count > 0) (Window.ActiveWindow.ActiveContext.Selection) = docobj11;

                                    DesignFace doCombi5 = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;

                                    DesignFace faceExcl3 = doCombi5;
                                    IPart dos2 = doCambur3.Parent;
                                    // Unfold is called on the master of the body's parent part.
                                    // Unlike the first face branch, no handler surrounds this
                                    // call, so an exception leaves OnExecute.
                                    IDocObject result = dos2.Master.SheetMetal.Unfold(faceExcl3);
                                    ICollection<IComponent> components = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                }

                                // The flat patterns produced by Unfold are then found among the
                                // descendant parts of the opened part. The part itself is skipped
                                // by comparing masters, and every other descendant is opened in
                                // its own window, oriented and optionally given a note.
                                ICollection<IPart> body = ((IDocObject)part01).GetDescendants<IPart>();
                                foreach (IPart botest in body)
                                {
                                    if (botest.Master == part01.Master) continue;

                                    Window.Create(botest.Master, true);
                                    Window activeWindow2 = Window.ActiveWindow;
                                    var part02 = activeWindow2.ActiveContext.ActivePart;

                                    var plane2 = part02.DatumPlanes;
                                    IDatumPlane pl2 = null;
                                    // Keeps the last datum plane of this flat-pattern part for the
                                    // view and the note.
                                    foreach (IDatumPlane ppl in plane2)
                                    {
                                        pl2 = ppl;
                                    }

                                    var frame2 = pl2.Shape.Geometry.Frame;
                                    Window.ActiveWindow.SetProjection(frame2, 0.1);
                                    Window.ActiveWindow.ZoomExtents();

                                    if (Properties.Settings.Default.notesUnfold == true)
                                    {

                                        string Qty = "";
                                        string matU = "";
                                        // The quantity comes from the folded sheet-metal part p,
                                        // not from the flat-pattern part whose window is active.
                                        if (p.Master.CustomProperties.ContainsKey("Qty") == true)
                                        {
                                            Qty = p.Master.CustomProperties["Qty"].Value.ToString();
                                        }

                                        // The material, unlike the quantity, is read from the
                                        // flat-pattern part in the active window.
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            matU = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            matU = err2;
                                        }

                                        string notesText = "";

                                        if (ci.ThreeLetterWindowsLanguageName == "FRA")
                                        {
                                            string nomPlaq = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                            // The thickness is converted by multiplying by 1000
                                            // and rounding to two places, the same as in the face
                                            // branch.
                                            string epaisPla = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                            matU = "Matière: " + matU;
                                            Qty = "Quantité: " + Qty;

                                            notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                        }

                                        if (ci.ThreeLetterWindowsLanguageName == "ITA")
                                        {
                                            string nomPlaq = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                            string epaisPla = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                            matU = "Materiale: " + matU;
                                            Qty = "quantità: " + Qty;

                                            notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                        }

                                        if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                                        {
                                            string nomPlaq = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                            string epaisPla = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                            matU = "Material: " + matU;
                                            Qty = "Quantity: " + Qty;
                                            notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                        }

                                        // The layer is looked up in the flat-pattern window's
                                        // document, so each flat-pattern document gets its own
                                        // "Notes" layer.
                                        Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                                        Layer dastu = null;

                                        if (notesLayer == null)
                                        {
                                            dastu = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                                            PointUV selectedLocation = PointUV.Origin;
                                            var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                            note.Layer = dastu;
                                        }
                                        if (notesLayer != null)
                                        {
                                            dastu = notesLayer;
                                            PointUV selectedLocation = PointUV.Origin;
                                            var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                            note.Layer = dastu;
                                        }


                                    }

                                }
                                // Closes only the window of the sheet-metal part that was opened
                                // for unfolding. The windows showing its flat patterns stay open.
                                activeWindow.Close();
                            }
                        }
                    

                    
                }
                // Face branch for a face whose runtime class is DesignFace. GetAncestor<IPart>
                // finds the owning part, and its master must be sheet metal.
                if (doCambur.GetType().Name == "DesignFace")
                {

                    IPart comp3 = doCambur.GetAncestor<IPart>();
                    

                    if (comp3.Master.Type.ToString() != "SheetMetal")
                    {
                        MessageBox.Show(err1);
                        continue;
                    }

                    
                    ICollection<IPart> parts2 = ((IDocObject)comp3).GetDescendants<IPart>();
                    // Here the type of comp3 itself is tested, after its master was tested above.
                    // Only when this test also gives SheetMetal is the face unfolded; otherwise
                    // the else shows err1.
                    if (comp3.Type.ToString()=="SheetMetal")
                    {
                        DesignFace faceExcl = doCambur as DesignFace;
                        DesignFace faceExcl4 = faceExcl;
                        IPart dos2 = comp3.Master;
                        // The selected face goes straight to Unfold on the master of comp3's
                        // master. No handler surrounds the call, so an InvalidOperationException
                        // ends OnExecute without a message box.
                        IDocObject result = dos2.Master.SheetMetal.Unfold(faceExcl4);

                        // Opens and orients the new flat-pattern part in the same way as the first
                        // face branch.
                        var unfoldedPart = result.GetAncestor<Part>(); //Returns the unfolded part.
                        Window.Create(unfoldedPart, true); //Opens the part in a new window.
                        Window activeWindow = Window.ActiveWindow; //Activates the new window.
                        var part02 = activeWindow.ActiveContext.ActivePart;
                        var plane = part02.DatumPlanes;
                        IDatumPlane pl = null;
                        foreach (IDatumPlane ppl in plane)
                        {
                            pl = ppl;
                        }

                        var frame = pl.Shape.Geometry.Frame;
                        Window.ActiveWindow.SetProjection(frame, 0.1);
                        Window.ActiveWindow.ZoomExtents();

                        

                        if (Properties.Settings.Default.notesUnfold == true)
                        {

                            string Qty = "";
                            string matU = "";
                            // The quantity is read from the master of the sheet-metal part that
                            // was unfolded.
                            if (dos2.Master.CustomProperties.ContainsKey("Qty") == true)
                            {
                                Qty = dos2.Master.CustomProperties["Qty"].Value.ToString();
                            }

                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                            {
                                matU = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                            }

                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                            {
                                matU = err2;
                            }

                            string notesText = "";

                            if (ci.ThreeLetterWindowsLanguageName == "FRA")
                            {
                                string nomPlaq = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                string epaisPla = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Matière: " + matU;
                                Qty = "Quantité: " + Qty;

                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }

                            if (ci.ThreeLetterWindowsLanguageName == "ITA")
                            {
                                string nomPlaq = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                string epaisPla = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Materiale: " + matU;
                                Qty = "quantità: " + Qty;

                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }
                            if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                            {
                                string nomPlaq = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                string epaisPla = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                matU = "Material: " + matU;
                                Qty = "Quantity: " + Qty;
                                notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                            }
                            // Reuses the document's "Notes" layer or creates it, as in the other
                            // branches.
                            Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                            Layer dastu = null;

                            if (notesLayer == null)
                            {
                                dastu = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                                PointUV selectedLocation = PointUV.Origin;
                                var note = Note.Create(pl.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                note.Layer = dastu;
                            }
                            if (notesLayer != null)
                            {
                                dastu = notesLayer;
                                PointUV selectedLocation = PointUV.Origin;
                                var note = Note.Create(pl.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                note.Layer = dastu;
                            }
                        }
                        
                    }
                    else
                    {
                        // Shows err1 and moves on to the next selected object.
                        MessageBox.Show(err1);
                        continue;
                    }

                    
                }
                // Component branch, reached for either of the two class names shown. Every
                // descendant part named as an earlier flat pattern is deleted itself, unlike the
                // face and body branches, which delete its parent.
                if (doCambur.GetType().Name == "Component" || doCambur.GetType().Name == "ComponentGeneral")
                {


                    ICollection<IPart> parts = doCambur.GetDescendants<IPart>();

                    foreach (IPart partName in parts)
                    {
                        string Name003 = partName.Master.Name;

                        if (Name003 == "Unfolded" || Name003 == "Déplié" || Name003 == "Spiegato")
                        {
                            partName.Delete();

                        }
                    }

  
                    // The parts are read again after the deletion. Parts that are not sheet metal
                    // are skipped silently, without err1.
                    ICollection<IPart> parts2 = doCambur.GetDescendants<IPart>();
                    foreach (IPart p in parts2)
                    {
                        

                        if (p.Type.ToString()=="SheetMetal")
                        {
                            Window.Create(p.Master, true);

                            Window activeWindow = Window.ActiveWindow;

                            var part03 = activeWindow.ActiveContext.ActivePart;

                            ICollection<IDesignBody> doCambur2 = part03.Bodies;

                            

                            // Each body is unfolded from its largest face, chosen through the
                            // window selection exactly as in the body branch.
                            foreach (IDesignBody doCambur3 in doCambur2)
                            {
                                ICollection<IDesignFace> doCombi3 = doCambur3.Faces;

                                double faceAr = 0.0;
                                IDesignFace doCombi4 = null;
                                ICollection<IDocObject> docobj11 = new List<IDocObject>();
                                foreach (IDesignFace faceFace in doCombi3)
                                {
                                    double faceA = faceFace.Area;
                                    
                                    if (faceA > faceAr)
                                    {
                                        docobj11.Clear();
                                        doCombi4 = faceFace;
                                        faceAr = faceA;
                                        docobj11.Add(faceFace);
                                    }
                                }

                                if (docobj11.Count > 0) (Window.ActiveWindow.ActiveContext.Selection) = docobj11;

                                DesignFace doCombi5 = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;

                                DesignFace faceExcl3 = doCombi5;
                                IPart dos2 = doCambur3.Parent;
                                // Unfold runs on the body's parent master without a handler, so an
                                // exception leaves OnExecute.
                                IDocObject result = dos2.Master.SheetMetal.Unfold(faceExcl3);
                                ICollection<IComponent> components = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                            }

                            // The flat patterns are found among the opened part's descendants,
                            // with the part itself excluded by comparing masters.
                            ICollection<IPart> body = ((IDocObject)part03).GetDescendants<IPart>();
                            foreach (IPart botest in body)
                            {
                                if (botest.Master == part03.Master) continue;
                                Window.Create(botest.Master, true);
                                Window activeWindow2 = Window.ActiveWindow;
                                var part02 = activeWindow2.ActiveContext.ActivePart;

                                var plane2 = part02.DatumPlanes;
                                IDatumPlane pl2 = null;
                                foreach (IDatumPlane ppl in plane2)
                                {
                                    pl2 = ppl;
                                }

                                var frame2 = pl2.Shape.Geometry.Frame;
                                Window.ActiveWindow.SetProjection(frame2, 0.1);
                                Window.ActiveWindow.ZoomExtents();

                                if (Properties.Settings.Default.notesUnfold == true)
                                {

                                    string Qty = "";
                                    string matU = "";
                                    // The quantity comes from the folded part p.
                                    if (p.Master.CustomProperties.ContainsKey("Qty") == true)
                                    {
                                        Qty = p.Master.CustomProperties["Qty"].Value.ToString();
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        matU = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        matU = err2;
                                    }

                                    string notesText = "";

                                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                                    {
                                        string nomPlaq = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Matière: " + matU;
                                        Qty = "Quantité: " + Qty;

                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                                    {
                                        string nomPlaq = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Materiale: " + matU;
                                        Qty = "quantità: " + Qty;

                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                                    {
                                        string nomPlaq = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Material: " + matU;
                                        Qty = "Quantity: " + Qty;
                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                                    Layer dastu = null;

                                    if (notesLayer == null)
                                    {
                                        dastu = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                                        PointUV selectedLocation = PointUV.Origin;
                                        var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                        note.Layer = dastu;
                                    }
                                    if (notesLayer != null)
                                    {
                                        dastu = notesLayer;
                                        PointUV selectedLocation = PointUV.Origin;
                                        var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                        note.Layer = dastu;
                                    }


                                }

                            }
                            // Closes the window of the folded part and leaves the flat-pattern
                            // windows open.
                            activeWindow.Close();
                        }
                        else
                        {
                            continue;
                        }


                    }




                }
                // Part branch, used when a part itself is selected. Earlier flat-pattern parts
                // anywhere below it are deleted, and then its sheet-metal descendant parts are
                // processed as in the component branch.
                if (doCambur.GetType().Name == "Part")
                {


                    

                    ICollection<IPart> parts = doCambur.GetDescendants<IPart>();

                    foreach (IPart partName in parts)
                    {
                        string Name003 = partName.Master.Name;

                        if (Name003 == "Unfolded" || Name003 == "Déplié" || Name003 == "Spiegato")
                        {
                            partName.Delete();

                        }
                    }

                    
                    ICollection<IPart> parts2 = doCambur.GetDescendants<IPart>();
                    // When the selected part has no descendant parts, err3 is shown. The loop
                    // below then runs zero times, so nothing is unfolded.
                    if (parts2.Count == 0)
                    {
                        MessageBox.Show(err3);
                    }
                    
                    foreach (IPart p in parts2)
                    {
                        


                        // Parts that are not sheet metal are passed over without a message.
                        if (p.Type.ToString() == "SheetMetal")
                        {
                            Window.Create(p.Master, true);

                            Window activeWindow = Window.ActiveWindow;

                            var part04 = activeWindow.ActiveContext.ActivePart;

                            ICollection<IDesignBody> doCambur2 = part04.Bodies;

                            


                            foreach (IDesignBody doCambur3 in doCambur2)
                            {
                                ICollection<IDesignFace> doCombi3 = doCambur3.Faces;

                                double faceAr = 0.0;
                                IDesignFace doCombi4 = null;
                                ICollection<IDocObject> docobj11 = new List<IDocObject>();
                                foreach (IDesignFace faceFace in doCombi3)
                                {
                                    double faceA = faceFace.Area;

                                    if (faceA > faceAr)
                                    {
                                        docobj11.Clear();
                                        doCombi4 = faceFace;
                                        faceAr = faceA;
                                        docobj11.Add(faceFace);
                                    }
                                }

                                // Selects the largest face of the body, with ties going to the
                                // first face, so it can be read back as a DesignFace.
                                if (docobj11.Count > 0) (Window.ActiveWindow.ActiveContext.Selection) = docobj11;

                                DesignFace doCombi5 = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;

                                DesignFace faceExcl3 = doCombi5;
                                IPart dos2 = doCambur3.Parent;
                                // Unfold runs on the master of the body's parent part, and any
                                // exception leaves OnExecute.
                                IDocObject result = dos2.Master.SheetMetal.Unfold(faceExcl3);
                                ICollection<IComponent> components = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                            }

                            // Each descendant other than the part itself is treated as a flat
                            // pattern and opened in its own window.
                            ICollection<IPart> body = ((IDocObject)part04).GetDescendants<IPart>();
                            foreach (IPart botest in body)
                            {
                                if (botest.Master == part04.Master) continue;
                                Window.Create(botest.Master, true);
                                Window activeWindow2 = Window.ActiveWindow;
                                var part05 = activeWindow2.ActiveContext.ActivePart;

                                var plane2 = part05.DatumPlanes;
                                IDatumPlane pl2 = null;
                                foreach (IDatumPlane ppl in plane2)
                                {
                                    pl2 = ppl;
                                }

                                var frame2 = pl2.Shape.Geometry.Frame;
                                Window.ActiveWindow.SetProjection(frame2, 0.1);
                                Window.ActiveWindow.ZoomExtents();

                                if (Properties.Settings.Default.notesUnfold == true)
                                {

                                    string Qty = "";
                                    string matU = "";
                                    // The quantity comes from the folded part p, and is left empty
                                    // when "Qty" is absent.
                                    if (p.Master.CustomProperties.ContainsKey("Qty") == true)
                                    {
                                        Qty = p.Master.CustomProperties["Qty"].Value.ToString();
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        matU = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        matU = err2;
                                    }

                                    string notesText = "";

                                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                                    {
                                        string nomPlaq = "Nom: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Epaisseur: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Matière: " + matU;
                                        Qty = "Quantité: " + Qty;

                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                                    {
                                        string nomPlaq = "Nome: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Spessore: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Materiale: " + matU;
                                        Qty = "quantità: " + Qty;

                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                                    {
                                        string nomPlaq = "Name: " + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();


                                        string epaisPla = "Thickness: " + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 2).ToString();
                                        matU = "Material: " + matU;
                                        Qty = "Quantity: " + Qty;
                                        notesText = nomPlaq + "\r\n" + epaisPla + "\r\n" + matU + "\r\n" + Qty;
                                    }

                                    Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                                    Layer dastu = null;

                                    if (notesLayer == null)
                                    {
                                        dastu = Layer.Create(Window.ActiveWindow.Document, "Notes", System.Drawing.Color.Black);

                                        PointUV selectedLocation = PointUV.Origin;
                                        var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                        note.Layer = dastu;
                                    }
                                    if (notesLayer != null)
                                    {
                                        dastu = notesLayer;
                                        PointUV selectedLocation = PointUV.Origin;
                                        var note = Note.Create(pl2.Master, selectedLocation, default(LocationPoint), 0.003, notesText);

                                        note.Layer = dastu;
                                    }


                                }

                            }
                            // Closes the folded part's window once all of its flat patterns have
                            // been opened.
                            activeWindow.Close();
                        }
                        else
                        {
                            continue;
                        }


                    }




                }


            }

            }

        /// <summary>
        /// Faces that are selected
        /// </summary>
        static ICollection<IDesignFace> SelectedFaces
        {
            // Returns the active window's selected design faces, or an empty array when no window
            // is open, so callers never receive null.
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[0];
            }
        }
    }
}
