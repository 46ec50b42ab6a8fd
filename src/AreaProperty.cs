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
    // This sample contains classes (AreaProperty, DiameterProperty and TraitementProperty) which
    // show how to add custom properties to a the Selection Pane.

    // AreaProperty is a read-only property which appears under the "Geometry" category
    // in the Selection Pane and shows a curve's computed area
    class AreaProperty : ReadOnlyPropertyDisplay
    {
        public AreaProperty()
            : base("Geometry", "Area")
        {
        }
        /// <summary>
        /// Returns null for anything that is not a design curve whose geometry is a circle.
        /// </summary>
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IDesignCurve curve = obj as IDesignCurve;
            if (curve != null)
            {
                Circle circle = curve.Shape.GetGeometry<Circle>();
                if (circle != null)
                {
                    // For example, a radius of 0.005 gives PI * 0.005 * 0.005, about 7.85e-5.
                    double area = System.Math.PI * circle.Radius * circle.Radius;
                    return Window.ActiveWindow.Units.Area.Format(area);
                }
            }

            return null;
        }
    }

    // DiameterProperty which appears under the "Geometry" category
    // in the Selection Pane and allows the diameter of a circle to be
    // set from a selection of pre-defined values
    class DiameterProperty : SimplePropertyDisplay
    {
        public DiameterProperty()
            : base("Geometry", "Diameter")
        {
        }
        public override System.Collections.Generic.ICollection<string> AllowableValues
        {
            get
            {
                // SetValue parses these strings in the active window's length units, so "10" means
                // 10 of whatever unit is current.
                return new string[] { "10", "20", "30", "40", "50" };
            }
        }
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IDesignCurve curve = obj as IDesignCurve;
            if (curve != null)
            {
                Circle circle = curve.Shape.GetGeometry<Circle>();
                if (circle != null)
                {
                    // For example, a radius of 0.005 gives a diameter of 0.01 before formatting.
                    double diameter = 2 * circle.Radius;
                    return Window.ActiveWindow.Units.Length.Format(diameter);
                }
            }

            return null;
        }
        public override bool SetValue(IDocObject obj, string value)
        {
            Debug.Assert(obj != null);
            Debug.Assert(!string.IsNullOrEmpty(value));

            double diameter;
            if (!Window.ActiveWindow.Units.Length.TryParse(value, out diameter))
                return false;
            // Unparseable, zero or negative input returns false and leaves the curve unchanged.
            if (!Accuracy.LengthIsPositive(diameter))
                return false;

            // These casts are unchecked: the object must be a design curve whose geometry is a
            // Circle, the same case in which GetValue shows a value.
            IDesignCurve curve = (IDesignCurve)obj;
            Circle circle = (Circle)curve.Shape.Geometry;
            // The circle's frame is kept, so its centre and orientation stay the same and only the
            // radius changes. For example, a diameter of 20 gives a radius of 10.
            double radius = diameter / 2;
            curve.Shape = CurveSegment.Create(Circle.Create(circle.Frame, radius));
            return true;
        }
    }

   

    // Traitement Property which appears under the "Quote" category
    // in the Selection Pane and allows the processs to be
    // set from a selection of pre-defined values
    //
    // The submitted value is saved in Settings.             
    class TraitementProperty : SimplePropertyDisplay
    {
        public TraitementProperty()
            : base("Quote", "Traitement")
        {
        }
        public override System.Collections.Generic.ICollection<string> AllowableValues
        {
            get
            {
                return new string[] { "Peinture", "Laquage" };
            }
        }
        /// <summary>
        /// Only design faces show a value. The value comes from one shared setting rather than from
        /// the face, so every face shows the same choice.
        /// </summary>
        public override string GetValue(IDocObject obj)
        {
            Debug.Assert(obj != null);

            IDesignFace Face = obj as IDesignFace;
            if (Face != null)
            {
                return SpaceClaim.Api.V22.Examples.Properties.Settings.Default.Machine;
            }

            return null;
        }
        public override bool SetValue(IDocObject obj, string value)
        {
            Debug.Assert(obj != null);
            Debug.Assert(!string.IsNullOrEmpty(value));

            // Written to the application settings, so the new value applies to all faces at once.
            SpaceClaim.Api.V22.Examples.Properties.Settings.Default.Machine = value;

            // Force display update.
            Window.ActiveWindow.ActiveContext.SingleSelection = obj;

            return true;
        }
    }
}
