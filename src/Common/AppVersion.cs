/*
 * Wraps a System.Version and splits it into a display number made of major, minor and build, plus
 * a separate build number taken from the revision. CompareTo orders versions while ignoring the
 * revision, and CompleteCompareTo compares all four parts. The string constructor throws on bad
 * input, while TryParse reports failure as false with a null result.
 */
using System;

namespace Lorsalix.App.Common
{
  public class AppVersion : IComparable<AppVersion>
  {
    #region Constructor

    public AppVersion(string versionString)
    {
      Version version = null;
      if (!Version.TryParse(versionString, out version))
      {
        throw new ArgumentException("Version string is not valid");
      }

      this.OriginalVersion = version;
      // Parse fills VersionNo and BuildNo, so ToString depends on every constructor calling it.
      Parse(version);
    }

    public AppVersion(Version version)
    {
      OriginalVersion = version;
      Parse(version);
    }

    #endregion

    #region Methods

    protected void Parse(Version version)
    {
      VersionNo = string.Format("{0}.{1}.{2}", version.Major, version.Minor, Math.Max(version.Build, 0));
      BuildNo = version.Revision < 0 ? string.Empty : Convert.ToString(version.Revision);
    }

    #endregion

    #region Properties

    protected Version OriginalVersion { get; set; }

    public string VersionNo { get; protected set; }
    public string BuildNo { get; protected set; }

    #endregion

    #region Overrides

    public override string ToString()
    {
      // If VersionNo is set, the build suffix is added only when BuildNo is also non-empty.
      if (!string.IsNullOrEmpty(this.VersionNo))
      {
        if (!string.IsNullOrEmpty(this.BuildNo))
        {
          return string.Format("{0} (Build {1})", this.VersionNo, this.BuildNo);
        }

        return this.VersionNo;
      }
      else
      {
        return base.ToString();
      }
    }

    public int CompareTo(AppVersion other)
    {
      Version majorMinor1 = new Version(OriginalVersion.Major, OriginalVersion.Minor, Math.Max(OriginalVersion.Build, 0));
      Version majorMinor2 = new Version(other.OriginalVersion.Major, other.OriginalVersion.Minor, Math.Max(other.OriginalVersion.Build, 0));

      return majorMinor1.CompareTo(majorMinor2);
    }

    public int CompleteCompareTo(AppVersion other)
    {
      return OriginalVersion.CompareTo(other.OriginalVersion);
    }

    #endregion

    #region Functions

    public static bool TryParse(string versionString, out AppVersion version)
    {
      Version originalVersion = null;
      if (Version.TryParse(versionString, out originalVersion))
      {
        version = new AppVersion(originalVersion);

        return true;
      }

      version = null;
      return false;
    }

    #endregion
  }
}
