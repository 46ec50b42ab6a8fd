/*
 * Defines two commands that change the active document's main part. Each command is enabled only
 * when the LexActivator license status or trial status returns zero. DeleteCustomPropertiesCapsule
 * goes through the top-level components and removes a fixed set of named custom properties from
 * each component's master part. BreakStructureCapsule asks the user to confirm in a language
 * chosen from the current culture. It then flattens the assembly and rebuilds every body as its
 * own part and component under the root. Finally it deletes the old components and any empty
 * layers. Both commands read Window.ActiveWindow when they execute and return silently when no
 * window is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that strips a fixed list of custom properties from the master part of each top-level
    /// component.
    /// </summary>
    class DeleteCustomPropertiesCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which this command is registered with the host.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.DeleteCustomProperties";

        public DeleteCustomPropertiesCapsule() :
          base(
              CommandName,
              Resources.DeleteCustomPropertiesText,
              Resources.BreakStructureImage,
              Resources.DeleteCustomPropertiesHint
              )
        { }

        /// <summary>
        /// Recomputes the enabled state. The command starts disabled and LexActivator is configured
        /// with the product data and id. The command is then enabled when either the license or the
        /// trial status call returns zero. A LexActivatorException is swallowed, so the command
        /// simply stays disabled.
        /// </summary>
        protected override void OnUpdate(
          Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                // Both status values are fetched before this test, so the | operator only combines
                // them. For example, a license status of 0 with a nonzero trial status still
                // enables the command.
                if (licenseGenuine == 0 | trialGenuine == 0) { command.IsEnabled = true; }
            }
            catch (LexActivatorException) { }
        }


        protected override void OnExecute(
          Command command,
          ExecutionContext context,
          Rectangle buttonRect)
        {
            DeleteCustomProperties();
        }


        /// <summary>
        /// Only direct children of the main part are visited, so deeper nested components keep
        /// their properties. Edits go to comp.Content.Master, so components that share one master
        /// part also share one property set. When the second of them is visited, its ContainsKey
        /// checks find nothing left to delete.
        /// </summary>
        static void DeleteCustomProperties()
        {
            Window window = Window.ActiveWindow;

            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;

            Part rootPart = doc.MainPart;

            ICollection<Component> compList = rootPart.Components;


            foreach (Component comp in compList)
            {
                string compName = comp.Content.Master.Name;




                // Each key is checked before it is deleted, so a part that lacks some of these
                // properties is skipped for that key instead of indexing a missing entry.
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    comp.Content.Master.CustomProperties["done"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                {
                    comp.Content.Master.CustomProperties["Qty"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Longueur"))
                {
                    comp.Content.Master.CustomProperties["Longueur"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Angle1"))
                {
                    comp.Content.Master.CustomProperties["Angle1"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Angle2"))
                {
                    comp.Content.Master.CustomProperties["Angle2"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("perimeter"))
                {
                    comp.Content.Master.CustomProperties["perimeter"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("sheet"))
                {
                    comp.Content.Master.CustomProperties["sheet"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("decoupe"))
                {
                    comp.Content.Master.CustomProperties["decoupe"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("bend_qty"))
                {
                    comp.Content.Master.CustomProperties["bend_qty"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("classification"))
                {
                    comp.Content.Master.CustomProperties["classification"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("Occ"))
                {
                    comp.Content.Master.CustomProperties["Occ"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("drawing"))
                {
                    comp.Content.Master.CustomProperties["drawing"].Delete();

                }
                if (comp.Content.Master.CustomProperties.ContainsKey("BoundingBox"))
                {
                    comp.Content.Master.CustomProperties["BoundingBox"].Delete();

                }
            }
        }
    }

    /// <summary>
    /// Command that replaces the assembly hierarchy with a flat set of single-body components
    /// directly under the root part.
    /// </summary>
    class BreakStructureCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.BreakStructure";

        public BreakStructureCapsule() :
          base(
              CommandName,
              Resources.BreakStructureText,
              Resources.BreakStructureImage,
              Resources.BreakStructureHint
              )
        { }

        /// <summary>
        /// Uses the same license gate as the delete command. It is disabled unless the license or
        /// trial status call returns zero, and it stays disabled on a LexActivatorException.
        /// </summary>
        protected override void OnUpdate(
          Command command)
        {
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                if (licenseGenuine == 0 | trialGenuine == 0) { command.IsEnabled = true; }
            }
            catch (LexActivatorException) { }
        }


        protected override void OnExecute(
          Command command,
          ExecutionContext context,
          Rectangle buttonRect)
        {
            BreakStructure();
        }


        /// <summary>
        /// Runs in a fixed order. It tags the document, confirms with the user, makes sure the
        /// three layers exist, flattens the assembly and moves root-level bodies into components.
        /// It then copies every descendant body into a new root component, deletes the old
        /// components and removes empty layers.
        /// </summary>
        static void BreakStructure()
        {
            Window window = Window.ActiveWindow;

            if (window == null) return;

            Document doc = Window.ActiveWindow.Document;

            Part rootPart = doc.MainPart;

            // Adds a 'break' property if none exists and removes any 'link' property. This happens
            // before the confirmation below, so both changes remain even if the user answers No.
            if (!doc.CustomProperties.ContainsKey("break"))
            {
                CustomProperty.Create(doc, "break", "true");

            }
            if (doc.CustomProperties.ContainsKey("link"))
            {
                doc.CustomProperties["link"].Delete();
            }

            DialogResult dialogResult;

            // The prompt language follows the culture's three-letter Windows name. FRA gets French
            // text, ITA gets Italian text and every other culture gets English. Exactly one of the
            // three blocks runs, and answering No returns before any geometry is touched.
            System.Globalization.CultureInfo cul = System.Globalization.CultureInfo.CurrentCulture;
            if (cul.ThreeLetterWindowsLanguageName == "FRA")
            {
                dialogResult = MessageBox.Show("Cette fonction supprime la structure actuelle. Souhaitez vous continuer?", "Avertissement", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
            }

            if (cul.ThreeLetterWindowsLanguageName != "FRA" & cul.ThreeLetterWindowsLanguageName != "ITA")
            {
                dialogResult = MessageBox.Show("This function deletes the current structure. Would you like to continue?", "Warning", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
            }

            if (cul.ThreeLetterWindowsLanguageName == "ITA")
            {
                dialogResult = MessageBox.Show("Questa funzione elimina la struttura corrente. Vuole continuare?", "Avvertenze", MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
            }

            // Looks up the layers by name. Any missing layer is created: 'tube' and 'sheet' use
            // the colors from the settings, and 'divers' uses a fixed ARGB color.
            Layer layerTube = doc.GetLayer("tube");
            Layer layerSheet = doc.GetLayer("sheet");
            Layer layerDivers = doc.GetLayer("divers");

            Color colorTextsheet = Settings.Default.CB_color_sheetText;
            Color colorTexttube = Settings.Default.CB_color_tubeText;
            Color colorTextdivers = Color.FromArgb(255, 175, 143, 175);


            if (layerTube == null)
            {
                layerTube = Layer.Create(doc, "tube", colorTexttube);
            }

            if (layerSheet == null)
            {
                if (Settings.Default.checkBox_color_cut.Equals(true))
                {
                    layerSheet = Layer.Create(doc, "sheet", colorTextsheet);
                }

                if (Settings.Default.checkBox_color_cut.Equals(false))
                {
                    layerSheet = Layer.Create(doc, "sheet", colorTextsheet);
                }
            }

            if (layerDivers == null)
            {
                colorTextdivers = Color.FromArgb(255, 175, 143, 175);
                layerDivers = Layer.Create(doc, "divers", colorTextdivers);
            }


            //flatten assembly
            ScriptEnvironment env = ScriptEnvironment.GetOrCreate(false);
            // Both scripts run through the host's script environment against a selection of the
            // root part. They run before the body loops, so the descendant walk below sees the
            // flattened structure.
            bool succeeded = env.RunCommand("result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()))");
            //delete empty components
            bool result2 = env.RunCommand("result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))");


            // Runs another command of this add-in by its registered name before any bodies are
            // moved.
            Command.Execute("SheetWorks_v25r1.SuppressUnfold");

            // Each body owned directly by the root part gets a new part and component named after
            // the body. The shape is copied into the new part and the original body is deleted, so
            // afterwards the root holds only components.
            ICollection<DesignBody> onShellCoutardList = rootPart.Bodies;
            if (onShellCoutardList.Count != 0)
            {
                foreach (IDesignBody design in onShellCoutardList)
                {
                    Part part1 = Part.Create(doc, design.Name);
                    Component comp1 = SpaceClaim.Api.V22.Component.Create(rootPart, part1);
                    DesignBody body1 = DesignBody.Create(part1, design.Name, design.Master.Shape.Copy());
                    design.Delete();
                }


            }

            // Each descendant body is renamed to the name of the part that owns it. It is copied
            // into a new part under the root, and the new component is transformed by the
            // placement of the component that held the body.
            var descendantBodies = rootPart.GetDescendants<IDesignBody>();
            ICollection<Component> compList = rootPart.Components;
            foreach (IDesignBody design in descendantBodies)
            {
                IPart csPart = design.GetAncestor<IPart>();
                design.Master.Name = csPart.Master.Name;
                Part part1 = Part.Create(doc, design.Name);
                Component comp1 = SpaceClaim.Api.V22.Component.Create(rootPart, part1);
                DesignBody body1 = DesignBody.Create(part1, design.Name, design.Master.Shape.Copy());
                Nullable<Color> bodycolor = design.Master.GetColor(null);

                // checkBoxBreakKeepColor decides whether the copy takes the source body's color or
                // has its color cleared.
                if (Settings.Default.checkBoxBreakKeepColor.Equals(true))
                {
                    body1.SetColor(null, bodycolor);
                }

                if (Settings.Default.checkBoxBreakKeepColor.Equals(false))
                {
                    body1.SetColor(null, null);
                }

                comp1.Transform(design.GetAncestor<IComponent>().Master.Placement);

            }

            // Deletes each component in compList, which removes the original hierarchy after its
            // bodies have been copied out.
            foreach (Component comp in compList)
            {
                comp.Delete();
            }


            ScriptEnvironment env2 = ScriptEnvironment.GetOrCreate(false);
            // Removes every layer that is left with no objects after the rebuild.
            bool result3 = env2.RunCommand("result = Layers.DeleteEmpties()");
        }
    }
}
