/*
 * Contract for a set of install points: report the latest version, find the install point a
 * version needs, and fetch named resources.
 */
namespace Lorsalix.App.Common.Update
{
    public interface IInstallManifest
    {
        InstallPoint[] Points { get; set; }

        string GetLatestVersion();

        InstallPoint GetPointRequired(string version);

        object GetResource(string resourceName);
    }
}
