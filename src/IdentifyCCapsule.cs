using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Scripting;
using System.Threading;
using SpaceClaim.Api.V22.Unsupported;
using Point = SpaceClaim.Api.V22.Geometry.Point;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that flattens the assembly, finds sheet bodies with the same geometry and places
    /// each match again as a shared component. The reference bodies end on the "sheet" layer, and
    /// the colour script runs at the end.
    /// </summary>
    class IdentifyCCapsule : CommandCapsule
    {
        public IdentifyCCapsule()
            : base(
                CommandName,
                Properties.Resources.LinkText,
                Properties.Resources.Identify,
                Properties.Resources.LinkHint)
        {
        }

        public const string CommandName = "EvleNia.IdentifyC";

        protected override void OnUpdate(SpaceClaim.Api.V22.Command command)
        {
            Window activeWindow = Window.ActiveWindow;
            command.IsEnabled = (activeWindow != null);
            
        }

        protected override void OnExecute(SpaceClaim.Api.V22.Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // All work runs synchronously inside the command click.
            IdentifyC();
            
        }
        
        private static void IdentifyC()
        {
            Window win = Window.ActiveWindow;
            // Folder holding the helper scripts and the text files they write. Every script call
            // and file read below goes through this folder.
            string path1 = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            string path2 = @"EvleNia";
            string path3 = @"\zh-Hans\";
            string path = path1 + path2 + path3;

            

            // The flattening below removes the component structure, so the user is warned before
            // it starts.
            MessageBox.Show(" Attention : Cette fonction supprime la structure afin de récupérer des corps");
            Document main_doc = Window.ActiveWindow.Document;
            Part mainPart = main_doc.MainPart;

            // Flattening and the cleanup of empty components run as script commands. Both run
            // before the bodies are read, so the descendant walk below finds the flattened bodies.
            ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
            bool success = environment.RunCommand(

            "result = ComponentHelper.FlattenAssembly(Selection.Create(GetRootPart()), None)"
            );

            bool success1= environment.RunCommand(

            "result = ComponentHelper.DeleteEmptyComponents(Selection.Create(GetRootPart()))"
            );

            // Bodies are collected before the components are deleted. Each one is copied into the
            // root part with its component placement applied, so the copy stays at its world
            // position once the component is gone. A body already in the root part stays as it is.
            ICollection<IDesignBody> MasterBodies = mainPart.GetDescendants<IDesignBody>();
            ICollection<Component> components = mainPart.Components;
            List<DesignBody> bodies = new List<DesignBody>();

            //Transform components in its bodies
            foreach (IDesignBody designBody in MasterBodies)
            {
                IComponent ancComponent = designBody.GetAncestor<IComponent>();
                if (ancComponent == null) continue;
                string compName = ancComponent.Content.Master.Name;
                // The copy takes the name of the component master it came from, and that name
                // later names the new part.
                DesignBody p = DesignBody.Create(mainPart, compName, designBody.Master.Shape.Copy());
                p.Transform(ancComponent.Master.Placement);
                bodies.Add(p);
            }

            // The components are removed only after every body has been copied out of them.
            foreach (Component comp in components)
            {
                comp.Delete();
            }
            
            // The "sheet" layer marks bodies that were already used as a reference or already
            // matched. It is reused when it exists and created otherwise.
            Layer l = main_doc.GetLayer("sheet");
            Layer l_div = l;
            if (l == null ) 
            {
                l_div = Layer.Create(main_doc, "sheet", Color.Blue);
            }

            ICollection<DesignBody> SampleBodies = mainPart.Bodies;
            ICollection<DesignFace> faces = null;
            ICollection<DesignEdge> edges = null;
            List<double> theQuantification = new List<double>();

            //declaration variables tole de référence
            double edgesqty = 0.0;
            double facesqty = 0.0;
            double vol = 0.0;
   

            //Bodies
            foreach (DesignBody body in SampleBodies)
            {
                // Bodies already on the "sheet" layer were handled by an earlier reference, so
                // they get no part of their own.
                if(body.Layer.Name.ToString() == "sheet")
                {
                    continue;
                }

                // The first body is copied and assigned as a new component in the part
                Part part1 = Part.Create(main_doc, body.Name);
                Component comp = Component.Create(mainPart, part1);
                DesignBody body1 = DesignBody.Create(part1, body.Name, body.Shape.Copy());

                //change layer
                body.Layer = l_div;

                // Selection holding the body
                List<IDocObject> objects = new List<IDocObject>();
                objects.Add(body);

                //get the number of faces and edges
                edges = body.Edges;
                edgesqty = edges.Count;
                faces = body.Faces;
                facesqty = faces.Count;
                vol = body.Shape.Volume;
                


                //Create list

                ICollection<DesignEdge> edgesLines = body.Edges;
                ICollection<IDocObject> lineObjects = new List<IDocObject>();
                double max = 0.0;
                DesignEdge maxEdge = null;

                //get edges

                foreach (DesignEdge edgeCurve in edgesLines)
                {
                    double length = edgeCurve.Shape.Length;
                    if (length > max)
                    {
                        max = length;
                        maxEdge = edgeCurve;
                    }
                }
 


                //get faces

                ICollection<DesignFace> facesAll = body.Faces;
                double maxArea = 0.0;
                DesignFace maxFace = null;

                foreach (DesignFace faceSurface in facesAll)
                {
                    double Area = faceSurface.Shape.Area;
                    if (Area > maxArea)
                    {
                        maxArea = Area;
                        maxFace = faceSurface;
                    }
                }

               

                //Create list for identification table
                theQuantification.Clear();
                // Signature used for matching: edge count, face count, volume to 6 decimals and
                // longest edge to 5 decimals. For example, a plate with 12 edges, 6 faces, a
                // volume of 0.000048 and a longest edge of 0.4 gives {12, 6, 0.000048, 0.4}.
                theQuantification.Add((int)edgesqty);
                theQuantification.Add((int)facesqty);
                theQuantification.Add(Math.Round(vol,6));
                theQuantification.Add(Math.Round(max, 5));

                //position of the table for iden (ZERO)

                //edge
                Direction tableDirX = Direction.Zero;
                Direction tableDirZ = Direction.Zero;

                //max edge
                //if type is circle message : it's a tube
                if ((maxEdge.Shape.Geometry).ToString() == "Circle")
                {
                    MessageBox.Show("Max edge est un cercle");
                }

                //Identifying reference positions

                //if type is line : it's a sheet
                if ((maxEdge.Shape.Geometry).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                {
                    // The frame's X axis is the normal of the largest face at UV (0,0). Its Z axis
                    // is any perpendicular to that normal, so the frame depends on how the face is
                    // parameterised.
                    SurfaceEvaluation eval = maxFace.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    Point pos = eval.Point;
                    tableDirX = eval.Normal.UnitVector.Direction;
                    tableDirZ = tableDirX.ArbitraryPerpendicular;
                }

                //very important step selection  for calc !

                Window.ActiveWindow.ActiveContext.Selection = objects;

                //build script
                // Reference frame: the origin is at the body's centroid, with the axes taken from
                // the largest face. Without the script (and the files it writes), the centroid is
                // read from the body's mass properties.
                Point tablePosOrigin = body.MassProperties.Center;
                string v1, v2, v3;
                if (PythonRunner.RunPythonFile(Path.Combine(path, @"centroid.scscript")))
                {
                    v1 = File.ReadAllText(Path.Combine(path, "centroidX.txt"));
                    v2 = File.ReadAllText(Path.Combine(path, "centroidY.txt"));
                    v3 = File.ReadAllText(Path.Combine(path, "centroidZ.txt"));
                    tablePosOrigin = Point.Create(Convert.ToDouble(v1), Convert.ToDouble(v2), Convert.ToDouble(v3));
                }
                Frame tablePos = Frame.Create(tablePosOrigin, tableDirX, tableDirZ);

                //Step 3 im pos in initial part in order to compare sheets or components
                ICollection<DesignBody> CompBodies = mainPart.Bodies;

                //loop for comparison
                foreach (DesignBody body1st in CompBodies)
                {
                    // Bodies on the "divers" layer and the reference body itself are left out of
                    // the comparison.
                    if (body1st.Layer.Name.ToString() == "divers" || body1st == body)
                    {
                        continue;
                    }

                    //Step 1 create list

                    // Selection holding the compared body
                    List<IDocObject> bodiesComparision = new List<IDocObject>();
                    // The selection list is reused for the compared body so that the centroid
                    // script measures that body.
                    objects.Clear();
                    objects.Add(body1st);
                    double edgesqty1 = 0.0;
                    double facesqty1 = 0.0;
                    double vol1 = 0.0;

                    //get the number of faces and edges
                    edgesqty1 = body1st.Edges.Count;
                    facesqty1 = body1st.Faces.Count;
                    vol1 = body1st.Shape.Volume;

                    //list  1 to compare

                    //Create list

                    ICollection<DesignEdge> edgesLines1 = body1st.Edges;
                    ICollection<IDocObject> Line1 = new List<IDocObject>();
                    double max1 = 0.0;
                    DesignEdge maxEdge1 = null;

                    //get edges

                    foreach (DesignEdge edgeCurve1 in edgesLines1)
                    {
                        double length1 = edgeCurve1.Shape.Length;
                        if (length1 > max1)
                        {
                            max1 = length1;
                            maxEdge1 = edgeCurve1;
                        }
                    }



                    //get faces

                    ICollection<DesignFace> facesAll1 = body1st.Faces;
                    double maxArea1 = 0.0;
                    DesignFace maxFace1 = null;

                    foreach (DesignFace faceSurface1 in facesAll1)
                    {
                        double Area1 = faceSurface1.Shape.Area;
                        if (Area1 > maxArea1)
                        {
                            maxArea1 = Area1;
                            maxFace1 = faceSurface1;
                        }
                    }



                    //Create list for identification table
                    List<double> theQuantification1 = new List<double>();
                    theQuantification1.Clear();
                    theQuantification1.Add((int)edgesqty1);
                    theQuantification1.Add((int)facesqty1);
                    theQuantification1.Add(Math.Round(vol1, 6));
                    theQuantification1.Add(Math.Round(max1,5));

                    //comparison bloc
                    var intersect = new HashSet<double>(theQuantification);
                    bool csompare = intersect.SetEquals(theQuantification1);

                    if (csompare)
                    {
                        //Quantifiction of the set
                        //change layer
                        body1st.Layer = l_div;

                        //position of the table for iden (the exact position of this table in the part)
                        //Identifying reference positions for the 2nd body

                        //edge
                        Direction tableDirX1 = Direction.Zero;
                        Direction tableDirZ1 = Direction.Zero;

                        //max edge
                        //if type is circle message : it's a tube
                        if ((maxEdge1.Shape.Geometry).ToString() == "Circle")
                        {
                            MessageBox.Show("Max edge est un cercle");
                        }

                        //if type is line : it's a sheet
                        if ((maxEdge1.Shape.Geometry).ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                        {
                            SurfaceEvaluation eval1 = maxFace1.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            Point pos1 = eval1.Point;
                            tableDirX1 = eval1.Normal.UnitVector.Direction;
                            tableDirZ1 = tableDirX1.ArbitraryPerpendicular;
                        }

                        //very important step selection  for calc 2 !
                        Window.ActiveWindow.ActiveContext.Selection = objects;

                        //build script
                        tablePosOrigin = body1st.MassProperties.Center;
                        if (PythonRunner.RunPythonFile(Path.Combine(path, @"centroid.scscript")))
                        {
                            v1 = File.ReadAllText(Path.Combine(path, "centroidX.txt"));
                            v2 = File.ReadAllText(Path.Combine(path, "centroidY.txt"));
                            v3 = File.ReadAllText(Path.Combine(path, "centroidZ.txt"));
                            tablePosOrigin = Point.Create(Convert.ToDouble(v1), Convert.ToDouble(v2), Convert.ToDouble(v3));
                        }
                        Frame tablePos1 = Frame.Create(tablePosOrigin, tableDirX1, tableDirZ1);

                        //Step 4 : create reference Matrix of comparison
                        Matrix matRef = Matrix.CreateMapping(tablePos);

                        //Matrix of compared
                        Matrix matComp = Matrix.CreateMapping(tablePos1);

                        // Part1 body transfromation appling matequations

                        //Step 2 : transform the shapte for overlapp

                        Body shape = body.Shape.Copy(); // Sheet to compare
                        // Order matters here: the shape goes to the reference frame origin, then
                        // takes the component placement, then moves into the compared body's
                        // frame.
                        shape.Transform(matRef.Inverse);
                        shape.Transform(comp.Placement); // trans to 0 pos
                        shape.Transform(matComp); // trans to comp pos
                        // The untouched aligned copy is kept for the rotation trials, because Fuse
                        // changes the shape in place.
                        Body shapeForItSelf = shape.Copy();



                        //Step 3 : overlapp and find if body 2 is included in body 1(final assembly)

                        //list 3 shape
                        Body subShape = body1st.Shape.Copy();
                        // A separate copy of the compared body is kept because subShape is
                        // consumed by the first fuse.
                        Body check = subShape.Copy();

                        ICollection<Body> subShape2 = new List<Body>();
                        subShape2.Add(subShape);

                        // When the aligned copy overlaps the compared body exactly, the fused
                        // result is a single manifold piece.
                        shape.Fuse(subShape2, true, null);
                        bool isManifold = shape.IsManifold;

                        //check wether the component is symmetric, test if it is a manifold
                        if ((isManifold) && shape.PieceCount > 1)
                        {
                            MessageBox.Show("le composant contient plusieurs pièces");
                        }

                        // Match found: a new instance of the reference template is placed with the
                        // same transform chain that was applied to the shape.
                        if ((isManifold) && shape.PieceCount == 1)
                        {

                            Component comp1 = Component.Create(mainPart, comp.Template); // Sample component 2
                            comp1.Transform(comp.Placement); // trans to 0 pos
                            comp1.Transform(matRef.Inverse);// re position orig part
                            comp1.Transform(matComp); // new assy poisition

                            //end finding position
                        }
                        else
                        {
                            if (!isManifold)
                            {
                                bool isSymmetric = false;
                                int z = 0;
                                // Rotations of 90, 180, 270 and 360 degrees are tried about the X
                                // axis through the compared centroid, and the loop stops at the
                                // first manifold fuse. z keeps the number of quarter turns, for
                                // example 2 for 180 degrees.
                                foreach (int b in Enumerable.Range(1, 4))
                                {

                                    if (!isSymmetric)
                                    {
                                        z = z + 1;
                                        //transformation to do
                                        ICollection<Body> subShape3 = new List<Body>();
                                        subShape3.Add(check.Copy());
                                        //// apply
                                        Body myTool1 = shapeForItSelf.Copy();
                                        //apply multiple transfromation to check for comp
                                        myTool1.Transform(Matrix.CreateRotation(Line.Create(tablePosOrigin, tableDirX1), (Math.PI / 180.0) * (90 * b)));
                                        myTool1.Fuse(subShape3, true, null);
                                        isSymmetric = myTool1.IsManifold;
                                    }
                                }

                                //if symmetrical pass else delete
                                if (isSymmetric)
                                {

                                    Component comp1 = Component.Create(mainPart, comp.Template); // Sample component 2
                                    comp1.Transform(comp.Placement); // trans to 0 pos
                                    comp1.Transform(matRef.Inverse);// re position orig part
                                    comp1.Transform(matComp); // new assy poisition
                                    // The extra rotation uses the same axis and quarter-turn count
                                    // that made the fuse manifold.
                                    comp1.Transform(Matrix.CreateRotation(Line.Create(tablePosOrigin, tableDirX1), (Math.PI / 180.0) * (90 * z)));// additional transformation for sym parts
                                    //end finding position
                                }
                                else
                                {
                                    if (!isSymmetric)
                                    {
                                        MessageBox.Show("composant mal aligné! - Pièce symétrique ? ");

                                        //delete pieces
                                        bodies.Remove(body1st);
                                    }

                                }
                            }

                        }

                    }




                }

            }


            // The copied bodies that remain are deleted. Matched bodies are now represented by
            // component instances.
            foreach (DesignBody designBody in bodies)
            {
                designBody.Delete();
            }


            //Call python script for color management
            //color and color exclusion
            PythonRunner.RunPythonFile(Path.Combine(path, @"RandomColor.scscript"));

        }
        
        
    }
}
