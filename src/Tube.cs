/*
 * Holds one tube part: its SpaceClaim component, two large images and its values, all strings
 * except the double Ep. Unlike Comp and Sheet it has no Unfold part and no small images.
 */
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    public class Tube
    {
        public int CompID { get; set; }
        public IComponent CompSpaceClaim { get; set; }
        public string Name { get; set; }
        public string Qty { get; set; }
        public string Material { get; set; }
        public double Ep { get; set; }
        public string Masse { get; set; }
        public string Length { get; set; }
        public string Angle1 { get; set; }
        public string Angle2 { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string CostCutting { get; set; }

    }
}
