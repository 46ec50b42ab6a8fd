/*
 * Shows a dialog that scans the active window's document for three kinds of item: design bodies
 * whose shape is not closed, components holding more than one body, and components whose content
 * comes from a document with a different path than the main part's. On load the form counts each
 * kind and writes the counts into three text boxes. Each Select button reruns the same test and
 * replaces the active context's selection with the matching objects, so a count and its selection
 * agree while the document is unchanged. The two Delete buttons run commands looked up by name.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using SpaceClaim.Api.V22.Geometry;

#endregion

namespace SpaceClaim.Api.V22.Examples.Properties
{
    public class FormAnalyseOld : Form
    {
        // My Methods
        public FormAnalyseOld()
        {
            InitializeComponent();
        }
        // My Methods

        private void FormAnalyse_Load(object sender, EventArgs e)
        {
            // Set Button Labels
            labelSurface.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.SurfaceText;
            labelMultiBody.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.MultiBodyText;
            labelExternal.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.ExternalText;
            buttonSurface.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.SelectionText;
            buttonMultiBody.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.SelectionText;
            buttonExternal.Text = SpaceClaim.Api.V22.Examples.Properties.Resources.SelectionText; 
            // Set Button Labels

            // Find Values
            //Getting Count number for surfaces
            var doc = Window.ActiveWindow.Document; //Assigns the active window's document to variable "doc"
            var mainPart = doc.MainPart; //MAIN part
            var activepart = Window.ActiveWindow.ActiveContext.ActivePart; //ACTIVE part

            List<string> surf = new List<string>();
            List<string> external = new List<string>();
            List<string> multi = new List<string>();

            // Only names are stored, but the total is the list length, so two open bodies sharing
            // a name still count as two.
            var bodies = mainPart.GetDescendants<IDesignBody>();
            foreach (IDesignBody body in bodies)
            {
                // A shape that is not closed is an open shell, which this form treats as a surface
                // rather than a solid.
                var isClosed = body.Master.Shape.IsClosed;
                if (!isClosed)
                {
                    surf.Add(body.Master.Name);
                }
            }

            //Getting Count number for MultiBody Components
            var com = mainPart.GetDescendants<IComponent>();
            foreach (IComponent comp in com)
            {
                // The outer bodies variable is reused here; only content with two or more bodies
                // qualifies, so a component with one body or none is not counted.
                bodies = comp.Content.Bodies;
                if (bodies.Count > 1)
                {
                    multi.Add(comp.Master.Name);
                }
            }

            //Getting Count number for External Components
            var comS = activepart.GetDescendants<IComponent>();
            foreach (IComponent comp in com)
            {
                // Paths are compared as plain strings; a component whose content lives in the same
                // document as the main part has the same path and is skipped.
                if (comp.Content.Master.Document.Path != mainPart.Document.Path)
                {
                    external.Add(comp.Master.Name);
                }
            }
            // Find Values, above
            
            string mBol = "";
            string nBol = "";
            string parname = "";

            // below pulls corect component names rather than the whole first part for each number
            var map = new Dictionary<Part, int>();
            var part_list = new List<List<string>>();

            // WalkParts yields the main part first, then its descendant parts; any part whose
            // master has no bodies is skipped before it is counted or recorded.
            foreach (IPart p in WalkParts(mainPart))
            {
                Part master = p.Master;
                if (master.Bodies.Count == 0)
                    continue;

                int ndx;
                // The map counts how often each master has been reached: on the first visit
                // TryGetValue fails, ndx starts at 0 and 1 is stored; a second occurrence of the
                // same master stores 2.
                if (!map.TryGetValue(master, out ndx))
                    ndx = 0;
                map[master] = ++ndx;

                parname = p.Type.ToString();
                bodies = p.Bodies;
                nBol = bodies.Count.ToString();
                mBol = p.Master.Name;

                // Each entry holds the master name, the part type as text and the body count, in
                // that order.
                List<string> partlist = new List<string> { mBol, parname, nBol };
                part_list.Add(partlist);
            }
            // above pulls corect component names rather than the whole first part for each number

            // Display Numbers
            textBoxSurface.Text = surf.Count().ToString();
            textBoxMultiBody.Text = multi.Count().ToString();
            textBoxExternalComp.Text = external.Count().ToString();
            // Display Numbers, above
        }
        // General Methods

        // Buttons Selects Methods
        private void buttonSurface_Click(object sender, EventArgs e)
        {
            GetSurfaceSelection();
        }

        private void buttonMultiBody_Click(object sender, EventArgs e)
        {
            GetMultiBodySelection();
        }

        /// <summary>
        /// Static because it reads only the active window, not the form's controls.
        /// </summary>
        static void GetSurfaceSelection()
        {
            var doc = Window.ActiveWindow.Document; //Assigns the active window's document to variable "doc"
            var mainPart = doc.MainPart; //selects Main Part
            var bodies = mainPart.GetDescendants<IDesignBody>();
            List<IDocObject> surf = new List<IDocObject>(); //specify variable to be used for selection

            foreach (IDesignBody body in bodies) //get surface selection
            {
                var isClosed = body.Master.Shape.IsClosed;
                if (!isClosed)
                {
                    surf.Add(body);
                }
            }
            // Assigning replaces the whole selection; when nothing matches, the empty list clears
            // it.
            Window.ActiveWindow.ActiveContext.Selection = surf;
        }

        static void GetMultiBodySelection()
        {
            var doc = Window.ActiveWindow.Document; //Assigns the active window's document to variable "doc"
            var mainPart = doc.MainPart; //selects Main Part
            List<IDocObject> multi = new List<IDocObject>(); //specify variable to be used for selection
            var com = mainPart.GetDescendants<IComponent>();
            foreach (IComponent comp in com)
            {
                var bodies = comp.Content.Bodies;
                // Same test as the multi-body count on load, but the component object itself is
                // collected so it can be selected.
                if (bodies.Count > 1)
                {
                    multi.Add(comp);
                }
            }
            Window.ActiveWindow.ActiveContext.Selection = multi;
        }

        static void GetExternalSelection()
        {
            var doc = Window.ActiveWindow.Document; //Assigns the active window's document to variable "doc"
            var mainPart = doc.MainPart; //selects Main Part
            List<IDocObject> external = new List<IDocObject>(); //specify variable to be used for selection
            var com = mainPart.GetDescendants<IComponent>();
            foreach (IComponent comp in com)
            {
                // Same path test as on load; the matching component occurrences become the new
                // selection.
                if (comp.Content.Master.Document.Path != mainPart.Document.Path)
                {
                    external.Add(comp);
                }
            }

            Window.ActiveWindow.ActiveContext.Selection = external;
        }

        /// <summary>
        /// As an iterator this runs lazily, so the assert fires only when enumeration starts, and
        /// only in debug builds.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);

            yield return part;
            foreach (IPart p in part.GetDescendants<IPart>())
                yield return p;
        }

        private void buttonExternal_Click(object sender, EventArgs e)
        {
            GetExternalSelection();
        }
        // General Methods
        protected override void Dispose(bool disposing)
        {
            // Designer-owned resources are released only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The command runs by name when clicked; the form does not recount afterwards, so the
            // text boxes can show old numbers.
            Command.Execute("SheetWorks_v25r1.SuppressSurface");
        }

        private void DeleteComp_Click(object sender, EventArgs e)
        {
            Command.Execute("SheetWorks_v25r1.SuppressMultiBodyComp");
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and the Dispose check
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label labelSurface;
        private Label labelMultiBody;
        private Label labelExternal;
        private TextBox textBoxSurface;
        private TextBox textBoxMultiBody;
        private TextBox textBoxExternalComp;
        private Button buttonSurface;
        private Button buttonMultiBody;
        private Button buttonExternal;
        private Button buttonDelete;
        private Button DeleteComp;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSurface = new System.Windows.Forms.Label();
            this.labelMultiBody = new System.Windows.Forms.Label();
            this.labelExternal = new System.Windows.Forms.Label();
            this.textBoxSurface = new System.Windows.Forms.TextBox();
            this.textBoxMultiBody = new System.Windows.Forms.TextBox();
            this.textBoxExternalComp = new System.Windows.Forms.TextBox();
            this.buttonSurface = new System.Windows.Forms.Button();
            this.buttonMultiBody = new System.Windows.Forms.Button();
            this.buttonExternal = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.DeleteComp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSurface
            // 
            this.labelSurface.AutoSize = true;
            this.labelSurface.Location = new System.Drawing.Point(29, 32);
            this.labelSurface.Name = "labelSurface";
            this.labelSurface.Size = new System.Drawing.Size(35, 13);
            this.labelSurface.TabIndex = 0;
            this.labelSurface.Text = "label1";
            // 
            // labelMultiBody
            // 
            this.labelMultiBody.AutoSize = true;
            this.labelMultiBody.Location = new System.Drawing.Point(29, 77);
            this.labelMultiBody.Name = "labelMultiBody";
            this.labelMultiBody.Size = new System.Drawing.Size(35, 13);
            this.labelMultiBody.TabIndex = 1;
            this.labelMultiBody.Text = "label2";
            // 
            // labelExternal
            // 
            this.labelExternal.AutoSize = true;
            this.labelExternal.Location = new System.Drawing.Point(29, 121);
            this.labelExternal.Name = "labelExternal";
            this.labelExternal.Size = new System.Drawing.Size(35, 13);
            this.labelExternal.TabIndex = 2;
            this.labelExternal.Text = "label3";
            // 
            // textBoxSurface
            // 
            this.textBoxSurface.Location = new System.Drawing.Point(156, 32);
            this.textBoxSurface.Name = "textBoxSurface";
            this.textBoxSurface.Size = new System.Drawing.Size(40, 20);
            this.textBoxSurface.TabIndex = 3;
            // 
            // textBoxMultiBody
            // 
            this.textBoxMultiBody.Location = new System.Drawing.Point(156, 74);
            this.textBoxMultiBody.Name = "textBoxMultiBody";
            this.textBoxMultiBody.Size = new System.Drawing.Size(40, 20);
            this.textBoxMultiBody.TabIndex = 4;
            // 
            // textBoxExternalComp
            // 
            this.textBoxExternalComp.Location = new System.Drawing.Point(156, 118);
            this.textBoxExternalComp.Name = "textBoxExternalComp";
            this.textBoxExternalComp.Size = new System.Drawing.Size(40, 20);
            this.textBoxExternalComp.TabIndex = 5;
            // 
            // buttonSurface
            // 
            this.buttonSurface.Location = new System.Drawing.Point(208, 31);
            this.buttonSurface.Name = "buttonSurface";
            this.buttonSurface.Size = new System.Drawing.Size(72, 20);
            this.buttonSurface.TabIndex = 6;
            this.buttonSurface.Text = "Select";
            this.buttonSurface.UseVisualStyleBackColor = true;
            this.buttonSurface.Click += new System.EventHandler(this.buttonSurface_Click);
            // 
            // buttonMultiBody
            // 
            this.buttonMultiBody.Location = new System.Drawing.Point(208, 71);
            this.buttonMultiBody.Name = "buttonMultiBody";
            this.buttonMultiBody.Size = new System.Drawing.Size(72, 23);
            this.buttonMultiBody.TabIndex = 7;
            this.buttonMultiBody.Text = "Select";
            this.buttonMultiBody.UseVisualStyleBackColor = true;
            this.buttonMultiBody.Click += new System.EventHandler(this.buttonMultiBody_Click);
            // 
            // buttonExternal
            // 
            this.buttonExternal.Location = new System.Drawing.Point(208, 115);
            this.buttonExternal.Name = "buttonExternal";
            this.buttonExternal.Size = new System.Drawing.Size(72, 23);
            this.buttonExternal.TabIndex = 8;
            this.buttonExternal.Text = "Select";
            this.buttonExternal.UseVisualStyleBackColor = true;
            this.buttonExternal.Click += new System.EventHandler(this.buttonExternal_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(287, 30);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 21);
            this.buttonDelete.TabIndex = 9;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // DeleteComp
            // 
            this.DeleteComp.Location = new System.Drawing.Point(287, 71);
            this.DeleteComp.Name = "DeleteComp";
            this.DeleteComp.Size = new System.Drawing.Size(75, 23);
            this.DeleteComp.TabIndex = 10;
            this.DeleteComp.Text = "Delete";
            this.DeleteComp.UseVisualStyleBackColor = true;
            this.DeleteComp.Click += new System.EventHandler(this.DeleteComp_Click);
            // 
            // FormAnalyse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 186);
            this.Controls.Add(this.DeleteComp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonExternal);
            this.Controls.Add(this.buttonMultiBody);
            this.Controls.Add(this.buttonSurface);
            this.Controls.Add(this.textBoxExternalComp);
            this.Controls.Add(this.textBoxMultiBody);
            this.Controls.Add(this.textBoxSurface);
            this.Controls.Add(this.labelExternal);
            this.Controls.Add(this.labelMultiBody);
            this.Controls.Add(this.labelSurface);
            this.Name = "FormAnalyse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Analyse";
            this.Load += new System.EventHandler(this.FormAnalyse_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
