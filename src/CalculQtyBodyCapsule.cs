#region Using directives

using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Collections.Generic;
using System.IO;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.Linq;
using SpaceClaim.Api.V22.Interop.Gem;
using Dapper;
using System.Data.SQLite;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    class CalculQtyBodyCapsule : CommandCapsule
    {
        // This is the unique text that identifies your button throughout Windows.
        // Named using [Application].[ButtonName]
        public const string CommandName = "SheetWorks_v25r1.CalculQtytBody";


        public CalculQtyBodyCapsule()
            : base(CommandName, Resources.BodyText, Resources.qty_body, Resources.BodyQtyHint)
        {
        }
      

        protected override void OnUpdate(Command command)
        {
            // The command stays disabled unless a license or trial check returns LA_OK. An
            // exception from the licensing library leaves it disabled.
            command.IsEnabled = false; // Not true by default
            try
            {

                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);
                int licenseOk = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial is enough to enable the button.
                if (licenseOk == LexActivator.LA_OK | trialGenuine == LexActivator.LA_OK)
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
            //Recalcul qty
            SheetMetalQty5();
        }




        #region Method that is called when the command runs

        static void SheetMetalQty5()
        {
            var oActiveWindow = Window.ActiveWindow;
            var path = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            string APP_NAME = "SheetWorks_v25r1";

            string sYmlFile1 = Path.Combine(path, APP_NAME);
            string pathappscript = Path.Combine(sYmlFile1, "zh-Hans");
            var oDocument = Window.ActiveWindow.Document;

            //On calcul la vraie qty d'un programme

            //On recherche si des structures sont présentes sinon on les recrée
            Part thisPart = oDocument.MainPart;
            var Components = thisPart.Components;
            var DesignBodies = thisPart.Bodies;
            // Any "done" tags left from an earlier run are removed first; otherwise every
            // component would be skipped and no quantities would be recalculated.
            if (Components.Count != 0)
            {
                foreach (IComponent comp in Components)
                {
                    string a_name = comp.Content.Master.Name;

                    if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        comp.Content.Master.CustomProperties["done"].Delete();
                    }
                }
            }

            if (DesignBodies.Count != 0)
            {
                // When the design holds loose bodies but no components, a script builds the
                // component structure. The collection is then read again so the code that follows
                // sees the new components.
                if (Components.Count == 0)
                {
                    PythonRunner.RunPythonFile(Path.Combine(pathappscript, "CreateStructure.scscript"));
                    Components = thisPart.Components;
                }
            }

            //Recupère les Designbodies enfants
            ICollection<IDesignBody> design_bodies = ((IDocObject)thisPart).GetDescendants<IDesignBody>();


            //Conversion en liste pour pouvoir utiliser le remove-----------------------------
            List<IDesignBody> list_design_bodies = design_bodies.ToList();

            List<IDesignBody> list_design_bodies_qty = new List<IDesignBody> { };
            List<IComponent> CompCollectList = new List<IComponent> { };
            List<IDocObject> DocObjectCollectList = new List<IDocObject> { };

            IComponent comp_test = null;
            //On parcours tous les designbodies pour ref comp
            foreach (IDesignBody design_body in design_bodies)
            {

                // i is the running count for the current group. It starts at 1 for the reference
                // body and goes up by one per matching component.
                int i = 1;

                // The signature and all the properties are stored on the component's master, so
                // bodies that share a master share one set of tags. A body lying in the main part
                // has no component to tag and is left out.
                IComponent comp = ((IDocObject)design_body).GetAncestor<IComponent>();
                if (comp == null) continue;

                // #On vérifie si la pièce a un tag done si oui on passe sinon on check si il y a une autre piece comparable plus loin quand on a traité et donc créé le tag unique
                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    if (comp.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                    {
                        continue;
                    }
                }
                else
                {
                    CustomPartProperty.Create(comp.Content.Master, "done", "ok"); // #crée un tag unique

                }


                list_design_bodies_qty.Add(design_body);

                // Sauvegarde de la voleur et nbre de points pour match
                var bodyShape = design_body.Master.Shape;
                // The volume is rounded to 7 decimals and turned into a string so it can sit in
                // the same string set as the edge count and the face distances.
                string size = (Math.Round(design_body.Shape.Volume,7)).ToString();
                // This is the edge count of the master shape, even though the variable is named
                // for vertices. It is the second entry of the signature.
                string numVertices = bodyShape.Edges.Count.ToString();

                List<string> myData1 = new List<string> { };
                myData1.Add(size);
                myData1.Add(numVertices);

                // Create a list of IDs of each vertex
                List<double> vertexIDs = new List<double> { };

                //Distance entre le centre de gravité et les faces puis les points


                ICollection<IDesignFace> design_faces = design_body.Faces;
                // The largest face is found here, but the signature is built only from the face
                // distances below.
                double maxArea = 0.0;
                IDesignFace largestFace = null;
                foreach (IDesignFace face in design_faces)
                {
                    double area = face.Shape.Area;
                    if (area > maxArea)
                    {
                        maxArea = area;
                        largestFace = face;
                    }
                }

                //Récuperation du centre de gravité

                var vert_2 = design_body.MassProperties.PrincipleAxes.Origin;
                foreach (IDesignFace face in design_faces)
                {
                    // Each face is sampled at the centre of its UV box, evaluated on the
                    // underlying surface. The distance from that point to the origin becomes one
                    // signature entry.
                    var midfaceUV = face.Shape.BoxUV.Center;
                    var ptMid3 = ((ISurfaceShape)face.Shape).Geometry.Evaluate(midfaceUV);

                    Point position = ptMid3.Point;
                    var dist_x = position.X - vert_2.X;
                    var dist_y = position.Y - vert_2.Y;
                    var dist_z = position.Z - vert_2.Z;
                    var dist_h = Math.Sqrt(dist_x*dist_x+dist_y*dist_y+dist_z*dist_z);

                    // Rounding to 4 decimals lets the same geometry in different positions give
                    // identical strings despite floating-point noise. The distance is measured
                    // from the principal-axes origin, so it does not change when a body is moved
                    // or rotated.
                    myData1.Add(Math.Round(dist_h, 4).ToString());

                }


                // The candidates are every body not yet added to the processed list, so bodies
                // already handled are not compared again.
                var except_design_bodies = list_design_bodies.Except(list_design_bodies_qty);
                // The collected matches are reset for each reference body, so Qty only reaches
                // components of the current group.
                CompCollectList.Clear();
                foreach (IDesignBody except_design_body in except_design_bodies)
                {

                    List<string> myData2 = new List<string> { };
                    comp_test = ((IDocObject)except_design_body).GetAncestor<IComponent>();
                    if (comp_test == null) continue;



                    // Only bodies on the same layer can be counted together, so identical parts on
                    // different layers keep separate quantities.
                    if (design_body.Master.Layer.Name.ToString() != except_design_body.Master.Layer.Name.ToString())
                    { continue; }

                    // Candidates already claimed by an earlier group are skipped, so each
                    // component is counted in at most one group.
                    if (comp_test.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        if (comp_test.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }


                    bodyShape = except_design_body.Master.Shape;

                    size = (Math.Round(except_design_body.Shape.Volume,7)).ToString();
                    numVertices = bodyShape.Edges.Count.ToString();

                    myData2.Clear();
                    myData2.Add(size);
                    myData2.Add(numVertices);


                    design_faces = except_design_body.Faces;
                    maxArea = 0.0;
                    foreach (IDesignFace face in design_faces)
                    {
                        double area = face.Shape.Area;
                        if (area > maxArea)
                        {
                            maxArea = area;
                            largestFace = face;
                        }
                    }

                    //Récuperation du centre de gravité

                    vert_2 = except_design_body.MassProperties.PrincipleAxes.Origin;
                    foreach (IDesignFace face in design_faces)
                    {
                        var midfaceUV = face.Shape.BoxUV.Center;
                        var ptMid3 = ((ISurfaceShape)face.Shape).Geometry.Evaluate(midfaceUV);

                        Point position = ptMid3.Point;
                        var dist_x = position.X - vert_2.X;
                        var dist_y = position.Y - vert_2.Y;
                        var dist_z = position.Z - vert_2.Z;
                        var dist_h = Math.Sqrt(dist_x * dist_x + dist_y * dist_y + dist_z * dist_z);

                        myData2.Add(Math.Round(dist_h, 4).ToString());

                    }


                    // The match ignores order and duplicates because both lists become sets. Two
                    // bodies whose face distances come out as {12.5, 12.5, 30} and {12.5, 30}
                    // therefore compare equal.
                    HashSet<string> hashSet1 = new HashSet<string>(myData1);
                    bool isSubset = hashSet1.SetEquals(myData2);
                    if (isSubset)
                    {
                        CompCollectList.Add(comp_test);

                        list_design_bodies_qty.Add(design_body);
                        i++;
                        CustomPartProperty.Create(comp_test.Content.Master, "done", "ok"); // #crée un tag unique

                        //Création du compteur quantité

                        if (comp_test.Content.Master.CustomProperties.ContainsKey("Occ"))
                        {
                            {
                                comp_test.Content.Master.CustomProperties["Occ"].Value = ("True");

                            }
                        }
                        else
                        {
                            {
                                CustomPartProperty.Create(comp_test.Content.Master, "Occ", ("True"));
                            }
                        }

                        if (Settings.Default.CB_qty_nameText.Equals(true))
                        {
                            comp_test.Master.Name = "qty" + i;
                            comp.Master.Name = "qty" + i;
                        }
                    }

                    /*
                         * Je fais ça sorti de la condition sinon au premier compo je n'ai pas de qty, sinon c'est le même résultat en moins rapide... à creuser mais seuil cliqué api pour cet endroit.
                         */
                    //On recommence pour all get compo None
                    foreach (IComponent compo in CompCollectList)
                    {
                        if (compo.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            compo.Content.Master.CustomProperties["Qty"].Value = (i);
                            // Renaming to "qty" plus the count happens only when the user setting
                            // is enabled.
                            if (Settings.Default.CB_qty_nameText.Equals(true)) { compo.Master.Name = "qty" + i; }
                        }
                        else
                        {
                            CustomPartProperty.Create(compo.Content.Master, "Qty", (i));
                            if (Settings.Default.CB_qty_nameText.Equals(true)) { compo.Master.Name = "qty" + i; }
                        }
                    }

                    //Création du compteur quantité si il n'y a pas eu de match comme le C
                    if (isSubset == false)
                    {

                        if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            comp.Content.Master.CustomProperties["Qty"].Value = (i);
                            if (Settings.Default.CB_qty_nameText.Equals(true)) { comp.Master.Name = "qty" + i; }
                        }
                        else
                        {
                            CustomPartProperty.Create(comp.Content.Master, "Qty", (i));
                            if (Settings.Default.CB_qty_nameText.Equals(true)) { comp.Master.Name = "qty" + i; }
                        }
                    }
                }
                // The reference component always receives the current count, even when nothing
                // has matched yet, in which case it gets 1.
                if (comp.Content.Master.CustomProperties.ContainsKey("Qty"))
                { comp.Content.Master.CustomProperties["Qty"].Value = (i); }
                else
                {
                    CustomPartProperty.Create(comp.Content.Master, "Qty", (i));
                }
                if (Settings.Default.CB_qty_nameText.Equals(true)) { comp.Master.Name = "qty" + i; }

            }//End foreach design_body

        }//End Method
    }
}
#endregion
