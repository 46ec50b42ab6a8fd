/*
 * Defines a command that finds components whose first body is on the 'sheet' layer but whose part
 * is not yet a sheet metal or tube part. It converts those parts to sheet metal and lists the ones
 * whose body then has crease edges. The enable gate matches the other commands, and license errors
 * are shown in a message box. Execution sets the active window to solid mode and walks every
 * component under the main part, collecting the matches as CompToCheck rows. When at least one
 * match is found, a FormCheck window opens with its grid bound to that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class ImportedMultiBodyConvert : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.ImportedMultiBodyConvertCapsule";

        public ImportedMultiBodyConvert() :
          base(
              CommandName,
              Resources.ConvertText,
              Resources.ConvLayer,
              Resources.ImportedMultiBodyConvertHint
              )
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Starts disabled and configures LexActivator. The command is enabled when the license or
        /// trial status is zero and explicitly disabled otherwise. An exception shows its code and
        /// message.
        /// </summary>
        protected override void OnUpdate(
          Command command)
        {
            command.IsEnabled = false;
            Window window = Window.ActiveWindow;

            try
            {


                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                if (licenseGenuine == 0 || trialGenuine == 0)
                {
                    string Code = "License is activated: " + licenseGenuine.ToString();
                    command.IsEnabled = true;
                }
                else
                {
                    string Code = "License is not activated: " + licenseGenuine.ToString();
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                string message1 = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(message1);
            }
        }


        protected override void OnExecute(
          Command command,
          ExecutionContext context,
          Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;

            window.InteractionMode = InteractionMode.Solid;

            Document doc = window.Document;
            Part rootPart = doc.MainPart;



            List<CompToCheck> compListToCheck = new List<CompToCheck>();

            // GetDescendants returns components at every depth, so parts inside nested
            // sub-assemblies are checked too.
            ICollection<IComponent> moncomptest = rootPart.GetDescendants<IComponent>();
            foreach (IComponent comp in moncomptest)
            {
                // Takes the first body of each component; a sub-assembly component has none of
                // its own (its parts come as descendants).
                if (comp.Content.Bodies.Count == 0) continue;
                IDesignBody bodytest = comp.Content.Bodies.ToArray()[0];

                // onlycheckplotedsheet is fixed to true, so every component whose first body is
                // not on the layer named 'sheet' is skipped.
                bool onlycheckplotedsheet = true;
                if (onlycheckplotedsheet == true)
                {
                    if (bodytest.Master.Layer.Name != "sheet") { continue; }

                }


                // Parts that are already sheet metal or tube are skipped, so running the command
                // again does not convert them a second time.
                if (comp.Content.Master.Type == PartType.SheetMetal)
                {
                    continue;
                }
                if (comp.Content.Master.Type == PartType.Tube)
                {
                    continue;
                }

                IPart csPart = null;

                // The conversion changes the part itself. An InvalidOperationException is shown to
                // the user and the component is skipped, so one failing part does not stop the
                // loop.
                try
                {
                    bodytest.GetAncestor<IPart>().Master.ConvertToSheetMetal();
                    csPart = bodytest.GetAncestor<IPart>();
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(ex.Message);
                    continue;
                }

                // Crease edges are queried for the first body only. A part is listed when it has
                // at least one crease edge: a plate with two crease edges is added, and a plate
                // with none is not.
                ICollection<DesignEdge> edgesCreaseTest = csPart.Master.SheetMetal.GetCreaseEdges(bodytest.Master);
                if (edgesCreaseTest.Count != 0)
                {
                    compListToCheck.Add(new CompToCheck() { CompSpaceClaim = csPart, Name = csPart.Master.Name });

                }
            }



            // The form is shown without blocking, and then its grid is found by the name
            // dataGridView1 through a recursive control search. Indexing [0] throws if no control
            // with that name exists.
            if (compListToCheck.Count > 0)
            {
                FormCheck ks = new FormCheck();
                ks.Show();


                DataGridView dataGridView1 = (DataGridView)ks.Controls.Find("dataGridView1", true)[0];

                dataGridView1.DataSource = compListToCheck;
                // The CompSpaceClaim column holds the part reference, so it is hidden and the Name
                // column stays visible.
                dataGridView1.Columns["CompSpaceClaim"].Visible = false;

            }


        }
    }
}
