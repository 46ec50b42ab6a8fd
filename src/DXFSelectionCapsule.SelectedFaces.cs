/*
 * Gives the faces selected in the active window's current context, or an empty array when no
 * window is active, so a missing window needs no null check by callers.
 */
using System.Collections.Generic;
using Drawing = System.Drawing;
using Windows = System.Windows;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
	internal partial class DXFSelectionCapsule : CommandCapsule
	{
		static ICollection<IDesignFace> SelectedFaces
		{
			get
			{
				Window activeWindow = Window.ActiveWindow;
				if (activeWindow != null)
					return activeWindow.ActiveContext.GetSelection<IDesignFace>();
				else
					return new IDesignFace[0];
			}
		}
	}
}
