/*
 * Turns bodies on the sheet layer into sheet metal parts after a license check. OnUpdate enables
 * the command when LexActivator reports a genuine license or trial. OnExecute first warns when a
 * component holds several bodies. It then converts the parts of component bodies on the sheet
 * layer in place, and moves each sheet body owned directly by the root part into a new part and
 * component before converting it. Converted parts whose body has crease edges are collected as
 * CompToCheck entries and listed in a FormCheck grid.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System;
using System.Collections.Generic;
using System.Drawing;
using Cryptlex;
using System.Windows.Forms;


namespace SpaceClaim.Api.V22.Examples
{

    class convertirLayerCapsule : CommandCapsule
    {
        public const string CommandName = MainCapsule.Id + ".convertirLayer";

        public convertirLayerCapsule() : base(CommandName, Resources.convertirLayerText, Resources.ConvLayer, Resources.convertirLayerHint) { }

        /// <summary>
        /// Starts disabled; OnUpdate enables it once the license check passes.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }


        /// <summary>
        /// Either a genuine license or a genuine trial enables the command. A LexActivatorException
        /// shows its code and message in a message box and leaves the command disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            Window window = Window.ActiveWindow;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var result = LexActivator.IsLicenseGenuine();
                var result2 = LexActivator.IsTrialGenuine();

                if (result == LexStatusCodes.LA_OK || result2 == LexStatusCodes.LA_OK)
                {
                    var message = "License is activated: " + result;
                    command.IsEnabled = true;
                }
                else
                {
                    var message = "License is not activated: " + result;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                var message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(message);
            }

        }



        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            // Switches the window to solid mode before any parts are converted.
            window.InteractionMode = InteractionMode.Solid;

            Document doc = window.Document;


            Part rootpart = doc.MainPart;

            // declaration checking fonction as list
            List<CompToCheck> CompCheck = new List<CompToCheck>();





            //load  all components  manage situation of your choice
            ICollection<IComponent> descendants = rootpart.GetDescendants<IComponent>();
            // Unlike the classify command, this flags only components with more than one body;
            // answering No cancels the whole conversion.
            bool aFlag = false;

            foreach (IComponent child in descendants)
            {
                ICollection<IDesignBody> soscomponentsBodies = child.Content.Bodies;

                if (soscomponentsBodies.Count > 1)
                {
                    aFlag = true;
                }
            }


            // aFlag is true If there is a multibody 

            if (aFlag)
            {
                //Message box with Yes-No choice
                DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(Properties.Resources.messageConvertMultibodies, "Avertissement", MessageBoxButtons.YesNo);
                if (dialogResult == System.Windows.Forms.DialogResult.No)
                    return;
            }




            //Find descendant part
            ICollection<IDesignBody> alldesignbody = rootpart.GetDescendants<IDesignBody>();




            foreach (IDesignBody dbody in alldesignbody)
            {
                IPart ma = null;
                if (dbody.GetType().Name == "DesignBodyGeneral")
                {
                    //skip parts marked as occurrences
                    if (Properties.Settings.Default.CB_convert_uniqueText.Equals(true))
                    {
                        // When the CB_convert_uniqueText setting is on, parts carrying an Occ
                        // custom property are skipped.
                        if (dbody.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("Occ"))
                            continue;
                    }


                    // Parts that are already sheet metal, and group parts, are not converted
                    // again.
                    if (dbody.GetAncestor<IPart>().Master.Type == PartType.SheetMetal)
                    {
                        continue;
                    }


                    if (dbody.GetAncestor<IPart>().Master.Type == PartType.Group)
                    {
                        continue;
                    }


                    // if layer sheet: convert 
                    if (dbody.Master.Layer.Name == "sheet")
                    {
                        // Stays null if ConvertToSheetMetal throws InvalidOperationException; the
                        // error is shown and the body is skipped.
                        IPart dispart = null;
                        try
                        {
                            dbody.GetAncestor<IPart>().Master.ConvertToSheetMetal();
                            dispart = dbody.GetAncestor<IPart>();


                        }

                        catch (InvalidOperationException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                        }

                        if (dispart == null)
                            continue;



                        // Crease edges found on the converted body mark the part for manual
                        // checking in the result grid.
                        ICollection<DesignEdge> allCreciEdge = dispart.Master.SheetMetal.GetCreaseEdges(dbody.Master);



                        if (allCreciEdge.Count != 0)
                        {

                            CompCheck.Add(new CompToCheck { CompSpaceClaim = dispart, Name = dispart.Master.Name });

                        }

                    }



                }

                // Convert all Designbody to Part + Component
                if (dbody.GetType().Name == "DesignBody")
                {
                    if (dbody.Master.Layer.Name == "sheet")
                    {
                        // A body owned directly by the root part gets its own part named after the
                        // body, plus a component under the root.
                        Part newpart = Part.Create(doc, dbody.Name);
                        Component NewComponent = Component.Create(rootpart, newpart);
                        // The shape is copied into the new part before the original body is
                        // deleted, so the geometry survives the move.
                        DesignBody dbodyToSheetM = DesignBody.Create(newpart, dbody.Name, dbody.Master.Shape.Copy());
                        newpart.ConvertToSheetMetal();
                        dbody.Delete();
                    }



                }
            }

            //MESSAGE BOX
            if (CompCheck.Count > 0)
            {
                //Project Framework
                FormCheck uForm = new FormCheck();
                //Open Winform
                uForm.Show();
                //Stor Winform variable to dum
                DataGridView datagrid1 = (DataGridView)uForm.Controls.Find("dataGridView1", true)[0];
                //Connect datasource to List
                datagrid1.DataSource = CompCheck;

                //Hide the component column
                datagrid1.Columns["CompSpaceClaim"].Visible = false;
            }




        }

    }

}
