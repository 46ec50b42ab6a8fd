/*
 * Counts how many times each part master that has at least one body occurs under the active
 * document's main part, the main part included, and stores that count in the master's "Qty" custom
 * property. OnUpdate enables the command only while the license check passes. OnExecute walks the
 * tree through WalkParts and tallies occurrences in a dictionary keyed by master, so every
 * occurrence of a shared master adds to the same count. GetPartName turns a master into a display
 * name, using the saved document's file name for the main part.
 */
namespace SpaceClaim.Api.V22.Examples
{
	using System;
	using System.Text;
	using SpaceClaim.Api.V22.Commands;
	using SpaceClaim.Api.V22.Examples.Properties;
	using SpaceClaim.Api.V22.Extensibility;
	using System.Collections.Generic;
	using System.Drawing;
	using SpaceClaim.Api.V22;
	using System.Diagnostics;

	class CreateQTYCapsule : CommandCapsule
	{
		#region Construction ///
		public const string CommandName = "EvleNia.CreateQTY";

		/// <summary>
		/// initialize a new instance of this class.
		/// </summary>
		public CreateQTYCapsule()
				  : base(CommandName,
						 Resources.CreateQTYText,
						 Resources.part_qty,
						 Resources.CreateQTYHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}
		protected override void OnUpdate(Command command)
		{
			// The command starts disabled, so a failed check, or a LexActivatorException swallowed
			// below, leaves it off.
			command.IsEnabled = false;
			Window window = Window.ActiveWindow;

			//Check Lorbevex license
			try
			{
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
				int genuineLicense = Cryptlex.LexActivator.IsLicenseGenuine();
				int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
				// Either call returning 0 is enough to turn the command on; both calls always run
				// because the non-short-circuit | is used.
				if ((genuineLicense == 0) | (genuineTrial == 0))
				{
					command.IsEnabled = true;
				}
			}
			catch (Cryptlex.LexActivatorException)
			{
			}
		}
		#endregion ///
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			if (Window.ActiveWindow == null)
				return;
			Document doc = Window.ActiveWindow.Document;
			Part mainPart = doc.MainPart;
			Dictionary<Part, int> dict = new Dictionary<Part, int>();
			foreach (IPart part in WalkParts(mainPart))
			{
				Part partMaster = part.Master;
				// Masters without bodies are skipped and get no Qty property at all.
				if (partMaster.Bodies.Count == 0) continue;

				int val;
				if (!dict.TryGetValue(partMaster, out val)) val = 0;
				// The count rises on each occurrence and is written at once, so a master met three
				// times gets Qty 1, then 2, then 3, ending at its total of 3.
				dict[partMaster] = ++val;

				if (partMaster.CustomProperties.ContainsKey("Qty"))
				{

					partMaster.CustomProperties["Qty"].Value = dict[partMaster];

				}


				else
				{
					CustomPartProperty album = CustomPartProperty.Create(partMaster, "Qty", dict[partMaster]);
				}



			}

			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<Part, int> pair in dict)
				sb.AppendFormat("{0} x {1}\n", pair.Value, GetPartName(pair.Key));
		}

		static IEnumerable<IPart> WalkParts(Part part)
		{
			Debug.Assert(part != null);
			// The starting part is yielded before its descendants, so it is counted as an
			// occurrence too.
			yield return part;
			foreach (IPart descendant in part.GetDescendants<IPart>())
				yield return descendant;
		}

		static string GetPartName(Part partMaster)
		{
			// Only the document's own main part is renamed after the file; any other master, or a
			// main part whose document path is empty, keeps its part name.
			Document doc = partMaster.Document;
			// the name for a part is useless if its the master part of an unsaved document
			// so we get the document name in that case.
			if (partMaster == doc.MainPart)
			{
				string path = doc.Path;
				if (!String.IsNullOrEmpty(path))
					return System.IO.Path.GetFileNameWithoutExtension(path);
			}
			return partMaster.Name;
		}

	}
}
