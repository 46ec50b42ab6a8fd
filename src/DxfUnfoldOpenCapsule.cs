using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;




namespace SpaceClaim.Api.V22.Examples
{
    //------------------------------- DXFUnfoldOpenCapsule

    class DXFUnfoldOpenCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.DXFUnfoldOpen";

        public DXFUnfoldOpenCapsule()
            : base(CommandName, Resources.DXFUnfoldOpenText, Resources.DXFOpen, Resources.DXFUnfoldOpenHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Enabled only with a valid licence or trial, and only while the active part is of type
        /// FlatPattern.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //Définiton du document
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;
            try

            {
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int i_lic_gen = LexActivator.IsLicenseGenuine();
                int i_trial_gen = LexActivator.IsTrialGenuine();

                if (i_lic_gen == 0 | i_trial_gen == 0)

                {
                    // The CheckB_marquage setting switches the extra condition. When it is false,
                    // an active window is required. When it is true, exactly one selected object
                    // is required.
                    if (Properties.Settings.Default.CheckB_marquage.Equals(false))
                    {
                        command.IsEnabled = window != null && partType == PartType.FlatPattern; //--> Enable la commande DFXUnfoldOpen uniquement dans le dépliage (partie vert et rose).
                    }

                    if (Properties.Settings.Default.CheckB_marquage.Equals(true))
                    {
                        // This reads the active window's selection once a window is known to
                        // exist.
                        command.IsEnabled = window != null && window.ActiveContext.Selection.Count == 1 && partType == PartType.FlatPattern;
                    }



                }




            }
            catch (LexActivatorException exception)
            {

            }



        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)

        {
            // Runs the unfold command first. The DXF path is then read from the active part's
            // custom properties.
            Command.Execute("SheetWorks_v25r1.DXFUnfoldWithoutCloseForOpen");
            Window window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Solid;
            Document document = window.Document;
            Part part = document.MainPart;

            string path = "";
            // When "pathDXF" is absent, the path stays as the empty string passed to
            // Document.Open.
            if (window.ActiveContext.ActivePart.Master.CustomProperties.ContainsKey("pathDXF").Equals(true))
            {
                path = window.ActiveContext.ActivePart.Master.CustomProperties["pathDXF"].Value.ToString();

            }

            Document.Open(path, null);
            // After opening, the active window shows the new document. The path is stored on it as
            // "pathDXF" so the opened file records where it came from.
            document = Window.ActiveWindow.Document;
            CustomProperty.Create(document, "pathDXF", path);


        }
        /// <summary>
        /// Returns the default PartType when no window is active, so the FlatPattern checks above
        /// evaluate to false in that case.
        /// </summary>
        static private PartType partType
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.ActivePart.Type;
                return default(PartType);
            }
        }



    }
}
