/*
 * Reads text resources embedded in an assembly. Each resource is addressed by a fixed namespace
 * prefix joined to the requested name with a dot.
 */
using System;
using System.IO;
using System.Reflection;
using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.Common.Update
{
    public class EmbeddedManifestResourceProvider : IManifestResourceProvider
    {
        private readonly string _ResourceNamespace;
        private readonly Assembly _Assembly;

        public EmbeddedManifestResourceProvider(string resourceNamespace, Assembly assembly)
        {
            // An empty namespace is rejected with the same ArgumentNullException as a null one.
            if (String.IsNullOrEmpty(resourceNamespace))
            {
                throw new ArgumentNullException("resourceNamespace");
            }

            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            _ResourceNamespace = resourceNamespace;
            _Assembly = assembly;
        }

        public object GetResource(string resourceName)
        {
            try
            {
                // Manifest resource names are namespace-qualified, so namespace "Res.Scripts" with
                // name "v2.sql" looks up "Res.Scripts.v2.sql".
                using (var stream = _Assembly.GetManifestResourceStream(string.Format("{0}.{1}", _ResourceNamespace, resourceName)))
                {
                    // A missing resource gives a null stream, and the method returns null without
                    // logging. Read failures are logged and also give null.
                    if (stream != null)
                    {
                        var reader = new StreamReader(stream);

                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error("Error when retrieving resource: " + resourceName, ex);
            }

            return null;
        }
    }
}
