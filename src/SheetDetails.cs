/*
 * Holds summary values for one sheet entry; apart from the double Ep, each is a string that is
 * neither computed nor checked here.
 */
using System.Windows;
using System.Windows.Forms;


using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;


namespace SpaceClaim.Api.V22.Examples
{
    public class SheetDetails
    {
        public double Ep { get; set; }
        public string Qty { get; set; }
        public string TotalSurface { get; set; }
        public string NbSheetPourcent { get; set; }
        public string Chute { get; set; }
        public string NbSheet { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public string Format { get; set; }

        public string CostFormatSheet { get; set; }
        /// <summary>
        /// Nothing here keeps this consistent with CostFormatSheet or Qty.
        /// </summary>
        public string CostFormatSheetUnitaire { get; set; }

    }
}
