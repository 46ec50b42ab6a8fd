/*
 * Holds one profile group, its SpaceClaim component, component list, lengths and images, with no
 * behavior of its own.
 */
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    public class ProfilType
    {
        public int CompID { get; set; }
        public string ProfilName { get; set; }
        public IComponent CompSpaceClaim { get; set; }
        public string NbBarres { get; set; }
        public string TotalLength { get; set; }
        public List<IComponent> ListProfilComp { get; set; }
        /// <summary>
        /// Keys are ProfilType objects, which do not override Equals or GetHashCode, so lookups
        /// match by reference.
        /// </summary>
        public IDictionary<ProfilType, List<IComponent>> DictProfilComp { get; set; }
        public string Length { get; set; }
        public Image Image3DLarge { get; set; }
        public Image ImageUnfoldLarge { get; set; }
        public string Qty { get; set; }
    }
}
