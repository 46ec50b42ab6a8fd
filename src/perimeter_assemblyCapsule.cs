/*
 * Works on the active part: it removes existing flat patterns, then unfolds each sheet-metal
 * component's master once and writes manufacturing data onto that master as custom properties. For
 * each master it stores the bend count. It also measures the largest face of the united bodies
 * found under the component content: its perimeter in millimetres, its loop count and its two
 * largest bounding-box sizes. Masters whose content has more than one body are recorded but get no
 * properties. The selection and part-type properties read the active window and fall back to empty
 * or default values when there is none.
 */
#region Using Directives

using System;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

#region Cryptlex Config
using Cryptlex;
using System.Windows.Forms;
#endregion Cryptlex Config

#endregion Using Directives

namespace SpaceClaim.Api.V22.Examples
{
    internal class perimeter_assemblyCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.perimeter_assembly";

        public perimeter_assemblyCapsule()
            : base(CommandName, Resources.perimeter_assemblyCommandText, Resources.perimeter_assembly, Resources.perimeter_assemblyCommandHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            var window = SpaceClaim.Api.V22.Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                #region Tant que l'application est running -> charger dll LexActivator

                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseOk = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialOk = Cryptlex.LexActivator.IsTrialGenuine();

                #endregion Tant que l'application est running -> charger et vérifier DLL et licence/trial
                #region Lex -> enable button if true
            
                if (IsLicenseOk == 0 || IsTrialOk == 0)
                {
                    // Enabled only when the licence or trial check returns zero and a window is
                    // open.
                    command.IsEnabled = window != null;
                }
                #endregion Lex -> enable button if true

            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            var window = SpaceClaim.Api.V22.Window.ActiveWindow; 
            window.InteractionMode = InteractionMode.Solid;
           var document = window.Document;
           // Works on the active part, so a part being edited inside an assembly is processed
           // rather than the main part.
           var part = window.ActiveContext.ActivePart;

            string perimeter = "";

            double thickness = 0.00;

            var partCol = part.GetDescendants<IPart>();
            foreach (var o in partCol)
            {
                // Each flat-pattern part is removed by deleting its parent; patterns already
                // deleted earlier in this loop are skipped.
                if (o.Type == PartType.FlatPattern)
                {
                    if (((IDeletable)o).IsDeleted)
                        continue;

                    ((IDeletable)o.Parent).Delete();
                }
            }

            // Holds the masters already handled, so components sharing one master are processed
            // once.
            List<IComponent> unwrapedMasters = new List<IComponent>();
            var compCol = part.GetDescendants<IComponent>();

            foreach (var o in compCol)
            {
                if (o.Content.Type == PartType.SheetMetal)
                {
                    if (unwrapedMasters.Contains(o.Master))
                        continue;

                    var bodies = o.Content.Bodies;

                    // A master with several bodies is marked as handled but gets no unfold and no
                    // properties.
                    if (bodies.Count > 1)
                    {
                        unwrapedMasters.Add(o.Master);
                        continue;
                    }

                    unwrapedMasters.Add(o.Master);

                    #region bend qty

                    var bendCol = o.Content.Master.SheetMetal.Bends;

                    double bendNbr = (double)bendCol.Count;

                    #endregion bend qty

                    var thicknessU = o.Content.Master.SheetMetal.Thickness;
                    // Converts metres to millimetres with two decimals, so 0.0015 gives 1.5.
                    thickness = Math.Round(thicknessU * 1000, 2);

                    // Each property is updated when present and created otherwise, so running the
                    // command again overwrites earlier values.
                    if (o.Content.Master.CustomProperties.ContainsKey("bend_qty"))
                    {
                        o.Content.Master.CustomProperties["bend_qty"].Value = bendNbr;
                    }
                    else
                        CustomPartProperty.Create(o.Content.Master, "bend_qty", bendNbr);

                    ICollection<IDesignBody> designBodyCollection = o.Content.Bodies;
                    foreach (IDesignBody island in designBodyCollection)
                    {

                        ICollection<IDesignFace> designFaceCollection = island.Faces;
                        double currentLarg = 0;

                        IDesignFace plan = null;
                        // The largest-area face is picked as the face to unfold from; when areas
                        // are equal, the first one found is kept.
                        foreach (IDesignFace face in designFaceCollection)
                        {
                            double fArea = face.Area;

                            if (fArea > currentLarg)
                            {
                                plan = face;
                                currentLarg = fArea;
                            }
                        }
                        DesignFace planMaster = plan.Master;
                        DesignFace designFace;
                        designFace = o.Content.Master.SheetMetal.Unfold(planMaster);
                    }
                    

                    //collecte des reformes
                    var partCol2 = o.Content.GetDescendants<IPart>();
                    // The first descendant part of the content is measured; GatherBodies then
                    // collects its bodies and those of its nested components.
                    var partImported = partCol2.ToArray()[0];
                    var partMaster = partImported.Master;
                    List<IDesignBody> bodyCol = new List<IDesignBody>();
                    GatherBodies(partMaster, bodyCol);

                    var bodyList = new List<Body>();

                    foreach (var b in bodyCol)
                    {
                        var bm = b.Master.Shape;
                        // Copies are united, so Unite does not alter the shapes of the design
                        // bodies.
                        var bModif = bm.Copy();
                        bodyList.Add(bModif);
                    }

                    int bqty = bodyList.Count;

                    //Uni of body format
                    var otherBodies = new List<Body>();
                    // The first body is the union target; the reference check keeps it out of the
                    // list it absorbs.
                    var firstBody = bodyList[0];

                    foreach (var currentBody in bodyList)
                    {
                        if (currentBody == firstBody)
                        {
                            continue;
                        }

                        otherBodies.Add(currentBody);
                    }

                    // Unite changes firstBody in place, merging every other copy into it.
                    firstBody.Unite(otherBodies);

                    //collecter les faces de la tolerie formée
                    var fcol = firstBody.Faces;

                    //determiner la face de plus grande surface
                    double maxArea = 0;
                    // The largest face of the united body is taken as the face whose outline gives
                    // the cut data.
                    Face planFace = null;

                    foreach (var facCol in fcol)
                    {
                        if (facCol.Area > maxArea)
                        {
                            planFace = facCol;
                            maxArea = facCol.Area;
                        }
                    }

                    //Calcul du périmetre de decoupe
                    ICollection<Loop> loopCol = planFace.Loops;
                    // There is one loop per boundary, so an outer edge with two holes gives 3,
                    // which is stored as text.
                    string decoupe = loopCol.Count.ToString();

                    var thisList = new List<double>();

                    // Perimeter in millimetres to one decimal: 0.8405 m gives 840.5.
                    double perimeterMm = Math.Round(planFace.Perimeter * 1000, 1);

                    //get Depth/width/Height
                    double widID = Math.Round(planFace.GetBoundingBox(Matrix.Identity).Size.X * 1000, 1);
                    double widID1 = Math.Round(planFace.GetBoundingBox(Matrix.Identity).Size.Y * 1000, 1);
                    double widID2 = Math.Round(planFace.GetBoundingBox(Matrix.Identity).Size.Z * 1000, 1);

                    thisList.Add(widID);
                    thisList.Add(widID1);
                    thisList.Add(widID2);
                    thisList.Sort();

                    if (o.Content.Master.CustomProperties.ContainsKey("perimeter"))
                    {
                        o.Content.Master.CustomProperties["perimeter"].Value = perimeterMm;
                    }
                    else
                        CustomPartProperty.Create(o.Content.Master, "perimeter", perimeterMm);

                    if (o.Content.Master.CustomProperties.ContainsKey("decoupe"))
                    {
                        o.Content.Master.CustomProperties["decoupe"].Value = decoupe;
                    }
                    else
                        CustomPartProperty.Create(o.Content.Master, "decoupe", decoupe);

                    if (o.Content.Master.CustomProperties.ContainsKey("sheet"))
                    {
                        // The sheet size is written as largest by middle dimension, dropping the
                        // smallest.
                        o.Content.Master.CustomProperties["sheet"].Value = thisList[2].ToString() + "x" + thisList[1].ToString();
                    }
                    else
                        CustomPartProperty.Create(o.Content.Master, "sheet", thisList[2].ToString() + "x" + thisList[1].ToString());
                }
            }
        }
        private static ICollection<IComponent> SelectedComponents
        {
            get
            {
                var window = SpaceClaim.Api.V22.Window.ActiveWindow;
                // With no active window, an empty array is returned instead of a selection.
                return window != null ? window.ActiveContext.GetSelection<IComponent>() : new IComponent[0];
            }
        }

        private static ICollection<IPart> SelectedParts
        {
            get
            {
                var window = SpaceClaim.Api.V22.Window.ActiveWindow;
                return window != null ? window.ActiveContext.GetSelection<IPart>() : new IPart[0];
            }
        }

        private static void GatherBodies(IPart part, List<IDesignBody> allBodies)
        {
            // Depth first: the part's own bodies, then each component's content in turn.
            allBodies.AddRange(part.Bodies);
            foreach (IComponent component in part.Components)
                GatherBodies(component.Content, allBodies);
        }
        private static PartType partType
        {
            get
            {
                var window = SpaceClaim.Api.V22.Window.ActiveWindow;
                // Falls back to PartType.Normal when no window is open.
                return window != null ? window.ActiveContext.ActivePart.Type : PartType.Normal;
            }
        }
    }
}
