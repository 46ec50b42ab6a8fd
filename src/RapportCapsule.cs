/*
 * Counts how many times each part master occurs in the active part's structure, falling back to
 * the document's main part when no part is active. WalkParts yields the starting part and then its
 * descendant parts, and OnExecute tallies them per master in a dictionary before copying names and
 * counts out. The button is enabled only while a Cryptlex license or trial is genuine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using Microsoft.Win32;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    [CLSCompliant(false)]
    class RapportCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.Rapport";

        public RapportCapsule()
            : base(CommandName, Resources.RapportText, Resources.Word, Resources.RapportHint)
        { }

        protected override void OnInitialize(Command command)
        {
            //Defaults
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled before the check so that a LexActivatorException leaves the command off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licensed = LexActivator.IsLicenseGenuine();
                int licensedTrial = LexActivator.IsTrialGenuine();

                if (licensed == LexActivator.LA_OK || licensedTrial == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }

            //Handle trial expiration errors etc.
            catch (LexActivatorException)
            {
            }

        }

        /// <summary>
        /// Lazily yields the given part and then each IPart descendant; nothing is walked until the
        /// caller enumerates the result.
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);
            yield return part;

            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }

        private static string GetPartName(Part partMaster)
        {
            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                string path = doc.Path;
                if (!String.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }

            return partMaster.Name;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            IEnumerable<IPart> parts;
            {
                // ActivePart may be null, and the null-conditional then gives null, so the main
                // part is used instead.
                Part part = Window.ActiveWindow.ActiveContext.ActivePart?.Master;
                if (part == null)
                    part = Window.ActiveWindow.Document.MainPart;
                parts = WalkParts(part);
            }

            // Maps each part master to how many of the walked parts share it.
            var partData = new Dictionary<Part, int>();
            foreach (var part in parts)
            {
                Part partMaster = part.Master;
                int instances = 1;
                // TryGetValue sets instances to 0 when the master is new, so its first occurrence
                // stores 1; a master already counted twice stores 3 on its third occurrence.
                partData.TryGetValue(partMaster, out instances);
                partData[partMaster] = instances + 1;
            }

            // The dictionary is not changed between these enumerations, so the names, partsArr and
            // quantityArr all list the masters in the same order.
            string names = String.Join("\n", partData.Select(d => d.Key.Name).ToArray());
            Part[] partsArr = partData.Select(k => k.Key).ToArray();
            int[] quantityArr = partData.Select(v => v.Value).ToArray();


        }
    }
}
