/*
 * Lets the user pick a STEP, IGES or other file, opens it as a document with body cleanup turned
 * on, and records the chosen file's full path and its folder as "path" and "folder" custom
 * properties of that document. OnUpdate runs the same license check as the sibling commands, but
 * it reports any LexActivatorException in a message box. Two stored settings shape the file
 * dialog: one turns on directory restore and the other supplies a starting folder.
 */
namespace SpaceClaim.Api.V22.Examples
{
	using SpaceClaim.Api.V22.Commands;
	using SpaceClaim.Api.V22.Examples.Properties;
	using SpaceClaim.Api.V22.Extensibility;
	using System.Drawing;
	using SpaceClaim.Api.V22;
	using System.IO;
	using System.Windows.Forms;

	class OpenSTEPCapsule : CommandCapsule
	{
		#region Construction ///
		public const string CommandName = "EvleNia.OpenSTEP";

		/// <summary>
		/// initialize a new instance of this class.
		/// </summary>
		public OpenSTEPCapsule()
				  : base(CommandName,
						 Resources.OpenSTEPText,
						 Resources.openSTEP1,
						 Resources.OpenSTEPHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}
		protected override void OnUpdate(Command command)
		{
			command.IsEnabled = false;

			//Check Lorbevex license
			try
			{
				Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
				Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
				int genuineLicense = Cryptlex.LexActivator.IsLicenseGenuine();
				int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
				// Either a genuine license or a genuine trial, each reported as 0, enables the
				// command; anything else disables it.
				if ((genuineLicense == 0) | (genuineTrial == 0))
				{
					string message = "License is activated: " + genuineLicense;
					command.IsEnabled = true;
				}
				else
				{
					string message = "License is not activated: " + genuineLicense;
					command.IsEnabled = false;
				}
			}
			catch (Cryptlex.LexActivatorException e)
			{
				string message = "Error code: " + e.Code + " Error message: " + e.Message;
				// A thrown exception is the only case that raises a message box; the command stays
				// disabled because IsEnabled was set false first.
				MessageBox.Show(message);
			}
		}
		#endregion ///
		protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
		{
			string content = string.Empty;
			string filePath = string.Empty;
			bool lastDir = false;
			string ofd = string.Empty;

			// With Radio7 off, lastDir stays false and the dialog does not restore the current
			// directory; with Radio8 off, the initial directory stays empty.
			if (Properties.Settings.Default.Radio7)
			{
				lastDir = true;
			}

			if (Properties.Settings.Default.Radio8)
			{
				ofd = Properties.Settings.Default.StepPath;
			}




			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{

				openFileDialog.InitialDirectory = ofd;

				openFileDialog.Filter = "STEP files|*.stp;*.step|IGES files|*.igs;*.iges| All files (*.*)|*.*";
				// FilterIndex is 1-based, so 1 selects the STEP entry of the three filters.
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = lastDir;

				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					//Get the path of specified file
					filePath = openFileDialog.FileName;

					//Read the contents of the file into a stream
					var fileStream = openFileDialog.OpenFile();

					using (StreamReader reader = new StreamReader(fileStream))
					{
						content = reader.ReadToEnd();
					}
				}
			}

			// A cancelled dialog leaves filePath empty, so nothing is opened and no properties are
			// written.
			if (string.IsNullOrEmpty(filePath))
				return;

			var options = ImportOptions.Create();
			options.CleanUpBodies = true;

			Document.Open(filePath, options);


			// The active window is taken to be the one showing the document just opened, so the
			// two custom properties land on that document.
			Window window = Window.ActiveWindow;
			Document doc = window.Document;

			string parentDirectory = Path.GetDirectoryName(filePath);

			CustomProperty file = CustomProperty.Create(doc, "path", filePath);
			CustomProperty name = CustomProperty.Create(doc, "folder", parentDirectory);

		}


	}
}
