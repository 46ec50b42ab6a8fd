/*
 * A SpaceClaim command that takes the first selected object and runs two script commands on it:
 * one selects the largest-area face found by converting that object to faces, and the other
 * selects the tangent chain of that face. After each script, a message box shows how many objects
 * the active selection then holds.
 */
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;
using System.Linq;



namespace SpaceClaim.Api.V22.Examples
{
    class test_tangentCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.test_tangent";

        public test_tangentCapsule()
          : base("SheetWorks_v25r1.test_tangent",
          Properties.Resources.BreakStructureText,
          Properties.Resources.BreakStructureImage,
          Properties.Resources.BreakStructureHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // The button is only clickable while a window is open.
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            test_tangent();
        }
        private static void test_tangent()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            ICollection<IDocObject> selectedObjects = window.ActiveContext.Selection;
            List<IDocObject> faces = new List<IDocObject>();
            // The selection is copied into a list so that its first element can be reached by
            // index.
            foreach (var S in selectedObjects)
            {
                faces.Add(S);

            }
            if (faces.Count == 0)
                return;
            IDesignFace DF = faces[0]as IDesignFace;
            IDesignBody DB = DF != null ? DF.GetAncestor<IDesignBody>() : null;
            // Both scripts read SingleSelection, so the first selected object is made the only
            // selection before they run.
            Window.ActiveWindow.ActiveContext.SingleSelection = faces[0];

            SpaceClaim.Api.V22.Unsupported.ScriptEnvironment env = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);
            bool result = env.RunCommand(@"Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");

            double sc = Window.ActiveWindow.ActiveContext.Selection.Count<IDocObject>();
            System.Windows.Forms.MessageBox.Show(sc.ToString());

            // The first script replaced the selection with its result, so the first object is
            // selected again before the second script runs.
            Window.ActiveWindow.ActiveContext.SingleSelection = faces[0];
            bool result2 = env.RunCommand(@"Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces[0].GetTangentChain()).SetActive()");
            double sc2 = Window.ActiveWindow.ActiveContext.Selection.Count<IDocObject>();
            System.Windows.Forms.MessageBox.Show(sc2.ToString());
        }
    }
}
