/*
 * Sweeps a square section along the selected edge chain and imprints the result onto a copy of the
 * edge's body. The section size comes from the gap text box, and the chain can first be
 * approximated by arcs. A sphere can also be imprinted at the edge end nearest the click point.
 * For a closed body the part must be sheet metal: sheet metal is suspended, and a script command
 * copies the thin adjacent faces, whose new body becomes the base and is then deleted. The
 * original body is hidden, small faces are removed from the imprinted copy, and the copy is added
 * to the main part as a new design body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;

using Application = SpaceClaim.Api.V22.Application;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose button text, image and hint come from the resources; executing it runs
    /// the whole operation in one static method.
    /// </summary>
    [Guid("8c5107fb-478d-4128-8a36-8d6c98c07dc2")]
    class GrugeageEdgeValidateCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.GrugeageEdgeValidate";

        public GrugeageEdgeValidateCapsule()
            : base(CommandName, Resources.ValidateText, Resources.validate, Resources.ValidateHint)
        { }

        /// <summary>
        /// Reads the active window but sets nothing, so the command keeps whatever enabled state it
        /// already has.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            GrugeageEdgeValidate();
        }

        /// <summary>
        /// Every input is read from the panel controls and the current selection, nothing is passed
        /// in, and the only output is the design body created at the end.
        /// </summary>
        static void GrugeageEdgeValidate()
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;
            Point centPoint = Point.Origin;
            // Text box values are read in millimetres and scaled to metres, so an entry of 2 gives
            // 0.002. The gap box feeds both the length and the width, so the notch section is
            // always square. A non-numeric entry throws before anything in the model changes.
            double QuickLen = GrugeageEdgeGapTextBox.Command.Number() * 0.001;
            double QuickRep = GrugeageEdgeGapTextBox.Command.Number() * 0.001;
            // Used directly as the sphere's radius when the sphere option is checked.
            double rayonSphere = GrugeageEdgeDiametreSphereTextBox.Command.Number() * 0.001;
            // Fit tolerance for the arc approximation, so an entry of 0.1 gives 0.0001 m.
            double Plsfit = GrugeageEdgeTolTextBox.Command.Number() * 0.001;

            // Code to implement the capsule's main function
            
                ICollection<IDocObject> selection = window.ActiveContext.Selection;
                if (selection.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Veuillez sélectinner des arêtes");
                    return;
                }
                // All returns true on an empty selection, so the count check above is what rejects
                // an empty one.
                if (!selection.All(o => o is IDesignEdge))
                {
                    System.Windows.Forms.MessageBox.Show("Veuillez sélectinner des arêtes");
                    return;
                }
            // Only the first selected item drives face, body and part lookup. The later steps
            // assume it is an edge, which the check above ensures.
            IDesignEdge designEdge = selection.ToArray()[0] as IDesignEdge;

                List<ITrimmedCurve> listCurves = new List<ITrimmedCurve>();
                            
            
            // Takes the first face the edge reports; indexing the array throws if the edge has no
            // faces, and that face decides which body is used.
            IDesignEdge de = selection.ToArray()[0] as IDesignEdge;
            ICollection<IDesignFace> icol_face = de.Faces;
            IDesignFace[] face2D = System.Linq.Enumerable.ToArray(icol_face);
            IDesignFace designFace = face2D[0];

            IDesignBody dBody = (IDesignBody)(designFace.GetAncestor<IDesignBody>());
            Part maPart_origine = designEdge.GetAncestor<Part>();
            DesignBody copiedBody = null;
            
            
            // Only closed bodies go through the sheet metal copy; open bodies skip it and are
            // copied directly further down.
            if (dBody.Master.Shape.IsClosed)
            {
                if (maPart_origine.Type != PartType.SheetMetal)
                {
                    System.Windows.Forms.MessageBox.Show("Ne fontionne que sur des faces ou sur une pièce de tôle");
                    return;
                }

                if (maPart_origine.Type == PartType.SheetMetal)
                {
                    // The suspended flag set here is read again later to choose the script copy as
                    // the base body.
                    maPart_origine.IsSheetMetalSuspended = true;
                    // The script below reads SingleSelection, so the face must be selected before
                    // it runs.
                    Window.ActiveWindow.ActiveContext.SingleSelection = designFace;

                    // Snapshot of the bodies before the copy; the new body is then found by
                    // difference, because the script result only reports success.
                    List<DesignBody> bodiesBefore = mainPart.Bodies.Concat(maPart_origine.Bodies).ToList();
                    ScriptEnvironment env = ScriptEnvironment.GetOrCreate(false);
                        bool result = env.RunCommand("result = Copy.Execute(PowerSelection.Faces.ThinAdjacent(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection)))");			
                    // If the copy creates several bodies, only the first one not in the snapshot
                    // is kept.
                    copiedBody = mainPart.Bodies.Concat(maPart_origine.Bodies).FirstOrDefault(b => !bodiesBefore.Contains(b));
                    if (!result || copiedBody == null)
                    {
                        System.Windows.Forms.MessageBox.Show("La copie des faces a échoué");
                        return;
                    }
                }
            }

            dBody.Master.SetVisibility(null, false);

            // Tri des surfaces selon leur surfaces
            // pour sélectionners la plus grande et la plus petite
            var List_Surface_trie = new List<double>();
            foreach (var od in icol_face)
            {
                List_Surface_trie.Add(od.Area);
            }
            List_Surface_trie.Sort();
            List_Surface_trie.Reverse();

            // Edge shapes are kept in selection order; the first one sets the section plane and
            // starts the chain.
            foreach (IDesignEdge edge in selection)
            {
                listCurves.Add(edge.Shape);
            }

            // se positionner à la fin de l'edge aillant servit à sélectionner la surface
            Point e_point_0 = listCurves[0].StartPoint;
            Point e_point_1 = listCurves[0].EndPoint;

            // For a curved edge this is the chord direction from start to end, not the tangent at
            // the start point.
            Line line = Line.CreateThroughPoints(e_point_0, e_point_1);
            Direction direction = line.Direction;
            // The frame's Z axis is the chord direction, so the section plane is normal to it at
            // the start point.
            Frame framePlan= Frame.Create(e_point_0,direction);
            List<ITrimmedCurve> curve_List = new List<ITrimmedCurve>();
            Plane planEnd = SpaceClaim.Api.V22.Geometry.Plane.Create(framePlan);
            // With a gap entry of 2 the section is 0.002 m by 0.002 m, with no rotation on the
            // plane.
            RectangleProfile face = new RectangleProfile(planEnd, QuickLen, QuickRep,new PointUV(), 0);
            
            // converstion du rectangle en profil
            foreach (ITrimmedCurve section in face.Boundary)
                curve_List.Add(section);
            Profile face2 = new Profile(planEnd, curve_List);
            Body ext_bod = null;

            // Value throws if the edge has no selection point; the point is compared with both
            // ends to pick the nearer one.
            Point centerpoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(de).Value;
            // When both ends are exactly equidistant, neither branch runs and the sphere centre
            // stays at the origin.
            if ((de.Shape.StartPoint - centerpoint).Magnitude < (de.Shape.EndPoint - centerpoint).Magnitude)
            {
                centPoint = de.Shape.StartPoint;
            }
            if ((de.Shape.StartPoint - centerpoint).Magnitude > (de.Shape.EndPoint - centerpoint).Magnitude)
            {
                centPoint = de.Shape.EndPoint;
            }

            if (GrugeageEdgeSplineCB.Command.IsChecked)
            {
                ICollection<ITrimmedCurve> liste_des_curves = new List<ITrimmedCurve>();
                foreach (ITrimmedCurve a1 in listCurves)
                        {
                    // The first curve is skipped by reference because ApproximateChain is called
                    // on it as the chain's start.
                    if (ReferenceEquals(listCurves[0], a1)){ }
                    else
                    liste_des_curves.Add(a1);
                };
                IList<ITrimmedCurve> c_quick;
                // Arcs are fitted within Plsfit to the chain that starts at the first curve.
                c_quick = listCurves[0].ApproximateChain(Plsfit, liste_des_curves, FitMethod.Arc);
                ext_bod = Body.SweepProfile(face2, c_quick);
            }

            if (GrugeageEdgeSplineCB.Command.IsChecked.Equals(false))
            {
                ext_bod = Body.SweepProfile(face2, listCurves);
            }
            ICollection<Face> face_dec = ext_bod.Faces;

            ICollection<Face> face_trie = new List<Face>();

            Dictionary<Face, double> face_surf = new Dictionary<Face, double>();
            foreach (Face face1 in face_dec)
            {
                face_surf.Add(face1, face1.Area);
            }
            var desc2 = from entry in face_surf orderby entry.Value select entry;

            // Keeps the two faces of the swept body with the smallest area.
            Dictionary<Face, double> face_trie1 = (from d in desc2
                                                   orderby d.Key.Area ascending
                                                   select d).Skip(0).Take(2).ToDictionary(k => k.Key, v => v.Value);

            List<Face> lst_face_trie = new List<Face>();
            foreach (var b4 in face_trie1)
            {
                lst_face_trie.Add(b4.Key);
            }
            lst_face_trie.Add(Enumerable.ToArray(face_trie1.Keys)[0]);
            lst_face_trie.Add(Enumerable.ToArray(face_trie1.Keys)[1]);

            // Offsets the smallest faces by 0.001 m.
            ext_bod.OffsetFaces(lst_face_trie, 0.001);

            Body body1 = null;

            // conditionner asyncroneisation des tole
            // selon le nobre de body répertorier pour la tole

            if (maPart_origine.IsSheetMetalSuspended && dBody.Master.Shape.IsClosed)
            {
                // The body created by the script copy above is copied, then removed from its part.
                body1 = copiedBody.Shape.Copy();
                copiedBody.Delete();
            }
            // An open body has no script copy, so its own shape is copied; the original stays
            // hidden.
            if (!dBody.Master.Shape.IsClosed)
            {
                body1 = dBody.Master.Shape.Copy();
            }
            if (GrugeageEdgeDiametreSphereCB.Command.IsChecked)
            {
                Body body2 = null;
                // Full sphere around the chosen edge end, with its frame Z along the global Z
                // axis.
                Sphere sphere = Sphere.Create(Frame.Create(centPoint, Direction.DirZ), rayonSphere);
                Surface surface = sphere;
                body2 = Body.CreateSurfaceBody(surface, BoxUV.Empty);

                body1.Imprint(body2);
            }
            // Imprinting adds the edges of the swept body to the copy, so its faces split where
            // the sweep meets it.
            body1.Imprint(ext_bod);

            // test suppression des faces inférieur à 0.0002 m²

            ICollection<Face> faces_merge = body1.Faces;
            ICollection<Face> faces_delete = new List<Face>();

            foreach (var o3 in faces_merge)
            {

                double surface_b = o3.Area;
                // 0.0002 m² is 200 mm², so a 10 mm by 10 mm face (0.0001 m²) is removed while a 20
                // mm by 20 mm face (0.0004 m²) stays.
                if (surface_b < 0.0002)
                {
                    faces_delete.Add(o3);
                }
            }
            body1.DeleteFaces(faces_delete, RepairAction.Delete);

            // The result goes into the main part, not into the part that owns the selected edge.
            DesignBody design_dec= DesignBody.Create(mainPart, "new surface", body1);
        }
    }
}
