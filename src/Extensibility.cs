/*
 * Defines the SpaceClaim command capsules for a sheet-metal add-in. One capsule opens a material
 * settings form. Three assign a document material (named from a resource string, "Alu" or "Inox")
 * to selected or all bodies. The report capsule holds helpers that walk parts and name them. Each
 * capsule starts disabled in OnInitialize and is enabled in OnUpdate only when the LexActivator
 * licence or trial check returns zero. The three material commands share one flow: find or create
 * the material with a density read from application settings, collect targets from the active
 * selection or from every component body, then set the material on the owning part masters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using static SpaceClaim.Api.V22.Command;



namespace SpaceClaim.Api.V22.Examples

{
    /// <summary>
    /// Command capsule that opens the material settings form, enabled only while a licence or
    /// trial checks out.
    /// </summary>
    class MaterialSettingsCapsule : CommandCapsule

    {
        /// <summary>
        /// Command id handed to the base capsule along with the resource text, icon and hint.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.BendSettings";

        public MaterialSettingsCapsule() : base(CommandName, Resources.BendSettingsText, Resources.validate, Resources.BendSettingsHint) { }

        /// <summary>
        /// Starting disabled means the command stays unusable until the first OnUpdate passes the
        /// licence check.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Update states of menu commands that use this capsule
        protected override void OnUpdate(Command command)
        {
            // Reset first, so an exception from the licence calls, which the empty catch swallows,
            // leaves the command disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                // The non-short-circuit | runs both checks. A zero status from either the licence
                // or the trial is enough to enable the command.
                if (licStatus == 0 | trialStatus == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

 
        // What to do when command execution occurs
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            //Check if a SheetMetal table path has been specified in the SheetWorks settings.
            string cheminTable = Settings.Default.textBoxCheminTable;
            // Only an empty string blocks the form. Any other value opens it, including a path
            // that does not exist.
            if (cheminTable == "")
            {
                // Asks the user to set, in the SpaceClaim options under SheetWorks, a folder path
                // that holds bend tables.
                MessageBox.Show(@"Merci de spécifier dans les options SpaceClaim -> SheetWorks, un chemin vers un dossier contenant des tables de pliage.");
            }
            else
            {
                // Show is modeless and a new form is built on each run, so repeated clicks open
                // several windows.
                FormMaterialSettings bend = new FormMaterialSettings();
                bend.Show();
            }
        }

        

    }
    /// <summary>
    /// Material command for the material whose name comes from Resources.MaterialAcierText, with
    /// its density from textBoxDensityMatAcier.
    /// </summary>
    class Material_AcierCapsule : CommandCapsule
    {

        public const string CommandName = "SheetWorks_v25r1.Material_Acier";
        // Configure capsule
        public Material_AcierCapsule()
            : base(CommandName, Resources.Material_AcierText, null, Resources.Material_AcierHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Update states of menu commands that use this capsule
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licStatus == 0 | trialStatus == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)

        {
            // With no open window there is nothing to act on, and returning here keeps the lookups
            // below from reading a null window.
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part rootPart = doc.MainPart;
            DocumentMaterial material = null;
            DocumentMaterialDictionary maters = doc.Materials;
            // When the name is absent, a material is created with the density from settings.
            // Double.Parse follows the current culture, so "7,85" reads as 7.85 only where the
            // comma is the decimal separator. A non-numeric setting throws before anything is
            // assigned.
            if (!maters.ContainsKey(Resources.MaterialAcierText))
            {
                material = DocumentMaterial.Create(doc, Resources.MaterialAcierText, Double.Parse(Settings.Default.textBoxDensityMatAcier));
            }
            // Checked again after the create step, so the material is read from the dictionary
            // whenever the name is present at this point, whether it was there before or after
            // Create.
            if (maters.ContainsKey(Resources.MaterialAcierText))
            {
                material = maters[Resources.MaterialAcierText];
            }

            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            //Check if a selection exists, if there is no selection, we get all DesignBodies in the scene.
            List<IDocObject> CompToAssignMaterial = new List<IDocObject>();
            // An empty selection widens the command to every design body of every component under
            // the main part, so running it with nothing selected changes materials across the
            // whole assembly.
            if (selection.Count == 0)
            {
                ICollection<IComponent> sm = rootPart.GetDescendants<IComponent>();
                foreach (IComponent ic in sm)
                {
                    ICollection<IDesignBody> db = ic.Content.Bodies;
                    foreach (var designBodyData in db)
                    {
                        CompToAssignMaterial.Add(designBodyData);
                    }
                }
                selection = CompToAssignMaterial.ToArray();
            }
            // Objects are matched by runtime class name, so only these exact names are handled. An
            // object whose class name matches none of them is skipped without any message.
            foreach (IDocObject s in selection)
            {

                if (s.GetType().Name == "DesignFaceGeneral")
                {
                    // For a face or a body, the material is set on the master part of its owning
                    // component, so every component sharing that master takes it, not just the
                    // picked item.
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;

                }
                if (s.GetType().Name == "DesignBodyGeneral")
                {
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;
                }
                // Exact type equality is used here, so an object of a class derived from Part does
                // not match this branch.
                if (s.GetType() == typeof(Part))
                {
                    ((Part)s).Material = material;
                }
                //object s is Component
                if (s.GetType().Name == "Component" | s.GetType().Name == "ComponentGeneral")
                {
                    // A component selected directly also gets the material on its master part.
                    IComponent parentComp = s as IComponent;
                    parentComp.Content.Master.Material = material;
                }
            }
        }


    }
    /// <summary>
    /// Same flow as Material_AcierCapsule, but the material name is the literal "Alu" and the
    /// density comes from textBoxDensityMatAlu.
    /// </summary>
    class Material_AluCapsule : CommandCapsule
    {

        public const string CommandName = "SheetWorks_v25r1.Material_Alu";
        // Configure capsule
        public Material_AluCapsule()
            : base(CommandName, Resources.Material_AluText, null, Resources.Material_AluHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Update states of menu commands that use this capsule
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licStatus == 0 | trialStatus == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)

        {
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part rootPart = doc.MainPart;
            DocumentMaterial material = null;
            DocumentMaterialDictionary maters = doc.Materials;
            Properties.Settings sh = Properties.Settings.Default;
            // A lookup by the literal name means a material the user renamed from "Alu" is not
            // found, and a new "Alu" is created.
            if (!maters.ContainsKey("Alu"))
            {
                material = DocumentMaterial.Create(doc, "Alu", Double.Parse(Properties.Settings.Default.textBoxDensityMatAlu));
            }
            if (maters.ContainsKey("Alu"))
            {
                material = maters["Alu"];
            }

            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            //Check if a selection exists, if there is no selection, we get all DesignBodies in the scene.
            List<IDocObject> CompToAssignMaterial = new List<IDocObject>();
            if (selection.Count == 0)
            {
                ICollection<IComponent> sm = rootPart.GetDescendants<IComponent>();
                foreach (IComponent ic in sm)
                {
                    ICollection<IDesignBody> db = ic.Content.Bodies;
                    foreach (var designBodyData in db)
                    {
                        CompToAssignMaterial.Add(designBodyData);
                    }
                }
                selection = CompToAssignMaterial.ToArray();
            }
            foreach (IDocObject s in selection)
            {

                if (s.GetType().Name == "DesignFaceGeneral")
                {
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;

                }
                if (s.GetType().Name == "DesignBodyGeneral")
                {
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;
                }
                if (s.GetType() == typeof(Part))
                {
                    ((Part)s).Material = material;
                }
                //object s is Component
                if (s.GetType().Name == "Component" | s.GetType().Name == "ComponentGeneral")
                {
                    IComponent parentComp = s as IComponent;
                    parentComp.Content.Master.Material = material;
                }
            }
        }


    }
    /// <summary>
    /// Same flow as Material_AcierCapsule, but the material name is the literal "Inox" and the
    /// density comes from textBoxDensityMatInox.
    /// </summary>
    class Material_InoxCapsule : CommandCapsule
    {

        public const string CommandName = "SheetWorks_v25r1.Material_Inox";

        // Configure capsule
        public Material_InoxCapsule()
            : base(CommandName, Resources.Material_InoxText, null, Resources.Material_InoxHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Update states of menu commands that use this capsule
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licStatus == 0 | trialStatus == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)

        {
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part rootPart = doc.MainPart;
            DocumentMaterial material = null;
            DocumentMaterialDictionary maters = doc.Materials;
            if (!maters.ContainsKey("Inox"))
            {
                material = DocumentMaterial.Create(doc, "Inox", Double.Parse(Settings.Default.textBoxDensityMatInox));
            }
            if (maters.ContainsKey("Inox"))
            {
                material = maters["Inox"];
            }

            ICollection<IDocObject> selection = window.ActiveContext.Selection;

            //Check if a selection exists, if there is no selection, we get all DesignBodies in the scene.
            List<IDocObject> CompToAssignMaterial = new List<IDocObject>();
            // As in the other material commands, nothing selected means every component body is
            // recoloured with this material.
            if (selection.Count == 0)
            {
                ICollection<IComponent> sm = rootPart.GetDescendants<IComponent>();
                foreach (IComponent ic in sm)
                {
                    ICollection<IDesignBody> db = ic.Content.Bodies;
                    foreach (var designBodyData in db)
                    {
                        CompToAssignMaterial.Add(designBodyData);
                    }
                }
                selection = CompToAssignMaterial.ToArray();
            }
            foreach (IDocObject s in selection)
            {

                if (s.GetType().Name == "DesignFaceGeneral")
                {
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;

                }
                if (s.GetType().Name == "DesignBodyGeneral")
                {
                    IComponent parentComp = s.GetAncestor<IComponent>();
                    parentComp.Content.Master.Material = material;
                }
                if (s.GetType() == typeof(Part))
                {
                    ((Part)s).Material = material;
                }
                //object s is Component
                if (s.GetType().Name == "Component" | s.GetType().Name == "ComponentGeneral")
                {
                    IComponent parentComp = s as IComponent;
                    parentComp.Content.Master.Material = material;
                }
            }
        }


    }
    /// <summary>
    /// Report command capsule that carries the Word icon, the same licence gate as the others, and
    /// two static helpers for enumerating and naming parts.
    /// </summary>
    class RapportSheetCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.RapportSheet";
        public RapportSheetCapsule() : base(CommandName, Properties.Resources.RapportSheetText, Properties.Resources.Word, Properties.Resources.RapportHint) { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        // Update states of menu commands that use this capsule
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licStatus == 0 | trialStatus == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Lazily yields the given part first, then every IPart descendant of it. Nothing runs
        /// until the sequence is enumerated, so the Debug.Assert fires only then, and only in debug
        /// builds.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)

        {

            Debug.Assert(part != null);

            yield return part;

            foreach (var d in ((DocObject)part).GetDescendants<IPart>())

                yield return d;

        }



        /// <summary>
        /// For the document's main part, returns the saved file name without its extension, so a
        /// main part saved as Bracket.scdoc yields "Bracket". An unsaved main part (empty path) and
        /// every other part fall back to the part's own Name.
        /// </summary>
        static string GetPartName(Part partMaster)

        {

            Document doc = ((DocObject)partMaster).Document;

            if (partMaster == doc.MainPart)

            {

                string path = doc.Path;

                if (!string.IsNullOrEmpty(path))

                    return Path.GetFileNameWithoutExtension(path);

            }

            return partMaster.Name;

        }





    }
}
