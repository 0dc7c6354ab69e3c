using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Update;
using System.Xml.Serialization;
using System;
using System.Linq;
namespace Lorsalix.App.Common.Update
{
    /// <summary>
    /// Represents the upgrade manifest for a given application
    /// </summary>
    [XmlRoot("upgrades")]
    public class UpgradeManifest :
        UpdateManifest,
        IUpgradeManifest
    {
        /// <summary>
        /// Ordered collection of update steps for upgrade
        /// </summary>
        private UpgradeStep[] _Steps;

        /// <summary>
        /// Gets or sets list of update steps for upgrade
        /// </summary>
        [XmlElement("upgrade")]
        public UpgradeStep[] Steps
        {
            get { return _Steps; }
            set
            {
                _Steps = value;
                SortSteps();
            }
        }

        /// <summary>
        /// Sort upgrade steps based on version
        /// </summary>
        protected void SortSteps()
        {
            if (_Steps != null)
            {
                // Sort steps based on toVersion
                ValidateSteps();
                _Steps = _Steps.OrderBy(stp => new Version(stp.ToVersion)).ToArray();
            }
        }

        /// <summary>
        /// Returns the latest version available in this upgrade manifest
        /// </summary>
        public string GetLatestVersion()
        {
            if (_Steps != null)
            {
                return _Steps.Last().ToVersion;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns steps required from the given version to given version
        /// </summary>
        public UpgradeStep[] GetStepsRequired(string fromVersion, string toVersion)
        {
            if (_Steps != null)
            {
                // Validate fromVersion against the first step
                var firstStep = _Steps.First();
                if (IsOlder(fromVersion, firstStep.FromVersion))
                {
                    // Backward upgrade is not supported
                    return null;
                }

                return _Steps
                    .Where(stp => IsNewer(stp.ToVersion, fromVersion) && IsOlder(stp.ToVersion, toVersion, true))
                    .ToArray();
            }
            return null;
        }

        /// <summary>
        /// Returns true if the given version is newer than the compared version
        /// </summary>
        protected bool IsNewer(string version, string versionCompared, bool includeEqual = false)
        {
            var result = CompareVersion(version, versionCompared);
            return includeEqual ? result >= 0 : result > 0;
        }

        /// <summary>
        /// Returns true if the given version is older than the compared version
        /// </summary>
        protected bool IsOlder(string version, string versionCompared, bool includeEqual = false)
        {
            var result = CompareVersion(version, versionCompared);
            return includeEqual ? result <= 0 : result < 0;
        }

        /// <summary>
        /// Returns 1, 0 or -1 if versionA is bigger, equal or smaller than compared version
        /// </summary>
        protected int CompareVersion(string versionA, string versionB)
        {
            Version v1;
            if (!Version.TryParse(versionA, out v1))
            {
                throw new ArgumentException("versionA");
            }

            Version v2;
            if (!Version.TryParse(versionB, out v2))
            {
                throw new ArgumentException("versionB");
            }

            return v1.CompareTo(v2);
        }

        /// <summary>
        /// Performs a validation check on the manifest
        /// </summary>
        public override bool Validate()
        {
            // Check resource provider
            if (this.ResourceProvider == null)
            {
                throw new AppException("ResourceProvider can not be empty", true);
            }

            // Check upgrade steps
            if (Steps == null)
            {
                // Missing step definition
                throw new AppException("Steps can not be null", true);
            }

            return ValidateSteps();
        }

        protected bool ValidateSteps()
        {
            if (_Steps != null)
            {
                foreach (var step in _Steps)
                {
                    Version version;
                    if (!Version.TryParse(step.FromVersion, out version))
                    {
                        throw new AppException("FromVersion '" + step.FromVersion + "' is invalid", true);
                    }

                    if (!Version.TryParse(step.ToVersion, out version))
                    {
                        throw new AppException("ToVersion '" + step.ToVersion + "' is invalid", true);
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if upgrade from fromVersion to toVersion requires user intervention
        /// </summary>
        public bool CheckIsUpgradeAvailable(string fromVersion, string toVersion, out string warningMessage)
        {
            var updateSteps = GetStepsRequired(fromVersion, toVersion);

            if (updateSteps != null && updateSteps.Length > 0)
            {
                var warningList = updateSteps.Where(step => step.Actions != null).SelectMany(step => step.Actions).Select(action => action.GetWarningMessages()).Where(msg => !string.IsNullOrEmpty(msg)).ToList();
                warningMessage = string.Join(Environment.NewLine, warningList);
                return true;
            }

            warningMessage = string.Empty;
            return false;
        }
    }

    public class UpgradeStep
    {
        [XmlAttribute("toVersion")]
        public string ToVersion { get; set; }

        [XmlAttribute("fromVersion")]
        public string FromVersion { get; set; }

        [XmlElement("datascripts", typeof(DataUpdateAction))]
        public UpdateAction[] Actions { get; set; }
    }
}
