/*
 * Adds a license-gated command that inspects the sheet metal data of a selected face. OnUpdate
 * enables the command when the license check or the trial check returns LA_OK. OnExecute needs an
 * active window and a single selected design face. It creates missing bends from that face's
 * body's crease edges in the main part's sheet metal. It then reports the bend, corner and form
 * counts and the face's feature in successive message boxes.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class FeatureCapsule : CommandCapsule
    {
        public FeatureCapsule()
            : base(CommandName, Resources.FeatureText, Resources.Marquage2, Resources.FeatureHint) { }
        public const string CommandName = "SheetWorks_v25r1.Feature";
       
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            
        }
        protected override void OnUpdate(Command command)
        {
            // Disabled before the checks, so a caught licensing exception leaves the command off.
            command.IsEnabled = false;

            string productData = "YOUR_PRODUCT_DATA";
            string productId = "YOUR_PRODUCT_ID";
            try
            {
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

                int rs = LexActivator.IsLicenseGenuine();

                int rt = LexActivator.IsTrialGenuine();

                // Either the license result or the trial result equal to LA_OK enables the
                // command.
                if (rs == LexActivator.LA_OK | rt == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                };
     
            }
            catch (LexActivatorException ex)
            {
              
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // With no active window, nothing happens.
            if (Window.ActiveWindow == null)
                return;
            
            Document doc = Window.ActiveWindow.Document;
            Window w = Window.ActiveWindow;
            IPart ActivePart = w.ActiveContext.ActivePart;
            Part part = w.Document.MainPart;
            ICollection<IDesignBody> bodys = ActivePart.Bodies;



            // Only a single selection that is a DesignFace goes on; any other selected object
            // gives null and returns without changes.
            DesignFace faceFois = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
            if (faceFois == null)
                return;
            // The face's owning DesignBody supplies the crease edges, while the sheet metal calls
            // go through the document's main part rather than the active part.
            DesignBody body = ((DocObject)faceFois).GetAncestor<DesignBody>();
            ICollection<DesignEdge> de = part.SheetMetal.GetCreaseEdges(body);
            // Bends are created before the counts below are read, so those counts include any
            // bends added here.
            part.SheetMetal.CreateMissingBends(de, 0.001);                                                                                                                
            // Three separate dialogs show, in order, the number of bends, the number of corners
            // and the number of forms.
            MessageBox.Show(part.SheetMetal.Bends.Count.ToString());
            MessageBox.Show(part.SheetMetal.Corners.Count.ToString());
            MessageBox.Show(part.SheetMetal.Forms.Count.ToString());

          
            part.SheetMetal.GetFeature(faceFois);

            // The feature returned for the selected face is joined to the text of the final
            // dialog.
            MessageBox.Show("feature : " + part.SheetMetal.GetFeature(faceFois));







        }


    }
}
