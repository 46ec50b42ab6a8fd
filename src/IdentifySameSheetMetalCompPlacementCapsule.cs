using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MsgBox = System.Windows.Forms.MessageBox;
using Drawing = System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Geometry.SpaceFrame;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
namespace SpaceClaim.Api.V22.Examples
{
	internal class IdentifySameSheetMetalCompPlacementCapsule : CommandCapsule
	{
		public const string CommandName = "SheetWorks_v25r1.IdentifySameSheetMetalCompPlacement";

		public IdentifySameSheetMetalCompPlacementCapsule()
			: base(CommandName, Resources.LinkPlacementText, Resources.Identify, Resources.LinkPlacementHint)
		{ }

		/// <summary>
		/// The command stays disabled until a window is open, because the run reads the active
		/// window's document straight away.
		/// </summary>
		protected override void OnUpdate(Command command)
		{
			command.IsEnabled = Window.ActiveWindow != null;
		}

		protected override void OnExecute(Command command, ExecutionContext context, Drawing.Rectangle buttonRect)
		{
			IdentifySameSheetMetalCompPlacement();
		}
		static void IdentifySameSheetMetalCompPlacement()
		{
			//**************************************
			//Checker si le document courrant posséde déjà des composants dont la marque est "done:ok" si oui, on applique l'algo sans génerer de nouveaux composants, sinon on génére des nouveaux composants
			
			Window activeWin=Window.ActiveWindow;
			string ADDIN_MAIN_FOLDER = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
			string addInName="SheetWorks_v25r1";
			string addinPath=ADDIN_MAIN_FOLDER+addInName+"\\"+"zh-Hans"+"\\";
			Document currentDoc=Window.ActiveWindow.Document; //Stocker le document courrant
			Part currentActiveWindowMainPart=currentDoc.MainPart; //Stocker le Part du document courrant
			ICollection<Component> currentDocComponents=currentActiveWindowMainPart.Components; //Stocker dans la collection "currentDocComponents" les composants du document courrant
			ICollection<DesignBody> currentBodies=currentActiveWindowMainPart.Bodies;
			
			
			// Every "done" mark on the direct components is removed first, so each sheet-metal
			// part is compared again on this run.
			if (currentDocComponents.Count!=0) //Si le Part courrant contient une liste non vide de composants => checker si les composants sont déja traités
			{
				foreach (IComponent currentObjComponent in currentDocComponents)
				{
					string compName=currentObjComponent.Content.Master.Name;
				
					if(currentObjComponent.Content.Master.CustomProperties.ContainsKey("done"))
					{
						//Cas 1 : Si les composants portent déjà une marque, supprimer cette marque pour pour la recalculer
						currentObjComponent.Content.Master.CustomProperties["done"].Delete();
					}
				}
				//Sinon le composant va se faire généré puis traiter l'algorithme
			}
			
			if (currentBodies.Count!=0)  //Si le Part ne contient pas de composant mais Part.Bodies!=0 => massproperties non nul
			{
				if(currentDocComponents.Count==0)
				{
					// A main part with bodies but no components first gets its structure built by
					// the script. The component collection is then read again.
					PythonRunner.RunPythonFile(Path.Combine(addinPath,"CreateStructure.scscript"));
					
					currentDocComponents=currentActiveWindowMainPart.Components; //reinitialisation 
				}
				
			}
			
			//*************************************
			List<DesignBody>bodies=new List<DesignBody>();//stocker les bodies de haire de 2 composants identifiés
			
			List<IComponent> liste=new List<IComponent>(); //Les composants haire
			
			
			//Boucle la premier body détecté et trouver son géométrie
			ICollection<IDesignBody> donneBodies=currentActiveWindowMainPart.GetDescendants<IDesignBody>(); //Stocker les body/pièces contenu dans le part, retourne tt le contenu : designBodies,Masters,wire 
			// Outer pass: each unmarked sheet-metal body becomes the reference that the other
			// bodies are compared against.
			foreach(IDesignBody body in donneBodies) //Viser le premier body en haut de l'arborescence
			{
				IComponent comp= body.GetAncestor<IComponent>();
				// A body lying in the main part has no component to place or mark.
				if(comp==null || comp.Content.Master.Type.ToString()!="SheetMetal")
				{continue;}
				
				// The reference is marked "ok" before the inner loop runs. Because the inner loop
				// skips "ok" bodies, the reference is never compared with itself.
				if(comp.Content.Master.CustomProperties.ContainsKey("done"))
				{
					if(comp.Content.Master.CustomProperties["done"].Value.ToString()=="ok")continue;
				}else
				{
					CustomPartProperty.Create(comp.Content.Master, "done", "ok");
				}
				
				
				ICollection<IDesignFace> cdf=null; //Stocker les faces dans la collection cdf
				ICollection<IDesignEdge> ide=null; //Stocker les edges dans la collection ide
				List<double> li=new List<double>();
				
				double nbIde=0; //Le nombre des edges
				double nbCdf=0; //Le nombre des faces
				double volume=0;
				List <IDocObject> bodyMaster=new List<IDocObject>(); //array de corps

				bodyMaster.Add(body);
				ide=body.Edges; //Selectionner la premie body
				nbIde=ide.Count; //Le nombre des edges du body
				cdf=body.Faces; //Selectionner la premie body
				nbCdf=cdf.Count; //Le nombre des faces du body
				
				
				volume=body.Shape.Volume;
				ICollection<IDesignEdge> bodyEdges=body.Edges; //Stocker les edges dans la collection bodyEdges
				ICollection<IDocObject> doc1=new List<IDocObject>(); //Define an array to stock the selected edge
				
				double maxLength=0;
				IDesignEdge maxEdge=null;
				//Next, boucler sur les edges de premier body pour trouver la plus long edge,get the length
				foreach(IDesignEdge bodyEdge in bodyEdges)
				{
					double length= bodyEdge.Shape.Length;
					if(length>maxLength)
					{
						maxLength=length;
						maxEdge=bodyEdge;
					}
				}
				
				ICollection<IDesignFace> bodyFaces=body.Faces; //Stocker les faces dans la collection bodyFaces
				
				double maxArea=0;
				IDesignFace maxFace=null;
				//Next, boucler sur les faces de premier body pour trouver la plus grande surface,get the gvalue
				foreach(IDesignFace bodyFace in bodyFaces)
				{
					double area= bodyFace.Shape.Area;
					if(area>maxArea)
					{
						maxArea=area;
						maxFace=bodyFace;
					}
				}
				
				//get the length of the longest edge of the first Body and its area
				
				li.Clear();//effacer la liste stocker
				// Shape signature: edge count, face count, volume rounded to 7 decimals, and
				// longest edge rounded to 5. Rounding lets bodies that differ only by
				// floating-point noise still match.
				li.Add((int)nbIde);
				li.Add(nbCdf);
				li.Add(Math.Round(volume,7));
				li.Add(Math.Round(maxLength,5));
				
				Direction direct=Direction.Zero;
				Direction refV=Direction.Zero;
				
				// A reference whose longest edge is a circle gets no frame and is skipped.
				if(maxEdge.Shape.Geometry.ToString()=="SpaceClaim.Api.V22.Geometry.Circle")
				{
					
					continue;
				}
				
				// For a straight longest edge, the frame uses the largest face's normal at
				// parameter (0,0) and the edge's line direction. In any other case both directions
				// stay Zero.
				if(maxEdge.Shape.Geometry.ToString()=="SpaceClaim.Api.V22.Geometry.Line")
				{
					SurfaceEvaluation localVector= maxFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
					Point evaluationPoint = localVector.Point;
					direct=localVector.Normal.UnitVector.Direction;
					refV=maxEdge.Shape.GetGeometry<Line>().Direction;
					
					
				}
				activeWin.ActiveContext.Selection=bodyMaster;
				
				MassProperties mp=body.MassProperties;
				Point refPoint1 =mp.PrincipleAxes.Origin;
				// The frame origin is the origin of the body's principal axes, so frames of
				// identical shapes sit at the same point on each body.
				Frame Body1frame=Frame.Create(refPoint1,direct,refV);
				
				//Traitement du deuxième body
				foreach(IDesignBody body2 in donneBodies)
				{
					IComponent comp2=body2.GetAncestor<IComponent>();
					
					if(comp2==null || comp2.Content.Master.Type.ToString()!="SheetMetal")
					{continue;}
					
					if(comp2.Content.Master.CustomProperties.ContainsKey("done"))
					{
						if(comp2.Content.Master.CustomProperties["done"].Value.ToString()=="ok")continue;
					}
					
					List<IDocObject> DC =new List<IDocObject>();
					bodyMaster.Clear();
					bodyMaster.Add(body2);
					double nbIde2=0,nbCdf2=0;
					double volume2=0;
					
					nbIde2=body2.Edges.Count;
					nbCdf2=body2.Faces.Count;
					volume2=body2.Shape.Volume;
					
					//Next, boucler sur les edges du deuxième body pour trouver la plus long edge,get the length
					ICollection<IDesignEdge> body2Edges=body2.Edges;
					ICollection<IDocObject> doc2=new List<IDocObject>();
					
					
					double maxLength2=0;
					IDesignEdge longestEdge=null;
					
					foreach(IDesignEdge bodyEdge in body2Edges)
					{
						double length= bodyEdge.Master.Shape.Length;
						if(length>maxLength2)
						{
							maxLength2=length;
							longestEdge=bodyEdge;
						}
					}
					
					ICollection<IDesignFace> body2Faces=body2.Faces; //Stocker les faces dans la collection bodyFaces
					double maxArea2=0;
					IDesignFace biggestFace=null;
					//Next, boucler sur les faces du deuxième body pour trouver la plus grande surface,get the gvalue
					foreach(IDesignFace bodyFace in body2Faces)
					{
						double area= bodyFace.Shape.Area;
						if(area>maxArea2)
						{
							maxArea2=area;
							biggestFace=bodyFace;
						}
					}

					List<double> li2=new List<double>();
					li2.Clear();
					li2.Add((int)nbIde2);
					li2.Add(nbCdf2);
					li2.Add(Math.Round(volume2,7));
					li2.Add(Math.Round(maxLength2,5));
					//Comparer les 2 listes, s'ils sont identiques mettre à jour les custom comp, sinon cas special
					var H1=new HashSet<double>(li);
					
					
					// SetEquals compares the signatures as sets, ignoring order and repeats. With
					// 6 edges and 6 faces, both counts collapse into the single value 6.
					if(H1.SetEquals(li2))
					{
						// A matched body is marked so it is not matched again, and its component
						// is queued for deletion; the branches that place no copy take it off the
						// queue.
						CustomPartProperty.Create(comp2.Content.Master, "done", "ok");
						liste.Add(comp2);
						
						Direction direct2=Direction.DirX;
						Direction refV2=Direction.DirY;
						
						if(longestEdge.Shape.Geometry.ToString()=="SpaceClaim.Api.V22.Geometry.Circle")
						{
							liste.Remove(comp2);
							continue;
						}
						
						
						if(longestEdge.Shape.Geometry.ToString()=="SpaceClaim.Api.V22.Geometry.Line")
						{
							SurfaceEvaluation localVector= biggestFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
							Point evaluationPoint = localVector.Point;
							direct2=localVector.Normal.UnitVector.Direction;
							refV2=longestEdge.Shape.GetGeometry<Line>().Direction;
						}
						
						activeWin.ActiveContext.Selection=bodyMaster;
						MassProperties mp2=body2.MassProperties;
						Point refPoint2 =mp2.PrincipleAxes.Origin;
						Frame Body2frame=Frame.Create(refPoint2,direct2,refV2);
						
						// A new copy takes the reference placement, is moved out of the reference
						// frame with m1.Inverse, then is moved into the matched body's frame with
						// m2.
						Matrix m1=Matrix.CreateMapping(Body1frame);
						Matrix m2=Matrix.CreateMapping(Body2frame);
						
						
						Body Body1 =body.Master.Shape.Copy();
						Body1.Transform(comp.Master.Placement);
						Body1.Transform(m1.Inverse);
						Body1.Transform(m2);
						
						Body Body1Origin =Body1.Copy();
						
						Body Body2 =body2.Master.Shape.Copy();
						Body2.Transform(comp2.Master.Placement);
						Body Body2Origin =Body2.Copy();
						
						List<Body> fuseBodies =new List<Body>();
						fuseBodies.Add(Body2);
						
						
						// The reference copy, placed as the new copy would be, is fused with the
						// matched body. A manifold single-piece result counts as alignment; a
						// manifold multi-piece result triggers a warning.
						Body1.Fuse(fuseBodies,true,null);
						bool isClosed = Body1.IsManifold;
						
						if (isClosed && Body1.PieceCount > 1)
						{
							MessageBox.Show("le composant contient plusieurs pièces");
							liste.Remove(comp2);
						}
						
						if(isClosed && Body1.PieceCount == 1)
						{
							Component newComp = Component.Create(currentActiveWindowMainPart, comp.Master.Template);
							newComp.Transform(comp.Master.Placement);
							newComp.Transform(m1.Inverse);
							newComp.Transform(m2);
							
						}
						else if(!isClosed)
						{
							
							bool b1=false;
							Body Body1ToJudge=null;
							int indexRotate=0;
							// Tries quarter turns of 90, 180, 270 and 360 degrees about an axis
							// through the reference origin along the matched normal. It stops at
							// the first manifold fuse, and indexRotate keeps the number of turns
							// applied.
							foreach(int i in Enumerable.Range(1, 4))
							{
								
								if(!b1)
								{
									indexRotate+=1;
									
									ICollection<Body> fuseBodies1=new List<Body>();
									fuseBodies1.Add(Body2Origin.Copy());
									
									Body1ToJudge=Body1Origin.Copy();
									Body1ToJudge.Transform(Matrix.CreateRotation(Line.Create(refPoint1, direct2),(Math.PI/180)*(90*i)));
									Body1ToJudge.Fuse(fuseBodies1,true,null);
									b1 = Body1ToJudge.IsManifold;
								}
								
							}
							
							
							
							
							if(b1)
							{
								Component newComp = Component.Create(currentActiveWindowMainPart, comp.Master.Template);
								newComp.Transform(comp.Master.Placement);
								newComp.Transform(m1.Inverse);
								newComp.Transform(m2);
								newComp.Transform(Matrix.CreateRotation(Line.Create(refPoint1, direct2),(Math.PI/180)*(90*indexRotate)));
								// This break leaves the inner loop, so the remaining bodies are
								// not compared against this reference.
								break;
							}
							
							if(!b1)
							{
								ICollection<Body> bodyToSeparate = new List<Body>();
								// Without any aligning rotation, the last rotated fuse is split,
								// and a closed piece with the reference volume (5 decimals) still
								// counts as a match.
								bodyToSeparate=Body1ToJudge.SeparateNonManifold();
								
								
								bool b2=false;
								foreach(Body body1ToJudge in bodyToSeparate)
								{
									MessageBox.Show(body1ToJudge.IsClosed.ToString());
									if(body1ToJudge.IsClosed)
									{
										if(Math.Round(body1ToJudge.Volume,5)==Math.Round(body.Master.Shape.Copy().Volume,5))
										{
											Component newComp = Component.Create(currentActiveWindowMainPart, comp.Master.Template);
											newComp.Transform(comp.Master.Placement);
											newComp.Transform(m1.Inverse);
											newComp.Transform(m2);
											b2=true;
										}
									}
								}
								if(!b2)
								{
									// Shown when no piece matches the reference volume, which
									// leaves the pair unplaced.
									MessageBox.Show("composant mal aligné! - Pièce symétrique ? ");
									bodies.Remove(body2.Master);
									liste.Remove(comp2);
									
								}
							}
						}
					}
					
				}
			}
			// Matched components are deleted only after both loops, so the bodies being iterated
			// stay in place.
			foreach( IComponent comp7 in liste)
			{
				comp7.Delete();
			}
			// Both scripts are read from the add-in's zh-Hans folder under the fixed add-in path.
			PythonRunner.RunPythonFile(Path.Combine(addinPath,"RandomColor.scscript"));
			QTY();
		}

		/// <summary>
		/// Counts how often each part master occurs under the main part and writes the running
		/// count to "Qty". A master found 3 times ends with Qty 3. Masters without bodies get no
		/// Qty.
		/// </summary>
		static void QTY()
		{
			Document currentDoc=Window.ActiveWindow.Document; //Stocker le document courrant
			Part currentActiveWindowMainPart=currentDoc.MainPart; //Stocker le Part du document courrant
			var nameUsage = new Dictionary<Part, int>();
			foreach (IPart part in WalkParts(currentActiveWindowMainPart))
			{
				Part partMaster = part.Master;
				if (partMaster.Bodies.Count == 0)
				{
					continue;
				}
				else
				{
					
					int value;
					if (!nameUsage.TryGetValue(partMaster, out value))
						value = 0;
					nameUsage[partMaster] = ++value;
					if (partMaster.CustomProperties.ContainsKey("Qty"))
						{
							partMaster.CustomProperties["Qty"].Value = nameUsage[partMaster];
						}
					else
						{
							CustomPartProperty.Create(partMaster, "Qty", nameUsage[partMaster]);
							}
					
					
					
				}
			}
		}
		
		/// <summary>
		/// Yields the main part first, then every descendant part.
		/// </summary>
		static IEnumerable<IPart> WalkParts(Part part)
		{
			Debug.Assert(part != null);
			
			yield return part;
			
			foreach (IPart descendant in part.GetDescendants<IPart>())
				yield return descendant;
		}
		
		/// <summary>
		/// A saved main part is named after its file name without the extension. Every other part
		/// uses its own name.
		/// </summary>
		static string GetPartName(Part partMaster)
		{
			Document document = partMaster.Document;
			
			if (partMaster == document.MainPart)
			{
				string path = document.Path;
				if (!string.IsNullOrEmpty(path))
					return Path.GetFileNameWithoutExtension(path);
			}
			
			return partMaster.Name;
			
		}
	}
}
