/*
 * Names and tags each single-body profile component on the "tube" layer of the active part. Its
 * body is measured in a frame that runs along the profile. One rename method per profile family
 * then writes the component's template name and its "Longueur" property, and Angle or AngleAll
 * writes the end-cut angles "Angle1" and "Angle2". Sizes pass between the methods as millimetre
 * strings made by ToString and read back by double.Parse, both in the current culture. For each
 * component the rename step runs before the angle step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Cryptlex;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Data.SQLite;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;

namespace SpaceClaim.Api.V22.Examples
{
    internal partial class ClassifyScriptWeldmentCapsule : CommandCapsule
    {
        /// <summary>
        /// Names each profile part of the active part after its section and length, and writes
        /// its length ("Longueur") and end-cut angles ("Angle1", "Angle2"). Profile parts are the
        /// one-body components whose body lies on the "tube" layer, where ClassifyScriptSheet puts
        /// them; its "ProfilName" tells the section. The profile is measured in a frame whose Y
        /// runs along it (a round tube's axis, else the longest edge) and whose X crosses the
        /// largest face, as ClassifyScriptSheet measures it.
        /// </summary>
        static void NomenclaturePartWeldmentC()
        {
            // Walks every component below the active part at any depth, so profiles inside
            // sub-assemblies are named too.
            foreach (IComponent comp in Window.ActiveWindow.ActiveContext.ActivePart.GetDescendants<IComponent>())
            {
                ICollection<IDesignBody> bodies = comp.Content.Bodies;
                // Components with no body, several bodies or a body on another layer are left
                // untouched.
                if (bodies.Count != 1 || bodies.First().Master.Layer.Name != "tube")
                    continue;
                IDesignBody body = bodies.First();
                // Ties on area go to the first face in enumeration order, since OrderByDescending
                // keeps the original order of equal keys.
                IDesignFace maxface = body.Faces.OrderByDescending(f => f.Area).First();
                // For parts that are not round, the longest edge gives the profile direction when
                // it is a straight line.
                IDesignEdge maxedge = body.Edges.OrderByDescending(e => e.Shape.Length).First();
                Cylinder round = maxface.Shape.Geometry as Cylinder;
                // A plane's normal is the same at every point, so evaluating at the parameter
                // origin is enough; for a cylinder this gives one radial direction, replaced just
                // below.
                Direction across = maxface.Shape.Geometry.Evaluate(PointUV.Origin).Normal;
                // Uses the axis for a round tube, the longest edge if it is a line, and otherwise
                // any direction perpendicular to the largest face, so the frame can always be
                // built.
                Direction along = round != null ? round.Axis.Direction : maxedge.Shape.Geometry is Line line ? line.Direction : across.ArbitraryPerpendicular;
                // For a round section any direction perpendicular to the axis serves as X.
                if (round != null)
                    across = along.ArbitraryPerpendicular;
                // X crosses the largest face and Y runs along the profile. The origin does not
                // matter because only the box size is used.
                Frame frame = Frame.Create(Point.Origin, across, along);
                // The inverse of the frame mapping carries world coordinates into the frame, so
                // the box sizes are measured along the frame's X, Y and Z rather than the world
                // axes.
                Box box = body.Shape.GetBoundingBox(Matrix.CreateMapping(frame).Inverse);
                // sizes in mm: the length, the larger and the smaller side of the section, the wall
                // (the nearest face parallel to the largest one)
                string lg = (box.Size.Y * 1000).ToString();
                // Example: a box of 0.06 x 1.2 x 0.04 m in X, Y, Z gives lg "1200", bb0 "60" and
                // bb1 "40", whichever of X and Z is larger.
                string bb0 = (Math.Max(box.Size.X, box.Size.Z) * 1000).ToString();
                string bb1 = (Math.Min(box.Size.X, box.Size.Z) * 1000).ToString();
                // Takes every planar face parallel to the largest face and measures its distance
                // to it. Zero distances are dropped and the smallest remaining one is the wall.
                // Example: an inner face 0.003 m from the outer face gives "3". With no such face
                // the result is "0".
                string d0 = (body.Faces.Where(f => f != maxface && f.Shape.Geometry is Plane p && p.Normal.IsParallel(across))
                    .Select(f => f.Shape.GetClosestSeparation(maxface.Shape).Distance).Where(d => d > 0).DefaultIfEmpty(0).Min() * 1000).ToString();
                // A missing ProfilName gives an empty string, which matches none of the named
                // families below.
                string profil = comp.Content.Master.CustomProperties.ContainsKey("ProfilName") ? comp.Content.Master.CustomProperties["ProfilName"].Value.ToString() : "";
                // Only the leading letters are kept, upper-cased: "HEA200" gives "HEA", and "Tube
                // carré" gives "TUBE".
                string family = new string(profil.TakeWhile(char.IsLetter).ToArray()).ToUpper();
                // Diameters in mm of the cylinders that run along the profile, largest first. The
                // list is empty unless the largest face is a cylinder. Example: radii 0.020 and
                // 0.017 m give 40 and 34.
                double[] diameters = body.Faces.Select(f => f.Shape.Geometry).OfType<Cylinder>().Where(c => round != null && c.Axis.Direction.IsParallel(along))
                    .Select(c => c.Radius * 2000).Distinct().OrderByDescending(d => d).ToArray();
                // Two or more diameters mean the outer and inner walls of a hollow round tube. A
                // solid bar with a single diameter falls through to the name tests below. Example:
                // 40 and 34 give a wall of (40 - 34) / 2 = 3.
                if (diameters.Length >= 2)
                {
                    // The length is rounded here because RenameRond uses the string as given.
                    RenameRond(comp, Resources.RenameTubeRondText, diameters[0], (diameters[0] - diameters[1]) / 2, Math.Round(box.Size.Y * 1000).ToString(), body);
                    // Round tubes use AngleAll, which finds the end faces next to the outer
                    // cylinder instead of counting edges.
                    AngleAll(comp, bb0, bb1, body.Faces.Count, body, frame, maxface, maxedge);
                }
                else if (profil.StartsWith("Tube carré") || profil.StartsWith("Tube rectangle"))
                {
                    // The resource text chosen here is also what Angle compares against, so the
                    // same name must reach both calls.
                    string name = profil.StartsWith("Tube carré") ? Resources.RenameTubeCarreText : Resources.RenameTubeRectangleText;
                    Rename(comp, name, bb0, bb1, d0, lg, body);
                    Angle(comp, name, body.Faces.Count, body, frame);
                }
                else if (new[] { "HEA", "HEB", "IPE", "IPN", "UPN", "UPE" }.Contains(family))
                {
                    // The text after the family letters is the size: "HEA200" passes "200", and
                    // RenameHI parses it as a number. Angle receives only the family, and "UPE"
                    // matches none of its cases, so for UPE both angles are written as 0.
                    RenameHI(comp, family, profil.Substring(family.Length), lg, body);
                    Angle(comp, family, body.Faces.Count, body, frame);
                }
                else if (profil.StartsWith("Cornière"))
                {
                    // Angle receives the full ProfilName and measures only when it is exactly
                    // "Cornière rectangle" or "Cornière carré"; any other text gets 0 for both
                    // angles.
                    RenameCorniere(comp, profil, bb0, bb1, d0, lg, body);
                    Angle(comp, profil, body.Faces.Count, body, frame);
                }
                else
                {
                    // Every other profile keeps its current name plus a length suffix and gets its
                    // angles from AngleAll.
                    RenameOther(comp, lg);
                    AngleAll(comp, bb0, bb1, body.Faces.Count, body, frame, maxface, maxedge);
                }
            }
        }

        static void RenameOther(IComponent mycomp, string lg) // Autre
        {
            Window window = Window.ActiveWindow;
            // Each helper stops here when no window is active, leaving the name and the properties
            // unchanged.
            if (window == null) return;
            string lv = Math.Round(double.Parse(lg)).ToString();
            // Appends to whatever name is already there, so a name N with length 1200.4 becomes
            // "N-L1200", and each further run adds another suffix.
            mycomp.Master.Template.Name = mycomp.Master.Template.Name + "-L" + lv;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lv; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lv); //if not it creates a new pair (key, value)
            }
        }
        /// <summary>
        /// Replaces the whole name with
        /// "&lt;name&gt;_&lt;larger&gt;x&lt;smaller&gt;x&lt;wall&gt;-L&lt;length&gt;". Sides and
        /// length are rounded to whole mm and the wall to 0.1 mm. Example: 60.2, 39.8, 3.04 and
        /// 1200.4 give "&lt;name&gt;_60x40x3-L1200".
        /// </summary>
        static void Rename(IComponent mycomp, string profilName, string bb0, string bb1, string d0, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string b0v = Math.Round(double.Parse(bb0)).ToString();
            string b1v = Math.Round(double.Parse(bb1)).ToString();
            string dv = Math.Round(double.Parse(d0), 1).ToString();
            string lv = Math.Round(double.Parse(lg)).ToString();
            mycomp.Master.Template.Name = profilName + "_" + b0v + "x" + b1v + "x" + dv + "-L" + lv;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lv; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lv); //if not it creates a new pair (key, value)
            }
        }
        static void RenameHI(IComponent mycomp, string profilName, string bb0, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string currentlanguagepath;
            string unitdoc = "C:\\ProgramData\\SpaceClaim\\AddIns\\QuasaTro\\";

            string dataversion = "Weldments_v24r1";
            currentlanguagepath = unitdoc + dataversion + "\\zh-Hans\\";

            // bb0 here is the size text taken from the ProfilName, not a measured side, so it must
            // parse as a number.
            string b0v = Math.Round(double.Parse(bb0)).ToString();
            string lv = Math.Round(double.Parse(lg)).ToString();
            // Family and size are joined with no separator: "HEA", "200" and 1200.4 give
            // "HEA200-L1200".
            mycomp.Master.Template.Name = profilName + b0v + "-L" + lv;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lv; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lv); //if not it creates a new pair (key, value)
            }
        }





        static void RenameRond(IComponent mycomp, string profilName, double dia1, double ep, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;

            // Both values are already in mm. The diameter is rounded to whole mm and the wall to
            // 0.1 mm, so 40.0, 3.0 and "1200" give "<name>_40x3-L1200".
            dia1 = Math.Round(dia1);
            ep = Math.Round(ep, 1);

            string lv = lg;
            mycomp.Master.Template.Name = profilName + "_" + dia1.ToString() + "x" + ep.ToString() + "-L" + lv;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lv; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lv); //if not it creates a new pair (key, value)
            }
        }

        static void RenameCorniere(IComponent mycomp, string profilName, string bb0, string bb1, string d0, string lg, IDesignBody mybody)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            string b0v = Math.Round(double.Parse(bb0)).ToString();
            string b1v = Math.Round(double.Parse(bb1)).ToString();
            // The thickness is rounded to whole mm here, unlike Rename, which keeps one decimal.
            string d = Math.Round(double.Parse(d0)).ToString();
            string lv = Math.Round(double.Parse(lg)).ToString();
            // The full ProfilName leads the name: sides 60 and 40, thickness 5 and length 1200
            // give "<ProfilName>_60x40x5-L1200".
            mycomp.Master.Template.Name = profilName + "_" + b0v + "x" + b1v + "x" + d + "-L" + lv;
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Longueur"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Longueur"].Value = lv; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Longueur", lv); //if not it creates a new pair (key, value)
            }
        }

        /// <summary>
        /// Finds the profile's two end faces as the planar faces with an edge count fixed per
        /// family. It then turns each end normal into a cut angle against the frame's Y axis. Only
        /// names that match one of the branches below are measured. For any other name, or when the
        /// matching faces are not exactly two, both angles stay 0.
        /// </summary>
        static void Angle(IComponent mycomp, string profilName, int nballfaces, IDesignBody mybody, Frame maframe)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            List<IDesignFace> myonecurvesurface = new List<IDesignFace>();
            List<IDesignFace> mycurvesurfaces = new List<IDesignFace>();
            List<double> mycurvesurfacesarea = new List<double>();
            List<double> mycurvesurfacesangle = new List<double>();
            double theangle1 = 0;
            double theangle2 = 0;
            double myangle1 = 0;
            double myangle2 = 0;

            // Square and rectangular tubes: an end face is a planar face with 16 edges.
            if (profilName == Properties.Resources.RenameTubeCarreText || profilName == Properties.Resources.RenameTubeRectangleText)
            {
                Dictionary<IDesignFace, double> myfaces = new Dictionary<IDesignFace, double>();
                List<IDesignFace> thebody = new List<IDesignFace>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;

                    myfaces.Add(face, face.Shape.Area);
                    mycurvesurfaces.Add(face);
                    if (mything == 16)
                    {
                        myonecurvesurface.Add(face);
                    }
                }
                // Exactly two matches are needed; none, one or more than two leave both angles at
                // 0.
                if (myonecurvesurface.Count == 2)
                {
                    // A plane's normal does not vary, so evaluating at the parameter origin gives
                    // the face's normal.
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;
                    // The result is treated as radians and turned into degrees with 180 * a / π.
                    // Subtracting 90 and taking the absolute value gives the angle between the end
                    // face and the axis, from 0 to 90. Example: a normal along Y gives 0, so |0 -
                    // 90| = 90 for a square cut; a normal at π/4 gives |45 - 90| = 45 for a mitre;
                    // a normal against Y gives π and also 90.
                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    // A NaN result is recorded as a square cut of 90.
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    // The second end face is measured the same way.
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }
            // HEA, HEB and IPE use the same 16-edge test as the tubes.
            if (profilName == "HEA" | profilName == "HEB" | profilName == "IPE")
            {

                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;
                    if (mything == 16)
                    {
                        myonecurvesurface.Add(face);
                    }

                }
                if (myonecurvesurface.Count == 2)
                {
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;

                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }
            // UPN end faces are planar faces with 12 edges.
            if (profilName == "UPN")
            {

                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;
                    if (mything == 12)
                    {
                        myonecurvesurface.Add(face);
                    }
                }
                if (myonecurvesurface.Count == 2)
                {
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;

                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }
            // IPN end faces are planar faces with 20 edges.
            if (profilName == "IPN")
            {
                Dictionary<IDesignFace, double> myfaces = new Dictionary<IDesignFace, double>();
                List<IDesignFace> thebody = new List<IDesignFace>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;

                    myfaces.Add(face, face.Shape.Area);
                    mycurvesurfaces.Add(face);
                    if (mything == 20)
                    {
                        myonecurvesurface.Add(face);
                    }
                }
                if (myonecurvesurface.Count == 2)
                {
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;
                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }
            // Angle sections accept faces with 7 or 9 edges, and the name must equal this text
            // exactly.
            if (profilName == "Cornière rectangle")
            {
                Dictionary<IDesignFace, double> myfaces = new Dictionary<IDesignFace, double>();
                List<IDesignFace> thebody = new List<IDesignFace>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;

                    myfaces.Add(face, face.Shape.Area);
                    mycurvesurfaces.Add(face);
                    if (mything == 7 | mything == 9)
                    {
                        myonecurvesurface.Add(face);
                    }
                }
                if (myonecurvesurface.Count == 2)
                {
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;
                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }

            // The square variant uses the same 7-or-9 edge test.
            if (profilName == "Cornière carré")
            {
                Dictionary<IDesignFace, double> myfaces = new Dictionary<IDesignFace, double>();
                List<IDesignFace> thebody = new List<IDesignFace>();
                foreach (IDesignFace face in mybody.Faces)
                {
                    Type myType1 = face.Shape.Geometry.GetType();
                    if (myType1.Name != "Plane") continue;
                    double mything = face.Edges.Count;

                    myfaces.Add(face, face.Shape.Area);
                    mycurvesurfaces.Add(face);
                    if (mything == 7 | mything == 9)
                    {
                        myonecurvesurface.Add(face);
                    }
                }
                if (myonecurvesurface.Count == 2)
                {
                    SurfaceEvaluation thesurface0 = myonecurvesurface[0].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                    SurfaceEvaluation thesurface1 = myonecurvesurface[1].Shape.Geometry.Evaluate(PointUV.Zero);
                    Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;

                    theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                    if (theangle1.ToString() == "NaN")
                    {
                        myangle1 = 90;
                    }
                    else
                    {
                        myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);
                    }
                    theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                    if (theangle2.ToString() == "NaN")
                    {
                        myangle2 = 90;
                    }
                    else
                    {
                        myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                    }
                }
                else
                {
                    myangle1 = 0;
                    myangle2 = 0;
                }
            }

            // Both angles are rounded to whole degrees, so 44.6 becomes "45". Which end is Angle1
            // follows the order in which the faces were enumerated, not a fixed end of the part.
            string myangle1v = Math.Round(myangle1).ToString();
            string myangle2v = Math.Round(myangle2).ToString();
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle1"))
            {   //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Angle1"].Value = myangle1v; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle1", myangle1v); //if not it creates a new pair (key, value)
            }
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle2"))
            {   //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Angle2"].Value = myangle2v; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle2", myangle2v); //if not it creates a new pair (key, value)
            }
        }
        /// <summary>
        /// Takes as end faces the planar faces that touch the largest face, and measures them the
        /// same way Angle does. This fits a round tube, whose largest face is the outer cylinder
        /// bounded by its two ends. When the largest face has any other number of planar
        /// neighbours, both angles are written as 0.
        /// </summary>
        static void AngleAll(IComponent mycomp, string bb0, string bb1, int nballfaces, IDesignBody mybody, Frame maframe, IDesignFace maxface, IDesignEdge maxedge)
        {
            Window window = Window.ActiveWindow;
            if (window == null) return;
            List<IDesignFace> myonecurvesurface = new List<IDesignFace>();
            List<IDesignFace> mycurvesurfaces = new List<IDesignFace>();
            List<double> mycurvesurfacesarea = new List<double>();
            List<double> mycurvesurfacesangle = new List<double>();
            List<double> myangle = new List<double>();
            List<IDesignFace> myadjfaces = new List<IDesignFace>();
            double theangle1 = 0;
            double theangle2 = 0;
            double myangle1 = 0;
            double myangle2 = 0;

            // Keeps only the neighbours whose geometry text is the full Plane type name; other
            // surface kinds are skipped.
            foreach (IDesignFace face in maxface.AdjacentFaces)
            {
                if (face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Plane") continue;
                myadjfaces.Add(face);
            }
            if (myadjfaces.Count == 2)
            {
                SurfaceEvaluation thesurface0 = myadjfaces[0].Shape.Geometry.Evaluate(PointUV.Zero);
                Direction mydirection0 = thesurface0.Normal.UnitVector.Direction;
                SurfaceEvaluation thesurface1 = myadjfaces[1].Shape.Geometry.Evaluate(PointUV.Zero);
                Direction mydirection1 = thesurface1.Normal.UnitVector.Direction;

                // Example: a mitred end whose normal lies π/3 from Y gives |60 - 90| = 30.
                theangle1 = AddInHelper.AngleBetween(maframe.DirY, mydirection0);
                if (theangle1.ToString() == "NaN")
                {
                    myangle1 = 90;
                }
                else
                {
                    myangle1 = Math.Abs(180 * theangle1 / Math.PI - 90);

                }
                theangle2 = AddInHelper.AngleBetween(maframe.DirY, mydirection1);
                if (theangle2.ToString() == "NaN")
                {
                    myangle2 = 90;
                }
                else
                {
                    myangle2 = Math.Abs(180 * theangle2 / Math.PI - 90);
                }
            }
            else
            {
                // Any other count of planar neighbours, such as the several sides of a flat bar,
                // gives 0 for both angles.
                myangle1 = 0;
                myangle2 = 0;
            }

            // The angles are rounded to whole degrees. Angle1 and Angle2 follow the enumeration
            // order of the neighbouring faces.
            string myangle1v = Math.Round(myangle1).ToString();
            string myangle2v = Math.Round(myangle2).ToString();
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle1"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Angle1"].Value = myangle1v; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle1", myangle1v); //if not it creates a new pair (key, value)
            }
            if (mycomp.Content.Master.CustomProperties.ContainsKey("Angle2"))
            {  //test if the custom property alreadey exists
                mycomp.Content.Master.CustomProperties["Angle2"].Value = myangle2v; //if yes it overwrites the current pair (key,value)
            }
            else
            {
                CustomPartProperty.Create(mycomp.Content.Master, "Angle2", myangle2v); //if not it creates a new pair (key, value)
            }
        }
    }
}
