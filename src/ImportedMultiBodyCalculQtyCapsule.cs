/*
 * Flattens the active document's assembly and groups its design bodies into sets it treats as
 * identical by a geometric signature. It then rebuilds the model as one new top-level component
 * per group, named and tagged with the group's count. OnExecute only checks for an active window
 * and delegates to SheetMetalQty5. That method runs the flatten and empty-component cleanup
 * scripts, clears the "done" property, builds the groups, and finally deletes the components
 * captured after the scripts ran. Bodies already placed in a group are tracked in indexList, so
 * each body seeds at most one group and joins at most one.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    internal class ImportedMultiBodyCalculQtyCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.ImportedMultiBodyCalculQty";

        public ImportedMultiBodyCalculQtyCapsule()
            : base(CommandName, Resources.QtyText, Resources.ImportedMultiBodyCalculQty, Resources.QtyImportedMultibodyHint)
        {
        }
        /// <summary>
        /// Disabled first, then enabled only when LexActivator returns LA_OK for the license or the
        /// trial; a LexActivatorException leaves it disabled. Unlike the check commands, there is
        /// no OnInitialize override, so the initial state is not forced off.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licenceStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licenceStatus == LexStatusCodes.LA_OK || trialStatus == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {

            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;

            SheetMetalQty5();
        }

        private static void SheetMetalQty5()
        {
            Window documentWindow = Window.ActiveWindow;
            //Flatten Assembly
            ScriptEnvironment ENV = ScriptEnvironment.GetOrCreate(false);
            // Both script commands act on the root part through the scripting environment, so the
            // component tree read below is the one produced after they run.
            bool IsFlatten = ENV.RunCommand("result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()))");
            bool IsDelete = ENV.RunCommand("result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))");
            Document doc = Window.ActiveWindow.Document;
            Part rootPart = doc.MainPart;
            //récupération des composants qui seront supprimés à la fin
            ICollection<Component> TheCollection = rootPart.Components;
            ICollection<DesignBody> TheCollection2 = rootPart.Bodies;

            //Supprimer custom propety "done"
            if (TheCollection.Count != 0)
            {
                // Any "done" property left on a top-level component's master part is deleted
                // before grouping starts.
                foreach (IComponent findComponent in TheCollection)
                {
                    string findName = findComponent.Content.Master.Name;
                    if (findComponent.Content.Master.CustomProperties.ContainsKey("done") == true)
                    {
                        findComponent.Content.Master.CustomProperties["done"].Delete();
                    }
                }
            }
            //Constuisons une liste des body dans le rootPart
            ICollection<IDesignBody> des = rootPart.GetDescendants<IDesignBody>();
            // desList is the fixed candidate pool; the comparison loop below draws from it minus
            // the bodies already grouped.
            List<IDesignBody> desList = des.ToList();
            List<IDesignBody> indexList = new List<IDesignBody>();
            List<IComponent> nameList = new List<IComponent>();
            List<IDocObject> docObject = new List<IDocObject>();
            IComponent selectedComp = null;


            foreach (IDesignBody kp in des)
            {
                // N counts the bodies in the current group, starting with kp itself.
                int N = 1;
                //Obtenir le composant à partir de la body à l'aide de GetAncestor
                IComponent CompParent = ((IDocObject)kp).GetAncestor<IComponent>();
                // A body that already joined an earlier group is skipped, so it never seeds a
                // group of its own.
                if (indexList.Contains(kp))
                {
                    continue;
                }
                indexList.Add(kp);
                // Each group gets a new part and a new component in the root that holds it. The
                // part is named after kp's parent component master, or after the root part when kp
                // sits directly in the root.
                Part P1 = Part.Create(doc, CompParent != null ? CompParent.Content.Master.Name : rootPart.Name);
                Component Cp3 = Component.Create(rootPart, P1);
                // The copied shape is moved by the parent component's placement, so the copy keeps
                // the position the body had under that component; root-level bodies are copied
                // unmoved.
                DesignBody DbodyDude = DesignBody.Create(P1, kp.Name, kp.Master.Shape.Copy());
                if (CompParent != null)
                    DbodyDude.Transform(CompParent.Master.Placement);
                // One random color is chosen per group and reused for every body copied into that
                // group.
                Random rnd = new System.Random();
                System.Drawing.Color colorBD = System.Drawing.Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256));
                DbodyDude.SetColor(null, colorBD);
                //Trouvons les infos utiles 
                List<string> givenList = new List<string>();
                Body shapeofBody = kp.Master.Shape;
                // Signature: volume rounded to 7 decimals, then the edge count, then one entry per
                // face. Each face entry is the distance, rounded to 4 decimals, from the
                // principal-axes origin to the point at the center of that face's UV box.
                string volBody = Math.Round(kp.Shape.Volume, 7).ToString();
                string edgeBody = shapeofBody.Edges.Count.ToString();
                //Rajoutons un à un les informations
                givenList.Add(volBody);
                givenList.Add(edgeBody);
                List<double> faceList = new List<double>();
                ICollection<IDesignFace> faces = kp.Faces;
                double largestArea = 0;

                IDesignFace largestFace = null;

                foreach (IDesignFace face in faces)
                {
                    double area = face.Shape.Area;
                    if (area > largestArea)
                    {
                        largestArea = area;
                        largestFace = face;
                    }
                }

                Geometry.Point referencepointOnFace = kp.MassProperties.PrincipleAxes.Origin;

                foreach (IDesignFace face in faces)
                {
                    PointUV uv = face.Shape.BoxUV.Center;
                    SurfaceEvaluation eval = face.Shape.Geometry.Evaluate(uv);
                    Geometry.Point pointOnFace = eval.Point;

                    double dx = pointOnFace[0] - referencepointOnFace[0];
                    double dy = pointOnFace[1] - referencepointOnFace[1];
                    double dz = pointOnFace[2] - referencepointOnFace[2];
                    double clePlus = Math.Sqrt(dx * dx + dy * dy + dz * dz);

                    givenList.Add(Math.Round(clePlus, 4).ToString());
                }
                // Only bodies not yet grouped are candidates; kp itself is already in indexList,
                // so it never compares with itself.
                IEnumerable<IDesignBody> selectbodies = desList.Except(indexList);
                nameList.Clear();
                foreach (IDesignBody kp2 in selectbodies)
                {
                    List<string> givenList2 = new List<string>();
                    IComponent CompParent2 = ((IDocObject)kp2).GetAncestor<IComponent>();
                    Body shapeofBody2 = kp2.Master.Shape;
                    //Trouvons les infos utiles
                    string volBody2 = Math.Round(kp2.Shape.Volume, 7).ToString();
                    string edgeBody2 = shapeofBody2.Edges.Count.ToString();
                    //Rajoutons un à un les informations
                    givenList2.Clear();
                    givenList2.Add(volBody2);
                    givenList2.Add(edgeBody2);
                    ICollection<IDesignFace> faces2 = kp2.Faces;
                    double largestArea2 = 0;
                    IDesignFace largestFace2 = null;

                    foreach (IDesignFace face in faces2)
                    {
                        double area = face.Shape.Area;
                        if (area > largestArea2)
                        {
                            largestArea2 = area;
                            largestFace2 = face;
                        }
                    }

                    Geometry.Point referencepointOnFace2 = kp2.MassProperties.PrincipleAxes.Origin;

                    foreach (IDesignFace face in faces2)
                    {
                        PointUV uv = face.Shape.BoxUV.Center;
                        SurfaceEvaluation eval = face.Shape.Geometry.Evaluate(uv);
                        Geometry.Point pointOnFace2 = eval.Point;

                        double dx = pointOnFace2[0] - referencepointOnFace2[0];
                        double dy = pointOnFace2[1] - referencepointOnFace2[1];
                        double dz = pointOnFace2[2] - referencepointOnFace2[2];
                        double clePlus = Math.Sqrt(dx * dx + dy * dy + dz * dz);

                        givenList2.Add(Math.Round(clePlus, 4).ToString());
                    }
                    //pour équalizer mes hashSets
                    var clone1Set = new HashSet<string>(givenList);
                    // The comparison uses set semantics, so order and repeated values are ignored.
                    // A cube whose six faces all give distance 5 contributes a single "5". Two
                    // bodies match when their sets of volume, edge-count and distance strings are
                    // equal.
                    bool isEqual = clone1Set.SetEquals(givenList2);

                    // A match joins kp's group: kp2 is marked as grouped so it will not seed its
                    // own group, and N grows. A transformed copy named after kp2's parent
                    // component master goes into the group's part with the group color.
                    if (isEqual == true)
                    {
                        nameList.Add(CompParent2);
                        indexList.Add(kp2);
                        N++;

                        DesignBody Dbody = DesignBody.Create(Cp3.Content.Master, CompParent2 != null ? CompParent2.Content.Master.Name : rootPart.Name, kp2.Master.Shape.Copy());
                        if (CompParent2 != null)
                            Dbody.Transform(CompParent2.Master.Placement);
                        Dbody.SetColor(null, colorBD);
                    }
                    // For a non-matching candidate, kp's parent component master gets a Qty
                    // property set to N as counted at that moment, created if missing. When the
                    // CB_qty_nameText setting is true, the parent component is also renamed "qty"
                    // followed by N.
                    if (isEqual == false && CompParent != null)
                    {
                        if (CompParent.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            CompParent.Content.Master.CustomProperties["Qty"].Value = N;
                            if (Settings.Default.CB_qty_nameText.Equals(true))
                                CompParent.Master.Name = "qty" + (N).ToString();
                        }
                        else
                        {
                            CustomPartProperty kl = CustomPartProperty.Create(CompParent.Content.Master, "Qty", N);
                            if (Settings.Default.CB_qty_nameText.Equals(true))
                                CompParent.Master.Name = "qty" + (N).ToString();
                        }
                    }
                }
                ;
                // Example: with bodies A, B and C where only A and C match, A's pass copies C into
                // its part and names the component "qty2". B's pass finds no match and names its
                // component "qty1", and C is skipped.
                Cp3.Name = "qty" + N.ToString();
                string qtyBD = "";
                // Unless the new part already carries Qty, the property is created with the final
                // group count N.
                if (P1.CustomProperties.ContainsKey("Qty"))
                {
                    qtyBD = P1.CustomProperties["Qty"].Value.ToString();                    
                }
                else
                {
                    CustomPartProperty kl = CustomPartProperty.Create(P1, "Qty", N);
                }

            }
            //Delete the major components
            foreach (IComponent superKiller in TheCollection)
            {
                // The collection was obtained from rootPart.Components after the scripts ran; each
                // of its components is deleted here, after the matching bodies have been copied
                // into the group parts.
                superKiller.Delete();
            }
        }
    }
}
