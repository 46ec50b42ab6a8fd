using System;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>The tools with option panels: each sets its options, makes the selection its tool
    /// asks for and runs its validate command.</summary>
    public class ToolTests : AddInTest
    {
        const string Id = "SheetWorks_v25r1.";

        static Tool ActiveTool => Window.ActiveWindow.ActiveTool;

        /// <summary>The area of a ring sector whose arcs are drawn as n chords.</summary>
        static double SectorArea(double outer, double inner, double angle, int n) => n / 2.0 * (outer * outer - inner * inner) * Math.Sin(angle / n);

        [Fact]
        public void TenonTubeMultipleUnitesQtyTenonsIntoTheTubeAndCutsTheirMortisesFromThePlate()
        {
            Document doc = NewDocument();
            // a tube (radius 20 mm, wall 2 mm) standing on a 10 mm plate, both placed away from the origin
            var rings = new ITrimmedCurve[] { CurveSegment.Create(Circle.Create(Frame.World, 0.02)), CurveSegment.Create(Circle.Create(Frame.World, 0.018)) };
            Matrix at = Matrix.CreateTranslation(Vector.Create(0.2, 0.1, 0));
            Component tube = AddPart(doc.MainPart, "tube", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, rings), 0.1), at);
            Component plate = AddPart(doc.MainPart, "plate", Box(0.1, 0.1, 0.01, Vector.Create(-0.05, -0.05, -0.01)), at);
            CoordinateSystem.Create(tube.Template, "origin", Frame.World);
            CoordinateSystem.Create(plate.Template, "origin", Frame.World);
            DesignBody tubeBody = tube.Template.Bodies.First(), plateBody = plate.Template.Bodies.First();
            double tubeVolume = tubeBody.Shape.Volume, plateVolume = plateBody.Shape.Volume;

            Run(Id + "TenonTubeMultiple");
            TenonTubeMultipleQtySpinBox.Value = 4;
            TenonTubeMultipleLengthSpinBox.Value = 20;
            IDesignFace side = tube.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Cylinder c && c.Radius > 0.019);
            IDesignFace top = plate.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ);
            ActiveTool.Pick(side, Point.Create(0.18, 0.1, 0.005));
            ActiveTool.Pick(top);
            Run(Id + "TenonTubeMultipleValidate");

            // tenons: 20 mm of arc on the 20 mm radius (1 rad), mortises 0.1 mm wider (the half gap), both 10 mm deep
            double tenon = SectorArea(0.02, 0.018, 1, 3) * 0.01, mortise = SectorArea(0.02, 0.018, 0.0201 / 0.02, 3) * 0.01;
            Assert.Equal(tubeVolume + 4 * tenon, tubeBody.Shape.Volume, 12);
            Assert.Equal(plateVolume - 4 * mortise, plateBody.Shape.Volume, 12);
            Assert.Equal(4, tube.Template.Bodies.Count(b => b.Name == "tenon"));
            Assert.Equal(4, plate.Template.Bodies.Count(b => b.Name == "mortaise"));
            Assert.True(tubeBody.Shape.IsClosed && plateBody.Shape.IsClosed);
        }

        [Fact]
        public void TenonMultipleMatrixSetsItsToolWithTheCornerHoleOptionAndTheValidateButton()
        {
            NewDocument();
            Settings.Default.CBOptionPercageMortaise = true;

            Run(Id + "TenonMultipleMatrix");

            Assert.True(HoleDiameterCornerCheckBox.Command.IsChecked);
            Assert.Equal(Id + "TenonMultipleMatrixValidate", ActiveTool.ToolGuideLayout.Buttons.Single().Name);
        }

        [Fact]
        public void TenonMultipleMatrixValidateMakesQtyTenonsAndMortisesWithCornerHoles()
        {
            Document doc = NewDocument();
            // a 5 mm upright, 100 mm wide, standing on a 5 mm base plate
            Matrix at = Matrix.CreateTranslation(Vector.Create(0.3, -0.1, 0.02));
            Component upright = AddPart(doc.MainPart, "upright", Box(0.005, 0.1, 0.05), at);
            Component basePlate = AddPart(doc.MainPart, "base", Box(0.1, 0.2, 0.005, Vector.Create(-0.05, -0.05, -0.005)), at);
            CoordinateSystem.Create(upright.Template, "origin", Frame.World);
            CoordinateSystem.Create(basePlate.Template, "origin", Frame.World);
            DesignBody uprightBody = upright.Template.Bodies.First(), baseBody = basePlate.Template.Bodies.First();
            double uprightVolume = uprightBody.Shape.Volume, baseVolume = baseBody.Shape.Volume;
            Settings.Default.CBOptionPercageMortaise = true;

            Run(Id + "TenonMultipleMatrix");
            TenonMultipleQtySpinBox.Value = 3;
            IDesignFace bottom = upright.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == -Direction.DirZ);
            IDesignFace top = basePlate.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ);
            ActiveTool.Pick(bottom);
            ActiveTool.Pick(top);
            ActiveTool.ToolGuideLayout.Buttons.Single().Execute();

            // tenons 5 x 30 mm, mortises 0.2 mm wider each side, both 5 mm deep (the Height option);
            // a 2 mm hole (16 sides) at each mortise corner, three quarters of it outside the mortise
            double hole = 0.75 * 8 * 0.001 * 0.001 * Math.Sin(Math.PI / 8) * 0.005;
            Assert.Equal(uprightVolume + 3 * 0.005 * 0.03 * 0.005, uprightBody.Shape.Volume, 12);
            Assert.Equal(baseVolume - 3 * (0.0054 * 0.0304 * 0.005 + 4 * hole), baseBody.Shape.Volume, 12);
        }
    }
}
