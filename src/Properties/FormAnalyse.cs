/*
 * Counts and selects problem geometry in the active SpaceClaim document, and hands repairs to
 * commands run by name. On load, the form scans the main part for three things: open bodies,
 * components holding more than one body, and components whose content lives at another document
 * path. It shows each count in a text box. The Select buttons rebuild the active selection with
 * the same tests, and a non-empty selection enables Delete or Break. After a change, the Search
 * helpers recount and refresh the matching box.
 */
namespace SpaceClaim.Api.V22.Examples.Properties
{
	#region Using directives

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Diagnostics;


	#endregion

	/// <summary>
	/// Holds no state beyond its controls; every handler reads the active window's document afresh,
	/// so results follow whichever document is active when a button is pressed.
	/// </summary>
	public class FormAnalyse : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shows how many design bodies under the main part have a shape that is not closed,
		/// written on load and by SearchSurface.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxSurface;
		private System.Windows.Forms.TextBox textBoxExternalComp;
		private System.Windows.Forms.Button buttonSurface;
		private System.Windows.Forms.Button buttonExternal;
		/// <summary>
		/// Enabled by buttonSurface_Click once a selection exists, and disabled again after each
		/// delete.
		/// </summary>
		private System.Windows.Forms.Button buttonDeleteSurface;
		/// <summary>
		/// Hidden in the layout; its handler runs the name and duplicate-template comparison.
		/// </summary>
		private System.Windows.Forms.Button buttonCheck;
		private System.Windows.Forms.Button buttonCheckSyntax;
		private System.Windows.Forms.Button buttonCheckName;
		private GroupBox groupBoxName;
		private GroupBox groupBoxSurface;
		private GroupBox groupBoxlExternal;
		private Button buttonInterne;
		/// <summary>
		/// Runs the break on the current selection; buttonMultiBody_Click enables it once a
		/// selection exists.
		/// </summary>
		private Button buttonBodyToComp;
		private Button buttonMultiBody;
		private TextBox textBoxMultiBody;
		private GroupBox groupBoxMultiBody;
		private Button buttonBreak;
		private Button buttonLink;
		private GroupBox groupBoxLink;
		private GroupBox groupBoxToleText;
		private Button buttonSelectSheetMetal;
		private Button buttonDeconvert;
		/// <summary>
		/// Designer container released in Dispose; the local named components in FormAnalyse_Load
		/// hides it inside that method.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		public FormAnalyse()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Resource strings override the literal captions set in InitializeComponent, then the
		/// three count boxes are filled.
		/// </summary>
		private void FormAnalyse_Load(object sender, EventArgs e)
		{
			groupBoxMultiBody.Text = Properties.Resources.MultiBodyText;
			groupBoxlExternal.Text = Properties.Resources.ExternalText;
			groupBoxName.Text = Properties.Resources.NameText;
			groupBoxLink.Text = Properties.Resources.LinkText;
			groupBoxSurface.Text = Properties.Resources.SurfaceText;
			groupBoxToleText.Text = Properties.Resources.groupBoxToleText;
			// Button
			buttonSurface.Text = Properties.Resources.SelectionText;
			buttonMultiBody.Text = Properties.Resources.SelectionText;
			buttonExternal.Text = Properties.Resources.SelectionText;
			buttonDeleteSurface.Text = Properties.Resources.DeleteText;
			buttonCheckName.Text = Properties.Resources.NameText;
			buttonSelectSheetMetal.Text = Properties.Resources.SelectionText;
			buttonDeconvert.Text = Properties.Resources.DeconvertText;

			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
            // With nothing selected on opening, the delete and break buttons start disabled
            // while external-select stays enabled; the Select handlers enable delete and break
            // again once a selection exists.
            ICollection<IDocObject> selection = Window.ActiveWindow.ActiveContext.Selection;
            if (selection.Count==0)
            {
			buttonDeleteSurface.Enabled = false;
			buttonBodyToComp.Enabled = false;
			buttonExternal.Enabled = true;
            }
			
			IPart part = Window.ActiveWindow.ActiveContext.ActivePart;
			List<string> surfaceList = new List<string>();
			List<string> ExternalList = new List<string>();
			List<string> multibodyList = new List<string>();
			ICollection<IDesignBody> vrBodies = mainPart.GetDescendants<IDesignBody>();


            // A body whose master shape is not closed counts as a surface: with three bodies of
            // which one is open, the box shows 1.
            foreach (IDesignBody Body in vrBodies)
			{
				bool IsSheet = Body.Master.Shape.IsClosed;
				if (IsSheet == false)
				{
					surfaceList.Add(Body.Master.Name);
				}
			}

			ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
			// Only components whose content holds more than one body are listed; a component with
			// exactly one body is not.
			foreach (IComponent component in components)
			{
				vrBodies = component.Content.Bodies;
				if (vrBodies.Count > 1)
				{
					multibodyList.Add(component.Master.Name);
				}
			}

			ICollection<IComponent> components2 = part.GetDescendants<IComponent>();
			// A component is external when its content's master document path differs from the
			// main part's document path; components stored in the same document compare equal and
			// are skipped.
			foreach (IComponent component in components)
			{
				if (component.Content.Master.Document.Path != mainPart.Document.Path)
				{
					ExternalList.Add(component.Master.Name);
				}
			}


			string name;
			string type;
			string number;

			// Walks the main part and every descendant part, skipping masters with no bodies;
			// counts records how often each master is reached, and Alerte gets one row of name,
			// type and body count per part.
			var counts = new Dictionary<Part, int>();
			var Alerte = new List<List<string>>();
			foreach (var p in WalkParts(mainPart))
			{
				var part2 = p.Master;
				if (part2.Bodies.Count == 0)
					continue;
				int count;
				if (!counts.TryGetValue(part2, out count))
					count = 0;
				counts[part2] = ++count;

				 type =p.Type.ToString();

				 number = p.Bodies.Count.ToString();
				
				name = p.Master.Name;
				List<string> innerlist = new List<string> { name, type, number };
				Alerte.Add(innerlist);
			}

			// Only the list sizes reach the form; the names gathered above are not shown.
			textBoxSurface.Text = surfaceList.Count.ToString();
			textBoxMultiBody.Text = multibodyList.Count.ToString();
			textBoxExternalComp.Text = ExternalList.Count.ToString();
		}

		/// <summary>
		/// GetSurfaceSelection replaces the selection, so the count check right after sees only
		/// open bodies; if none exist, the selection is empty and Delete keeps its state.
		/// </summary>
		private void buttonSurface_Click(object sender, EventArgs e)
		{
			GetSurfaceSelection();
            if (Window.ActiveWindow.ActiveContext.Selection.Count!=0)
            {
				buttonDeleteSurface.Enabled = true;
			}
		}

		private void buttonMultiBody_Click(object sender, EventArgs e)
		{
			GetMultiBodySelection();
            if (Window.ActiveWindow.ActiveContext.Selection.Count != 0)
            {
				buttonBodyToComp.Enabled = true;
			}
		}

		/// <summary>
		/// Uses the same not-closed test as the load scan, so the surface box stays consistent
		/// after a delete.
		/// </summary>
		private void SearchSurface()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			ICollection<IDesignBody> vrBodies = mainPart.GetDescendants<IDesignBody>();
			int SurfaceNumber = 0;

			foreach (IDesignBody Body in vrBodies)
			{
				bool IsSheet = Body.Master.Shape.IsClosed;
				if (IsSheet == false)
				{
					SurfaceNumber++;
				}
			}
			textBoxSurface.Text = SurfaceNumber.ToString();
		}

		/// <summary>
		/// Replaces the active selection with every open design body under the main part; with no
		/// open bodies the selection becomes empty.
		/// </summary>
		private static void GetSurfaceSelection()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			ICollection<IDesignBody> vrBodies = mainPart.GetDescendants<IDesignBody>();
			List<IDocObject> OpenBodyList = new List<IDocObject>();

			foreach (IDesignBody Body in vrBodies)
			{
				bool IsSheet = Body.Master.Shape.IsClosed;
				if (IsSheet == false)
				{
					IDocObject x = Body;
					OpenBodyList.Add(x);
				}
			}
			Window.ActiveWindow.ActiveContext.Selection = OpenBodyList;
		}

		/// <summary>
		/// Same more-than-one-body test as the load scan; called after the delete handlers so the
		/// box reflects what their commands changed.
		/// </summary>
		private void SearchMultiBody()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			int MultiBody = 0;
			ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
			foreach (IComponent component in components)
			{
				ICollection<IDesignBody> vrBodies = component.Content.Bodies;

				if (vrBodies.Count > 1)
				{
					MultiBody++;
				}
			}
			textBoxMultiBody.Text = MultiBody.ToString();
		}

		/// <summary>
		/// Selects the multi-body components themselves, not their bodies.
		/// </summary>
		private static void GetMultiBodySelection()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			List<IDocObject> MultiBodyList = new List<IDocObject>();
			ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
			foreach (IComponent component in components)
			{
				ICollection<IDesignBody> vrBodies = component.Content.Bodies;
				if (vrBodies.Count > 1)
				{
					IDocObject x = component;
					MultiBodyList.Add(x);
				}
			}
			Window.ActiveWindow.ActiveContext.Selection = MultiBodyList;
		}

		/// <summary>
		/// Recount used after internalizing so the external box follows the change.
		/// </summary>
		private void SearchExternal()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			int ExternalComp = 0;
			ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
			foreach (IComponent component in components)
			{
				if ((component.Content.Master.Document.Path != mainPart.Document.Path))
				{
					ExternalComp++;
				}
			}
			textBoxExternalComp.Text = ExternalComp.ToString();
		}

		/// <summary>
		/// Selects external components using the same path comparison as SearchExternal.
		/// </summary>
		private static void GetExternalSelection()
		{
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			List<IDocObject> ExternalCompList = new List<IDocObject>();
			ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
			foreach (IComponent component in components)
			{
				if ((component.Content.Master.Document.Path != mainPart.Document.Path))
				{
					IDocObject x = component;
					ExternalCompList.Add(x);
				}
			}
			Window.ActiveWindow.ActiveContext.Selection = ExternalCompList;
		}

		/// <summary>
		/// Yields the given part first, then each descendant part; as an iterator, the assert only
		/// runs when enumeration starts, not at the call.
		/// </summary>
		static IEnumerable<IPart> WalkParts(Part part)
		{
			Debug.Assert(part != null);
			yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }
        private void buttonExternal_Click(object sender, EventArgs e)
		{
			GetExternalSelection();
		}

		/// <summary>
		/// Runs the named command, then refreshes the multi-body count.
		/// </summary>
		private void DeleteComp_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.SuppressMultiBodyComp");
			SearchMultiBody();
		}

		/// <summary>
		/// Inside a write task, each component's master name is checked for characters Windows
		/// rejects; the first offending name stops the whole check, otherwise the component is
		/// compared with the rest.
		/// </summary>
		private void buttonCheck_Click(object sender, EventArgs e)
		{
			WriteBlock.ExecuteTask("Quote_v24r1.Comparaison", (Task)delegate
			{
				Document doc = Window.ActiveWindow.Document;
				Part mainPart = doc.MainPart;
				ICollection<IComponent> components = mainPart.GetDescendants<IComponent>();
				ICollection<IComponent> components2 = mainPart.GetDescendants<IComponent>();
				string master;
				string template;
				foreach (IComponent component in components)
				{
					//Name contains bad character
					 master = component.Content.Master.Name;
					// The non-short-circuit | evaluates every Contains; any single match triggers
					// the message.
					if (master.Contains(":") | (master.Contains("*") | (master.Contains("?") | (master.Contains("\"") | (master.Contains("<") | (master.Contains(">") | (master.Contains("/") | (master.Contains("|") | (master.Contains("."))))))))))
					{
						MessageBox.Show("Le fichier "+ master+ " contient un caractère special non pris en charge par Windows");
						return;
					}
					//Compare Files
					components2.Remove(component);
					foreach (IComponent component2 in components2)
					{
						if (component2 == component)
						{
						}
						else if (component.Content.Master.Name == component2.Content.Master.Name)
						{
							// Components with the same master name but different templates are
							// reported; equal templates pass silently.
							Part template1 = component.Master.Template;
							Part template2 = component2.Master.Template;
							if (template1 == template2)
							{
							}

							if (template1 != template2)
							{
								MessageBox.Show(component.Content.Master.Name + " - " + component2.Content.Master.Name + "ont le même nom mais sont different");
							}
						}
					}
				}
			});
		}

		private void buttonCheckSyntax_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.CheckSyntax");
		}

		private void buttonCheckName_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.CheckName");
		}

		private void buttonLink_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.CheckLink");
		}

		/// <summary>
		/// Closes whichever form is active once the command has run.
		/// </summary>
		private void buttonBreak_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.BreakStructure");
			Form.ActiveForm.Close();
		}
		private void buttonBodyToComp_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.BreakStructureSelection");
			Form.ActiveForm.Close();
		}
		private void buttonUndo_Click(object sender, EventArgs e)
		{
			Command.Execute("Undo");
		}

		/// <summary>
		/// Recounts surfaces and multi-bodies after the command, and disables Delete until a new
		/// surface selection enables it; Update repaints the active form at once.
		/// </summary>
		private void buttonDeleteSurface_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.SuppressSurface");
			SearchSurface();
			SearchMultiBody();
			buttonDeleteSurface.Enabled = false;
            Form.ActiveForm.Update();

		}

		/// <summary>
		/// Collects the Part ancestor of each selected object, one entry per object, internalizes
		/// them inside a write task, then recounts external components.
		/// </summary>
		private void buttonInterne_Click(object sender, EventArgs e)
		{
			Document doc = Window.ActiveWindow.Document;
			ICollection<IDocObject> selection = Window.ActiveWindow.ActiveContext.Selection;
			ICollection<Part> parts = new List<Part>();
			foreach (IDocObject selectionObj in selection)
			{
				Part part = selectionObj.GetAncestor<Part>();
				parts.Add(part);
			}
			WriteBlock.ExecuteTask("SheetWorks_v25r1.Interne", new Task(() =>
			{
			doc.InternalizeParts(parts, true);
			}));
			SearchExternal();	
		}

		private void buttonSelectSheetMetal_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.SelectSheet");
		}

		private void buttonUnconvert_Click(object sender, EventArgs e)
		{
			Command.Execute("SheetWorks_v25r1.convertirCompPart");
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds six group boxes stacked down the form plus the hidden Check button; layout is
		/// suspended while children are added and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxSurface = new System.Windows.Forms.TextBox();
			this.textBoxExternalComp = new System.Windows.Forms.TextBox();
			this.buttonSurface = new System.Windows.Forms.Button();
			this.buttonExternal = new System.Windows.Forms.Button();
			this.buttonDeleteSurface = new System.Windows.Forms.Button();
			this.buttonCheck = new System.Windows.Forms.Button();
			this.buttonCheckSyntax = new System.Windows.Forms.Button();
			this.buttonCheckName = new System.Windows.Forms.Button();
			this.groupBoxName = new System.Windows.Forms.GroupBox();
			this.groupBoxSurface = new System.Windows.Forms.GroupBox();
			this.groupBoxlExternal = new System.Windows.Forms.GroupBox();
			this.buttonInterne = new System.Windows.Forms.Button();
			this.buttonBodyToComp = new System.Windows.Forms.Button();
			this.buttonMultiBody = new System.Windows.Forms.Button();
			this.textBoxMultiBody = new System.Windows.Forms.TextBox();
			this.groupBoxMultiBody = new System.Windows.Forms.GroupBox();
			this.buttonBreak = new System.Windows.Forms.Button();
			this.buttonLink = new System.Windows.Forms.Button();
			this.groupBoxLink = new System.Windows.Forms.GroupBox();
			this.groupBoxToleText = new System.Windows.Forms.GroupBox();
			this.buttonSelectSheetMetal = new System.Windows.Forms.Button();
			this.buttonDeconvert = new System.Windows.Forms.Button();
			this.groupBoxName.SuspendLayout();
			this.groupBoxSurface.SuspendLayout();
			this.groupBoxlExternal.SuspendLayout();
			this.groupBoxMultiBody.SuspendLayout();
			this.groupBoxLink.SuspendLayout();
			this.groupBoxToleText.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxSurface
			// 
			this.textBoxSurface.Location = new System.Drawing.Point(10, 21);
			this.textBoxSurface.Name = "textBoxSurface";
			this.textBoxSurface.Size = new System.Drawing.Size(40, 20);
			this.textBoxSurface.TabIndex = 3;
			// 
			// textBoxExternalComp
			// 
			this.textBoxExternalComp.Location = new System.Drawing.Point(10, 22);
			this.textBoxExternalComp.Name = "textBoxExternalComp";
			this.textBoxExternalComp.Size = new System.Drawing.Size(40, 20);
			this.textBoxExternalComp.TabIndex = 5;
			// 
			// buttonSurface
			// 
			this.buttonSurface.Location = new System.Drawing.Point(62, 21);
			this.buttonSurface.Name = "buttonSurface";
			this.buttonSurface.Size = new System.Drawing.Size(72, 20);
			this.buttonSurface.TabIndex = 6;
			this.buttonSurface.Text = "Select";
			this.buttonSurface.UseVisualStyleBackColor = true;
			this.buttonSurface.Click += new System.EventHandler(this.buttonSurface_Click);
			// 
			// buttonExternal
			// 
			this.buttonExternal.Location = new System.Drawing.Point(62, 20);
			this.buttonExternal.Name = "buttonExternal";
			this.buttonExternal.Size = new System.Drawing.Size(72, 25);
			this.buttonExternal.TabIndex = 8;
			this.buttonExternal.Text = "Select";
			this.buttonExternal.UseVisualStyleBackColor = true;
			this.buttonExternal.Click += new System.EventHandler(this.buttonExternal_Click);
			// 
			// buttonDeleteSurface
			// 
			this.buttonDeleteSurface.Location = new System.Drawing.Point(140, 21);
			this.buttonDeleteSurface.Name = "buttonDeleteSurface";
			this.buttonDeleteSurface.Size = new System.Drawing.Size(75, 21);
			this.buttonDeleteSurface.TabIndex = 9;
			this.buttonDeleteSurface.Text = "Delete";
			this.buttonDeleteSurface.UseVisualStyleBackColor = true;
			this.buttonDeleteSurface.Click += new System.EventHandler(this.buttonDeleteSurface_Click);
			// 
			// buttonCheck
			// 
			this.buttonCheck.Location = new System.Drawing.Point(11, 425);
			this.buttonCheck.Name = "buttonCheck";
			this.buttonCheck.Size = new System.Drawing.Size(72, 23);
			this.buttonCheck.TabIndex = 12;
			this.buttonCheck.Text = "Check";
			this.buttonCheck.UseVisualStyleBackColor = true;
			this.buttonCheck.Visible = false;
			this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
			// 
			// buttonCheckSyntax
			// 
			this.buttonCheckSyntax.Location = new System.Drawing.Point(143, 19);
			this.buttonCheckSyntax.Name = "buttonCheckSyntax";
			this.buttonCheckSyntax.Size = new System.Drawing.Size(72, 23);
			this.buttonCheckSyntax.TabIndex = 13;
			this.buttonCheckSyntax.Text = "Syntax";
			this.buttonCheckSyntax.UseVisualStyleBackColor = true;
			this.buttonCheckSyntax.Click += new System.EventHandler(this.buttonCheckSyntax_Click);
			// 
			// buttonCheckName
			// 
			this.buttonCheckName.Location = new System.Drawing.Point(62, 19);
			this.buttonCheckName.Name = "buttonCheckName";
			this.buttonCheckName.Size = new System.Drawing.Size(72, 23);
			this.buttonCheckName.TabIndex = 13;
			this.buttonCheckName.Text = "Name";
			this.buttonCheckName.UseVisualStyleBackColor = true;
			this.buttonCheckName.Click += new System.EventHandler(this.buttonCheckName_Click);
			// 
			// groupBoxName
			// 
			this.groupBoxName.Controls.Add(this.buttonCheckName);
			this.groupBoxName.Controls.Add(this.buttonCheckSyntax);
			this.groupBoxName.Location = new System.Drawing.Point(12, 151);
			this.groupBoxName.Name = "groupBoxName";
			this.groupBoxName.Size = new System.Drawing.Size(275, 55);
			this.groupBoxName.TabIndex = 20;
			this.groupBoxName.TabStop = false;
			this.groupBoxName.Text = "Name";
			// 
			// groupBoxSurface
			// 
			this.groupBoxSurface.Controls.Add(this.buttonSurface);
			this.groupBoxSurface.Controls.Add(this.textBoxSurface);
			this.groupBoxSurface.Controls.Add(this.buttonDeleteSurface);
			this.groupBoxSurface.Location = new System.Drawing.Point(12, 12);
			this.groupBoxSurface.Name = "groupBoxSurface";
			this.groupBoxSurface.Size = new System.Drawing.Size(275, 59);
			this.groupBoxSurface.TabIndex = 21;
			this.groupBoxSurface.TabStop = false;
			this.groupBoxSurface.Text = "Surface";
			// 
			// groupBoxlExternal
			// 
			this.groupBoxlExternal.Controls.Add(this.buttonInterne);
			this.groupBoxlExternal.Controls.Add(this.buttonExternal);
			this.groupBoxlExternal.Controls.Add(this.textBoxExternalComp);
			this.groupBoxlExternal.Location = new System.Drawing.Point(12, 218);
			this.groupBoxlExternal.Name = "groupBoxlExternal";
			this.groupBoxlExternal.Size = new System.Drawing.Size(275, 61);
			this.groupBoxlExternal.TabIndex = 22;
			this.groupBoxlExternal.TabStop = false;
			this.groupBoxlExternal.Text = "Composant Externe";
			// 
			// buttonInterne
			// 
			this.buttonInterne.Location = new System.Drawing.Point(143, 22);
			this.buttonInterne.Name = "buttonInterne";
			this.buttonInterne.Size = new System.Drawing.Size(75, 23);
			this.buttonInterne.TabIndex = 20;
			this.buttonInterne.Text = "Interne";
			this.buttonInterne.UseVisualStyleBackColor = true;
			this.buttonInterne.Click += new System.EventHandler(this.buttonInterne_Click);
			// 
			// buttonBodyToComp
			// 
			this.buttonBodyToComp.Location = new System.Drawing.Point(143, 25);
			this.buttonBodyToComp.Name = "buttonBodyToComp";
			this.buttonBodyToComp.Size = new System.Drawing.Size(72, 23);
			this.buttonBodyToComp.TabIndex = 10;
			this.buttonBodyToComp.Text = "Break";
			this.buttonBodyToComp.UseVisualStyleBackColor = true;
			this.buttonBodyToComp.Click += new System.EventHandler(this.buttonBodyToComp_Click);
			// 
			// buttonMultiBody
			// 
			this.buttonMultiBody.Location = new System.Drawing.Point(62, 25);
			this.buttonMultiBody.Name = "buttonMultiBody";
			this.buttonMultiBody.Size = new System.Drawing.Size(72, 23);
			this.buttonMultiBody.TabIndex = 7;
			this.buttonMultiBody.Text = "Select";
			this.buttonMultiBody.UseVisualStyleBackColor = true;
			this.buttonMultiBody.Click += new System.EventHandler(this.buttonMultiBody_Click);
			// 
			// textBoxMultiBody
			// 
			this.textBoxMultiBody.Location = new System.Drawing.Point(10, 28);
			this.textBoxMultiBody.Name = "textBoxMultiBody";
			this.textBoxMultiBody.Size = new System.Drawing.Size(40, 20);
			this.textBoxMultiBody.TabIndex = 4;
			// 
			// groupBoxMultiBody
			// 
			this.groupBoxMultiBody.Controls.Add(this.textBoxMultiBody);
			this.groupBoxMultiBody.Controls.Add(this.buttonMultiBody);
			this.groupBoxMultiBody.Controls.Add(this.buttonBodyToComp);
			this.groupBoxMultiBody.Location = new System.Drawing.Point(12, 76);
			this.groupBoxMultiBody.Name = "groupBoxMultiBody";
			this.groupBoxMultiBody.Size = new System.Drawing.Size(274, 64);
			this.groupBoxMultiBody.TabIndex = 24;
			this.groupBoxMultiBody.TabStop = false;
			this.groupBoxMultiBody.Text = "MultiBody";
			// 
			// buttonBreak
			// 
			this.buttonBreak.Location = new System.Drawing.Point(140, 19);
			this.buttonBreak.Name = "buttonBreak";
			this.buttonBreak.Size = new System.Drawing.Size(72, 23);
			this.buttonBreak.TabIndex = 10;
			this.buttonBreak.Text = "Break All";
			this.buttonBreak.UseVisualStyleBackColor = true;
			this.buttonBreak.Click += new System.EventHandler(this.buttonBreak_Click);
			// 
			// buttonLink
			// 
			this.buttonLink.Location = new System.Drawing.Point(62, 19);
			this.buttonLink.Name = "buttonLink";
			this.buttonLink.Size = new System.Drawing.Size(72, 23);
			this.buttonLink.TabIndex = 19;
			this.buttonLink.Text = "Analyse";
			this.buttonLink.UseVisualStyleBackColor = true;
			this.buttonLink.Click += new System.EventHandler(this.buttonLink_Click);
			// 
			// groupBoxLink
			// 
			this.groupBoxLink.Controls.Add(this.buttonLink);
			this.groupBoxLink.Controls.Add(this.buttonBreak);
			this.groupBoxLink.Location = new System.Drawing.Point(12, 293);
			this.groupBoxLink.Name = "groupBoxLink";
			this.groupBoxLink.Size = new System.Drawing.Size(275, 60);
			this.groupBoxLink.TabIndex = 23;
			this.groupBoxLink.TabStop = false;
			this.groupBoxLink.Text = "Link";
			// 
			// groupBoxToleText
			// 
			this.groupBoxToleText.Controls.Add(this.buttonSelectSheetMetal);
			this.groupBoxToleText.Controls.Add(this.buttonDeconvert);
			this.groupBoxToleText.Location = new System.Drawing.Point(11, 359);
			this.groupBoxToleText.Name = "groupBoxToleText";
			this.groupBoxToleText.Size = new System.Drawing.Size(275, 60);
			this.groupBoxToleText.TabIndex = 24;
			this.groupBoxToleText.TabStop = false;
			this.groupBoxToleText.Text = "SheetMetal";
			// 
			// buttonSelectSheetMetal
			// 
			this.buttonSelectSheetMetal.Location = new System.Drawing.Point(62, 23);
			this.buttonSelectSheetMetal.Name = "buttonSelectSheetMetal";
			this.buttonSelectSheetMetal.Size = new System.Drawing.Size(72, 23);
			this.buttonSelectSheetMetal.TabIndex = 19;
			this.buttonSelectSheetMetal.Text = "Select";
			this.buttonSelectSheetMetal.UseVisualStyleBackColor = true;
			this.buttonSelectSheetMetal.Click += new System.EventHandler(this.buttonSelectSheetMetal_Click);
			// 
			// buttonDeconvert
			// 
			this.buttonDeconvert.Location = new System.Drawing.Point(140, 23);
			this.buttonDeconvert.Name = "buttonDeconvert";
			this.buttonDeconvert.Size = new System.Drawing.Size(72, 23);
			this.buttonDeconvert.TabIndex = 10;
			this.buttonDeconvert.Text = "Deconvert";
			this.buttonDeconvert.UseVisualStyleBackColor = true;
			this.buttonDeconvert.Click += new System.EventHandler(this.buttonUnconvert_Click);
			// 
			// FormAnalyse
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(308, 455);
			this.Controls.Add(this.groupBoxToleText);
			this.Controls.Add(this.groupBoxMultiBody);
			this.Controls.Add(this.groupBoxLink);
			this.Controls.Add(this.groupBoxlExternal);
			this.Controls.Add(this.groupBoxSurface);
			this.Controls.Add(this.groupBoxName);
			this.Controls.Add(this.buttonCheck);
			this.Name = "FormAnalyse";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Analyse";
			this.Load += new System.EventHandler(this.FormAnalyse_Load);
			this.groupBoxName.ResumeLayout(false);
			this.groupBoxSurface.ResumeLayout(false);
			this.groupBoxSurface.PerformLayout();
			this.groupBoxlExternal.ResumeLayout(false);
			this.groupBoxlExternal.PerformLayout();
			this.groupBoxMultiBody.ResumeLayout(false);
			this.groupBoxMultiBody.PerformLayout();
			this.groupBoxLink.ResumeLayout(false);
			this.groupBoxToleText.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
