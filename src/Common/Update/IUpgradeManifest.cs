/*
 * Contract for a list of upgrade steps: report the latest version, pick the steps between two
 * versions, fetch named resources, and check whether an upgrade is available, passing any warning
 * text back through the out parameter.
 */
namespace Lorsalix.App.Common.Update
{
    public interface IUpgradeManifest
    {
        UpgradeStep[] Steps { get; set; }

        string GetLatestVersion();

        UpgradeStep[] GetStepsRequired(string fromVersion, string toVersion);

        object GetResource(string resourceName);

        bool CheckIsUpgradeAvailable(string fromVersion, string toVersion, out string warningMessage);
    }
}
