/*
 * Shows sheet-metal information for the single selected object on the ribbon: thickness, material
 * name and bend table. The values are written into the Text of the three commands defined in
 * src/EpTextBox.cs. OnInitialize creates those commands. OnUpdate, once the license or trial check
 * passes, fills them from ep_selected, material_selected and table_selected, or sets each to "-"
 * when there is no window or no single selection. Each property picks its source by checking the
 * runtime type of SingleSelection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Data class for an id plus thickness, material, machine, two speeds and a cost.
    /// </summary>
    class QuoteSettings
    {
        public int id { get; set; }
        
        public int Ep { get; set; }
        public string Matiere { get; set; }
        public string Machine { get; set; }
        public int SpeedSlow { get; set; }
        public int SpeedFast { get; set; }
        public int Cost { get; set; }
    }

    class InfosRibbonCapsule : CommandCapsule
    {
        public InfosRibbonCapsule()
            : base("SheetWorks_v25r1.InfosRibbon",
            "test",
            null,
            Properties.Resources.InfosRibbonHint)
        {

        }

        public const string CommandName = "SheetWorks_v25r1.InfosRibbon";

        protected override void OnInitialize(Command command)
        {
            // Stays disabled until OnUpdate's license check runs.
            command.IsEnabled = false;
            

            // The three text-box commands must exist before OnUpdate writes to their Text through
            // GetCommand.
            EpTextBox.Initialize();
            MatTextBox.Initialize();
            TableTextBox.Initialize();



        }

        protected override void OnUpdate(Command command)
        {
            // Reset first, so the command stays disabled unless a check below returns LA_OK.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int LicenceCheck = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialCheck = Cryptlex.LexActivator.IsTrialGenuine();
                // The text boxes are refreshed only when a license or trial is valid; otherwise
                // they keep their last text.
                if (LicenceCheck == LexActivator.LA_OK | TrialCheck == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;

                    // The property getters dereference SingleSelection without a null check, so
                    // they are only called inside this guard.
                    if (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.SingleSelection != null)
                    {
                        // ep_selected returns the model thickness, and multiplying by 1000 gives
                        // the displayed number; for example, 0.002 shows as "2". When no branch
                        // matches, the value is 0 and the box shows "0".
                        EpTextBox.Command.Text = (ep_selected * 1000).ToString();
                        MatTextBox.Command.Text = material_selected;
                        TableTextBox.Command.Text = table_selected;
                    };

                    // This is the exact complement of the condition above, so on each update
                    // exactly one of the two blocks writes the boxes.
                    if (Window.ActiveWindow == null || Window.ActiveWindow.ActiveContext.SingleSelection == null)
                    {
                        // A dash marks "no single selection", in the same way the getters use it
                        // for a missing material or bend table.
                        EpTextBox.Command.Text = "-";
                        MatTextBox.Command.Text = "-";
                        TableTextBox.Command.Text = "-";
                    };
                }
            }
            catch (LexActivatorException ex)
            {
                command.IsEnabled = false;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
        }

        /// <summary>
        /// Returns an empty array, not null, when no window is open, so callers can iterate over it
        /// without checking.
        /// </summary>
        static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>(); else
                    return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Precondition: SingleSelection must be non-null when a window exists. The checks run in
        /// order: exact types Component, Part, DesignFace and DesignBody first, then the "General"
        /// occurrence types matched by class name. It returns 0 when there is no window or no
        /// branch returns.
        /// </summary>
        static double ep_selected
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Component))
                    {
                        Component component = window.ActiveContext.SingleSelection as Component;
                        // A selected component reports the thickness of its master part's
                        // sheet-metal settings.
                        return component.Content.Master.SheetMetal.Thickness;
                    }
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Part))
                    {
                        Part part = window.ActiveContext.SingleSelection as Part;
                        return part.SheetMetal.Thickness;
                    }
                    // A face or body in the main part takes its thickness from the Part that
                    // contains it.
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(DesignFace))
                    {
                        return window.ActiveContext.SingleSelection.GetAncestor<Part>().SheetMetal.Thickness;
                    }
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(DesignBody))
                    {
                        return window.ActiveContext.SingleSelection.GetAncestor<Part>().SheetMetal.Thickness;
                    }
                    // A face inside a component whose master is not sheet metal falls through the
                    // remaining checks and ends at return 0.
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (component.Content.Master.Type == PartType.SheetMetal)
                            return window.ActiveContext.SingleSelection.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignBodyGeneral")
                    {
                        return window.ActiveContext.SingleSelection.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns "" when there is no window or the selection is not a Component, a
        /// "DesignFaceGeneral" or a "DesignEdgeGeneral". It returns "-" when the owning master has
        /// no material, and the material's Name otherwise. It has the same non-null SingleSelection
        /// precondition as ep_selected.
        /// </summary>
        static string material_selected
        {
            get
            {
                string mat_selected = "";
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    Document doc = Window.ActiveWindow.Document;
                    // Each branch reads the material of the component's master, so a face or edge
                    // shows the material of its whole component.
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Component))
                    {
                        Component component = window.ActiveContext.SingleSelection as Component;
                        if (component.Content.Master.Material == null)
                        {
                            mat_selected = "-";
                        }
                        else
                        {
                            mat_selected = component.Content.Master.Material.Name;
                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (component.Content.Master.Material == null)
                        {
                            mat_selected = "-";
                        }
                        else
                        {
                            mat_selected = component.Content.Master.Material.Name;
                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignEdgeGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        mat_selected = component.Content.Master.Material == null ? "-" : component.Content.Master.Material.Name;
                    }
                }
                return mat_selected;
            }
        }

        /// <summary>
        /// Returns the bend-table name of the master of the selected component, or of the component
        /// that owns the selection. When no window is open or the type doesn't match, the result is
        /// "".
        /// </summary>
        static string table_selected
        {
            get
            {
                string table = "";
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    Document doc = Window.ActiveWindow.Document;
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Component))
                    {
                        Component component = window.ActiveContext.SingleSelection as Component;
                        // Unlike the other branches, the Component branch copies BendTable as it
                        // is, without replacing null with "-".
                        table = component.Content.Master.SheetMetal.BendTable;
                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignEdgeGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        // Face, edge and body occurrences show "-" when the master has no bend
                        // table set.
                        if (component.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {
                            table = component.Content.Master.SheetMetal.BendTable;
                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (component.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {
                            table = component.Content.Master.SheetMetal.BendTable;
                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignBodyGeneral")
                    {
                        IComponent component = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (component.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {
                            table = component.Content.Master.SheetMetal.BendTable;
                        }

                    }
                }
                return table;
            }
        }
    }
}
