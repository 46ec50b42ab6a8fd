/*
 * Adds a Machine entry under the Quote category of the Selection Pane with a fixed list of
 * choices, along with two sheet metal form handlers. StarFormHandler previews a built-in star
 * profile and turns the placed profile into an extrusion sized from the part's sheet thickness.
 * TemplateFormHandler asks the user for a document in CreatePreview and remembers its path.
 * CreateForm later loads that document again to copy its first form onto the chosen face, so
 * CreatePreview must succeed before CreateForm is called.
 */
using System.Diagnostics;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Guide;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class MachineProperty : SimplePropertyDisplay
    {
        public MachineProperty()
            : base("Quote", "Machine")
        {
        }
        public override System.Collections.Generic.ICollection<string> AllowableValues
        {
            get
            {
                return new string[] { "10", "20", "30", "40", "50" };
            }
        }
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IComponent comp = obj as IComponent;
            if (comp != null)
            {
                
                string mon= "10";
                if (mon != null)

                {
                    return "20";
                }
            }

            return null;
        }
        public override bool SetValue(IDocObject obj, string value)
        {
            IComponent part = obj as IComponent;
            value = "32";
            return true;
        }        
    }

    // This sample creates a new form: Star
    class StarFormHandler : SheetMetalFormHandler
    {

        public override SheetMetalFormPreview CreatePreview()
        {
            return new SheetMetalFormPreview("Star Form", new StarProfile(Plane.PlaneXY, 6, 0.004, 0.006, new PointUV(), 0));
        }

        public override SheetMetalForm CreateForm(DesignFace substrate, Profile profile)
        {
            // The sheet metal aspect comes from the Part that owns the substrate face; a thickness
            // of 0.001 gives an extrusion 0.002 deep.
            var sm = substrate.GetAncestor<Part>().SheetMetal;

            // Create an extrusion: thickness * 2 deep
            return ExtrusionForm.Create(substrate, profile, 2 * sm.Thickness);
        }
    }
    // This sample imports a form to be used in the current document
    class TemplateFormHandler : SheetMetalFormHandler
    {
        /// <summary>
        /// Set by CreatePreview and read by CreateForm; it holds the last chosen template and stays
        /// null until a file is picked.
        /// </summary>
        string templatePath;

        public override SheetMetalFormPreview CreatePreview()
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog
            {
                Title = "Sheet Metal Form Template",
                InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
                RestoreDirectory = true,
                Filter = "Sheet Metal Forms (*.scdoc)|*.scdoc|All files (*.*)|*.*",
                CheckFileExists = true,
                Multiselect = false,
            };
            // The using block disposes the dialog on every return path, including the early null
            // returns.
            using (dlg)
            {
                // Cancelling returns null, so no preview is offered.
                if (dlg.ShowDialog(Application.MainWindow) != System.Windows.Forms.DialogResult.OK)
                    return null;

                templatePath = dlg.FileName;

                Document doc = Document.Load(templatePath);
                SheetMetalAspect aspect = doc.MainPart.SheetMetal;
                if (aspect == null)
                    return null;
                // Only the first form of the template's main part is used; a template with no
                // forms yields no preview.
                var form = aspect.Forms.FirstOrDefault();
                if (form == null)
                    return null;

                return new SheetMetalFormPreview(System.IO.Path.GetFileNameWithoutExtension(templatePath), form.Profile);
            }
        }

        public override SheetMetalForm CreateForm(DesignFace substrate, Profile profile)
        {
            // The template is loaded a second time here instead of being kept from CreatePreview,
            // and First throws if the file no longer holds a form.
            Document doc = Document.Load(templatePath);
            var template = doc.MainPart.SheetMetal.Forms.First();

            var planeSrc = profile.Plane;
            Frame frameDst = planeSrc.Frame;

            // Copy the sheet metal form from the template document to the substrate
            // also map from the source plane of the form profile to the destination plane
            return template.Copy(substrate, frameDst);
        }
    }
}
