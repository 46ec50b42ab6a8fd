/*
 * Registers two fixed-list combo boxes and defines a ribbon capsule that shows material and bend
 * table information for the current selection. On each update the capsule sets LexActivator
 * product data and queries it. When either the license check or the trial check returns 0, it
 * fills the material and table text boxes from the single selection, or with "-" when there is
 * none. The private properties map the selection's runtime type to the master part or component
 * whose sheet metal or material data they read. Types are matched either exactly with typeof or by
 * class name string for the general face, edge and body types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Cryptlex;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using Application = SpaceClaim.Api.V22.Application;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Static helper that creates a named command holding a fixed combo box with the first item
    /// selected.
    /// </summary>
    static class TestComboBox
    {
        static private readonly string[] items = new string[] { "NF1", "NF2"}; 
        const string commandName = "SheetWorks_v25r1.Test";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }
        /// <summary>
        /// Looks the command up by name, so it only finds the command after Initialize has created
        /// it.
        /// </summary>
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }

    }
    static class Test1ComboBox//cela crée une combobox ,on mets les items ensuite on appelle la commande on lui indique le message
    {
        static private readonly string[] items = new string[] { "A", "B" };
        const string commandName = "SheetWorks_v25r1.Test1";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.ControlState = ComboBoxState.CreateFixed(items, 0);
        }
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }

    }
    [System.Runtime.InteropServices.Guid("2c236d9a-8728-456d-ac85-c97762e6ad22")]
    
    class InfosRibbonListeCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.InfosRibbonListe";
        public InfosRibbonListeCapsule()
            : base(CommandName, null, null,
                Resources.InfosRibbonHint)
        { }
        /// <summary>
        /// Also creates both combo box commands, so their Command properties work once this capsule
        /// has been initialized.
        /// </summary>
        protected override void OnInitialize(Command command)//On autorise rien par défaut
        {
            command.IsEnabled = false;
            TestComboBox.Initialize();
            Test1ComboBox.Initialize();
        }
        private void typeCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
        {
            MessageBox.Show("texte est modifié");
        }
        protected override void OnUpdate(Command command)//code pour mes à jours dynquement sur le tole sélectionnnée
        {
            // Turn off the disabled command
            command.IsEnabled = false;
            //protection prevent the command from being activated
            try
            {
                // Product data and id are set on every update, before either genuine check is
                // made.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the RSA public key for verifying offline activation files
                // In a real app this code would only be called once
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int status = LexActivator.IsLicenseGenuine();
                int status1 = LexActivator.IsTrialGenuine();




                
                // The single | evaluates both comparisons, and a 0 from either check is enough; a
                // LexActivatorException skips the text updates.
                if ( status == 0 | status1 == 0 )//tester la license et si validé lancer le code de lactivté
                {
                    //prevent appel de la command
                    command.IsEnabled = false;



                    // These getters call GetType on SingleSelection, so they are only reached when
                    // a window exists and something is selected.
                    if (Window.ActiveWindow != null && Window.ActiveWindow.ActiveContext.SingleSelection != null)
                    {
                        MatTextBox.Command.Text = material_selected;
                        TableTextBox.Command.Text = table_selected;
                    }
                    // This is the exact complement of the condition above, so exactly one of the
                    // two branches runs.
                    if (Window.ActiveWindow == null || Window.ActiveWindow.ActiveContext.SingleSelection == null)
                    {
                        MatTextBox.Command.Text = "-";
                        TableTextBox.Command.Text = "-";
                    }

                }
            }
                catch (LexActivatorException) { }
      


           
        }
        private void TestComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessageBox.Show("test1");
        }

        /// <summary>
        /// Executing only shows a message box; the model is not read or changed.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            MessageBox.Show("test1");
        }

        /// <summary>
        /// Returns an empty array when no window is open, so callers can enumerate without a null
        /// check.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFace
        {
            get
            {
                Window window = Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IDesignFace>() : new IDesignFace[0];
            }
        }
        /// <summary>
        /// Sheet metal thickness of the single selection's owning part or component master, or 0
        /// when there is no window or the type matches no branch. The typeof checks match exact
        /// types only, so subclasses fall through. A null SingleSelection throws on GetType.
        /// </summary>
        private static double ep_selected
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    // A selected component reads the thickness of its content's master part.
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Component))
                    {
                        MessageBox.Show("comp");
                        Component component = window.ActiveContext.SingleSelection as Component;
                        MessageBox.Show(component.Content.Master.SheetMetal.Thickness.ToString());
                        return component.Content.Master.SheetMetal.Thickness;
                    }

                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Part))
                    {
                        Part component = window.ActiveContext.SingleSelection as Part;

                        return component.SheetMetal.Thickness;
                    }
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(DesignFace))
                    {
                        MessageBox.Show("DesignFace");
                        return window.ActiveContext.SingleSelection.GetAncestor<Part>().SheetMetal.Thickness;
                    }
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(DesignBody))
                    {
                        return window.ActiveContext.SingleSelection.GetAncestor<Part>().SheetMetal.Thickness;
                    }
                    // General faces return a thickness only when the component's master is sheet
                    // metal; otherwise control falls through and ends at 0.
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        MessageBox.Show("DesignFaceGeneral");
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.Type == PartType.SheetMetal)
                        {
                        MessageBox.Show(window.ActiveContext.SingleSelection.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness.ToString());

                        return window.ActiveContext.SingleSelection.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;
                        }
                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignBodyGeneral")
                    {

                        // Unlike the face branch, this one reads SheetMetal without checking the
                        // part type.
                        return window.ActiveContext.SingleSelection.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;
                    }
                }
                return 0;
            }

        }
        /// <summary>
        /// Material name of the single selection. It is "-" when the master has no material, and ""
        /// for unlisted types.
        /// </summary>
        private static string material_selected
        {
            get
            {
                string mat = "";
                Window window = Window.ActiveWindow;
                if (window != null)
                {
                    Document doc = Window.ActiveWindow.Document;


                    // Each branch tests the same object's runtime type, so at most one of them
                    // assigns mat.
                    if (window.ActiveContext.SingleSelection.GetType() == typeof(Component))
                    {
                        Component component = window.ActiveContext.SingleSelection as Component;
                        if (component.Content.Master.Material == null)
                        {
                            mat= "-";
                        }
                        else
                        {
                            mat= component.Content.Master.Material.Name;
                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.Material == null)
                        {
                            mat = "-";
                        }
                        else
                        {
                            mat = iC.Content.Master.Material.Name;
                        }
                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignEdgeGeneral")
                    {
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.Material == null)
                        {
                            mat = "-";
                        }
                        else
                        {
                            mat = iC.Content.Master.Material.Name;
                        }
                    }
                }

                return mat;
            }
        }

        /// <summary>
        /// Bend table name of the single selection's component master. It is "" when there is no
        /// window or the type is not listed, and "-" when a general edge, face or body has a null
        /// table. The Component branch copies BendTable as is, so it can return null.
        /// </summary>
        private static string table_selected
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
                        table = component.Content.Master.SheetMetal.BendTable;

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignEdgeGeneral")
                    {
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {

                            table = iC.Content.Master.SheetMetal.BendTable;

                        }
                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignFaceGeneral")
                    {
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {

                            table = iC.Content.Master.SheetMetal.BendTable;

                        }

                    }
                    if (window.ActiveContext.SingleSelection.GetType().Name == "DesignBodyGeneral")
                    {
                        IComponent iC = window.ActiveContext.SingleSelection.GetAncestor<IComponent>();
                        if (iC.Content.Master.SheetMetal.BendTable == null)
                        {
                            table = "-";
                        }
                        else
                        {

                            table = iC.Content.Master.SheetMetal.BendTable;

                        }

                    }
                }
                return table;
            }
        }


    }
}
