/*
 * Two read-only Geometry entries for the Selection Pane report the sheet thickness and the bend
 * table value of a component whose master part is sheet metal; any other object gives null.
 */
using System.Diagnostics;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Guide;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    class PropertyEpaisseur: ReadOnlyPropertyDisplay
    {
        public PropertyEpaisseur()
            : base("Geometry", "Area")
        {
        }
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IComponent comp = obj as IComponent;
            if (comp != null && comp.Content.Master.Type == PartType.SheetMetal)
            {
                // Thickness is converted with ToString, so it shows the raw number without the
                // window's length units that the other properties apply.
                return comp.Content.Master.SheetMetal.Thickness.ToString();
            }

            return null;
        }
    }

    class PropertyBendTable : ReadOnlyPropertyDisplay
    {
        public PropertyBendTable()
            : base("Geometry", "Bend")
        {
        }
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IComponent comp = obj as IComponent;
            if (comp != null && comp.Content.Master.Type == PartType.SheetMetal)
            {
                return comp.Content.Master.SheetMetal.BendTable;
            }

            return null;
        }
    }
}
