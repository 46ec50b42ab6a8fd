#region common

using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Point = SpaceClaim.Api.V22.Geometry.Point;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal partial class TenonMultipleMatrixValidateCapsule : CommandCapsule
    {
        #region private members

        /// <summary>
        /// The base constructor registers the command under this exact string.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.TenonMultipleMatrixValidate";

        #endregion private members

        #region constructors

        public TenonMultipleMatrixValidateCapsule()
            : base(TenonMultipleMatrixValidateCapsule.CommandName, Resources.TenonValidateText,
                Resources.TenonImage,
                Resources.TenonValidateHint)
        {
        }

        #endregion constructors

        #region overrides

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;   
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            TenonValidate(); 
            return;
        }
        #endregion overrides

        #region private members

        /// <summary>
        /// Builds Qty tenons on the first selected face and gap-enlarged mortises (with corner holes
        /// when that box is ticked) on the second, then unites and subtracts them. Both must be
        /// planar design faces with straight edges, and selection order decides which face gets which.
        /// </summary>
        private static void TenonValidate()
        {
            Window window = Window.ActiveWindow;
            // Model edits have to run inside a write block, and this task wraps them all under the
            // command name.
            WriteBlock.ExecuteTask(CommandName,
                                   new Task(delegate
                                            {
                                               // The window was captured before the task ran, so
                                               // this check happens here; returning leaves the
                                               // model untouched.
                                               if (window == null)
                                                   return;
                                              #region "GeneralSettings"  
                                              Part part = window.Document.MainPart;
                                              Debug.Assert(part != null, "part != null");

                                              // Tenon SpinBox
                                              double TenonLength = TenonMultipleLengthSpinBox.Value/1000;

                                              // Gap Customize TextBox 
                                              double GapTenonLength = TenonMultipleGapLengthTextBox.Command.Number()/1000;
                                              // Text fields hold millimetres, and dividing by 1000
                                              // gives metres, e.g. "0.5" gives 0.0005.
                                              // Empty or non-numeric text throws; a dot or a
                                              // comma is read as the decimal separator, whatever
                                              // the culture.
                                              double GapTenonWidth = TenonMultipleGapWidthTextBox.Command.Number()/1000;
                                              double GapTenonHeight = TenonMultipleGapHeigthTextBox.Command.Number()/1000;

                                              
                                              #endregion
                                              // liste l'ensemble des docobjets selectionnés dans la fenêtre active
                                              Window activeWindow = Window.ActiveWindow;
                                              var selections = activeWindow.ActiveContext.Selection;
                                             
                                              // Création d'une liste pour stocker les different docObjets du modele
                                              List<IDocObject> selectionsConvertedList = new List<IDocObject>();
    
                                              // The list makes the selection indexable. Index 0 is
                                              // the tenon face and index 1 the mortise face. Fewer
                                              // than two items, or a non-face item, ends the task
                                              // without changes.
                                              foreach (var docObject in selections) 
                                                  {
                                                   selectionsConvertedList.Add(docObject);
                                                  }
                                              
                                              // à partir de la liste des différents docObjets on récupère les différentes faces du modele
                                              // attention l' ordre de selection des objets a un effet direct sur le calcul des dirs
                                              
                                              if (selectionsConvertedList.Count < 2)
                                                  return;
                                              IDesignFace tenonFace = selectionsConvertedList[0] as IDesignFace; // c'est l'element qui sera usiné
                                              IDesignFace mortaiseFace = selectionsConvertedList[1] as IDesignFace; // c'est l'element qui executera usinage 
                                              if (tenonFace == null || mortaiseFace == null)
                                                  return;

                                              // Épaisseur traversée par le tenon : l'option Hauteur (H = t)
                                              double TenonWidth = TenonMultipleHeightTextBox.Command.Number()/1000;

                                                   #region Calcul TenonLength 

                                                   // Récupérer le plus petit edge de la selection designFace Tenon 
                                              IEnumerable<IDesignEdge> edges = tenonFace.Edges;

                                              // The starting minimum is 100 m, far above any real
                                              // edge, so the shortest edge of the tenon face
                                              // always replaces it. That edge sets the tenon's
                                              // length direction.
                                              double minEdgeTenonLength = 100.00;
                                              // Ends equal to the shortest edge length, which
                                              // becomes the first side of both profiles.
                                              double mintmpLength = 0.00;
                                              double TenonHeight = 0.00; 



                                              // chercher l'edge le plus petit qui représente la longueur du Tenon.
                                              IDesignEdge tenonEdge = null;
                                              IDesignEdge tenonEdgeWidth = null; 

                                              // The strict comparison keeps the first edge found
                                              // when several share the shortest length.
                                              foreach (var designEdge in edges)
                                              {
                                                  double designEdgeShapeLength = designEdge.Shape.Length;
                                                  if (designEdgeShapeLength < minEdgeTenonLength)
                                                  {
                                                      minEdgeTenonLength = designEdgeShapeLength;
                                                      tenonEdge = designEdge;
                                                      mintmpLength = tenonEdge.Shape.Length;
                                                  }
                                              }

                                              // Déterminer le direction pour la  ligne


                                              var designEdgeTenonLength = tenonEdge.Shape.GetGeometry<Line>();
                                              // The shortest edge must be a straight line for its
                                              // direction to be read.
                                              var directionTenonLength = designEdgeTenonLength.Direction;


                                              //Le plus grand edge perpendiculaire à DirectionLength 
                                              double maxTmpLength = 0.00;

                                              // Picks the longest edge perpendicular to the length
                                              // direction; on a rectangular face this is the side
                                              // across it. The strict comparison keeps the first
                                              // of equal edges.
                                              foreach (var designEdge in edges)
                                              {
                                                  double designEdgeShapeLength = designEdge.Shape.Length;

                                                  if (designEdgeShapeLength > maxTmpLength & designEdge.Shape.GetGeometry<Line>().Direction.IsPerpendicular(directionTenonLength))
                                                  {
                                                      maxTmpLength = designEdgeShapeLength;
                                                      tenonEdgeWidth = designEdge;
                                                      TenonHeight = tenonEdgeWidth.Shape.Length;

                                                  }

                                              }

                                              // At least one edge must be perpendicular to the
                                              // shortest edge, or no width edge is found.
                                              var designEdgeTenonWidth = tenonEdgeWidth.Shape.GetGeometry<Line>();
                                              var directionTenonWidth = designEdgeTenonWidth.Direction;
                                              #endregion


                                              // The profile is centred on the centre of the face's
                                              // world-space bounding box.
                                              Point ptTenonFace = tenonFace.Shape.GetBoundingBox(Matrix.Identity).Center;


                                              #region Frame Calcul 
                                              // X follows the shortest edge and Y the
                                              // perpendicular edge, so Z lies along the face
                                              // normal. Its sign depends on how those two edges
                                              // happen to be oriented.
                                              var tenonFrame = Frame.Create(ptTenonFace, directionTenonLength, directionTenonWidth);
                                              var tenonTenonPlane = Plane.Create(tenonFrame);
                                              #endregion

                                              // Orientation des faces sélectionnées
                                              Frame tenonFaceFrame = tenonFace.Shape.GetGeometry<Plane>().Frame;
                                              // Both selected faces must be planar for their
                                              // frames to be read.
                                              Frame mortaiseFaceFrame = mortaiseFace.Shape.GetGeometry<Plane>().Frame;
                                              ITrimmedSurface tenonSurface = tenonFace.Shape;
                                              ITrimmedSurface mortaiseSurface = mortaiseFace.Shape;
                                              // IsReversed means the face's outward side is
                                              // opposite to its surface normal.
                                              bool tenonReversed = tenonSurface.IsReversed;
                                              bool mortaiseReversed = mortaiseSurface.IsReversed;

                                              #region Extrusion
                                              double tenonDepth = 0.00;
                                              double mortaiseDepth = 0.00;

                                              // The sign makes the extrusion follow the tenon
                                              // face's outward side: surface normal, flipped when
                                              // reversed, compared with frame Z. The body then
                                              // grows out of the tenon face by the Height option.
                                              if (tenonFrame.DirZ == tenonFaceFrame.DirZ)
                                              {
                                                  if (!tenonReversed)
                                                      tenonDepth = TenonWidth;
                                                  if (tenonReversed)
                                                      tenonDepth = -TenonWidth;
                                              }
                                              if (tenonFrame.DirZ != tenonFaceFrame.DirZ)
                                              {
                                                  if (!tenonReversed)
                                                      tenonDepth = -TenonWidth;
                                                  if (tenonReversed)
                                                      tenonDepth = TenonWidth;
                                              }
                                              // The mortise shares the tenon's plane and depth, so
                                              // it fills the same slab, only wider.
                                              mortaiseDepth = tenonDepth;

                                              // The rectangle is the shortest edge by the spin-box
                                              // length, with no rotation; the Qty tenons are spread
                                              // evenly along the face, the first one centred here.
                                              double step = TenonHeight / TenonMultipleQtySpinBox.Value;
                                              PointUV first = PointUV.Create(0, (step - TenonHeight) / 2);
                                              Profile tenonProfile = new RectangleProfile(tenonTenonPlane, mintmpLength, TenonLength, first, 0);
                                              // The gap is added on both sides. For example, a 20
                                              // mm edge with a 0.5 mm gap gives 21 mm, and a 40 mm
                                              // length with a 1 mm gap gives 42 mm.
                                              Profile mortaiseProfile = new RectangleProfile(tenonTenonPlane, mintmpLength + GapTenonWidth * 2, TenonLength + GapTenonLength * 2, first, 0);

                                              // A negative depth extrudes against frame Z.
                                              Body tenonBody = Body.ExtrudeProfile(tenonProfile, tenonDepth);
                                              Body mortaiseBody = Body.ExtrudeProfile(mortaiseProfile, mortaiseDepth);

                                              // Perçages : un trou à chaque coin de la mortaise
                                              if (HoleDiameterCornerCheckBox.Command.IsChecked)
                                                  foreach (PointUV corner in new[] { PointUV.Create(1, 1), PointUV.Create(1, -1), PointUV.Create(-1, 1), PointUV.Create(-1, -1) })
                                                  {
                                                      Point holeCenter = tenonTenonPlane.Evaluate(PointUV.Create(corner.U * (mintmpLength / 2 + GapTenonWidth), first.V + corner.V * (TenonLength / 2 + GapTenonLength))).Point;
                                                      Circle hole = Circle.Create(Frame.Create(holeCenter, tenonFrame.DirX, tenonFrame.DirY), TenonMultipleHoleDiameterCornerTextBox.Command.Number() / 2000);
                                                      mortaiseBody.Unite(new[] { Body.ExtrudeProfile(new Profile(tenonTenonPlane, new ITrimmedCurve[] { CurveSegment.Create(hole) }), mortaiseDepth) });
                                                  }

                                              // Les autres tenons et mortaises, un pas plus loin chacun
                                              Body oneTenon = tenonBody.Copy(), oneMortaise = mortaiseBody.Copy();
                                              for (int i = 1; i < TenonMultipleQtySpinBox.Value; i++)
                                              {
                                                  Body nextTenon = oneTenon.Copy(), nextMortaise = oneMortaise.Copy();
                                                  nextTenon.Transform(Matrix.CreateTranslation(tenonFrame.DirY * (step * i)));
                                                  nextMortaise.Transform(Matrix.CreateTranslation(tenonFrame.DirY * (step * i)));
                                                  tenonBody.Unite(new[] { nextTenon });
                                                  mortaiseBody.Unite(new[] { nextMortaise });
                                              }
                                              #endregion

                                              // Corps et pièces des faces sélectionnées
                                              IDesignBody tenonDesignBody = tenonFace.Parent;
                                              IDesignBody mortaiseDesignBody = mortaiseFace.Parent;
                                              // These are master shapes, so the change reaches
                                              // every occurrence of each component.
                                              Body tenonPartShape = tenonDesignBody.Master.Shape;
                                              Body mortaisePartShape = mortaiseDesignBody.Master.Shape;
                                              Part tenonPart = tenonDesignBody.Master.Parent;
                                              Part mortaisePart = mortaiseDesignBody.Master.Parent;

                                              IDesignBody tenonNewBody = DesignBody.Create(tenonPart, "tenon", tenonBody);
                                              IDesignBody mortaiseNewBody = DesignBody.Create(mortaisePart, "mortaise", mortaiseBody);

                                              // Systèmes de coordonnées des composants
                                              IComponent tenonComponent = selectionsConvertedList[0].GetAncestor<Component>();
                                              // Both faces must sit inside a component; otherwise
                                              // there is no ancestor to read coordinate systems
                                              // from.
                                              IComponent mortaiseComponent = selectionsConvertedList[1].GetAncestor<Component>();
                                              ICollection<ICoordinateSystem> tenonCoordinateSystems = tenonComponent.Content.CoordinateSystems;
                                              ICollection<ICoordinateSystem> mortaiseCoordinateSystems = mortaiseComponent.Content.CoordinateSystems;

                                              // Frames are listed with the tenon component's
                                              // systems first and then the mortise component's.
                                              // The tenon frame is the first entry and the mortise
                                              // frame the first after the tenon component's systems.
                                              List<Frame> coordinateFrames = new List<Frame>();
                                              foreach (var coordinateSystem in tenonCoordinateSystems)
                                              {
                                                  coordinateFrames.Add(coordinateSystem.Frame);
                                              }
                                              foreach (var coordinateSystem in mortaiseCoordinateSystems)
                                              {
                                                  coordinateFrames.Add(coordinateSystem.Frame);
                                              }

                                              // A component with no system is mapped by its
                                              // placement (a system at its part's origin).
                                              Matrix tenonMapping = tenonCoordinateSystems.Count > 0 ? Matrix.CreateMapping(coordinateFrames[0]) : tenonComponent.Master.Placement;
                                              Matrix mortaiseMapping = mortaiseCoordinateSystems.Count > 0 ? Matrix.CreateMapping(coordinateFrames[tenonCoordinateSystems.Count]) : mortaiseComponent.Master.Placement;

                                              // The inverse of a frame mapping turns world
                                              // coordinates into that frame's coordinates.
                                              tenonNewBody.Transform(tenonMapping.Inverse);
                                              mortaiseNewBody.Transform(mortaiseMapping.Inverse);

                                              // The tenon volume joins the tenon master body, and
                                              // the mortise volume is carved out of the mortise
                                              // master body.
                                              tenonPartShape.Unite(new Body[] { tenonBody });
                                              mortaisePartShape.Subtract(new Body[] { mortaiseBody });
                                            }));
        }

        private static Direction GetFaceNormal(IDesignFace face, bool reversed)
        {
            // Evaluated at the parameter origin; on a plane the normal is the same everywhere.
            Direction normal = face.Shape.Geometry.Evaluate(PointUV.Origin).Normal.UnitVector.Direction;
            return reversed ? -normal : normal;
        }

        private static ICollection<IComponent> SelectedComponents
        {
            get
            {
                Window window = Window.ActiveWindow;
                // Returns an empty array when no window is open, so callers can enumerate without
                // a null check.
                return window != null
                           ? window.ActiveContext.GetSelection<IComponent>()
                           : new IComponent[0];
            }
        }

        #endregion private members
    }
}
