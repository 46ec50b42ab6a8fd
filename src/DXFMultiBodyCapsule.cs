/*
 * Exports a flat-pattern DXF for each group of matching sheet-metal bodies in the active document,
 * with the group size available as a quantity in the file name. OnUpdate turns the command on or
 * off from a Cryptlex licence check. OnExecute first settles an output folder from user settings.
 * It then fingerprints every design body under the main part and groups geometric copies. For one
 * body of each group it unfolds the part into a new window, builds the file name from up to five
 * configured fields, can add a note, exports and closes that window. A shared list of handled
 * bodies keeps any body from being exported or counted twice.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using Path = System.IO.Path;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.Drawing;

namespace SpaceClaim.Api.V22.Examples
{
	/// <summary>
	/// Registers the command under CommandName, passing resource text, image and hint to the base
	/// capsule.
	/// </summary>
	internal class DXFMultiBodyCapsule : CommandCapsule
	{
		public DXFMultiBodyCapsule()
			: base(CommandName,
			Properties.Resources.BodyText,
			Properties.Resources.DXFAll,
			Properties.Resources.DXFLayerMultiBodyHint)
		{
		}
		/// <summary>
		/// Identifier the host uses to find and run this command.
		/// </summary>
		public const string CommandName = "SheetWorks_v25r1.DXFMultiBody";
		protected override void OnInitialize(Command command)
		{
			// Starts disabled; OnUpdate decides later whether to enable it.
			command.IsEnabled = false;
		}
		protected override void OnUpdate(Command command)
		{
			Window window = Window.ActiveWindow;
			// Reset to disabled on every update, so a failed check or a swallowed
			// LexActivatorException below leaves the button off.
			command.IsEnabled = false;
			try
			{
				// CRYPTLEX: credentials of the application
				LexActivator.SetProductData("YOUR_PRODUCT_DATA");
				// Product data and id are set before the genuineness calls, which run against
				// them.
				LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

				// CRYPTLEX: verification of the license
				int isLicGenuine = LexActivator.IsLicenseGenuine();
				// Both checks always run; a return of 0 from either one is enough to enable the
				// command.
				int isTriGenuine = LexActivator.IsTrialGenuine();

				// CRYPTLEX: locking the command if the license/trial is not valid
				if (isLicGenuine == 0 | isTriGenuine == 0)
				{
					// Also requires an active window, because OnExecute dereferences
					// Window.ActiveWindow straight away.
					command.IsEnabled = window != null;
				}
			}
			// CRYPTLEX: in case of error
			catch (LexActivatorException)
			{

			}
		}
		/// <summary>
		/// Runs the whole export in one pass: strings, folder, then the per-body loop. A user
		/// cancel on Save or a material name containing a dot returns early, and bodies not yet
		/// reached are then not exported.
		/// </summary>
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			Window window = Window.ActiveWindow;
			window.InteractionMode = InteractionMode.Solid;

			Document doc = window.Document;

			// Main part
			Part mainPart = doc.MainPart;

			// Current culture
			System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;

			// Get messagebox value
			string messageFr = "";
			string notSheetMessage = "";
			string notThickness = "";
			string notMaterial = "";
			string notNameMaterial = "";
			string notPoint = "";
			string pointMessage = "";
			// Picks UI strings from the Windows three-letter language name: French for FRA,
			// Italian for ITA, English for every other language. Each block sets all seven
			// strings.
			if (currentCulture.ThreeLetterWindowsLanguageName == "FRA")
			{
				messageFr = "Le fichier doit être sauvegardé afin de continuer.";
				notSheetMessage = "Le fichier doit être en tôle.";
				notMaterial = "Matière non renseignée";
				notThickness = "Epaisseur : ";
				notNameMaterial = "Matière : ";
				notPoint = "Nom : ";
				pointMessage = "Le nom de la matière contient un . dans son nom de fichier";
			}
			if (currentCulture.ThreeLetterWindowsLanguageName != "FRA" & currentCulture.ThreeLetterWindowsLanguageName != "ITA")
			{
				messageFr = "File must be saved to continue";
				notSheetMessage = "File must be sheetmetal.";
				notMaterial = "Material not specifed";
				notThickness = "Thickness: ";
				notNameMaterial = "Material: ";
				notPoint = "Name: ";
				pointMessage = "Material names contains a point. Please modify it";
			}
			if (currentCulture.ThreeLetterWindowsLanguageName == "ITA")
			{
				messageFr = "Il file deve essere salvato per poter continuare";
				notSheetMessage = "Il file deve essere di lamiera";
				notMaterial = "Materiale non specificato";
				notThickness = "Spessore: ";
				notNameMaterial = "Materiale: ";
				notPoint = "Nome: ";
				pointMessage = "I nomi dei materiali contengono un punto";
			}

			// An empty path means the document has never been saved, so there is no directory to
			// derive a folder from.
			string pathSC = Window.ActiveWindow.Document.Path;
			string folder = "";
			string materialName = "";
			string key = "";

			// Three radio settings choose the base folder. The blocks run in order, so if several
			// are true the later one overwrites folder.
			if (Properties.Settings.Default.radioPathSpaceClaim.Equals(true))
			{
				if (pathSC == "")
				{
					System.Windows.Forms.MessageBox.Show(messageFr);
					// Asks the user to save, then reads the path again; if it is still empty (the
					// dialog was cancelled), nothing is exported.
					Command.Execute("Save");
					pathSC = Window.ActiveWindow.Document.Path;
					if (pathSC == "")
					{
						return;
					}
				}
				if (pathSC != "")
				{
					folder = Path.GetDirectoryName(pathSC);
				}
			}
			if (Properties.Settings.Default.radioPathStep.Equals(true))
			{
				// A "folder" custom property on the document takes precedence; otherwise the
				// folder falls back to the saved document's directory, as in the block above.
				if (doc.CustomProperties.ContainsKey("folder"))
				{
					folder = doc.CustomProperties["folder"].Value.ToString();
				}
				else
				{
					if (pathSC == "")
					{
						System.Windows.Forms.MessageBox.Show(messageFr);
						Command.Execute("Save");
						pathSC = Window.ActiveWindow.Document.Path;
						if (pathSC == "")
						{
							return;
						}
					}
					if (pathSC != "")
					{
						folder = Path.GetDirectoryName(pathSC);
					}
				}
			}
			if (Properties.Settings.Default.radioPathFolder.Equals(true))
			{
				// Uses the fixed folder typed in the settings.
				folder = Properties.Settings.Default.TextBoxPathFolder;
			}
			// Adds a subfolder and creates it if missing. With add_name_assembly off it is "DXF";
			// with it on and a main part named Frame it becomes <folder>\DXF_Frame.
			if (Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(false))
			{
				folder += "\\DXF";
				if (!System.IO.Directory.Exists(folder))
				{
					System.IO.Directory.CreateDirectory(folder);
				}
			}
			if (Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(true))
			{
				folder = folder + "\\" + "DXF_" + mainPart.DisplayName;
				if (!System.IO.Directory.Exists(folder))
				{
					System.IO.Directory.CreateDirectory(folder);
				}
			}

			// Checked independently of the block above, so both can stack:
			// <folder>\DXF_Frame\Frame.
			if (Properties.Settings.Default.folderNomAsmDXF.Equals(true))
			{
				folder = folder + "\\" + mainPart.DisplayName;
				if (!System.IO.Directory.Exists(folder))
				{
					System.IO.Directory.CreateDirectory(folder);
				}
			}

			// Incremented once per exported DXF and used for optional numbering in file names.
			double counter1 = 0.0;

			// Holds every body already exported or counted as a copy. The outer and inner loops
			// share it, so each body is handled at most once.
			List<IDesignBody> lDesignBodyGlobal = new List<IDesignBody>();
			ICollection<IDesignBody> allDesignBody = mainPart.GetDescendants<IDesignBody>();
			// Fixed snapshot of all bodies, used to find candidates not yet handled.
			List<IDesignBody> lBodyPart = allDesignBody.ToList();

			IComponent comp1 = null;
			IComponent comp2 = null;

			// Each body left here after the filters becomes the representative of a new group.
			foreach (IDesignBody designBody in allDesignBody)
			{
				// Check if body not already treated
				if (lDesignBodyGlobal.Contains(designBody))
				{
					continue;
				}

				// Get the component
				comp1 = designBody.GetAncestor<IComponent>();
				// Bodies not inside a component, such as bodies placed directly in the main part,
				// are skipped.
				if (comp1 == null)
				{
					continue;
				}

				// Get the part
				Part part1 = comp1.Content.Master;
				// Only components whose content is sheet metal are exported.
				if (comp1.Content.Type != PartType.SheetMetal)
				{
					continue;
				}
				//count for the qty
				int Qty = 1;

				// Add the body
				lDesignBodyGlobal.Add(designBody);

				// List to compare the clone
				List<string> lDimGlobal = new List<string>();

				// Get the body shape
				Body part1BodyShape = designBody.Master.Shape;

				// Get the global information of the body in the list for next comparison
				string vol1 = (Math.Round(designBody.Shape.Volume, 7)).ToString();
				// Fingerprint starts with the volume rounded to 7 decimals and the edge count of
				// the master shape, both as strings.
				string vertices1 = part1BodyShape.Edges.Count.ToString();
				lDimGlobal.Add(vol1);
				lDimGlobal.Add(vertices1);

				// Get the faces of the body
				ICollection<IDesignFace> allfaces = designBody.Faces;

				// Measure body PCA
				Point pt = designBody.MassProperties.PrincipleAxes.Origin;

				// Adds one distance per face, from the face's UV box centre (evaluated on the
				// surface) to the body's principal-axes origin. Both points move with the body, so
				// a moved or rotated copy gives the same distances.
				foreach (IDesignFace faceIDesign in allfaces)
				{
					// Find the center point of the face
					PointUV centerUV = faceIDesign.Shape.BoxUV.Center;
					SurfaceEvaluation surfaceEval = faceIDesign.Shape.Geometry.Evaluate(centerUV);
					Point posCo = surfaceEval.Point;

					// create the vector and get the distane between the center of the face and the center of mass of the body
					double dx = posCo[0] - pt[0];
					double dy = posCo[1] - pt[1];
					double dz = posCo[2] - pt[2];
					double distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
					// Rounding to 4 decimals lets copies match despite small numeric differences.
					lDimGlobal.Add(Math.Round(distance, 4).ToString());
				}

				// Get the other design body
				IEnumerable<IDesignBody> differenceIDesignBody = lBodyPart.Except(lDesignBodyGlobal);

				// Except reads lDesignBodyGlobal when enumeration starts, so the Contains check
				// below also guards against bodies added since.
				foreach (IDesignBody otherDesignBody in differenceIDesignBody)
				{
					if (lDesignBodyGlobal.Contains(otherDesignBody))
					{
						continue;
					}

					// List to compare the clone
					List<string> lDim = new List<string>();

					// Get the component and part verification
					comp2 = otherDesignBody.GetAncestor<IComponent>();
					// Candidates face the same component and sheet-metal filters as the
					// representative.
					if (comp2 == null || comp2.Content.Type != PartType.SheetMetal)
					{
						continue;
					}

					part1BodyShape = otherDesignBody.Master.Shape;
					vol1 = (Math.Round(otherDesignBody.Shape.Volume, 7)).ToString();
					vertices1 = part1BodyShape.Edges.Count.ToString();
					lDim.Clear();
					lDim.Add(vol1);
					lDim.Add(vertices1);

					allfaces = otherDesignBody.Faces;

					// Measure body PCA
					pt = otherDesignBody.MassProperties.PrincipleAxes.Origin;

					foreach (IDesignFace faceIDesign in allfaces)
					{
						// Find the center point of the face
						PointUV centerUV = faceIDesign.Shape.BoxUV.Center;
						SurfaceEvaluation surfaceEval = faceIDesign.Shape.Geometry.Evaluate(centerUV);
						Point posCo = surfaceEval.Point;

						// create the vector and get the distane between the center of the face and the center of mass of the body
						double dx = posCo[0] - pt[0];
						double dy = posCo[1] - pt[1];
						double dz = posCo[2] - pt[2];
						double distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
						lDim.Add(Math.Round(distance, 4).ToString());
					}

					// Once all informations on the body are finished, compare the lists to see if it's a clone
					var set1 = new HashSet<string>(lDimGlobal);
					// SetEquals ignores order and duplicates, so only the distinct values are
					// compared. Example: {v, 24, 0.05, 0.03} matches a candidate listing 0.03
					// before 0.05.
					bool areEquel = set1.SetEquals(lDim);
					if (areEquel)
					{
						// A match is marked handled, so the outer loop skips it, and it adds one
						// to the group quantity.
						lDesignBodyGlobal.Add(otherDesignBody);
						Qty++;
					}
					if (!areEquel)
					{
						continue;
					}
				}

				// Thickness is in metres, so ×1000 gives millimetres; 0.0015 becomes 1.5.
				double SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
				string qty = Qty.ToString();

				// Captured before the unfold window opens, so it refers to the original window's
				// context.
				IPart curentPart = Window.ActiveWindow.ActiveContext.ActivePart;

				// Check if there's already a unfold. If there is use it to don't change the unfold algorithm or setting during the export
				DesignFace faceDesign = null;
				allfaces = designBody.Faces;
				// A face coloured blue is reused as the unfold reference; if several are blue, the
				// last one wins.
				foreach (IDesignFace faceIDesign in allfaces)
				{
					Color? colorDesign = faceIDesign.Master.GetColor(null);
					if (colorDesign == Color.Blue)
					{
						faceDesign = faceIDesign.Master;
					}
				}
				//if color blue is not here 
				if (faceDesign == null)
				{
					// With no blue face, the face with the largest area is used instead.
					double area3 = 0;
					IDesignFace faceSelectedIDesign2 = null;
					foreach (IDesignFace faceIDesign in allfaces)
					{
						double area4 = faceIDesign.Area;
						if (area4 > area3)
						{
							faceSelectedIDesign2 = faceIDesign;
							area3 = area4;
						}
					}
					faceDesign = faceSelectedIDesign2.Master;
				}
				// Unfolds the representative's part and opens the flat-pattern part in a new
				// window. From here on, Window.ActiveWindow refers to that flat window.
				IDesignFace faceUnfold = part1.SheetMetal.Unfold(faceDesign);
				Part part11 = faceUnfold.GetAncestor<Part>();
				Window.Create(part11, true);

				Window wind = Window.ActiveWindow;
				IPart curentPart2 = wind.ActiveContext.ActivePart;



				// Get the export
				string exportfolder = folder + "/";
				// Each name field is set from one of five options chosen in its combo setting:
				// material, thickness, name, quantity or assembly name. A field stays empty if no
				// option matches.
				string extension = "";
				string name1 = "";
				string name2 = "";
				string name3 = "";
				string name4 = "";
				string name5 = "";

				//check name1
				if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameMaterialText))
				{
					// Material comes from the flat pattern's folded part. A dot in the name shows
					// pointMessage and stops the whole command.
					if (curentPart2.Master.FlatPattern.FoldedPart.Material != null)
					{
						if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
						{
							System.Windows.Forms.MessageBox.Show(pointMessage);
							return;
						}
						name1 = curentPart2.Master.FlatPattern.FoldedPart.Material.Name;
					}

					if (curentPart2.Master.FlatPattern.FoldedPart.Material == null)
					{
						// Only this first field honours checkBoxSuppressEmptyMaterial; with it on,
						// a missing material leaves the field empty instead of NoMaterialText.
						if (Properties.Settings.Default.checkBoxSuppressEmptyMaterial.Equals(false))
						{
							name1 = Properties.Resources.NoMaterialText;
						}

						if (Properties.Settings.Default.checkBoxSuppressEmptyMaterial.Equals(true))
						{
							name1 = "";
						}

					}
				}
				if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameThicknessText))
				{
					// For a sheet-metal context, thickness comes from the component's master;
					// otherwise it comes from the flat pattern's folded part.
					if (curentPart.Type == PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						// A whole value such as 2 gives prefix + "2". A value such as 1.5 is
						// formatted with "0.#" and any "." becomes ",", giving prefix + "1,5".
						if (!int.TryParse(SMThickness.ToString(), out int numr6))
						{
							name1 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr7))
						{
							name1 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
					if (curentPart.Type != PartType.SheetMetal)
					{
						SMThickness = part1.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr8))
						{
							name1 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr9))
						{
							name1 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameNameText))
				{
					name1 = curentPart2.Master.FlatPattern.FoldedPart.DisplayName;
				}
				// Quantity is the group size, for example QtyText + "3" for a body with two
				// copies.
				if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameQtyText))
				{
					if (qty.ToString() != "")
					{
						name1 = Properties.Resources.QtyText + qty;
					}
					if (qty.ToString() == "")
					{
						name1 = "";
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameAssemblyNameText))
				{
					// The assembly name is used only when the body's part differs from the main
					// part; otherwise the field stays empty.
					if (part1.DisplayName != mainPart.DisplayName)
					{
						name1 = mainPart.DisplayName;
					}
					if (part1.DisplayName == mainPart.DisplayName)
					{
						name1 = "";
					}
				}

				//check name2
				if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameMaterialText))
				{
					// Fields 2 to 5 follow the same options as field 1, except that material is
					// read from the active window's part master and a missing material always
					// gives NoMaterialText.
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
					{
						if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
						{
							System.Windows.Forms.MessageBox.Show(pointMessage);
							return;
						}
						name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
					}
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
					{
						name2 = Properties.Resources.NoMaterialText;
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameThicknessText))
				{
					if (curentPart.Type == PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name2 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name2 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
					if (curentPart.Type != PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name2 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name2 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameNameText))
				{
					name2 = curentPart2.Master.FlatPattern.FoldedPart.DisplayName;
				}
				if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameQtyText))
				{
					if (qty.ToString() != "")
					{
						name2 = Properties.Resources.QtyText + qty;
					}
					if (qty.ToString() == "")
					{
						name2 = "";
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameAssemblyNameText))
				{
					if (part1.DisplayName != mainPart.DisplayName)
					{
						name2 = mainPart.DisplayName;
					}
					if (part1.DisplayName == mainPart.DisplayName)
					{
						name2 = "";
					}
				}

				//check name3
				if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameMaterialText))
				{
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
					{
						if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
						{
							System.Windows.Forms.MessageBox.Show(pointMessage);
							return;
						}
						name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
					}
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
					{
						name3 = Properties.Resources.NoMaterialText;
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameThicknessText))
				{
					if (curentPart.Type == PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name3 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name3 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
					if (curentPart.Type != PartType.SheetMetal)
					{
						SMThickness = part1.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name3 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name3 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameNameText))
				{
					name3 = curentPart2.Master.FlatPattern.FoldedPart.DisplayName;
				}
				if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameQtyText))
				{
					if (qty.ToString() != "")
					{
						name3 = Properties.Resources.QtyText + qty;
					}
					if (qty.ToString() == "")
					{
						name3 = "";
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameAssemblyNameText))
				{
					if (part1.DisplayName != mainPart.DisplayName)
					{
						name3 = mainPart.DisplayName;
					}
					if (part1.DisplayName == mainPart.DisplayName)
					{
						name3 = "";
					}
				}

				//check name4
				if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameMaterialText))
				{
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
					{
						if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
						{
							System.Windows.Forms.MessageBox.Show(pointMessage);
							return;
						}
						name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
					}
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
					{
						name4 = Properties.Resources.NoMaterialText;
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameThicknessText))
				{
					if (curentPart.Type == PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name4 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name4 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
					if (curentPart.Type != PartType.SheetMetal)
					{
						SMThickness = part1.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name4 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name4 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameNameText))
				{
					name4 = curentPart2.Master.FlatPattern.FoldedPart.DisplayName;
				}
				if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameQtyText))
				{
					if (qty.ToString() != "")
					{
						name4 = Properties.Resources.QtyText + qty;
					}
					if (qty.ToString() == "")
					{
						name4 = "";
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameAssemblyNameText))
				{
					if (part1.DisplayName != mainPart.DisplayName)
					{
						name4 = mainPart.DisplayName;
					}
					if (part1.DisplayName == mainPart.DisplayName)
					{
						name4 = "";
					}
				}

				//check name5
				if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameMaterialText))
				{
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
					{
						if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
						{
							System.Windows.Forms.MessageBox.Show(pointMessage);
							return;
						}
						name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
					}
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
					{
						name5 = Properties.Resources.NoMaterialText;
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameThicknessText))
				{
					if (curentPart.Type == PartType.SheetMetal)
					{
						SMThickness = comp1.Content.Master.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name5 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name5 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
					if (curentPart.Type != PartType.SheetMetal)
					{
						SMThickness = part1.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
						if (!int.TryParse(SMThickness.ToString(), out int numr))
						{
							name5 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#").Replace(".", ",");
						}
						if (int.TryParse(SMThickness.ToString(), out int numr2))
						{
							name5 = Properties.Resources.ThicknessAbreviationText + SMThickness.ToString("0.#");
						}
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameNameText))
				{
					name5 = curentPart2.Master.FlatPattern.FoldedPart.DisplayName;
				}
				if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameQtyText))
				{
					if (qty.ToString() != "")
					{
						name5 = Properties.Resources.QtyText + qty;
					}
					if (qty.ToString() == "")
					{
						name5 = "";
					}
				}
				if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameAssemblyNameText))
				{
					if (part1.DisplayName != mainPart.DisplayName)
					{
						name5 = mainPart.DisplayName;
					}
					if (part1.DisplayName == mainPart.DisplayName)
					{
						name5 = "";
					}
				}

				List<string> finalName = new List<string>();
				// Non-empty fields are joined with the separator, so blanks leave no doubled
				// separators. S235, Ep2 and Qty3 with "_" give S235_Ep2_Qty3.
				if (name1.ToString() != "")
				{
					finalName.Add(name1.ToString());
				}
				if (name2.ToString() != "")
				{
					finalName.Add(name2.ToString());
				}
				if (name3.ToString() != "")
				{
					finalName.Add(name3.ToString());
				}
				if (name4.ToString() != "")
				{
					finalName.Add(name4.ToString());
				}
				if (name5.ToString() != "")
				{
					finalName.Add(name5.ToString());
				}
				extension = String.Join(Properties.Settings.Default.comboBoxSeparator.ToString(), finalName);
				counter1++;

				// With numbering on and counter 4, Start gives <folder>/4_S235_Ep2 and End gives
				// <folder>/S235_Ep2_4. The path is built without a file extension.
				if (Properties.Settings.Default.checkBoxAddIncrement.Equals(true))
				{
					if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Properties.Resources.StartText))
					{
						key = folder + "/" + counter1.ToString() + "_" + extension;
					}
					if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Properties.Resources.EndText))
					{
						key = folder + "/" + extension + "_" + counter1.ToString();
					}
				}
				if (Properties.Settings.Default.checkBoxAddIncrement.Equals(false))
				{
					key = folder + "/" + extension;
				}

				// get normal
				ICollection<IDatumPlane> allDatumPlane = curentPart2.DatumPlanes;
				IDatumPlane refDamumPlaneSelected = null;
				foreach (IDatumPlane DatumPlane in allDatumPlane)
				{
					refDamumPlaneSelected = DatumPlane;
				}
				Frame bodyFrame = refDamumPlaneSelected.Shape.Geometry.Frame;
				Window.ActiveWindow.SetProjection(bodyFrame, 0.1);
				// The view is zoomed to fit before export. After the optional note, the flat
				// window is exported as DXF to key and then closed.
				Window.ActiveWindow.ZoomExtents();

				// Add the unfold notes
				if (Properties.Settings.Default.notesUnfold.Equals(true))
				{
					// The note text has three lines: folded part name, thickness in mm rounded to
					// 1 decimal, and material (or notMaterial when none is set).
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
					{
						materialName = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
					}
					if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
					{
						materialName = notMaterial;
					}
					string name = notPoint + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
					string thick = notThickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000), 1);
					string nameN = notNameMaterial + materialName;
					string allN = name + "\r\n" + thick + "\r\n" + nameN;

					// create layer notes
					Layer NotesLayer = Window.ActiveWindow.Document.GetLayer("Notes");
					// Reuses the document's "Notes" layer or creates it in black. Either way the
					// note is placed on the datum plane at its UV origin, centred.
					Layer noteLayer = null;
					if (NotesLayer == null)
					{
						noteLayer = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
						PointUV selectPointUV = PointUV.Origin;
						Note myNote = Note.Create(refDamumPlaneSelected.Master, selectPointUV, LocationPoint.Center, 0.003, allN);
						myNote.Layer = noteLayer;
					}
					if (NotesLayer != null)
					{
						noteLayer = NotesLayer;
						PointUV selectPointUV = PointUV.Origin;
						Note myNote = Note.Create(refDamumPlaneSelected.Master, selectPointUV, LocationPoint.Center, 0.003, allN);
						myNote.Layer = noteLayer;
					}
				}

				// exportDXF
				Window.ActiveWindow.Export(WindowExportFormat.Dxf, key);

				// Closing window unfold
				Window.ActiveWindow.Close();
			}
		}
	}
}
