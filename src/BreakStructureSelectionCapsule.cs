using System;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.AddInLibrary;
using Cryptlex;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Provides a custom command that breaks the selected structure into
    /// separate parts, one per body.
    /// </summary>
    internal class BreakStructureSelectionCapsule : CommandCapsule
    {
        /// <summary>
        /// The unlocalized command name.
        /// </summary>
        public const string CommandName = AddInInfo.NAMESPACE + ".BreakStructureSelection";

        /// <summary>
        /// Initializes a new instance of the <see cref="BreakStructureSelectionCapsule"/> class.
        /// </summary>
        public BreakStructureSelectionCapsule()
            : base(CommandName, Resources.BreakStructureSelectionText, Resources.BreakSelection, Resources.BreakStructureSelectionHint)
        {
        }

        /// <summary>
        /// Enables the command only while a licence or trial checks out as genuine and something is
        /// selected.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // The command starts disabled, so any licensing exception caught below leaves it off.
            command.IsEnabled = false;

            try
            {
                string productKey = @"YOUR_PRODUCT_DATA";
                string productID = "YOUR_PRODUCT_ID";

                // Product data and ID must be set before the genuine checks, which read them.
                LexActivator.SetProductData(productKey);
                LexActivator.SetProductId(productID, LexActivator.PermissionFlags.LA_USER);

                int licGen = LexActivator.IsLicenseGenuine();
                int trialGen = LexActivator.IsTrialGenuine();

                // Either a valid licence or a valid trial is enough to enable the command.
                if (licGen == LexStatusCodes.LA_OK | trialGen == LexStatusCodes.LA_OK)
                {
                    // An empty selection, or no open window, keeps the command disabled.
                    command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.Selection.Count > 0;
                }
            }
            catch (LexActivatorException ex)
            {
            }
        } //OnUpdate

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">The button rectangle (in Desktop coordinates.)</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            /*
             * Creates a new part for each body of the selected structure, moves the body
             * to the new part and deletes the original.
             */
            BreakStructurePlacementFalse();

        } //OnExecute

        /// <summary>
        /// Copies each body of a selected component, or of the part owning a selected face, into
        /// its own new part. Then it deletes the source.
        /// </summary>
        static void BreakStructurePlacementFalse()
        {
            var doc = Window.ActiveWindow.Document;
            var win = Window.ActiveWindow;

            if (win == null)
                return;

            // Get the document's main part
            Part designPart = doc.MainPart;
            DocObject root1 = win.Scene.Root;
            System.Collections.Generic.ICollection<IDocObject> co11 = win.ActiveContext.Selection;

            // Components and faces are handled separately. Other selected object types are passed
            // over.
            foreach (var z in co11)
            {
                if (z is IComponent)
                {
                    IComponent c = z as IComponent;

                    ICollection<IDesignBody> i = c.Content.Bodies;
                    // The counter makes part names distinct when bodies share a name. For example,
                    // two bodies named "Plate" give parts "Plate1" and "Plate2".
                    int k = 0;
                    foreach (IDesignBody d in i)
                    {
                        k++;
                        Part excludingPart = Part.Create(doc, d.Name + Convert.ToString(k));

                        // Placement is read from the master component, so each new part keeps the
                        // original position in model space.
                        Component q = d.GetAncestor<IComponent>().Master; // In terms of component alignment in the model space, we reference the master
                        Matrix tilMatrix = Matrix.Identity;
                        Matrix component_placement = q.Placement;
                        Component NEWCOMPONENTNAME = null;

                        // A component at the scene root gets its copy under the main part. A
                        // nested one gets it under the same parent part, so the copy lands at the
                        // same level.
                        if (q.Root == root1)
                        {
                            NEWCOMPONENTNAME = Component.Create(designPart, excludingPart);
                        }
                        if (q.Root != root1)
                        {
                            Part sparePart = q.Parent;
                            NEWCOMPONENTNAME = Component.Create(sparePart, excludingPart);
                        }
                        // if "component_placement" is different from the TIL then transform it
                        if (tilMatrix == component_placement)
                        {
                            // do nothing
                        }
                        // An identity placement needs no transform.
                        if (tilMatrix != component_placement)
                        {
                            NEWCOMPONENTNAME.Transform(component_placement);
                        }
                        // add the body
                        DesignBody designbody = DesignBody.Create(excludingPart, d.Name, d.Master.Shape.Copy());
                        // The visible colour is read from the source body, so the copy looks the
                        // same even where that colour was inherited.
                        Color origoColor = SpaceClaimExtensions.GetVisibleColor(d);
                        designbody.SetColor(null, origoColor);
                    }
                    // Deletion comes only after every body has been copied, because the loop
                    // enumerates the bodies of this component.
                    c.Master.Delete();
                }

                // A face stands for the whole part that owns it. All of that part's bodies are
                // split out.
                if (z is IDesignFace)
                {
                    IDesignFace FACE = z as IDesignFace;
                    IPart part = FACE.GetAncestor<IPart>();
                    // A face of a body lying directly in the main part has no owning component to break.
                    if (FACE.GetAncestor<IComponent>() == null)
                        continue;

                    ICollection<IDesignBody> i = part.Bodies;
                    int k = 0;
                    foreach (IDesignBody d in i)
                    {
                        k++;
                        // The new part is named from the body's name before the rename on the next
                        // line.
                        Part excludingPart = Part.Create(doc, d.Name + Convert.ToString(k));
                        // After this rename, the copied body takes the owning part's name. For
                        // example, body "Solid" in part "Frame" yields part "Solid1" holding a
                        // body named "Frame".
                        d.Master.Name = part.Master.Name;

                        Component q = d.GetAncestor<IComponent>().Master; // In terms of component alignment in the model space, we reference the master
                        Matrix tilMatrix = Matrix.Identity;
                        Matrix component_placement = q.Placement;
                        Component NEWCOMPONENTNAME = null;

                        if (q.Root == root1)
                        {
                            NEWCOMPONENTNAME = Component.Create(designPart, excludingPart);
                        }
                        if (q.Root != root1)
                        {
                            Part sparePart = q.Parent;
                            NEWCOMPONENTNAME = Component.Create(sparePart, excludingPart);
                        }
                        // if "component_placement" is different from the TIL then transform it
                        if (tilMatrix == component_placement)
                        {
                            // do nothing
                        }
                        if (tilMatrix != component_placement)
                        {
                            NEWCOMPONENTNAME.Transform(component_placement);
                        }
                        // add the body
                        DesignBody designbody = DesignBody.Create(excludingPart, d.Name, d.Master.Shape.Copy());
                        Color origoColor = SpaceClaimExtensions.GetVisibleColor(d);
                        designbody.SetColor(null, origoColor);
                    }
                    // The component owning the face is deleted once all its bodies have been
                    // copied.
                    FACE.GetAncestor<IComponent>().Master.Delete();
                }
            }

        } //BreakStructurePlacementFalse

        /// <summary>
        /// Gets the selection set.
        /// </summary>
        private static System.Collections.Generic.ICollection<IDesignFace> SelectedFace
        {
            // Returns an empty array rather than null when no window is open.
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        } //SelectedFace

    } //BreakStructureSelectionCapsule (Class)
} //SpaceClaim.Api.V22.Examples (Namespace)
