/*
 * Logger whose every method, including both Error overloads, discards its input. AppLoggerService
 * uses it as the fallback when no logger is set.
 */
using System;
namespace Lorsalix.App.Common.Loggers
{
  public class DummyAppLogger : IAppLogger
  {
    public void Trace(string message)
    {

    }

    public void Debug(string message)
    {

    }

    public void Info(string message)
    {

    }

    public void Warn(string message)
    {

    }

    public void Error(string message)
    {

    }

    public void Error(string message, Exception exception)
    {

    }
  }
}
