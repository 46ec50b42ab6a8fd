/*
 * Adds a command that creates the missing bends along crease edges of sheet-metal bodies in the
 * active document. OnUpdate enables the command only when the Cryptlex license check or trial
 * check returns LA_OK. OnExecute works on the selected faces when something is selected. For each
 * face it finds the crease edges of that face's body and passes them, with the sheet-metal
 * thickness, to CreateMissingBends. With nothing selected, it does the same for every body of each
 * sheet-metal direct component of the main part, or for the main part's own bodies when the part
 * has no components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using System.Windows.Forms;
using System.Data.SQLite;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Ribbon command capsule; the base class calls the OnInitialize, OnUpdate and OnExecute
    /// overrides below.
    /// </summary>
    class ApplyBendCapsule : CommandCapsule
    {
        /// <summary>
        /// Registers the command under the same id as CommandName, with text, image and hint taken
        /// from the resources.
        /// </summary>
        public ApplyBendCapsule()
            : base("SheetWorks_v25r1.ApplyBend",
            Properties.Resources.ApplyBendText,
            Properties.Resources.ApplyBend,
            Properties.Resources.ApplyBendHint)
        {

        }

        /// <summary>
        /// Must match the id passed to the base constructor so that other code can find this
        /// command by name.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ApplyBend";

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the command can't run before OnUpdate has done the license check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset first, so every path that doesn't reach an LA_OK result leaves the command
            // disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and product id must be set before IsLicenseGenuine and
                // IsTrialGenuine are called.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int LicenceCheck = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialCheck = Cryptlex.LexActivator.IsTrialGenuine();
                // Either a valid license or a valid trial is enough to enable the command.
                if (LicenceCheck == LexActivator.LA_OK | TrialCheck == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
                // Any exception from the license library leaves the command disabled instead of
                // propagating.
                command.IsEnabled = false;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Nothing below can run without a document, so the command does nothing when no window
            // is open.
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;

            // Process the selection, or the whole model if nothing is selected
            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            // This branch and the one at the selection.Count == 0 check exclude each other, so
            // only one of them runs.
            if (selection.Count > 0)
            {
                foreach (IDocObject selobj in selection)
                {
                    // The match is on the runtime class name. A "DesignFaceGeneral" is reached
                    // through a component occurrence, so the sheet-metal calls go through the
                    // component's master and the body's Master, not the main part.
                    if (selobj.GetType().Name == "DesignFaceGeneral")
                    {
                        IDesignBody docbody = selobj.GetAncestor<IDesignBody>();
                        IComponent component = selobj.GetAncestor<IComponent>();
                        ICollection<DesignEdge> creasedges = component.Content.Master.SheetMetal.GetCreaseEdges(docbody.Master);
                        component.Content.Master.SheetMetal.CreateMissingBends(creasedges, component.Content.Master.SheetMetal.Thickness);
                    }
                    // A plain "DesignFace" lies in the main part itself, so the crease edges and
                    // thickness come from part.SheetMetal. Selected objects of any other type are
                    // skipped.
                    if (selobj.GetType().Name == "DesignFace")
                    {
                        DesignBody docbody = selobj.GetAncestor<DesignBody>();
                        ICollection<DesignEdge> creasedges = part.SheetMetal.GetCreaseEdges(docbody);
                        part.SheetMetal.CreateMissingBends(creasedges, part.SheetMetal.Thickness);
                    }
                }
            }
            if (selection.Count == 0)
            {
                ICollection<Component> allcomp = part.Components;
                // Components take priority: when the main part has any components, its own bodies
                // are not processed (see the allcomp.Count == 0 branch).
                if (allcomp.Count > 0)
                {
                    foreach (Component comp in allcomp)
                    {
                        ICollection<IDesignBody> docbodies = comp.Content.Bodies;
                        // Components whose content is not sheet metal are skipped.
                        if (comp.Content.Type == PartType.SheetMetal)
                        {
                            foreach (IDesignBody docbody in docbodies)
                            {
                                ICollection<DesignEdge> creasedges = comp.Content.Master.SheetMetal.GetCreaseEdges(docbody.Master);
                                comp.Content.Master.SheetMetal.CreateMissingBends(creasedges, comp.Content.Master.SheetMetal.Thickness);
                            }
                        }

                    }
                }
                if (allcomp.Count == 0)
                {
                    ICollection<DesignBody> docbodies = part.Bodies;
                    // The main part's bodies are processed only when the part itself is of
                    // sheet-metal type.
                    if (part.Type == PartType.SheetMetal)
                    {
                        foreach (DesignBody docbody in docbodies)
                        {
                            ICollection<DesignEdge> creasedges = part.SheetMetal.GetCreaseEdges(docbody);
                            part.SheetMetal.CreateMissingBends(creasedges, part.SheetMetal.Thickness);
                        }
                    }
                }
            }
        }
    }
}
