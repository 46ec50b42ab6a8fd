/*
 * A ribbon command that hands drawing creation to one of two other commands. On each update it
 * asks LexActivator whether the licence or the trial is genuine. It enables the button only in
 * that case and only while a window is open. On execution it looks at the active part and runs
 * either the component (assembly) drawing command or the single-part drawing command.
 */
using System;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Creates the drawing of the structure shown: for an assembly, CreateDrawingComponent (a
    /// summary sheet and one sheet per part); for a single part, CreateDrawingPart.
    /// </summary>
    class CreateDrawingCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateDrawing";

        public CreateDrawingCapsule()
            : base(
                CommandName,
                Properties.Resources.CreateDrawingText,
                Properties.Resources.CreateDrawing,
                Properties.Resources.CreateDrawingHint
            )
        { }

        protected override void OnInitialize(Command command)
        {
            // The button starts disabled until the first update has checked the licence.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // The command is reset to disabled before the check, so any path that does not enable
            // it, including an exception, leaves it off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID",
                   LexActivator.PermissionFlags.LA_USER);

                int licenseisgenuine = LexActivator.IsLicenseGenuine();
                int trialisgenuine = LexActivator.IsTrialGenuine();

                if (licenseisgenuine == LexStatusCodes.LA_OK |
                    trialisgenuine == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = window != null;
                }
                // An expired licence overrides the enabling above, even when the trial is still
                // genuine.
                if (licenseisgenuine == LexStatusCodes.LA_EXPIRED)
                {
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {
                command.IsEnabled = false;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // A part with at least one component counts as an assembly. For example, 0 components
            // runs the part command, while 3 components run the component command.
            bool assembly = Window.ActiveWindow.ActiveContext.ActivePart.Components.Count > 0;
            Command.Execute(assembly ? CreateDrawingComponentCapsule.CommandName : CreateDrawingPartCapsule.CommandName);
        }
    }
}
