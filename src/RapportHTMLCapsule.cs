/*
 * A licence-gated command with two part helpers and no execute override. WalkParts yields a part
 * and then every descendant part. GetPartName names a part, using the document's file name when
 * the part is its main part.
 */
#region Using Directives

using System.Collections.Generic;
using System.IO;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Diagnostics;

#region Cryptlex Config
using Cryptlex;
using System.Windows.Forms;
#endregion Cryptlex Config

#endregion Using Directives

namespace SpaceClaim.Api.V22.Examples
{
    internal class RapportHTMLCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.RapportHTML";

        public RapportHTMLCapsule()
            : base(CommandName, Resources.RapportHTMLText, Resources.RapportHTML, Resources.RapportHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Disabled until the licence check in OnUpdate enables it.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                #region Tant que l'application est running -> charger dll LexActivator

                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseOk = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialOk = Cryptlex.LexActivator.IsTrialGenuine();

                #endregion Tant que l'application est running -> charger et vérifier DLL et licence/trial
                #region Lex -> enable button if true
                // A zero status from either check enables the button; any LexActivatorException
                // leaves it disabled.
                if (IsLicenseOk == 0 || IsTrialOk == 0)
                {
                    command.IsEnabled = true;
                }
                #endregion Lex -> enable button if true

            }
            catch (LexActivatorException)
            {
            }
        }

        private static IEnumerable<IPart> WalkParts(Part part)
        {
            // The assertion only runs in debug builds.
            Debug.Assert(part != null);
            // Iteration is lazy: the part itself comes first, then its descendants in
            // GetDescendants order.
            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }

        private static string GetPartName(Part partMaster)
        {
            Document document = partMaster.Document;
            // For the main part of a saved document, a path ending in Cadre.scdoc gives Cadre; an
            // unsaved document with an empty path falls back to the part name.
            if (partMaster == document.MainPart)
            {
                string path = document.Path;
                if (!string.IsNullOrEmpty(path))
                    return System.IO.Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }
    }
}
