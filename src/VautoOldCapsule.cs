/*
 * Adds a SpaceClaim command that assigns sheet-metal bend tables by thickness and material, and
 * enables the command only when a licence or trial check passes. OnUpdate configures the
 * LexActivator product, then enables the command if either the licence or the trial check returns
 * zero; any LexActivatorException leaves it disabled. OnExecute works on the active window's
 * selection. If nothing is selected, it instead gathers every design body of every component under
 * the main part. For each face or body whose owning component's master is a sheet-metal part, it
 * rounds the thickness to a millimetre-style string and writes a bend table chosen from that
 * string and the material name.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using Cryptlex;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Modeler;
    using Point = SpaceClaim.Api.V22.Geometry.Point;
    /// <seealso cref="SpaceClaim.Api.V22.Extensibility.CommandCapsule" />
    internal class VautoOldCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier handed to the base CommandCapsule by the constructor below. Changing it
        /// changes the name the command is created under.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.VautoOLd";

        /// <summary>
        /// Passes the command name, display text, image and hint from the project's resources to
        /// the base capsule. The image argument differs from the null used by the other capsule.
        /// </summary>
        public VautoOldCapsule()
            : base(CommandName, SpaceClaim.Api.V22.Examples.Properties.Resources.VautoText, SpaceClaim.Api.V22.Examples.Properties.Resources.Vauto, SpaceClaim.Api.V22.Examples.Properties.Resources.VautoHint)
        {
        }

        /// <summary>
        /// Called to initialize a command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled and stays that way until OnUpdate runs and the licence
            // check passes.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Called to update the state of a command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnUpdate(Command command)
        {
            // Resets to disabled on every update so that any path that does not reach the enabling
            // assignment leaves the command off. This includes a failed check or an exception.
            command.IsEnabled = false;
            try
            {

                // Product data and product id must be set before the genuine checks, because those
                // checks act on whichever product was configured last. They are set again on every
                // update.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                // Both results are plain integer status codes from LexActivator. Only the value
                // zero is treated as a pass below.
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();
                // The single '|' evaluates both comparisons, so both calls have already run
                // regardless. The command is enabled when either result is zero. For example, a
                // licence result of 0 with any trial result enables it, and a nonzero licence
                // result with a trial result of 0 also enables it.
                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    // Reached only when at least one of the two checks returned zero and neither
                    // call threw.
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {

                // Any LexActivatorException raised by the setup or the checks lands here. Only
                // that exception type is caught, and it keeps the command disabled.
                command.IsEnabled = false;
            }

        }

        /// <summary>
        /// Called when a command is executed.
        /// </summary>
        /// <param name="command">The command being executed.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">
        /// If the command is executed by clicking on a button in the ribbon
        /// or a toolbar, this will be the rectangle of the button, in screen coordinates;
        /// otherwise, the result will be an empty rectangle.
        /// </param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // With no active window there is no document or selection to work on, so execution
            // ends without changes.
            if (Window.ActiveWindow == null)
                return;
            // The document supplies the main part, which is walked only when the selection is
            // empty.
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            // Root of the fallback search below: all components beneath this part contribute their
            // bodies.
            Part part = doc.MainPart;
            DocumentMaterial material = null;
            DocumentMaterialDictionary materials = doc.Materials;
            // Shared across every iteration and branch. It is always reassigned from the current
            // master's material name before it is compared, so a value left from an earlier object
            // is never read.
            string mat = "";
            // The live selection of the active context. It is processed as is unless it is empty.
            ICollection<IDocObject> containers = Window.ActiveWindow.ActiveContext.Selection;
            // Buffer for the fallback list. It stays empty and unused when the user has selected
            // something.
            List<IDocObject> containers2 = new List<IDocObject>();
            // Empty selection means "process everything". A non-empty selection is used unchanged,
            // even if it contains no faces or bodies, in which case nothing is modified.
            if (containers.Count == 0)
            {

                // GetDescendants returns components at every depth under the main part, not just
                // its direct children. Bodies that sit directly in the main part rather than in a
                // component are not collected here.
                ICollection<IComponent> comp = ((DocObject)part).GetDescendants<IComponent>();
                foreach (IComponent syringe in comp)
                {
                    // The bodies held by this component's content. Each is added in turn, so a
                    // document with three components of two bodies each yields six entries.
                    ICollection<IDesignBody> didi = syringe.Content.Bodies;
                    foreach (IDesignBody dodo in didi)
                    {
                        containers2.Add(dodo);
                    }


                }
                // Replaces the selection with the gathered bodies. Later the loop treats them
                // exactly as if the user had selected them.
                containers = containers2.ToArray();
            }
            // Each object is handled on its own. Objects whose runtime type name matches neither
            // branch below pass through with no effect.
            foreach (IDocObject selectid in containers)
            {
                // Matches on the runtime class name rather than an interface, so only objects
                // whose concrete type is named exactly this enter the face branch. For a face, the
                // bend table is set on the sheet-metal part that owns it.
                if (selectid.GetType().Name == "DesignFaceGeneral")
                {
                    // The face's nearest component ancestor. The bend table is written to that
                    // component's master part, so several selected faces of the same component all
                    // write the same value again.
                    IComponent comp5 = selectid.GetAncestor<IComponent>();
                    // Only masters of sheet-metal type are touched. Any other part type skips all
                    // the thickness branches below.
                    if ((comp5.Content.Master.Type == PartType.SheetMetal))
                    {
                        // Thickness is scaled by 1000, rounded to two decimals and formatted with
                        // the invariant culture so the decimal separator is always '.'. For
                        // example, 0.0015 gives 1.5 and the string "1.5", and 0.002 gives "2", not
                        // "2.0". Rounding absorbs floating-point noise such as 1.5000000000000002.
                        // A thickness such as 0.0007 gives "0.7", matches no branch and leaves the
                        // bend table unchanged.
                        string thick = Math.Round(comp5.Content.Master.SheetMetal.Thickness * 1000, 2).ToString(CultureInfo.InvariantCulture);
                        // The strings compared below are all different, so at most one branch runs
                        // for a given part. Every branch works the same way. A null material sets
                        // "V". A steel or aluminium name sets the table for that thickness. Any
                        // other material name changes nothing.
                        if (thick == "0.5")
                        {
                            // A master with no material cannot be matched to a table, so it gets
                            // the fixed name "V".
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                // Exact string equality against the resource text, so a material
                                // whose name differs in case or spelling matches neither test and
                                // keeps its current bend table.
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    // For the steel resource name, the 0.5 thickness reads its
                                    // table name from the comboTableEp005 user setting. Editing
                                    // that setting changes the table this branch applies.
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp005;
                                }
                                // The two name tests are independent ifs. They cannot both pass
                                // unless the two resource strings are equal.
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    // At the thinnest gauges, aluminium gets one fixed table name
                                    // instead of a setting. The 1 and 1.5 branches use the same
                                    // fixed name.
                                    comp5.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";

                                } 
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable ="V"; }
                        }
                        // A thickness of 0.001 scales to 1 and formats as "1", selecting
                        // comboTableEp010 for steel.
                        if (thick == "1")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    // The setting name follows the thickness: "1" maps to
                                    // comboTableEp010, just as "0.5" maps to comboTableEp005.
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp010;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.0015 formats as "1.5" and selects comboTableEp015 for
                        // steel.
                        if (thick == "1.5")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp015;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // From "2" upward, the aluminium test assigns the same setting as the
                        // steel test, so both materials share one table per thickness.
                        if (thick == "2")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp020;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    // Same setting as the steel line above, comboTableEp020, so
                                    // steel and aluminium parts of this thickness end up with
                                    // identical bend tables.
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp020;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.0025 formats as "2.5" and selects comboTableEp025 for
                        // either material.
                        if (thick == "2.5")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp025;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp025;
                                };
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.003 formats as "3" and selects comboTableEp030.
                        if (thick == "3")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp030;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp030;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.004 formats as "4" and selects comboTableEp040.
                        if (thick == "4")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp040;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp040;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.005 formats as "5" and selects comboTableEp050.
                        if (thick == "5")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp050;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp050;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.006 formats as "6" and selects comboTableEp060.
                        if (thick == "6")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp060;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp060;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.008 formats as "8" and selects comboTableEp080. No
                        // branch exists for "7", so that thickness is left unchanged.
                        if (thick == "8")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp080;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp080;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.01 formats as "10" and selects comboTableEp100.
                        if (thick == "10")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp100;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp100;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.012 formats as "12" and selects comboTableEp120.
                        if (thick == "12")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp120;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp120;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.015 formats as "15" and selects comboTableEp150.
                        if (thick == "15")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp150;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp150;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "20" is the largest thickness handled. Thicker sheet metal, such as
                        // "25", matches no branch and keeps its existing bend table.
                        if (thick == "20")
                        {
                            if (comp5.Content.Master.Material != null)
                            {
                                mat = comp5.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp200;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp5.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp200;
                                }
                            }
                            else { comp5.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                    }
                }
                // Body counterpart of the face branch, with the same thickness-to-table mapping.
                // Bodies gathered by the empty-selection fallback are handled here only if their
                // runtime type name is exactly this string.
                if (selectid.GetType().Name == "DesignBodyGeneral")
                {
                    // The body's nearest component ancestor. As with faces, the write goes to that
                    // component's master part, so several bodies of one component repeat the same
                    // assignment.
                    IComponent comp6 = selectid.GetAncestor<IComponent>();
                    // Non-sheet-metal masters are skipped here, just as in the face branch.
                    if ((comp6.Content.Master.Type == PartType.SheetMetal))
                    {
                        // Same scaling, rounding and invariant formatting as for faces. For
                        // example, 0.0025 gives "2.5" and 0.01 gives "10".
                        string thick = Math.Round(comp6.Content.Master.SheetMetal.Thickness * 1000, 2).ToString(CultureInfo.InvariantCulture);
                        // Each body branch mirrors its face branch. A null material sets "V",
                        // steel reads the matching comboTableEp setting, and aluminium uses a
                        // fixed name up to "1.5" and the steel setting from "2" upward.
                        if (thick == "0.5")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    // Steel at 0.5 reads comboTableEp005, the same setting the
                                    // face branch uses for this thickness.
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp005;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    // The same fixed aluminium table name as in the face branch,
                                    // so selecting a face or a body of one part gives the same
                                    // result.
                                    comp6.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.001 formats as "1": comboTableEp010 for steel, the
                        // fixed name for aluminium.
                        if (thick == "1")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp010;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // A thickness of 0.0015 formats as "1.5": comboTableEp015 for steel, the
                        // fixed name for aluminium.
                        if (thick == "1.5")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp015;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = "Alu-J10W-V8";

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // From here on, both material tests assign the same per-thickness setting,
                        // starting with comboTableEp020 for "2".
                        if (thick == "2")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp020;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp020;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "2.5" selects comboTableEp025 for both materials.
                        if (thick == "2.5")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp025;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp025;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "3" selects comboTableEp030 for both materials.
                        if (thick == "3")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp030;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp030;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "4" selects comboTableEp040 for both materials.
                        if (thick == "4")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp040;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp040;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "5" selects comboTableEp050 for both materials.
                        if (thick == "5")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp050;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp050;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "6" selects comboTableEp060 for both materials.
                        if (thick == "6")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp060;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp060;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "8" selects comboTableEp080 for both materials.
                        if (thick == "8")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp080;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp080;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "10" selects comboTableEp100 for both materials.
                        if (thick == "10")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp100;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp100;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "12" selects comboTableEp120 for both materials.
                        if (thick == "12")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp120;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp120;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "15" selects comboTableEp150 for both materials.
                        if (thick == "15")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp150;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp150;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                        // "20" is the last body branch and selects comboTableEp200. Any thickness
                        // string not listed leaves the body's master unchanged.
                        if (thick == "20")
                        {
                            if (comp6.Content.Master.Material != null)
                            {
                                mat = comp6.Content.Master.Material.Name;
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AcierText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp200;
                                }
                                if (mat == SpaceClaim.Api.V22.Examples.Properties.Resources.Material_AluText)
                                {
                                    comp6.Content.Master.SheetMetal.BendTable = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboTableEp200;

                                }
                            }
                            else { comp6.Content.Master.SheetMetal.BendTable = "V"; }
                        }
                    }
                }
                if (selectid.GetType() == typeof(Part))
                {
                    IComponent comp2 = selectid.GetAncestor<IComponent>();
                }
                if (selectid.GetType().Name == "Component" | selectid.GetType().Name == "ComponentGeneral")
                {
                    IComponent comp3 = selectid as IComponent;
                }
            }
        }
    }
}
