using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>Identifying identical sheet parts and placing them again as instances of one part,
    /// and the tangent-chain check.</summary>
    public class IdentifyTests : AddInTest
    {
        static readonly Matrix Turned = Matrix.CreateTranslation(Vector.Create(0.5, 0.2, 0.1))
            * Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirZ), Math.PI / 2)
            * Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirX), 0.7);

        /// <summary>Plates a and b, the same plate (b turned and moved), and a bent plate, each its
        /// own part.</summary>
        static List<Component> Plates(bool sheetMetal = false)
        {
            Document doc = NewDocument();
            var parts = new List<Component>
            {
                AddPart(doc.MainPart, "a", Box(0.2, 0.1, 0.005)),
                AddPart(doc.MainPart, "b", Box(0.2, 0.1, 0.005), Turned),
                AddPart(doc.MainPart, "other", BentPlate(), Matrix.CreateTranslation(Vector.Create(0, 0.5, 0))),
            };
            if (sheetMetal)
                parts.ForEach(c => c.Template.ConvertToSheetMetal());
            return parts;
        }

        /// <summary>The world corners of a component's bodies.</summary>
        static List<Point> Corners(IComponent c) => c.Content.Bodies.SelectMany(b => b.Shape.Vertices.Select(v => v.Position)).ToList();

        static bool On(IComponent c, List<Point> corners) => Corners(c).Count == corners.Count && Corners(c).All(corners.Contains);

        /// <summary>Runs the command on the plates: afterwards the main part holds one component on
        /// each plate, those on a and b of one template, the other of its own. Returns them.</summary>
        static List<Component> RunOnPlates(string id, List<Component> plates, params string[] messages)
        {
            Part main = plates[0].Parent;
            var corners = plates.Select(Corners).ToList();

            Assert.Equal(messages, Answering(() => Run(id)));

            var placed = corners.Select(p => main.Components.Single(c => On(c, p))).ToList();
            Assert.Equal(3, main.Components.Count);
            Assert.Same(placed[0].Template, placed[1].Template);
            Assert.NotSame(placed[0].Template, placed[2].Template);
            return placed;
        }

        [Theory]
        [InlineData("EvleNia.IdentifyC")]
        [InlineData("SheetWorks_v25r1.IdentifySameSheetMetalComp")]
        public void IdentifyCPlacesIdenticalBodiesAsComponentsOfOnePart(string id)
        {
            List<Component> placed = RunOnPlates(id, Plates(), " Attention : Cette fonction supprime la structure afin de récupérer des corps");

            Assert.Equal(new[] { "a", "a", "other" }, placed.Select(c => c.Template.Name));
        }

        [Fact]
        public void IdentifyCPlacesThreeIdenticalBentPartsOnceEach()
        {
            Document doc = NewDocument();
            var corners = new[] { Matrix.Identity, Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirY), Math.PI / 2),
                Matrix.CreateTranslation(Vector.Create(0, 0.5, 0)) }
                .Select((m, i) => Corners(AddPart(doc.MainPart, "L" + (i + 1), BentPlate(), m))).ToList();

            Answering(() => Run("EvleNia.IdentifyC"));

            Assert.Equal(3, doc.MainPart.Components.Count);
            Assert.Single(doc.MainPart.Components.Select(c => c.Template).Distinct());
            Assert.All(corners, p => Assert.Single(doc.MainPart.Components, c => On(c, p)));
        }

        [Fact]
        public void IdentifyCPlacesABodyLyingInTheMainPartWithTheComponentsBodies()
        {
            List<Component> plates = Plates();
            Part main = plates[0].Parent;
            Body loose = Box(0.2, 0.1, 0.005);
            loose.Transform(Matrix.CreateTranslation(Vector.Create(0, -0.5, 0)));
            List<Point> spot = loose.Vertices.Select(v => v.Position).ToList();
            DesignBody.Create(main, "loose", loose);

            Answering(() => Run("EvleNia.IdentifyC"));

            Assert.Equal(4, main.Components.Count);
            Assert.Same(main.Components.First().Template, main.Components.Single(c => On(c, spot)).Template);
        }

        [Fact]
        public void IdentifySameSheetMetalCompPlacementReplacesTheCopyAndCountsQty()
        {
            List<Component> plates = Plates(true);
            DesignBody.Create(plates[0].Parent, "loose", Box(0.05, 0.05, 0.05));

            List<Component> placed = RunOnPlates("SheetWorks_v25r1.IdentifySameSheetMetalCompPlacement", plates);

            Assert.Same(plates[0], placed[0]);
            Assert.Equal(new[] { "2", "2", "1" }, placed.Select(c => c.Template.CustomProperties["Qty"].Value.ToString()));
        }

        /// <summary>The same plate lying elsewhere in its own part is placed as an instance of the
        /// first; parts whose longest edge is a circle keep their components.</summary>
        [Fact]
        public void IdentifySameSheetMetalCompPlacementPlacesAPlateLyingElsewhereAndKeepsTheDiscs()
        {
            Document doc = NewDocument();
            Body Disc() => Body.ExtrudeProfile(new Profile(Plane.PlaneXY, new ITrimmedCurve[] { CurveSegment.Create(Circle.Create(Frame.World, 0.05)) }), 0.005);
            var parts = new List<Component>
            {
                AddPart(doc.MainPart, "a", Box(0.2, 0.1, 0.005)),
                AddPart(doc.MainPart, "b", Box(0.2, 0.1, 0.005, Vector.Create(0.5, 0, 0))),
                AddPart(doc.MainPart, "c", Disc()),
                AddPart(doc.MainPart, "d", Disc(), Matrix.CreateTranslation(Vector.Create(0, 0.5, 0))),
            };
            parts.ForEach(c => c.Template.ConvertToSheetMetal());
            List<Point> spot = Corners(parts[1]);

            Assert.Empty(Answering(() => Run("SheetWorks_v25r1.IdentifySameSheetMetalCompPlacement")));

            Assert.Equal(new[] { parts[0], parts[2], parts[3] }, doc.MainPart.Components.Take(3));
            Assert.Same(parts[0].Template, doc.MainPart.Components.Last().Template);
            Assert.True(On(doc.MainPart.Components.Last(), spot));
            Assert.Equal(Vector.Create(0, 0.5, 0), parts[3].Placement.Translation);
            Assert.Equal(new[] { "2", "1", "1" }, parts.Where(c => c != parts[1]).Select(c => c.Template.CustomProperties["Qty"].Value.ToString()));
        }

        [Theory]
        [InlineData("SheetWorks_v25r1.TransformMapAllv4")]
        [InlineData("SheetWorks_v25r1.TransformMapAllFramePointsPositionTest")]
        public void TransformMapAllv4ReplacesTheCopyByAnInstanceOfTheFirst(string id)
        {
            List<Component> plates = Plates();
            DesignBody loose = DesignBody.Create(plates[0].Parent, "loose", Box(0.05, 0.05, 0.05));

            List<Component> placed = RunOnPlates(id, plates);

            Assert.Same(plates[0], placed[0]);
            Assert.Same(plates[2], placed[2]);
            Assert.False(loose.IsDeleted);
        }

        /// <summary>The first part placed by its component, the copy's bent plate turned and moved
        /// in its own part: principal frames and the turn that makes them meet place the instance.</summary>
        [Fact]
        public void TransformMapAllv4PlacesThePlacedFirstPartOnACopyTurnedInItsPart()
        {
            Document doc = NewDocument();
            Body turned = BentPlate();
            turned.Transform(Turned);
            Component first = AddPart(doc.MainPart, "first", BentPlate(), Matrix.CreateTranslation(Vector.Create(0, 0, 1)));
            List<Point> spot = Corners(AddPart(doc.MainPart, "copy", turned));

            Run("SheetWorks_v25r1.TransformMapAllv4");

            Assert.Equal(new[] { first.Template, first.Template }, doc.MainPart.Components.Select(c => c.Template));
            Assert.True(On(doc.MainPart.Components.Last(), spot));
        }

        [Fact]
        public void TestTangentCountsTheLargestFaceThenItsTangentChain()
        {
            List<Component> plates = Plates();
            IDesignFace flange = ((IComponent)plates[2]).Content.Bodies.Single().Faces.OrderByDescending(f => f.Area).First();
            Select(flange);

            Assert.Equal(new[] { "1", "3" }, Answering(() => Run("SheetWorks_v25r1.test_tangent")));
        }
    }
}
