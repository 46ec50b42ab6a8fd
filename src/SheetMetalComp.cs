/*
 * Plain data holders with auto-properties only and no behaviour. SheetMetalComp gathers, for one
 * SpaceClaim component, its unfolded part, anchor face, small and large images, and text values
 * for quantity, mass, machine, format, cutting and costs. CompToCheck pairs a part with a name,
 * and ProfilTypeDetails holds a component with its lengths, images and quantity.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows.Forms;
using Image = System.Drawing.Image;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using static SpaceClaim.Api.V22.Command;
using Window = SpaceClaim.Api.V22.Window;
using Resources = SpaceClaim.Api.V22.Examples.Properties.Resources;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Dapper;
using System.Data.SQLite;

namespace SpaceClaim.Api.V22.Examples
{
    //Classe pour la création des pièces toléles.
    public class SheetMetalComp
    {
        public int CompID { get; set; }
        /// <summary>
        /// Here this is an IComponent, while CompToCheck uses the same property name for an IPart,
        /// so the two classes hold different levels of the model under one name.
        /// </summary>
        public IComponent CompSpaceClaim { get; set; }

        public IPart Unfold { get; set; }
        public IDesignFace AnchorFace { get; set; }
        /// <summary>
        /// Image is aliased at the top to System.Drawing.Image. These classes hold no disposal
        /// logic, so releasing the images is left to whoever fills them.
        /// </summary>
        public Image Image3DSmall { get; set; }
        public Image ImageUnfoldSmall { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string Name { get; set; }
        public string Qty { get; set; }
        public string Material { get; set; }
        public string Table { get; set; }
        /// <summary>
        /// Ep and NbPlis, together with CompID, are the only numeric properties. Quantities, mass,
        /// perimeter and costs are kept as strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public double Ep { get; set; }
        public double NbPlis { get; set; }
        public string Masse { get; set; }
        public string Machine { get; set; }
        public string Format { get; set; }
        public string Perimeter { get; set; }

        public string NbDecoupe { get; set; }
        public string CuttingTime { get; set; }
        public string CostCutting { get; set; }
        public string CostMaterial { get; set; }
        public string CostBend { get; set; }
        public string MaxAreaSheet
        { get; set; }
        public string MaxFaceBoxArea
        { get; set; }
    }

    /// <summary>
    /// Minimal pairing of a part with a display name.
    /// </summary>
    public class CompToCheck
    {
        public IPart CompSpaceClaim { get; set; }
        public string Name { get; set; }

    }

    /// <summary>
    /// Length and TotalLength are text here, so sums or comparisons across profiles need parsing
    /// before use.
    /// </summary>
    public class ProfilTypeDetails
    {
        public int CompID { get; set; }
        public string ProfilName { get; set; }
        public IComponent CompSpaceClaim { get; set; }
        public string Length { get; set; }
        public string TotalLength { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string Qty { get; set; }

    }
}
