/*
 * Turns each selected planar face into a datum plane and places a text note at its centre, using
 * the values of the shared option controls. OnExecute walks the selection, flips the plane frame
 * for reversed faces so text is not mirrored, creates the datum plane and hands it to
 * CreateNoteFan with a running index starting at 1. CreateNoteFan parses the height, picks the
 * note text from the part name (optionally suffixed with the index) or the free text box, and
 * applies the chosen font. When the imprint box is checked, it then runs a script file through
 * PythonRunner.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    class CreateGravureOptionValidateCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateGravureValidate";

        public CreateGravureOptionValidateCapsule()
          : base("SheetWorks_v25r1.CreateGravureValidate", Resources.CreateNotesText, Resources.ValidateImage, Resources.CreateGravureOptionHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // The command is enabled whenever a window is active; selection checks happen only at
            // execution.
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Get the selection
            object context1 = Window.ActiveWindow.Scene;
            // Only a Part scene is handled; any other scene type makes the command do nothing.
            Part part = context1 as Part;

            if (part != null)
            {
                // plane and center are declared outside the loop, so a selected item that is not a
                // face, such as a note, reuses the previous face's plane and center; a first item
                // that is not a planar face hits the null check below.
                Plane plane = null;
                PointUV center = PointUV.Origin;
                ICollection<IDocObject> selection = Window.ActiveWindow.ActiveContext.Selection;
                // Running index passed to CreateNoteFan, so with increment on the notes read
                // PartName-1, PartName-2 and so on in selection order.
                int idx = 1;
                foreach (IDocObject docObject in selection)
                {
                    IDesignFace planeFace = docObject as IDesignFace;

                    if (planeFace != null)
                    {
                        ITrimmedSurface surface = planeFace.Shape;
                        plane = surface.GetGeometry<Plane>();
                        if (plane != null)
                        {
                            center = surface.BoxUV.Center;
                            // The surface could have a reverse parameterization that will result in the
                            // text going backwards, so flip.
                            if (surface.IsReversed)
                            {
                                // Negating both DirY and V keeps the same point, since U·DirX +
                                // (−V)(−DirY) equals U·DirX + V·DirY; for example center (0.01,
                                // 0.02) becomes (0.01, −0.02) in the flipped frame.
                                Frame f = plane.Frame;
                                plane = Plane.Create(Frame.Create(f.Origin, f.DirX, -f.DirY));
                                center = PointUV.Create(center.U, -center.V);
                            }
                        }
                    }
                    // A non-planar face stops the whole command; datum planes and notes already
                    // made for earlier items stay in the part.
                    if (plane == null)
                    {
                        MessageBox.Show("Sélectionner une face plane");
                        return;
                    }

                    // Create a datum plane in the selection
                    DatumPlane datumPlane = DatumPlane.Create(part, "Annotation Plane", plane);

                    // Each selected item gets its own datum plane and note.
                    CreateNoteFan(datumPlane, center, idx);


                    idx++;
                }
            }

        }
        private static void CreateNoteFan(IAnnotationParentMaster parent, PointUV center, int c)
        {

            Debug.Assert(parent != null, "parent != null");
            // A failed parse returns before any note is made, but the caller has already created
            // the datum plane, so that plane remains without a note.
            if (!double.TryParse(HeightPoliceTextBox.Command.Text, out double height))
            {
                MessageBox.Show("Veuillez saisir une hauteur valide");
                return;
            }

            // Four cases come from the imprint and file-name boxes: imprint on creates the note
            // and then runs the script, imprint off only creates the note; file-name on uses the
            // active part's master name, off uses the free text box.
            if (ImprintCheckBox.Command.IsChecked)
            {
                if (FileNameCheckBox.Command.IsChecked)
                {

                    string PartName = Window.ActiveWindow.ActiveContext.ActivePart.Master.Name;

                    // The entered height is scaled by 0.001 before use, so typing 5 gives a note
                    // height of 0.005.
                    double NoteDiameter = height * 0.001;

                    PointUV p0 = PointUV.Create(center.U, center.V);


                    // With increment on, the text is the part name, a hyphen and the index, so
                    // part Bracket with index 2 gives Bracket-2; otherwise it is the bare part
                    // name.
                    if (IncrementCheckBox.Command.IsChecked)
                    {

                        Note note = Note.Create(parent, p0, LocationPoint.Center, NoteDiameter, PartName + "-" + c.ToString());
                        string fontName = FontComboBox.Command.Text;
                        note.SetFontName(fontName);

                        c = c + 1;


                    }
                    if (!IncrementCheckBox.Command.IsChecked)
                    {
                        Note note = Note.Create(parent, p0, LocationPoint.Center, NoteDiameter, PartName);
                        string fontName = FontComboBox.Command.Text;
                        note.SetFontName(fontName);
                    }

                    // The script path is fixed under ProgramData, and the script runs once per
                    // call, after the note has been created.
                    string p = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\" + "SheetWorks_v25r1" + @"\zh-Hans\";
                    string sn = "CreateImprintMulti.scscript";
                    PythonRunner.RunPythonFile(Path.Combine(p, sn));

                }
                if (!FileNameCheckBox.Command.IsChecked)
                {
                    string Text = GravureTextBox.Command.Text;
                    double NoteHeight = height * 0.001;
                    string fontName = FontComboBox.Command.Text;

                    // Only an exactly empty string is rejected; text made of spaces passes and
                    // becomes a note.
                    if (Text == "")
                    {
                        MessageBox.Show("Veuillez saisi un texte");
                        return;
                    }

                    PointUV p0 = PointUV.Create(center.U, center.V);



                    Note note = Note.Create(parent, p0, LocationPoint.Center, NoteHeight, Text);
                    note.SetFontName(fontName);

                    string p = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\" + "SheetWorks_v25r1" + @"\zh-Hans\";
                    string sn = "CreateImprintMulti.scscript";
                    PythonRunner.RunPythonFile(Path.Combine(p, sn));

                }



            }
            // Without imprint the same text rules apply, but no script is run.
            if (!ImprintCheckBox.Command.IsChecked) 
            {

                if (FileNameCheckBox.Command.IsChecked)
                {

                    string PartName = Window.ActiveWindow.ActiveContext.ActivePart.Master.Name;

                    double NoteHeight = height * 0.001;

                    PointUV p0 = PointUV.Create(center.U, center.V);


                    if (IncrementCheckBox.Command.IsChecked)
                    {

                        Note note = Note.Create(parent, p0, LocationPoint.Center, NoteHeight, PartName + "-" + c.ToString());
                        string fontName = FontComboBox.Command.Text;
                        note.SetFontName(fontName);

                        c = c + 1;


                    }
                    if (!IncrementCheckBox.Command.IsChecked)
                    {
                        Note note = Note.Create(parent, p0, LocationPoint.Center, NoteHeight, PartName);
                        string fontName = FontComboBox.Command.Text;
                        note.SetFontName(fontName);
                    }

                }
                if (!FileNameCheckBox.Command.IsChecked)
                {
                    string Text = GravureTextBox.Command.Text;
                    double NoteHeight = height * 0.001;
                    string fontName = FontComboBox.Command.Text;

                    if (Text == "")
                    {
                        MessageBox.Show("Veuillez saisi un texte");
                        return;
                    }

                    PointUV p0 = PointUV.Create(center.U, center.V);



                    Note note = Note.Create(parent, p0, LocationPoint.Center, NoteHeight, Text);

                    note.SetFontName(fontName);
                }
            }
        }
    }
}
