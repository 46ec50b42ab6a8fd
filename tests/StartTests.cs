/*
 * Tests a command's disabled state, the layer clean-up commands and the quantity command on
 * documents built in each test. Each test sets up layers, parts or properties, runs one command by
 * its id and checks layers, part properties or command state.
 */
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    public class LayerTests : AddInTest
    {
        [Fact]
        public void CommandsStayDisabledWithoutALicence()
        {
            NewDocument();
            // Update refreshes the command's state, which must stay disabled in this test setup.
            var command = Command.GetCommand("SheetWorks_v25r1.MoveToLayer0");
            command.Update();
            Assert.False(command.IsEnabled);
        }

        [Fact]
        public void MoveToLayer0PutsEveryBodyOnTheDefaultLayerAndDropsEmptyLayers()
        {
            Document doc = NewDocument();
            Layer tube = Layer.Create(doc, "tube", System.Drawing.Color.Red);
            Component c = AddPart(doc.MainPart, "p1", Box(0.1, 0.05, 0.002));
            DesignBody body = c.Template.Bodies.First();
            // The body is put on the tube layer and tagged, so the command must move it back,
            // remove the classification and then delete the emptied layer.
            body.Layer = tube;
            CustomPartProperty.Create(c.Template, "classification", "tube");

            Run("SheetWorks_v25r1.MoveToLayer0");

            Assert.Equal("Layer0", body.Layer.Name);
            Assert.False(c.Template.CustomProperties.ContainsKey("classification"));
            Assert.Null(doc.GetLayer("tube"));
        }

        [Fact]
        public void RemoveEmptyLayerDeletesOnlyLayersWithNothingOnThem()
        {
            Document doc = NewDocument();
            Layer used = Layer.Create(doc, "sheet", System.Drawing.Color.Blue);
            Layer.Create(doc, "empty", System.Drawing.Color.Green);
            // The sheet layer keeps a body and must survive, while the empty one is deleted.
            DesignBody.Create(doc.MainPart, "b", Box(0.1, 0.1, 0.002)).Layer = used;

            Run("SheetWorks_v25r1.RemoveEmptyLayer");

            Assert.NotNull(doc.GetLayer("sheet"));
            Assert.Null(doc.GetLayer("empty"));
        }

        [Fact]
        public void CreateQtyWritesTheOccurrenceCountOnEachPart()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "plate", Box(0.1, 0.05, 0.002));
            // Two more occurrences of the same template give three in total, so Qty is "3"; b
            // occurs once and gets "1".
            Component.Create(doc.MainPart, a.Template);
            Component.Create(doc.MainPart, a.Template);
            Component b = AddPart(doc.MainPart, "other", Box(0.2, 0.05, 0.002));

            Run("EvleNia.CreateQTY");

            Assert.Equal("3", a.Template.CustomProperties["Qty"].Value.ToString());
            Assert.Equal("1", b.Template.CustomProperties["Qty"].Value.ToString());
        }
    }
}
