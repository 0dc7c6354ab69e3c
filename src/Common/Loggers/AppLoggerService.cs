/*
 * Holds the process-wide logger set by Initialise and returns a shared do-nothing DummyAppLogger
 * until one is set, so callers can log without null checks.
 */
namespace Lorsalix.App.Common.Loggers
{
  public class AppLoggerService
  {
    public static IAppLogger DefaultService
    {
      get
      {
        if (_DefaultService == null)
        {
          return DummyLoggerService;
        }

        return _DefaultService;
      }
    }

    private static readonly IAppLogger DummyLoggerService = new DummyAppLogger();

    private static IAppLogger _DefaultService;

    public static void Initialise(IAppLogger logger)
    {
      _DefaultService = logger;
    }
  }
}
