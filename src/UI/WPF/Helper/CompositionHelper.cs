/*
 * Builds the MEF container from the assemblies that define the given types, adding each assembly
 * to the catalog only once. It then registers the container as an export of itself, so parts can
 * import it. On any exception the error is logged and false is returned.
 */
using Lorsalix.App.Common.Loggers;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;

namespace Lorsalix.App.UI.WPF.Helper
{
    public class CompositionHelper
    {
        /// <summary>
        /// Initialise MEF
        /// </summary>
        /// <param name="typesRequired"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public static bool InitialiseContainer(Type[] typesRequired, out CompositionContainer container)
        {
            // An out parameter needs a value on every path, including the catch. If the failure
            // happens before the container is built, the caller gets null.
            container = null;

            try
            {
                // log
                AppLoggerService.DefaultService.Info("Initialising MEF container..");

                // Init
                IList<Assembly> assembliesAdded = new List<Assembly>();
                AggregateCatalog catalog = new AggregateCatalog();

                // Add assemblies required for loading UI components
                foreach (Type type in typesRequired)
                {
                    // Add parent view assemblies
                    AddAssemblyToCatalog(type.Assembly, assembliesAdded, catalog);
                }

                // Create Container
                container = new CompositionContainer(catalog);

                // Add this composition container...
                CompositionBatch batch = new CompositionBatch();
                // Exports the container under its own type, so parts can import
                // CompositionContainer and resolve further parts later.
                batch.AddExportedValue<CompositionContainer>(container);

                // Compose/Wire-up
                container.Compose(batch);
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error("Error when initialising MEF container.", ex);
                return false;
            }

            return true;
        }


        private static void AddAssemblyToCatalog(Assembly assembly, IList<Assembly> assembliesAdded,
            AggregateCatalog catalog)
        {
            // The list stops duplicates when several types share an assembly. For example, three
            // required types from two assemblies yield two catalogs and two log lines.
            if (assembly != null && !assembliesAdded.Contains(assembly))
            {
                catalog.Catalogs.Add(new AssemblyCatalog(assembly));
                assembliesAdded.Add(assembly);
                AppLoggerService.DefaultService.Info(string.Format("Assembly '{0}' added.", assembly));
            }
        }
    }
}
