/*
 * Estimates cutting data for sheet-metal parts: for each sheet-metal component under the active
 * part it unfolds the master, measures the flat pattern's largest face, looks up rates in a SQLite
 * Quote table and writes the results into the master's custom properties. OnExecute first deletes
 * existing unfolded parts and clears every "done" marker, then uses "done" to handle each master
 * once per run even when several components share it. The work happens in windows opened first on
 * each master and then on each of its descendant parts. GatherBodies collects a flat pattern's
 * bodies from the part and all its nested components.
 */
using System;
using System.Linq;
using SpaceClaim.Api.V22.Commands;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;

namespace SpaceClaim.Api.V22.Examples
{
	class perimeter_assemblyQuoteCapsule : CommandCapsule
	{
		#region Construction ///
		public const string CommandName = "EvleNia.perimeter_assemblyQuote";

		/// <summary>
		/// initialize a new instance of this class.
		/// </summary>
		public perimeter_assemblyQuoteCapsule()
                  : base(CommandName,
                         Resources.perimeter_assemblyCommandText,
                         Resources.perimeter_assembly,
                         Resources.perimeter_assemblyCommandHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}
		protected override void OnUpdate(Command command)
		{
			Window window = Window.ActiveWindow;
			command.IsEnabled = false;
			//Check Lorbevex license
			try
			{
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
				int genuineLicense = Cryptlex.LexActivator.IsLicenseGenuine();
				int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
				if ((genuineLicense == 0) | (genuineTrial == 0))
				{
					command.IsEnabled = (window != null);
				}
			}
			catch (Cryptlex.LexActivatorException)
			{
			}
		}
		#endregion ///
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			Window window = Window.ActiveWindow;
			window.InteractionMode = InteractionMode.Solid;
			Document doc = window.Document;
			// Works from the active context's part rather than the document's main part, so it
			// acts on whichever part is active in the window.
			IPart mainpart = window.ActiveContext.ActivePart;
			string material = "";
			double ep = 0;
			double sheetWidth = 0;
			double sheetHeight = 0;
			string machine = "TRUMPF 3050 5000W";
			SQLiteConnection m_dbConnection = new SQLiteConnection("Data Source=C:\\temp\\myDatabase.db");

			//On supprime les déplications
			ICollection<IPart> descendantsparts = mainpart.GetDescendants<IPart>();

			// The parent of each descendant part whose master carries one of the two unfolded
			// names is deleted before any new unfolding is made.
			foreach (IPart descendantpart in descendantsparts)
			{
				if (descendantpart.Master.Name == "Unfolded" | descendantpart.Master.Name == "Déplié")
				{
					descendantpart.Parent.Delete();
				}
			}

			// Components are gathered after the deletions, and both loops below walk this same
			// collection.
			ICollection<IComponent> descendantscomps = mainpart.GetDescendants<IComponent>();
			foreach (IComponent descendantcomp in descendantscomps)
			{
				// Clearing every "done" marker first means each master is processed again on every
				// run.
				if (descendantcomp.Content.Master.CustomProperties.ContainsKey("done"))
				{
					descendantcomp.Content.Master.CustomProperties["done"].Delete();
				}


			}


			foreach (IComponent descendantcomp in descendantscomps)
			{
				// The marker is set on the master while handling the first component that uses it,
				// so later components sharing that master are skipped.
				if (descendantcomp.Content.Master.CustomProperties.ContainsKey("done"))
				{

				}
				else
				{
					if (descendantcomp.Content.Type == PartType.SheetMetal)
					{
						double bendqty = descendantcomp.Content.Master.SheetMetal.Bends.Count;
						// Thickness is multiplied by 1000 and rounded to two decimals, turning
						// metres into millimetres, so 0.0015 becomes 1.5; this value is later
						// matched against EpID.
						ep = Math.Round(descendantcomp.Content.Master.SheetMetal.Thickness * 1000, 2);

						if (descendantcomp.Content.Master.Material == null)
						{
							// A missing material ends the whole loop, so this and all later
							// components get no results, and this master is not yet marked done.
							MessageBox.Show("Merci d'assigner un matériau pour les pièces de tôles");
							break;
						}

						material = descendantcomp.Content.Master.Material.Name;
						if (descendantcomp.Content.Master.CustomProperties.ContainsKey("bend_qty"))
							descendantcomp.Content.Master.CustomProperties["bend_qty"].Value = bendqty;
						else
						{
							CustomPartProperty.Create(descendantcomp.Content.Master, "bend_qty", bendqty);
						}

						// Marked done before the body check, so a multi-body master is also
						// skipped by later components.
						CustomPartProperty.Create(descendantcomp.Content.Master, "done", "ok");


						// The new window becomes the active one, and the selection and unfold
						// below act on the master through it.
						Window.Create(descendantcomp.Content.Master, true);
						Window subwindow = Window.ActiveWindow;
						IPart mainpart1 = subwindow.ActiveContext.ActivePart;
						ICollection<IDesignBody> descendantbodys = mainpart1.Bodies;
						// Masters with more than one body are reported and get no perimeter, time,
						// cut or sheet values.
						if (descendantbodys.Count > 1)
						{
							MessageBox.Show("les fichiers multi - corps ne sont pas prise en compte par l'outil Périmètre");
						}

						else
						{
							foreach (IDesignBody designbody in descendantbodys)
							{
								ICollection<IDesignFace> descendantsfaces = designbody.Faces;

								double area = 0;
								IDesignFace face;
								ICollection<IDocObject> list = new List<IDocObject>();

								// find the largest face

								foreach (IDesignFace face1 in descendantsfaces)
								{
									// Keeps the strictly largest face; on equal areas the first
									// one met wins, and the list holds at most one face.
									double facearea = face1.Area;
									if (facearea > area)
									{
										list.Clear();
										face = face1;
										area = facearea;
										list.Add(face1);
									}
								}



								// The chosen face is put into the selection and read back as a
								// DesignFace, which is then passed to Unfold.
								if (list.Count > 0) Window.ActiveWindow.ActiveContext.Selection = list;

								DesignFace biggestFace = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;

								DesignFace bigFace = biggestFace;

								IPart parentPart = designbody.Parent;
								IDocObject uf = parentPart.Master.SheetMetal.Unfold(bigFace);
							}


							// The master's descendant parts are scanned next; each is opened in
							// its own window with the selection cleared, and only flat-pattern
							// parts are measured.
							ICollection<IPart> Descendantsparts1 = mainpart1.GetDescendants<IPart>();
							foreach (IPart descendantpart1 in Descendantsparts1)
							{
								Window.Create(descendantpart1.Master, true);
								Window subwindow1 = Window.ActiveWindow;
								Window.ActiveWindow.ActiveContext.Selection = null;

								if (descendantpart1.Type == PartType.FlatPattern)
								{

									List<IDesignBody> allBodies = new List<IDesignBody>();
									// Bodies come from the flat pattern and, recursively, from all
									// of its nested components.
									GatherBodies(descendantpart1.Master, allBodies);

									List<SpaceClaim.Api.V22.Modeler.Body> l = new List<SpaceClaim.Api.V22.Modeler.Body>();

									foreach (IDesignBody b in allBodies)
									{
										SpaceClaim.Api.V22.Modeler.Body bod = b.Master.Shape;
										SpaceClaim.Api.V22.Modeler.Body body = bod.Copy();
										l.Add(body);
									}

									int c = l.Count;

									List<SpaceClaim.Api.V22.Modeler.Body> it = new List<SpaceClaim.Api.V22.Modeler.Body>();
									// The first copy is the target, and every other copy is united
									// into it, leaving a single body to measure.
									SpaceClaim.Api.V22.Modeler.Body body1 = l[0];

									foreach (SpaceClaim.Api.V22.Modeler.Body b1 in l)
									{

										if (b1 == body1) { }

										else it.Add(b1);
									}



									body1.Unite(it);

									ICollection<SpaceClaim.Api.V22.Modeler.Face> faces = body1.Faces;
									double ar = 0;
									SpaceClaim.Api.V22.Modeler.Face fa = null;
									// The largest face of the united body is taken as the flat
									// outline; on equal areas the first face wins.
									foreach (SpaceClaim.Api.V22.Modeler.Face f in faces)
									{
										if (f.Area > ar)
										{
											fa = f;
											ar = f.Area;
										}


									}



									ICollection<SpaceClaim.Api.V22.Modeler.Loop> loops = fa.Loops;


									// The loop count of that face becomes the "decoupe" text, so
									// an outer outline with two holes gives "3".
									string loop = loops.Count.ToString();

									List<double> o = new List<double>();
									// Face perimeter in millimetres, rounded to one decimal and
									// stored as "perimeter".
									double perim = (Math.Round(fa.Perimeter * 1000, 1));
									double OBlenght = Math.Round(fa.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.X * 1000, 1);
									double OBwidth = Math.Round(fa.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.Y * 1000, 1);
									double OBheight = Math.Round(fa.GetBoundingBox(SpaceClaim.Api.V22.Geometry.Matrix.Identity).Size.Z * 1000, 1);
									o.Add(OBlenght);
									o.Add(OBwidth);
									o.Add(OBheight);
									// Sorted ascending, so o[2] and o[1] are the two largest box
									// sizes; sizes 0, 400 and 250 give the sheet text "400x250".
									o.Sort();
									// Distincting between perimeter inferior and superior than 0.05m
									ICollection<SpaceClaim.Api.V22.Modeler.Edge> edges = fa.Edges;
									List<double> enormousPerim = new List<double>();
									List<double> smallPerim = new List<double>();

									double limitePerim = 0.05;
									// Each edge goes into exactly one list: shorter than 0.05 m,
									// or 0.05 m and longer.
									foreach (SpaceClaim.Api.V22.Modeler.Edge equis in edges)
									{
										double longi = equis.Length;
										if (longi < limitePerim)
										{
											smallPerim.Add(longi);
										}

										if (longi >= limitePerim)
										{
											enormousPerim.Add(longi);
										}



									}

									// Both sums are converted to millimetres, so edges of 0.03 m
									// and 0.2 m give 30 and 200.
									double noprocessperim = smallPerim.Sum(x => x) * 1000;
									double Procceedperim = enormousPerim.Sum(x => x) * 1000;

									// CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE
									// CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE  //CALCUL MATIERE
									SQLiteDataAdapter infos = new SQLiteDataAdapter("SELECT * FROM Quote", m_dbConnection);
									DataSet ds = new DataSet();
									// Fill loads the whole Quote table into the first table of the
									// set, opening the connection for the read if it is closed.
									infos.Fill(ds, "infos");
									DataTable dt = ds.Tables[0];

									// The filter matches material name, thickness and machine;
									// single quotes in the material are doubled so the DataTable
									// expression stays valid.
									string sortMatiere = "MatiereID = '" + material.Replace("'", "''") + "' and EpID = '" + ep + "' and MachineID = '" + machine + "'";
									string column = "id";
									DataRow[] result = dt.Select(sortMatiere, column);
									// Rows come sorted by id, so with several matches the last
									// row's columns 4 and 5 win; with no match, both values keep
									// what they held before.
									for (int i = 0; i < result.Length; i++)
									{

										sheetWidth = double.Parse(result[i][4].ToString());
										sheetHeight = double.Parse(result[i][5].ToString());
									}

									// With column values 100 and 50, edges summing to 30 mm and
									// 200 mm give 30/100 + 200/50 = 4.3.
									double time = Math.Round(noprocessperim / sheetWidth + Procceedperim / sheetHeight, 1);

									// Perimeter, time, loop count and sheet size go on the
									// sheet-metal component's master, not on the flat-pattern
									// part.
									if (descendantcomp.Content.Master.CustomProperties.ContainsKey("perimeter"))
									{
										descendantcomp.Content.Master.CustomProperties["perimeter"].Value = perim;

									}
									else
									{
										CustomPartProperty.Create(descendantcomp.Content.Master, "perimeter", perim);
									}

									// With no matching rate row, the time is not written.
									if (result.Length != 0)
									{
										if (descendantcomp.Content.Master.CustomProperties.ContainsKey("time"))
										{
											descendantcomp.Content.Master.CustomProperties["time"].Value = time;

										}
										else
										{
											CustomPartProperty.Create(descendantcomp.Content.Master, "time", time);
										}
									}


									if (descendantcomp.Content.Master.CustomProperties.ContainsKey("decoupe"))
									{
										descendantcomp.Content.Master.CustomProperties["decoupe"].Value = loop;

									}
									else
									{
										CustomPartProperty.Create(descendantcomp.Content.Master, "decoupe", loop);
									}

									if (descendantcomp.Content.Master.CustomProperties.ContainsKey("sheet"))
									{
										descendantcomp.Content.Master.CustomProperties["sheet"].Value = o[2].ToString() + "x" + o[1].ToString();

									}
									else
									{
										CustomPartProperty.Create(descendantcomp.Content.Master, "sheet", o[2].ToString() + "x" + o[1].ToString());
									}
									subwindow1.Close();
								}
								else
								{
									MessageBox.Show("Cette pièce n'est pas un déplié");


								}




							}
							// Closes the window opened on the master once all of its descendant
							// parts have been handled.
							subwindow.Close();
						}
					}


				}




			}
		}




		/// <summary>
		/// Returns the active window's selected components, or an empty array when no window is
		/// open.
		/// </summary>
		private static ICollection<IComponent> SelectedComponents
		{
			get
			{
				Window window = Window.ActiveWindow;
				if (window != null)
					return window.ActiveContext.GetSelection<IComponent>();
				else
					return new IComponent[0];
			}
		}
		/// <summary>
		/// Same as SelectedComponents, but for selected parts.
		/// </summary>
		private static ICollection<IPart> SelectedParts
		{
			get
			{
				Window window = Window.ActiveWindow;
				if (window != null)
					return window.ActiveContext.GetSelection<IPart>();
				else
					return new IPart[0];
			}
		}

		/// <summary>
		/// Works depth-first: the part's own bodies come first, then each child component's
		/// content, recursively.
		/// </summary>
		static void GatherBodies(IPart part, List<IDesignBody> allBodies)
		{
			allBodies.AddRange(part.Bodies);
			foreach (IComponent childComponent in part.Components)
				GatherBodies(childComponent.Content, allBodies);
		}

		/// <summary>
		/// Type of the active context's part, or Normal when no window is open.
		/// </summary>
		static PartType partType
		{
			get
			{
				Window window = Window.ActiveWindow;
				if (window != null)
					return window.ActiveContext.ActivePart.Type;
				else
					return PartType.Normal;
			}
		}
	}
}
