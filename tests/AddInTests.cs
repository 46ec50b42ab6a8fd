/*
 * Tests that the add-in starts in both file mode and database mode with every command it refers to
 * registered, and that its forms, options page, context menus and selection handlers behave. Each
 * test begins in the fresh session that AddInTest sets up. AssertStarted opens a document and
 * checks the ribbon's ids and the ids found in src/ against the registered commands. Modal dialogs
 * are answered through Answering, modeless forms are found with OpenForm, and their controls are
 * looked up by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>The add-in class: its start in each mode, forms, options page and handlers.</summary>
    public class AddInTests : AddInTest
    {
        /// <summary>The ids that src/ runs (Command.Execute) or shows as tool buttons, outside the
        /// capsules that nothing registers.</summary>
        static IEnumerable<string> IdsRunBySource()
        {
            // Walks up the parent folders from the test binaries until one holds src/AddIn.csproj,
            // so the scan reads the add-in's sources, not the built output.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "AddIn.csproj")))
                dir = Path.GetDirectoryName(dir);
            // Files left out of the scan: their commands are never registered, so their ids would
            // fail the check.
            var unregistered = new[] { "CommandSpaceClaimCapsule.cs", "CommandSpaceClaimValidateCapsule.cs", "InfosRibbonCapsule.cs", "Infos_rubans.cs", "VautoOldCapsule.cs", "perimeter_assembly_scriptCapsule.cs", "perimeter_assemblyQuoteCapsule.cs", "CloseActiveWindowCapsule.cs", "CloseAllcomponentsCapsule.cs", "FormAnalyseOld.cs" };
            // Captures only literal ids, for example SheetWorks_v25r1.Analyse from
            // Command.Execute("SheetWorks_v25r1.Analyse"); an id passed in a variable is not
            // found.
            return Directory.GetFiles(Path.Combine(dir, "src"), "*.cs", SearchOption.AllDirectories)
                .Where(f => !unregistered.Contains(Path.GetFileName(f)))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"(?:Command\.Execute|AddButton\(Command\.GetCommand)\(""([^""]+)""\)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Where(id => id != "Undo") // FormAnalyse.buttonUndo_Click: wired to no button
                .Distinct();
        }

        void AssertStarted()
        {
            NewDocument();
            // Collects the command attribute of every ribbon element, not only buttons, so groups
            // and menus are checked too.
            var ribbon = XDocument.Parse(AddIn.GetCustomUI());
            var ribbonIds = ribbon.Descendants().Select(e => (string)e.Attribute("command")).Where(id => id != null).ToList();
            Assert.NotEmpty(ribbonIds);
            // Fails on any id from the ribbon or the sources that has no registered command.
            Assert.Empty(ribbonIds.Concat(IdsRunBySource()).Where(id => Command.GetCommand(id) == null));
            foreach (string id in ribbon.Descendants("button").Select(e => (string)e.Attribute("command")))
            {
                // Only button elements are updated; Update refreshes IsEnabled before it is read.
                Command c = Command.GetCommand(id);
                c.Update();
                // behind the refusing licence, only the commands that check none can be enabled
                Assert.True(!c.IsEnabled || UngatedIds.Contains(id), id);
            }
        }

        /// <summary>
        /// Commands whose Update can enable them even while the licence refuses.
        /// </summary>
        static readonly string[] UngatedIds =
        {
            "SheetWorks_v25r1.activation", "SheetWorks_v25r1.CreateStructure", "EvleNia.IdentifyC",
            "SheetWorks_v25r1.IdentifySameSheetMetalCompPlacement", "SheetWorks_v25r1.IdentifySameSheetMetalComp", "SheetWorks_v25r1.test_tangent",
        };

        [Fact]
        public void StartsWithTheRibbonOfEachMode()
        {
            AssertStarted();
            // A second session, on an empty database built from the schema, must pass the same
            // checks.
            LoadAddInWithDatabase(Database());
            AssertStarted();
            Assert.NotNull(Command.GetCommand("SheetWorks_v25r1.Vauto"));
        }

        [Fact]
        public void ConnectInDatabaseModeAsksForTheDatabaseOnceAndKeepsIt()
        {
            // An empty database path in database mode makes Connect ask for one.
            Settings.Default.checkBoxActiveDataBase = true;
            Settings.Default.textBoxDataBase = "";
            string db = Path.Combine(Folder, "parts.db");
            File.WriteAllText(db, "");
            // The answers go in turn: OK to the message box, then the database path to the file
            // dialog, giving two shown texts.
            var shown = Answering(() => new SheetWorks_v25r1().Connect(), DialogResult.OK, db);
            Assert.Equal(2, shown.Count);
            // Reload reads the stored settings back, so the assert proves that the chosen path was
            // saved, not only held in memory.
            Settings.Default.Reload();
            Assert.Equal(db, Settings.Default.textBoxDataBase);
            // With the path kept, a second Connect opens no dialog.
            Assert.Empty(Answering(() => new SheetWorks_v25r1().Connect()));
        }

        [Fact]
        public void ActivationFormAnswersWithTheLicensingRefusal()
        {
            NewDocument();
            Run("SheetWorks_v25r1.activation");
            var form = OpenForm<ActivationForm>();
            form.Show();
            // Any key will do: the status must begin with the licensing error code.
            form.Controls.Find("textBoxKey", true)[0].Text = "ABCD-1234";
            ((Button)form.Controls.Find("buttonActivate", true)[0]).PerformClick();
            Assert.StartsWith("Error code: ", form.Controls.Find("labelStatus", true)[0].Text);
        }

        [Fact]
        public void AnalyseCountsSurfacesMultiBodyAndExternalComponentsAndItsButtonsRunTheirCommands()
        {
            Document doc = NewDocument();
            // The multi component's part gets a second body 10 mm above the first, making one
            // multi-body component.
            Component multi = AddPart(doc.MainPart, "multi", Box(0.1, 0.1, 0.002));
            DesignBody.Create(multi.Template, "second", Box(0.1, 0.1, 0.002, SpaceClaim.Api.V22.Geometry.Vector.Create(0, 0, 0.01)));
            // The external part belongs to another, saved document, so its component in this
            // document counts as external.
            Document other = Document.Create();
            other.SaveAs(Path.Combine(Folder, "other.scdoc"));
            Part external = Part.Create(other, "external");
            DesignBody.Create(external, "external", Box(0.05, 0.05, 0.002));
            Component.Create(doc.MainPart, external);

            Run("SheetWorks_v25r1.Analyse");
            var form = OpenForm<FormAnalyse>();
            form.Show();
            // Boxes are solids, so no surface bodies are counted.
            Assert.Equal("0", form.Controls.Find("textBoxSurface", true)[0].Text);
            Assert.Equal("1", form.Controls.Find("textBoxMultiBody", true)[0].Text);
            Assert.Equal("1", form.Controls.Find("textBoxExternalComp", true)[0].Text);

            ((Button)form.Controls.Find("buttonMultiBody", true)[0]).PerformClick();
            // The multi-body button selects the offending component, and only that one.
            Assert.Equal(new IDocObject[] { multi }, Window.ActiveWindow.ActiveContext.Selection);
            // The link button shows one message box, answered with OK.
            var shown = Answering(() => ((Button)form.Controls.Find("buttonLink", true)[0]).PerformClick());
            Assert.Equal(new[] { Resources.MessageCheckLinkText }, shown);
        }

        [Fact]
        public void OptionsPageSavesWhatItShowsAndShowsItAgain()
        {
            // Exactly one options page must be registered.
            var page = SpaceClaim.Api.V22.Application.OptionsPages.Single();
            // The control is hosted in a form and loaded with the settings before it is shown, so
            // the page works on live controls.
            Control ShowPage()
            {
                Control c = page.CreateControl();
                var host = new Form();
                host.Controls.Add(c);
                page.OnLoad(c);
                host.Show();
                return c;
            }
            // Captured before the save so that the last asserts can prove OnSave leaves the first
            // name combo unchanged.
            string name1 = Settings.Default.nameDXF_Combo1Text;
            Control control = ShowPage();
            ((CheckBox)control.Controls.Find("checkBox1", true)[0]).Checked = true;
            control.Controls.Find("comboBoxSeparator", true)[0].Text = "-";
            page.OnSave(control);

            // Reload discards the in-memory values, so the asserts see what OnSave persisted.
            Settings.Default.Reload();
            Assert.True(Settings.Default.SousDossierDXF);
            Control again = ShowPage();
            Assert.True(((CheckBox)again.Controls.Find("checkBox1", true)[0]).Checked);
            Assert.Equal("-", again.Controls.Find("comboBoxSeparator", true)[0].Text);
            Assert.Equal(name1, Settings.Default.nameDXF_Combo1Text);
            Assert.Equal(name1, again.Controls.Find("nameDXF_Combo1", true)[0].Text);
        }

        [Fact]
        public void ContextMenusOfferTheirCommands()
        {
            var empty = SpaceClaim.Api.V22.Application.OpenContextMenu(ContextMenuId.DesignTreeEmpty);
            // The empty design tree menu holds one group with these four commands, in this order.
            Assert.Equal(new[] { "SheetWorks_v25r1.DXFUnfold", "SheetWorks_v25r1.DXFUnfoldOpen", "SheetWorks_v25r1.convertirCompPart", "SheetWorks_v25r1.ApplyBend" },
                empty.Groups.Single().Select(c => c.Name));
            var multiple = SpaceClaim.Api.V22.Application.OpenContextMenu(ContextMenuId.ObjectMultipleText);
            Assert.Equal("SheetWorks_v25r1.convertirCompPart", multiple.Groups.Single().Single().Name);
            // A menu the add-in does not fill has no groups.
            Assert.Empty(SpaceClaim.Api.V22.Application.OpenContextMenu(ContextMenuId.Other).Groups);
        }

        [Fact]
        public void SelectionHandlersOfferSimilarBendsAndForms()
        {
            Document doc = NewDocument();
            // a 100 x 50 x 2 mm plate, given bends of 1 and 3 mm along two of its edges
            var profile = new RectangleProfile(SpaceClaim.Api.V22.Geometry.Plane.PlaneXY, 0.1, 0.05, SpaceClaim.Api.V22.Geometry.PointUV.Create(0.05, 0.025), 0);
            Body flange = Body.ExtrudeProfile(profile, 0.002);
            Part part = AddPart(doc.MainPart, "bracket", flange).Template;
            part.ConvertToSheetMetal();
            DesignBody body = part.Bodies.Single();
            var edges = body.Edges.Take(2).ToList();
            part.SheetMetal.CreateMissingBends(new[] { edges[0] }, 0.001);
            part.SheetMetal.CreateMissingBends(new[] { edges[1] }, 0.003);
            var bends = part.SheetMetal.Bends.ToList();

            // Selecting the 1 mm bend offers only itself; for the 3 mm bend both qualify (1 ≤ 3
            // and 3 ≤ 3), hence the count of 2.
            var small = SpaceClaim.Api.V22.Application.GetSelectionResults(bends[0]).Single();
            Assert.Equal("Bends smaller than or equal to 1mm", small.Text);
            Assert.Single(small.Objects);
            Assert.Equal(2, SpaceClaim.Api.V22.Application.GetSelectionResults(bends[1]).Single().Objects.Count);

            // Two forms from the same profile and 4 mm depth, on the first and last faces, so
            // selecting one offers both.
            var form = ExtrusionForm.Create(body.Faces.First(), profile, 0.004);
            ExtrusionForm.Create(body.Faces.Last(), profile, 0.004);
            var forms = SpaceClaim.Api.V22.Application.GetSelectionResults(form).Single();
            Assert.Equal("All forms of same type", forms.Text);
            Assert.Equal(2, forms.Objects.Count);
        }
    }
}
