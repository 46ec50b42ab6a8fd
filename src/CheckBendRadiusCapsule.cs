/*
 * Finds sheet-metal cylindrical bends whose inner radius differs from the sheet thickness, selects
 * them, reports how many there are, and on confirmation sets each one's inner radius to that
 * thickness. OnUpdate enables the command only when a LexActivator check passes and the main part
 * has at least one design body. OnExecute takes one of three routes: a selected
 * "DesignFaceGeneral" face scans its component, a selected "DesignFace" face scans the main part,
 * and an empty selection scans every sheet-metal component, or the main part if it has no
 * components. In every route the mismatching bends are written into the window selection and then
 * read back from it when the radius is applied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;
using System.Collections;

namespace SpaceClaim.Api.V22.Examples
{
    //------------------------------- CheckBendRadiusCapsule
    class CheckBendRadiusCapsule : CommandCapsule
    {
        /// <summary>
        /// Passed to the base constructor as the command's identifier, together with the resource
        /// text, image and hint.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.CheckBendRadius";

        public CheckBendRadiusCapsule()
            : base(CommandName, Resources.CheckBendRadiusText, Resources.CheckBendRadius, Resources.CheckBendRadiusHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate decides when it becomes available.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Reset at the start of every update, so an early return or a LexActivatorException
            // leaves the command disabled.
            command.IsEnabled = false;
            try

            {
                // Product data and id are set before the genuineness queries, because those
                // queries read this configuration.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int i_lic_gen = LexActivator.IsLicenseGenuine();
                int i_trial_gen = LexActivator.IsTrialGenuine();

                // The single | evaluates both operands; a zero result from either the licence
                // check or the trial check lets the body check run.
                if (i_lic_gen == 0 | i_trial_gen == 0)
                {
                    //Définiton du document
                    Window window = Window.ActiveWindow;
                    // With no active window the command stays disabled.
                    if (window == null) return;
                    Part part = window.Document.MainPart;
                    // GetDescendants collects bodies at any depth, including those inside
                    // components, so an assembly of sheet-metal components still enables the
                    // command.
                    ICollection<IDesignBody> designbodies = part.GetDescendants<IDesignBody>();
                    if (designbodies.Count != 0)
                    {
                        command.IsEnabled = true;

                    }
                    else { command.IsEnabled = false; }


                }

            }
            catch (LexActivatorException exception)
            {

            }

        }

        /// <summary>
        /// The route depends on the runtime type name of each selected object, or on the selection
        /// being empty.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            // Captured once; after the loop its Count also decides whether the whole-document scan
            // runs.
            ICollection<IDocObject> selection = window.ActiveContext.Selection;
            // listbend and cmp are shared by every selected object and by the no-selection route,
            // and nothing clears them between loop iterations.
            List<IDocObject> listbend = new List<IDocObject>();
            int cmp = 0;


            if (selection.Count > 0)
            {
                foreach (IDocObject docobject in selection)
                {
                    // Faces are told apart by the runtime class name as a string; this name leads
                    // to the component that owns the face.
                    if (docobject.GetType().Name == "DesignFaceGeneral")
                    {

                        IDesignBody designbody = docobject.GetAncestor<IDesignBody>();
                        Part p = docobject.GetAncestor<Part>();
                        // Bends are read from the component's content, and the thickness comes
                        // from its Master's sheet-metal settings.
                        IComponent component = docobject.GetAncestor<IComponent>();

                        // Liste des congés dans le component
                        ICollection<ICylindricalBend> bend = component.Content.GetChildren<ICylindricalBend>();
                        // Radius and thickness are each rounded to 4 decimals and compared as
                        // strings, e.g. 0.00150004 and 0.0015 both give "0.0015" and the bend is
                        // not listed.
                        foreach (ICylindricalBend cylindricalbend in bend)
                        {
                            //pour chaque congé ajouter le congé dans une liste
                            if (Math.Round(cylindricalbend.InnerRadius, 4).ToString() != Math.Round(component.Content.Master.SheetMetal.Thickness, 4).ToString())
                            {
                                // cmp grows with each Add, so it matches listbend.Count when the
                                // message is shown.
                                listbend.Add(cylindricalbend);
                                cmp = cmp + 1;
                            }

                        }

                        //selection des faces avec un rayon different de l'epaisseur de la plaque
                        window.ActiveContext.Selection = listbend;


                        // si des rayons different de l'epaisseur alors afficher une boite de message
                        if (listbend.Count > 0)
                        {
                            // Only Yes changes the model; No and Cancel leave the mismatching
                            // bends selected and unchanged.
                            var resultat = MessageBox.Show("La pièce contient " + cmp + " rayon(s) d'une valeur différente de l'epaisseur. Souhaitez vous appliquer le rayon par défaut ?", "Rayon différent de l'épaisseur", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                            // action sur le message box pour appliquer le congé
                            if (resultat == DialogResult.Yes)
                            {
                                // Reads back the selection just set to listbend; each item is cast
                                // to ICylindricalBend and takes the thickness of its own
                                // component's master.
                                ICollection<IDocObject> selectionfin = window.ActiveContext.Selection;
                                foreach (ICylindricalBend newbend in selectionfin)
                                {
                                    newbend.InnerRadius = newbend.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;
                                }


                            }
                        }


                        // si aucun congé est different de l'epaisseur
                        if (listbend.Count == 0)
                        {
                            // Shown when no bend in this component differs from the thickness.
                            var resultat = MessageBox.Show("Les rayons sont identiques à l'épaisseur", "");


                        }

                    }


                    // A face of this type is handled at the main-part level: bends are children of
                    // the part and the thickness is the part's own.
                    if (docobject.GetType().Name == "DesignFace")
                    {
                        // Liste des congés dans le Part
                        ICollection<ICylindricalBend> bend = part.GetChildren<ICylindricalBend>();
                        foreach (ICylindricalBend cylindricalbend in bend)
                        {
                            //pour chaque congé ajouter le congé dans une liste
                            if (Math.Round(cylindricalbend.InnerRadius, 4).ToString() != Math.Round(part.SheetMetal.Thickness, 4).ToString())
                            {
                                listbend.Add(cylindricalbend);
                                cmp = cmp + 1;
                            }

                        }

                        //selection des faces avec un rayon different de l'epaisseur de la plaque
                        window.ActiveContext.Selection = listbend;

                        // si des rayons different de l'epaisseur alors afficher une boite de message
                        if (listbend.Count > 0)
                        {
                            var resultat = MessageBox.Show("La pièce contient " + cmp + " rayon(s) d'une valeur différente de l'epaisseur. Souhaitez vous appliquer le rayon par défaut ?", "Rayon différent de l'épaisseur", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                            // action sur le message box pour appliquer le congé
                            if (resultat == DialogResult.Yes)
                            {
                                // As in the component route, the bends applied are the ones just
                                // placed in the selection.
                                ICollection<IDocObject> selectionfin = window.ActiveContext.Selection;
                                foreach (ICylindricalBend newbend in selectionfin)
                                {
                                    newbend.InnerRadius = part.SheetMetal.Thickness;
                                }


                            }
                        }

                        // si aucun congé est different de l'epaisseur
                        if (listbend.Count == 0)
                        {
                            var resultat = MessageBox.Show("Les rayons sont identiques à l'épaisseur", "");

                        }
                    }

                }

            }



            // With nothing selected, the whole document is scanned.
            if (selection.Count == 0) // si on ne selectionne aucune face on applique les congé sur tous les composants du document
            {           
                // Only the main part's direct components are examined.
                ICollection<Component> components = part.Components;

                if (components.Count > 0)
                {
                    foreach (Component cmp2 in components)
                    {   
                        ICollection<IDesignBody> bodies = cmp2.Content.Bodies;
                        // Components whose content is not sheet metal add nothing to listbend.
                        if (cmp2.Content.Type == PartType.SheetMetal)
                        {    
                            foreach (IDesignBody designbody in bodies)
                            {

                                // The bend list comes from the component's content and is read
                                // again for each body in bodies.
                                ICollection<ICylindricalBend> bend = cmp2.Content.GetChildren<ICylindricalBend>();
                                foreach (ICylindricalBend cylindricalbend in bend)
                                {
                                    //pour chaque congé ajouter le congé dans une liste
                                    if (Math.Round(cylindricalbend.InnerRadius, 4).ToString() != Math.Round(cmp2.Content.Master.SheetMetal.Thickness, 4).ToString())
                                    {
                                        listbend.Add(cylindricalbend);
                                        cmp = cmp + 1;

                                    }

                                }
                            }


                        }
                    }
                }


                // Without components, the main part itself is scanned, and only if it is sheet
                // metal.
                if (components.Count == 0)
                {
                    if (part.Type == PartType.SheetMetal)
                    {
                        ICollection<DesignBody> bodies = part.Bodies;
                        foreach (IDesignBody designbody in bodies)
                        {
                            ICollection<ICylindricalBend> bend = part.GetChildren<ICylindricalBend>();
                            foreach (ICylindricalBend cylindricalbend in bend)
                            {
                                if (Math.Round(cylindricalbend.InnerRadius, 4).ToString() != Math.Round(part.SheetMetal.Thickness, 4).ToString())
                                {
                                    listbend.Add(cylindricalbend);
                                    cmp = cmp + 1;


                                }

                            }
                        }
                    }
                }


                //selectionner les faces ayant un rayon different de l'epaisseur
                window.ActiveContext.Selection = listbend;

                // si au moin un rayon different de l'epaisseur afficher messagebox
                if (listbend.Count > 0)
                {
                    var resultat = MessageBox.Show("La pièce contient " + cmp + " rayon(s) d'une valeur différente de l'epaisseur. Souhaitez vous appliquer le rayon par défaut ?", "Rayon différent de l'épaisseur", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    // action sur le message box pour appliquer le congé
                    if (resultat == DialogResult.Yes)
                    {
                        // The thickness source follows the same split as the scan: the main part
                        // when there are no components.
                        if (components.Count == 0)
                        {
                            ICollection<IDocObject> selectionfin = window.ActiveContext.Selection;
                            foreach (ICylindricalBend newbend in selectionfin)
                            {
                                newbend.InnerRadius = part.SheetMetal.Thickness;
                            }

                        }
                        // With components, each bend takes the thickness of the master of the
                        // component it belongs to.
                        if (components.Count > 0)
                        {
                            ICollection<IDocObject> selectionfin = window.ActiveContext.Selection;
                            foreach (ICylindricalBend newbend in selectionfin)
                            {
                                newbend.InnerRadius = newbend.GetAncestor<IComponent>().Content.Master.SheetMetal.Thickness;
                            }

                        }

                    }
                }


                // Reached when no sheet-metal body anywhere has a mismatching radius, including
                // when nothing was scanned at all.
                if (listbend.Count == 0)
                {
                    var resultat = MessageBox.Show("Les rayons sont identiques à l'épaisseur", "");


                }
            }


        }
    }

}
