/*
 * Moves the bodies behind the current selection to a layer named tube and tags the owning part
 * masters with the classification tube. If the document has no such layer, it is created with the
 * colour from the CB_color_tubeText setting. OnUpdate enables the command only with an open
 * window, a non-empty selection and a passing license or trial check. OnExecute gathers the
 * selection and hands it to the static MoveToLayer, which resolves each selected edge, face or
 * body to the body whose layer and colour it changes.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.IO;
using System.Data.OleDb;
using Cryptlex;
using SpaceClaim.Api.V22;
using System.Collections;

namespace SpaceClaim.Api.V22.Examples
{
    class MoveToLayerTubeCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MoveToLayerTube";

        public MoveToLayerTubeCapsule()
            : base(CommandName,
                    Properties.Resources.MoveToLayerTubeText,
                    Properties.Resources.LayerTube,
                    Properties.Resources.MoveToLayerTubeHint)
        {
        }

        /// <summary>
        /// Stays disabled until OnUpdate has run the license and selection checks.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {

            Window window = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA_2");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int genuineStatus = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialStatus = Cryptlex.LexActivator.IsTrialGenuine();

                if (genuineStatus == 0 || TrialStatus == 0) //licence ou période d'essai valide
                {
                    // && short-circuits, so Selection is only read when a window exists; an empty
                    // selection leaves the command disabled.
                    command.IsEnabled = ((window != null) && (window.ActiveContext.Selection.Count != 0));
                }

            }
            catch (Cryptlex.LexActivatorException)
            {
            }



        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Document doc = window.Document;

            // The selection collection is passed on as it is, and MoveToLayer iterates over it.
            ICollection<IDocObject> IDocObject = window.ActiveContext.Selection;

            Layer layerTube = doc.GetLayer("tube");

            //AJOUT COULEUR TUBE
            System.Drawing.Color color = Properties.Settings.Default.CB_color_tubeText;


            // Only a missing layer is created with the colour from the setting; an existing tube
            // layer keeps its own colour.
            if (layerTube == null)
            {
                layerTube = Layer.Create(doc, "tube", color);
            }

            MoveToLayer(IDocObject, layerTube, "tube");
        }

        /// <summary>
        /// Moves the bodies of the selected objects to the layer and tags their part masters with
        /// the classification. Also run by the sheet and divers layer commands.
        /// </summary>
        internal static void MoveToLayer(ICollection<IDocObject> IDocObject, Layer layer, string classification)
        {
            // body1 and body2 are reused across iterations and only hold the body handled by the
            // current branch.
            IDesignBody body1 = null;
            DesignBody body2 = null;

            // Each selected object tags its part master "classification", updating the tag or
            // creating it.
            foreach (IDocObject body in IDocObject)
            {
                // GetAncestor<IPart> climbs from the selected edge, face or body to its part, and
                // Master maps an occurrence to the part shared by all its instances, so tagging
                // one instance tags them all.
                if (body.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
                    body.GetAncestor<IPart>().Master.CustomProperties["classification"].Value = classification;
                else
                    CustomPartProperty.Create(body.GetAncestor<IPart>().Master, "classification", classification);
              
                // Branches are chosen by runtime class name, so an object whose class matches none
                // of the six names is tagged but not moved; edges and faces move their whole
                // ancestor body.
                if (body.GetType().Name == "DesignEdge")
                {
                    body1 = body.GetAncestor<IDesignBody>();
                    body1.Master.Layer = layer;
                    // Clearing the body colour lets the layer colour show.
                    body1.Master.SetColor(null, null);
                }

                else if (body.GetType().Name == "DesignEdgeGeneral")
                {
                    body1 = body.GetAncestor<IDesignBody>();
                    body1.Master.Layer = layer;
                    body1.Master.SetColor(null, null);
                }

                else if (body.GetType().Name == "DesignBody")
                {
                    // A DesignBody is the master body itself, so its layer and colour are set
                    // directly without going through Master.
                    body2 = body as DesignBody;
                    body2.Layer = layer;
                    body2.SetColor(null, null);
                }

                else if (body.GetType().Name == "DesignBodyGeneral")
                {
                    // DesignBodyGeneral is handled through IDesignBody, and the change goes to its
                    // master, so every occurrence of that body moves.
                    body1 = body as IDesignBody;
                    body1.Master.Layer = layer;
                    body1.Master.SetColor(null, null);
                }

                else if (body.GetType().Name == "DesignFace")
                {
                    body1 = body.GetAncestor<IDesignBody>();
                    body1.Master.Layer = layer;
                    body1.Master.SetColor(null, null);
                }

                else if (body.GetType().Name == "DesignFaceGeneral")
                {
                    body1 = body.GetAncestor<IDesignBody>();
                    body1.Master.Layer = layer;
                    body1.Master.SetColor(null, null);
                }
            }
        }
    }
}
