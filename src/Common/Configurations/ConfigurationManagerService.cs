/*
 * Holds the process-wide configuration manager set by Initialise. While none is set, or after null
 * is passed, it hands out one shared BaseConfigurationManager instead.
 */
namespace Lorsalix.App.Common.Configurations
{
  public class ConfigurationManagerService
  {
    public static IConfigurationManager DefaultService
    {
      get
      {
        if (_defaultService == null)
        {
          return DefaultConfigurationManager;
        }

        return _defaultService;
      }
    }

    private static IConfigurationManager _defaultService = null;

    private static readonly IConfigurationManager DefaultConfigurationManager = new BaseConfigurationManager();

    public static void Initialise(IConfigurationManager configurationManager)
    {
      _defaultService = configurationManager;
    }
  }
}
