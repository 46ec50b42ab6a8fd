/*
 * Carries one sheet part: its SpaceClaim component, a separate Unfold part, four images and its
 * values, with no behavior. Ep, NbPlis and Surface are doubles ready for arithmetic; every other
 * value is a string that must be parsed first.
 */
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    public class Sheet
    {
        public int CompID { get; set; }
        public IComponent CompSpaceClaim { get; set; }
        public IPart Unfold { get; set; }
        public string Name { get; set; }
        public string Qty { get; set; }
        public string Material { get; set; }
        public string Table { get; set; }
        public double Ep { get; set; }
        public double NbPlis { get; set; }
        public string Masse { get; set; }
        public string Format { get; set; }
        public double Surface { get; set; }
        public string Perimeter { get; set; }
        public string NbDecoupe { get; set; }
        public Image Image3DSmall { get; set; }
        public Image ImageUnfoldSmall { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string CuttingTime { get; set; }
        public string CostCutting { get; set; }
        public string CostMaterial { get; set; }
        public string CostBend { get; set; }
        /// <summary>
        /// This name differs from Comp's CostSheetFormat, so mapping between the two types cannot
        /// match it by name.
        /// </summary>
        public string CostFormatSheet { get; set; }



    }
}
