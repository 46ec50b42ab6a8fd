/*
 * Adds a licence-gated command that toggles the sheet-metal state of each selected object. A part
 * of type Normal is converted to sheet metal, and a part already of type SheetMetal has its sheet
 * metal deleted. OnExecute chooses a branch from the exact runtime class name of each selected
 * object and the kind string of the part it reaches. That part may be reached through a
 * component's master, a face's ancestor part, a body's parent, or the part itself. When the main
 * part holds more than one body, a selected face instead has its body moved into a new component
 * and part, which is then converted. movedBodies stops later faces of that body from being handled
 * again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    internal class convertirCompPartCapsule : CommandCapsule
    {
        #region private members
        public const string CommandName = "SheetWorks_v25r1.convertirCompPart";

        #endregion private members
        #region constructors
        public convertirCompPartCapsule()
            : base(convertirCompPartCapsule.CommandName, Resources.convertirCompPartCommandText,
                 Resources.ConvertSwitch,
                Resources.convertirCompPartCommandHint)
        { }
        #endregion constructors
        #region overrides
        /// <summary>
        /// The command starts disabled until OnUpdate has run the licence check.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {

            // The command is reset to disabled first, so the else branch and any exception both
            // leave it off.
            command.IsEnabled = false;

            Window window = Window.ActiveWindow;
            try

            {

                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int I = LexActivator.IsLicenseGenuine();
                int T = LexActivator.IsTrialGenuine();

                // A zero status from either check enables the command only when a window is active
                // and something is selected; for example, a valid licence with an empty selection
                // still leaves it disabled.
                if (I == 0 || T == 0)
                {
                    string strResult = "License is activated: " + I.ToString();

                    command.IsEnabled = window != null && window.ActiveContext.Selection.Count != 0;

                }
                else
                {
                    string strResult = "License is not activated: " + I.ToString();
                    command.IsEnabled = false;
                }
            }

            catch (LexActivatorException ex)

            {

                // The exception's code and message are shown in a message box on every update that
                // throws.
                string strResult = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;

                MessageBox.Show(strResult);
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            #region  variables definition 
            // This assumes an active window, because OnUpdate only enables the command when a
            // window exists with a non-empty selection.
            var window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Design;
            var doc = window.Document;

            var selection = window.ActiveContext.Selection;
            // Holds the bodies already extracted into their own part during this run, so later
            // selected faces on them are skipped.
            var movedBodies = new HashSet<DesignBody>();


            foreach (var docObject in selection)
            {
                Part part1 = docObject.Document.MainPart;
                var component1 = part1.Components;
                var body1 = part1.Bodies;
                // A face whose body was already moved earlier in this loop is skipped.
                if (docObject.GetType().Name == "DesignFace" && movedBodies.Contains(docObject.GetAncestor<DesignBody>()))
                    continue;

                IDesignBody body = null;
                DesignBody body2 = null;
                        #endregion


                // Each branch compares GetType().Name exactly, so a name string matches only that
                // one class, and objects of any other class fall through every branch unchanged.
                if (docObject.GetType().Name == "DesignFaceGeneral")
                {

                    // The kind string is read once before either test, so a master converted by
                    // the Normal branch is not reverted by the SheetMetal branch in the same pass.
                    var kind1 = docObject.GetAncestor<IComponent>().Content.Master.Type.ToString();
                    if (kind1 == "Normal")   // $ C'est l'instance Master qui est convertie en Tole en cascade l'instance de la piece est converti.
                    {
                        docObject.GetAncestor<IComponent>().Content.Master.ConvertToSheetMetal();
                        body = docObject.GetAncestor<IDesignBody>();
                    }
                    if (kind1 == "SheetMetal")
                    {
                        docObject.GetAncestor<IComponent>().Content.Master.SheetMetal.Delete();
                    }
                }
                // The Component and ComponentGeneral branches apply the same toggle to the
                // selected component's master part.
                if (docObject.GetType().Name == "Component")
                {

                    IComponent p = docObject as IComponent;
                    var kind5 = p.Content.Master.Type.ToString();
                    if (kind5 == "Normal")
                    {
                        p.Content.Master.ConvertToSheetMetal();
                    }
                    if (kind5 == "SheetMetal")
                    {
                        p.Content.Master.SheetMetal.Delete();
                    }


                }
                if (docObject.GetType().Name == "ComponentGeneral")
                {

                    IComponent p = docObject as IComponent;
                    var kind5 = p.Content.Master.Type.ToString();
                    if (kind5 == "Normal")
                    {
                        p.Content.Master.ConvertToSheetMetal();
                    }
                    if (kind5 == "SheetMetal")
                    {
                        p.Content.Master.SheetMetal.Delete();
                    }
                }
                // For a plain face, the main part's contents choose the branch. With more than one
                // body, the body is extracted. With components, the face's part is toggled only
                // when the main part's display name differs from the active part's master name.
                // With no components, the face's part is toggled directly.
                if (docObject.GetType().Name == "DesignFace" && body1.Count > 1)
                {

                    var kind = docObject.GetAncestor<Part>().Type.ToString();
                    DesignBody face = docObject.GetAncestor<DesignBody>();
                    // The new part and component are named after the body, and a copy of the
                    // body's shape goes into the new part before the original body is deleted.
                    IComponent c3 = Component.Create(part1, Part.Create(doc, face.Name));
                    Body body4 = face.Shape;
                    DesignBody newBody = DesignBody.Create(c3.Content.Master, face.Name, body4.Copy());
                    movedBodies.Add(face);
                    ((DocObject)face).Delete();
                    // The new part is converted immediately, whatever type the face's original
                    // part had.
                    c3.Content.Master.ConvertToSheetMetal();
                }
                else
                    if (docObject.GetType().Name == "DesignFace" && component1.Count > 0)
                {
                    Part selectedPart = Window.ActiveWindow.ActiveContext.ActivePart.Master;
                    if (part1.DisplayName != selectedPart.Name)
                    {
                        var kind1 = docObject.GetAncestor<Part>().Type.ToString();
                        Part pp = docObject.GetAncestor<Part>();
                        if (kind1 == "Normal")     //changé les pr/let et sheetmetal
                        {
                            pp.ConvertToSheetMetal();
                        }
                        if (kind1 == "SheetMetal")
                        {
                            pp.SheetMetal.Delete();
                        }
                    }

                }
                else
                        if (docObject.GetType().Name == "DesignFace" && component1.Count == 0)
                {

                    var kind = docObject.GetAncestor<Part>().Type.ToString();
                    if (kind == "Normal")
                    {
                        docObject.GetAncestor<Part>().ConvertToSheetMetal();
                    }
                    if (kind == "SheetMetal")
                    {
                        docObject.GetAncestor<Part>().SheetMetal.Delete();
                    }
                }

                if (docObject.GetType().Name == "Part")
                {

                    Part pp = docObject as Part;
                    // When the selected part's display name differs from the main part's, that
                    // part is toggled; otherwise the document's main part itself is toggled.
                    if (docObject.Root.Document.MainPart.DisplayName != pp.DisplayName)
                    {

                        Part pp1 = docObject as Part;
                        var kind1 = pp1.Type.ToString();
                        if (kind1 == "Normal")     //changé les pr/let et sheetmetal
                        {
                            pp1.ConvertToSheetMetal();
                        }
                        if (kind1 == "SheetMetal")
                        {
                            pp1.SheetMetal.Delete();
                        }
                    }
                    else
                        if (docObject.Root.Document.MainPart.DisplayName == pp.DisplayName)
                    {

                        var kind5 = docObject.Root.Document.MainPart.Type.ToString();
                        if (kind5 == "Normal")
                        {
                            docObject.Root.Document.MainPart.ConvertToSheetMetal();
                        }
                        if (kind5 == "SheetMetal")
                        {
                            docObject.Root.Document.MainPart.SheetMetal.Delete();
                        }
                    }
                }

                if (docObject.GetType().Name == "DesignBodyGeneral")
                {
                    body = docObject as IDesignBody;
                    // A body whose parent part has the main part's display name is left unchanged,
                    // and only bodies in other parts toggle their parent.
                    if (docObject.Root.Document.MainPart.DisplayName != body.Master.Parent.DisplayName)
                    {

                        Part pp = docObject.Master.Parent as Part;
                        var kind = pp.Type.ToString();
                        if (kind == "Normal")
                        {
                            pp.ConvertToSheetMetal();
                        }
                        if (kind == "SheetMetal")
                        {
                            pp.SheetMetal.Delete();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns the selected design faces of the active window, or an empty array when no window
        /// is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null
                           ? window.ActiveContext.GetSelection<IDesignFace>()
                           : new IDesignFace[0];
            }
        }
        #endregion overrides
    }
}
