/*
 * Adds a command that converts design bodies in the active document to sheet metal, and is enabled
 * only when a LexActivator licence or trial check passes. OnUpdate repeats that check on every
 * refresh. OnExecute runs in three steps: it warns if any component holds several bodies, converts
 * each eligible body, and then lists in a grid the converted parts whose bodies have crease edges.
 * The lists built during execution are local, so no state is kept between runs.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using SpaceClaim.Api.V22;
    using SpaceClaim.Api.V22.Modeler;
    using SpaceClaim.Api.V22.Extensibility;
    using Cryptlex;

    internal class convertAllCapsule : CommandCapsule
    {
        /// <summary>
        /// Passed to the base constructor as the command's identifier, along with the resource
        /// text, image and hint.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.convertAll";

        public convertAllCapsule()
          : base(
            CommandName,
            Properties.Resources.convertirAllText,
            Properties.Resources.ConvertAll,
            Properties.Resources.ConvertAllHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command starts disabled; only OnUpdate can enable it, after a successful licence
            // query.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Starts as disabled, so an exception from LexActivator leaves the command unusable.
            command.IsEnabled = false;
            Window window = Window.ActiveWindow;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int x = LexActivator.IsLicenseGenuine();
                int t = LexActivator.IsTrialGenuine();

                // A zero result from either the licence check or the trial check is enough to
                // enable the command; any other pair of results disables it.
                if(x==0 || t == 0)
                    {
                    command.IsEnabled = true;
                }                

                else
                {

                    command.IsEnabled = false;

                }
            }
            catch (LexActivatorException e)
            {
                string text = System.String.Concat(new object[] {
                              "Error code: ",
                              e.Code,       
                              " Error message: ",
                              e.Message
                             });
                
                // The error is shown to the user, and the command stays disabled because of the
                // earlier reset.
                MessageBox.Show(text);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.InteractionMode = InteractionMode.Solid;
            Document doc = window.Document;
            Part mainPart = doc.MainPart;
            var compListToCheck = new List<CompToCheck>();
            var comps = mainPart.GetDescendants<IComponent>();

            // Only records whether a multi-body component exists; nothing is changed yet, so
            // answering No below leaves the document untouched.
            bool multibodiesPresence = false;
            foreach (IComponent comp in comps)
            {
                var bodies = comp.Content.Bodies;
                if (bodies.Count > 1)
                {
                    multibodiesPresence = true;
                }
            }

            if (multibodiesPresence)
            {
                DialogResult result1 = MessageBox.Show(Properties.Resources.messageConvertMultibodies, "Avertissement", System.Windows.Forms.MessageBoxButtons.YesNo);
                if (result1 == DialogResult.No)
                {
                    return;
                }
            }

            // Each body is handled by its runtime type name; a body whose type matches neither
            // name is skipped.
            var bodyList = mainPart.GetDescendants<IDesignBody>();
            foreach (IDesignBody bodyElem in bodyList)
            {
                IPart partElem = null;

                if (bodyElem.GetType().Name == "DesignBodyGeneral")
                {
                    // When this setting is on, parts whose master carries an "Occ" custom property
                    // are left out.
                    if (Properties.Settings.Default.CB_convert_uniqueText.Equals(true))
                    {
                        if (bodyElem.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("Occ"))
                        {
                            continue;
                        }
                    }

                    // After a master has been converted, it reports SheetMetal, so a second body
                    // of the same master is skipped here. For example, a master with two bodies is
                    // converted only once.
                    if (bodyElem.GetAncestor<IPart>().Master.Type == PartType.SheetMetal)
                    {
                        continue;
                    }

                    if (bodyElem.GetAncestor<IPart>().Master.Type == PartType.Cast)
                    {
                        continue;
                    }


                    try
                    {
                        bodyElem.GetAncestor<IPart>().Master.ConvertToSheetMetal();
                        partElem = bodyElem.GetAncestor<IPart>();
                    }
                    catch (InvalidOperationException e)
                    {
                        MessageBox.Show(e.Message);
                    }

                    // Still null only when the conversion threw, because the assignment comes
                    // after ConvertToSheetMetal.
                    if (partElem == null)
                    {
                        continue;
                    }

                    var creaseEdges = partElem.Master.SheetMetal.GetCreaseEdges(bodyElem.Master);
                    // Parts whose bodies have crease edges are queued so the user can review them
                    // afterwards.
                    if (creaseEdges.Count != 0)
                    {
                        
                        compListToCheck.Add(new CompToCheck { CompSpaceClaim = partElem, Name = partElem.Master.Name });
                    }

                }

                if (bodyElem.GetType().Name == "DesignBody")
                {
                    // Moves the body into a new part under the main part. The shape is copied so
                    // that the original body stays intact until the conversion succeeds.
                    Part p = Part.Create(doc, bodyElem.Name);
                    Component c = Component.Create(mainPart, p);
                    DesignBody db = DesignBody.Create(p, bodyElem.Name, bodyElem.Master.Shape.Copy());
                    try
                    {
                        p.ConvertToSheetMetal();
                    }
                    catch (InvalidOperationException e)
                    {
                        MessageBox.Show(e.Message);
                        // On failure, the new component and part are removed and the original body
                        // is kept.
                        c.Delete();
                        p.Delete();
                        continue;
                    }
                    // The original is deleted only after a successful conversion, leaving the
                    // converted copy in its place.
                    bodyElem.Delete();
                }

            }
            if(compListToCheck.Count>0)
            {
                // The form opens without blocking, and its grid is then bound to the queued parts.
                FormCheck frm = new FormCheck();
                
                
                frm.Show();
                DataGridView dg1 = (DataGridView)frm.Controls.Find("dataGridView1", true)[0];
                dg1.DataSource = compListToCheck;
                // The column holding the part object is hidden, leaving only the name visible.
                dg1.Columns["CompSpaceClaim"].Visible = false;

            }
        }

    }
}
