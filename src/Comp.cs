/*
 * Bundles one SpaceClaim component with the part, face, images and values gathered for it; the
 * class has no behavior, so each value is only what a caller assigns. Ep and NbPlis are doubles,
 * while every other measure, count and cost is a string that must be parsed before arithmetic and
 * may hold any text.
 */
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
   public class Comp
    {
        public int CompID { get; set; }
        /// <summary>
        /// Reference to the component in the open SpaceClaim document, distinct from the Unfold
        /// part below.
        /// </summary>
        public IComponent CompSpaceClaim { get; set; }
        public IPart Unfold { get; set; }
        public IDesignFace AnchorFace { get; set; }
        /// <summary>
        /// Image owns unmanaged resources and nothing here disposes it, so whoever assigns these
        /// four images keeps that duty.
        /// </summary>
        public Image Image3DSmall { get; set; }
        public Image ImageUnfoldSmall { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string Name { get; set; }
        public string Qty { get; set; }
        public string Material { get; set; }
        public string Table { get; set; }
        public double Ep { get; set; }
        public string Classification { get; set; }
        public double NbPlis { get; set; }
        public string Masse { get; set; }
        public string Length { get; set; }
        public string Angle1 { get; set; }
        public string Angle2 { get; set; }
        public string Format { get; set; }
        public string Perimeter { get; set; }
        public string NbDecoupe { get; set; }
        public string CuttingTime { get; set; }
        public string CostCutting { get; set; }
        public string CostMaterial { get; set; }
        public string CostBend { get; set; }
        public string CostSheetFormat { get; set; }
        public string Area { get; set; }
        public string Volume { get; set; }
        public string MaxAreaSheet { get; set; }
        public string ProfilType { get; set; }
        public string ProfilName { get; set; }
        public string NbBarre { get; set; }
        public string MaxFaceBoxArea { get; set; }

    }

}
