/*
 * Install manifest read from an "installs" XML root. Its install points are validated and sorted
 * by version every time the array is assigned. Lookups rely on that order: the latest version is
 * the last point, and a specific version is found by exact string match.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Lorsalix.App.Common.Exceptions;

namespace Lorsalix.App.Common.Update
{
    [XmlRoot("installs")]
    public class InstallManifest : UpdateManifest, IInstallManifest
    {
        private InstallPoint[] _Points;

        [XmlElement("install")]
        public InstallPoint[] Points
        {
            get
            {
                return _Points;
            }
            set
            {
                _Points = value;
                SortPoints();
            }
        }

        protected void SortPoints()
        {
            if (_Points != null)
            {
                ValidatePoints();

                // Each ToVersion is parsed as a Version, so components compare as numbers: "1.10"
                // sorts after "1.9", where a string sort would put it first.
                _Points = _Points.OrderBy(stp => new Version(stp.ToVersion)).ToArray();
            }
        }

        public string GetLatestVersion()
        {
            if (_Points != null)
            {
                return _Points.Last().ToVersion;
            }

            return string.Empty;
        }

        public InstallPoint GetPointRequired(string version)
        {
            if (_Points != null)
            {
                // Matching compares strings, so "1.2" does not find a point declared as "1.2.0".
                // When there are duplicates, the first one in sorted order wins.
                var matchingPoints = _Points.Where(pt => pt.ToVersion == version).ToList();

                if (matchingPoints.Any())
                {
                    return matchingPoints.First();
                }
            }

            return null;
        }

        protected bool ValidatePoints()
        {
            if (_Points != null)
            {
                foreach (var point in _Points)
                {
                    Version result;
                    // A null or malformed ToVersion throws a fatal AppException, which stops the
                    // array assignment that started the sort.
                    if (Version.TryParse(point.ToVersion, out result) == false)
                    {
                        throw new AppException(
                            string.Format("ToVersion '{0}' is invalid", point.ToVersion));
                    }
                }

                return true;
            }

            return false;
        }
    }
}
