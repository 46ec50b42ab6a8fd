/*
 * Tests the add-in's layer, colour, selection, clean-up, window and check commands against
 * documents built inside each test. Each test builds parts with AddPart and Box, may select
 * occurrences with Select, runs one command by its id with Run, and then asserts on the templates
 * behind the occurrences. Tests that open dialogs run the command through Answering with the reply
 * to give, and compare the returned messages with the expected resource texts. TwoChangedDocuments
 * and SheetMetalPart prepare the shared starting states that several tests need.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using Xunit;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace Tests
{
    public class LayerWindowTests : AddInTest
    {
        /// <summary>
        /// A tool that only sets the solid interaction mode, so a non-default tool is active before
        /// the command runs.
        /// </summary>
        class PlainTool : Tool
        {
            public PlainTool() : base(InteractionMode.Solid) { }
        }

        /// <summary>
        /// Returns the first body of the component's content, the occurrence seen from the main
        /// part, which is what the tests select; results are checked on the template master via
        /// c.Template.Bodies.
        /// </summary>
        static IDesignBody BodyOf(Component c) => c.Content.Bodies.First();

        /// <summary>A sheet-metal part in a component, unfolded: its flat pattern sits in a
        /// component under it.</summary>
        static Component SheetMetalPart(Document doc, string name)
        {
            // A 0.1 x 0.05 x 0.002 box, thin enough to be a plate once converted.
            Component c = AddPart(doc.MainPart, name, Box(0.1, 0.05, 0.002));
            c.Template.ConvertToSheetMetal();
            DesignBody body = c.Template.Bodies.First();
            // The largest face is chosen to unfold from: on this box the two 0.1 x 0.05 faces
            // (0.005 m²) beat the side faces (0.0002 and 0.0001 m²).
            c.Template.SheetMetal.Unfold(body.Faces.OrderByDescending(f => f.Area).First());
            return c;
        }

        [Fact]
        public void MoveToLayerTubeMovesTheBodiesOfTheSelectionAndTagsTheirParts()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.02, 0.02));
            Component b = AddPart(doc.MainPart, "b", Box(0.2, 0.02, 0.02), Matrix.CreateTranslation(Vector.Create(0, 0.1, 0)));
            Component other = AddPart(doc.MainPart, "other", Box(0.1, 0.1, 0.002));
            // A body colour is set so the test can check that the command clears it.
            a.Template.Bodies.First().SetColor(null, Color.Red);
            // For a, only a face is selected while b's whole body is, so a face selection must
            // still move the body of its part.
            Select(BodyOf(a).Faces.First(), BodyOf(b));

            Run("SheetWorks_v25r1.MoveToLayerTube");

            Layer tube = doc.GetLayer("tube");
            Assert.Equal(Settings.Default.CB_color_tubeText, tube.Color);
            foreach (Component c in new[] { a, b })
            {
                Assert.Same(tube, c.Template.Bodies.First().Layer);
                Assert.Null(c.Template.Bodies.First().GetColor(null));
                Assert.Equal("tube", c.Template.CustomProperties["classification"].Value);
            }
            // The unselected part must stay on the default layer.
            Assert.Equal("Layer0", other.Template.Bodies.First().Layer.Name);
        }

        [Fact]
        public void MoveToLayerSheetMetalMovesTheSelectedBodiesToTheSheetLayer()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002));
            Component b = AddPart(doc.MainPart, "b", Box(0.1, 0.05, 0.002));
            // An existing classification of "tube" must be overwritten with "sheet", not kept.
            CustomPartProperty.Create(a.Template, "classification", "tube");
            a.Template.Bodies.First().SetColor(null, Color.Red);
            // Only an edge is selected, so the command has to reach its body through the edge.
            Select(BodyOf(a).Edges.First());

            Run("SheetWorks_v25r1.MoveToLayerSheetMetal");

            DesignBody body = a.Template.Bodies.First();
            Assert.Equal("sheet", body.Layer.Name);
            Assert.Equal(Settings.Default.CB_color_sheetText, body.Layer.Color);
            Assert.Null(body.GetColor(null));
            Assert.Equal("sheet", a.Template.CustomProperties["classification"].Value);
            Assert.Equal("Layer0", b.Template.Bodies.First().Layer.Name);
        }

        [Fact]
        public void MoveToLayerDiversMovesTheSelectedBodiesToTheDiversLayer()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.01, 0.01, 0.01));
            Select(BodyOf(a));

            Run("SheetWorks_v25r1.MoveToLayerDivers");

            DesignBody body = a.Template.Bodies.First();
            Assert.Equal("divers", body.Layer.Name);
            Assert.Equal(Color.FromArgb(255, 175, 143, 175), body.Layer.Color);
            Assert.Equal("divers", a.Template.CustomProperties["classification"].Value);
        }

        [Fact]
        public void MoveToMarquageLayerPutsTheSelectedCurvesOnTheExistingMarkingLayer()
        {
            Document doc = NewDocument();
            // The marking layer exists beforehand, so the command must reuse it; the last
            // assertion checks that no second layer with the same name, in any case, was created.
            Layer marking = Layer.Create(doc, "marquage", Color.Green);
            DesignCurve curve = DesignCurve.Create(doc.MainPart, CurveSegment.Create(Point.Origin, Point.Create(0.1, 0, 0)));
            // This curve is left unselected and must stay on the default layer.
            DesignCurve left = DesignCurve.Create(doc.MainPart, CurveSegment.Create(Point.Origin, Point.Create(0, 0.1, 0)));
            curve.SetColor(null, Color.Red);
            Select(curve);

            Run("SheetWorks_v25r1.MoveToMarquageLayer");

            Assert.Same(marking, curve.Layer);
            Assert.Null(curve.GetColor(null));
            Assert.Equal("Layer0", left.Layer.Name);
            Assert.Single(doc.Layers, l => l.Name.ToLower() == "marquage");
        }

        [Fact]
        public void SuppressColorClearsEveryFaceColour()
        {
            Document doc = NewDocument();
            // One body sits directly in the main part and one inside a component's template, so
            // both places must be cleared.
            DesignBody loose = DesignBody.Create(doc.MainPart, "loose", Box(0.1, 0.1, 0.002));
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002));
            loose.Faces.First().SetColor(null, Color.Blue);
            c.Template.Bodies.First().Faces.Last().SetColor(null, Color.Blue);

            Run("SheetWorks_v25r1.SuppressColor");

            Assert.All(loose.Faces.Concat(c.Template.Bodies.First().Faces), f => Assert.Null(f.GetColor(null)));
        }

        [Fact]
        public void AddColorEdgesMakesTheMainPartBodiesBlue()
        {
            Document doc = NewDocument();
            DesignBody loose = DesignBody.Create(doc.MainPart, "loose", Box(0.1, 0.1, 0.002));
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002));

            Run("SheetWorks_v25r1.AddColorEdges");

            // Only the body owned directly by the main part turns blue; the body inside the
            // component's template stays without a colour.
            Assert.Equal(Color.Blue, loose.GetColor(null));
            Assert.Null(c.Template.Bodies.First().GetColor(null));
        }

        [Fact]
        public void TopSurfaceLeavesTheSelectedFaceAsTheOnlyBlueFace()
        {
            Document doc = NewDocument();
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002));
            DesignBody body = c.Template.Bodies.First();
            // Another face is made blue first, so the command must clear it unless it is the
            // selected one.
            body.Faces.First().SetColor(null, Color.Blue);
            // Sorting by descending area and taking the last gives the smallest face: on this box
            // a 0.05 x 0.002 side of 0.0001 m².
            IDesignFace top = BodyOf(c).Faces.OrderByDescending(f => f.Area).Last();
            Select(top);

            Run("SheetWorks_v25r1.TopSurface");

            // The occurrence face's Master is compared because body is the template body; exactly
            // that face is blue.
            Assert.Equal(new[] { top.Master }, body.Faces.Where(f => f.GetColor(null) == Color.Blue));
            // No other face may keep any colour.
            Assert.Single(body.Faces, f => f.GetColor(null) != null);
        }

        [Fact]
        public void SelectSheetAndSelectUnfoldSelectTheFoldedAndTheFlatComponents()
        {
            Document doc = NewDocument();
            Component folded = SheetMetalPart(doc, "plate");
            // A plain block that is not sheet metal, which the selection must skip.
            AddPart(doc.MainPart, "block", Box(0.05, 0.05, 0.05));

            Run("SheetWorks_v25r1.SelectSheet");
            // Master maps each selected occurrence back to its component, so exactly the folded
            // component is selected.
            Assert.Equal(new[] { folded }, Window.ActiveWindow.ActiveContext.Selection.Select(o => o.Master));

            Run("SheetWorks_v25r1.SelectUnfold");
            // The flat pattern lives in a component under the folded one, and
            // FlatPattern.FoldedPart must point back to the folded template.
            IComponent flat = Assert.Single(Window.ActiveWindow.ActiveContext.Selection.Cast<IComponent>());
            Assert.Equal(PartType.FlatPattern, flat.Content.Master.Type);
            Assert.Same(folded.Template, flat.Content.Master.FlatPattern.FoldedPart);
        }

        [Fact]
        public void SuppressUnfoldDeletesTheFlatPatternsAndKeepsTheFoldedParts()
        {
            Document doc = NewDocument();
            Component folded = SheetMetalPart(doc, "plate");
            Component other = SheetMetalPart(doc, "bracket");

            Run("SheetWorks_v25r1.SuppressUnfold");

            // Both folded components stay, in their order.
            Assert.Equal(new[] { folded, other }, doc.MainPart.Components);
            // The flat pattern components under each folded template are gone.
            Assert.Empty(folded.Template.Components);
            Assert.Empty(other.Template.Components);
            Assert.Equal(PartType.SheetMetal, folded.Template.Type);
        }

        [Fact]
        public void SuppressSurfaceDeletesTheSelectedBodies()
        {
            Document doc = NewDocument();
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002));
            // A second body shifted 0.01 m up in z, so it does not overlap the first; it is not
            // selected and must survive.
            DesignBody kept = DesignBody.Create(c.Template, "kept", Box(0.1, 0.05, 0.002, Vector.Create(0, 0, 0.01)));
            // The component itself is selected as well, yet the command must only delete bodies
            // and leave the component.
            Select(BodyOf(c), c);

            Run("SheetWorks_v25r1.SuppressSurface");

            Assert.Equal(new[] { kept }, c.Template.Bodies);
            Assert.False(c.IsDeleted);
        }

        [Fact]
        public void SuppressMultiBodyCompDeletesTheSelectedComponents()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002));
            Component b = AddPart(doc.MainPart, "b", Box(0.1, 0.05, 0.002));
            // For b only a body is selected, so b and its single body must remain.
            Select(a, BodyOf(b));

            Run("SheetWorks_v25r1.SuppressMultiBodyComp");

            Assert.Equal(new[] { b }, doc.MainPart.Components);
            Assert.Single(b.Template.Bodies);
        }

        [Fact]
        public void DeleteCustomPropertiesRemovesTheAddInPropertiesFromTheParts()
        {
            Document doc = NewDocument();
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002));
            // Six properties are created; every one except "Reference" must be removed.
            foreach (string name in new[] { "done", "Qty", "classification", "perimeter", "BoundingBox", "Reference" })
                CustomPartProperty.Create(c.Template, name, "x");

            Run("SheetWorks_v25r1.DeleteCustomProperties");

            Assert.Equal(new[] { "Reference" }, c.Template.CustomProperties.Keys);
        }

        [Fact]
        public void MarquageEdgeCopiesTheSelectedEdgesAsCurvesOnTheMarkingLayer()
        {
            Document doc = NewDocument();
            // The 1 m translation along x makes the occurrence edge differ from the template edge,
            // so the asserted points tie the curve to the edge as seen from the main part.
            Component c = AddPart(doc.MainPart, "p", Box(0.1, 0.05, 0.002), Matrix.CreateTranslation(Vector.Create(1, 0, 0)));
            IDesignEdge edge = BodyOf(c).Edges.First();
            Select(edge);

            Run("SheetWorks_v25r1.MarquageEdge");

            DesignCurve curve = Assert.Single(doc.MainPart.Curves);
            Assert.Equal("marquage", curve.Layer.Name);
            Assert.Equal(Settings.Default.LayerColorMarquage, curve.Layer.Color);
            Assert.Equal(edge.Shape.StartPoint, curve.Shape.StartPoint);
            Assert.Equal(edge.Shape.EndPoint, curve.Shape.EndPoint);
        }

        [Fact]
        public void CommandSelectionnerGoesBackToTheSelectTool()
        {
            NewDocument();
            // A non-default tool is set first; a null active tool afterwards means the select tool
            // is back.
            Window.ActiveWindow.SetTool(new PlainTool());

            Run("SheetWorks_v25r1.CommandSelectionner");

            Assert.Null(Window.ActiveWindow.ActiveTool);
        }

        [Fact]
        public void CommandConvertirMakesTheSelectedPartsSheetMetal()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002));
            Component b = AddPart(doc.MainPart, "b", Box(0.1, 0.05, 0.002));
            Select(BodyOf(a));

            Run("SheetWorks_v25r1.CommandConvertir");

            Assert.Equal(PartType.SheetMetal, a.Template.Type);
            // The sheet thickness must equal the 0.002 box thickness, compared to nine decimal
            // places.
            Assert.Equal(0.002, a.Template.SheetMetal.Thickness, 9);
            Assert.Equal(PartType.Normal, b.Template.Type);
        }

        /// <summary>Two documents, each saved to a file then changed, each in its window; the
        /// first one's window is active.</summary>
        Document[] TwoChangedDocuments()
        {
            // The second document is created first, so the first one, created last, has the active
            // window.
            Document second = NewDocument();
            Document first = NewDocument();
            foreach (Document d in new[] { first, second })
            {
                // Saving before the change gives each document a file, and adding a part
                // afterwards leaves it modified.
                d.SaveAs(Path.Combine(Folder, d.MainPart.Name + ".scdoc"));
                AddPart(d.MainPart, "p", Box(0.1, 0.05, 0.002));
            }
            return new[] { first, second };
        }

        [Fact]
        public void CloseAllClosesEveryWindowOnYesAndSavesEveryDocumentOnNo()
        {
            Document[] docs = TwoChangedDocuments();

            // Answering No shows the close message once, saves both documents and closes nothing.
            var shown = Answering(() => Run("SheetWorks_v25r1.CloseAll"), DialogResult.No);

            Assert.Equal(new[] { Resources.MessageCloseText }, shown);
            Assert.All(docs, d => Assert.False(d.IsModified));
            Assert.Equal(2, Window.AllWindows.Count);

            // Answering Yes closes every window.
            Answering(() => Run("SheetWorks_v25r1.CloseAll"), DialogResult.Yes);

            Assert.Empty(Window.AllWindows);
        }

        [Fact]
        public void CloseOtherSavesOnNoAndClosesEveryWindowButTheActiveOne()
        {
            Document[] docs = TwoChangedDocuments();
            Window kept = Window.ActiveWindow;

            // With No, the window of the other document is closed after saving; the active
            // document is neither saved nor closed.
            var shown = Answering(() => Run("SheetWorks_v25r1.CloseOther"), DialogResult.No);

            Assert.Equal(new[] { Resources.MessageCloseText }, shown);
            Assert.Equal(new[] { kept }, Window.AllWindows);
            Assert.Same(kept, Window.ActiveWindow);
            Assert.False(docs[1].IsModified);
            Assert.True(docs[0].IsModified);
        }

        [Fact]
        public void CloseDrawingClosesOnlyTheDrawingWindows()
        {
            Document doc = NewDocument();
            Window model = Window.ActiveWindow;
            // A drawing sheet window is added next to the model window, and only the drawing
            // window is expected to close.
            Window.Create(DrawingSheet.Create(doc, 0.297, 0.21), true);

            var shown = Answering(() => Run("SheetWorks_v25r1.CloseDrawing"), DialogResult.Yes);

            Assert.Equal(new[] { Resources.MessageCloseDrawingText }, shown);
            Assert.Equal(new[] { model }, Window.AllWindows);
        }

        [Fact]
        public void CheckLinkTellsWhenComponentsShareAPart()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002));
            AddPart(doc.MainPart, "b", Box(0.1, 0.05, 0.002));

            // The first run sees two distinct parts, and its message is expected to be
            // MessageCheckLinkText.
            var none = Answering(() => Run("SheetWorks_v25r1.CheckLink"));
            // A second occurrence of a's template is added, so two components now share one part,
            // and the second run's message is expected to be MessageCheckLinkHint.
            Component.Create(doc.MainPart, a.Template);
            var found = Answering(() => Run("SheetWorks_v25r1.CheckLink"));

            Assert.Equal(new[] { Resources.MessageCheckLinkText }, none);
            Assert.Equal(new[] { Resources.MessageCheckLinkHint }, found);
        }

        [Fact]
        public void CheckNameSelectsAndListsDifferentPartsOfTheSameName()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "plate", Box(0.1, 0.05, 0.002));
            Component b = AddPart(doc.MainPart, "plate", Box(0.2, 0.05, 0.002));
            // A third component reuses a's template, so "plate" is counted once per distinct part:
            // a and b are two different parts sharing that name, reported as "plate\n".
            Component.Create(doc.MainPart, a.Template);
            AddPart(doc.MainPart, "other", Box(0.1, 0.05, 0.002));

            var shown = Answering(() => Run("SheetWorks_v25r1.CheckName"));

            Assert.Equal(new[] { "plate\n" }, shown);
            Assert.Equal(new[] { a, b }, Window.ActiveWindow.ActiveContext.Selection.Select(o => o.Master));
        }

        [Fact]
        public void CheckSyntaxSelectsAndListsPartsWithSpecialCharacters()
        {
            Document doc = NewDocument();
            Component bad = AddPart(doc.MainPart, "plate 1.5", Box(0.1, 0.05, 0.002));
            Component worse = AddPart(doc.MainPart, "a/b", Box(0.1, 0.05, 0.002));
            // A name with only an underscore is not reported; the space and slash names are, each
            // followed by "\n", in creation order.
            AddPart(doc.MainPart, "plate_2", Box(0.1, 0.05, 0.002));

            var shown = Answering(() => Run("SheetWorks_v25r1.CheckSyntax"));

            Assert.Equal(new[] { "plate 1.5\na/b\n" }, shown);
            Assert.Equal(new[] { bad, worse }, Window.ActiveWindow.ActiveContext.Selection.Select(o => o.Master));
        }
    }
}
