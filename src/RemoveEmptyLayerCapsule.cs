/*
 * Removes empty layers from the active document by running a one-line script through the scripting
 * environment instead of a direct API call. The command is enabled only when the license check
 * passes and a window is open.
 */
namespace SpaceClaim.Api.V22.Examples
{
	using SpaceClaim.Api.V22.Examples.Properties;
	using SpaceClaim.Api.V22.Extensibility;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// An example CommandCapsule that runs script-based commands.
	/// </summary>
	class RemoveEmptyLayerCapsule : CommandCapsule
	{
		#region Construction ///
		public const string CommandName = "SheetWorks_v25r1.RemoveEmptyLayer";

		/// <summary>
		/// Initialize a new instance of this class.
		/// </summary>
		public RemoveEmptyLayerCapsule()
				  : base(CommandName,
						 Resources.RemoveEmptyLayerText,
						 Resources.RemoveLayer,
						 Resources.RemoveEmptyLayerHint)
		{
		}

		protected override void OnInitialize(Command command)
		{
			command.IsEnabled = false;
		}
		protected override void OnUpdate(Command command)
		{
			// The window is read before the check, so even under a valid license the command stays
			// off when no window is open.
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
			Document doc = Window.ActiveWindow.Document;
			Window window = Window.ActiveWindow;
			Part mainPart = window.Document.MainPart;

			SpaceClaim.Api.V22.Unsupported.ScriptEnvironment tb
			  = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);

			// The script stores the outcome of Layers.DeleteEmpties in a script variable named
			// result; the C# side receives only RunCommand's boolean.
			bool success = tb.RunCommand("result = Layers.DeleteEmpties()");
		}
	}

}
