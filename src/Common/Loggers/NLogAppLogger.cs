/*
 * Forwards each log level to a single NLog logger named "General", so where output goes depends on
 * the NLog rules configured for that name.
 */
using System;

namespace Lorsalix.App.Common.Loggers
{
  /// <summary>
  /// Library (i.e. project-wide) logging singleton service implemented with NLog that can be set at app startup and used via other project files.
  /// </summary>
  public class NLogAppLogger : IAppLogger
  {
    #region IAppLogger Implementation

    public void Trace(string message)
    {
      _Logger.Trace(message);
    }

    public void Debug(string message)
    {
      _Logger.Debug(message);
    }

    public void Info(string message)
    {
      _Logger.Info(message);
    }

    public void Warn(string message)
    {
      _Logger.Warn(message);
    }

    public void Error(string message)
    {
      _Logger.Error(message);
    }

    public void Error(string message, Exception exception)
    {
      // ErrorException writes the message together with the exception at Error level.
      _Logger.ErrorException(message, exception);
    }

    #endregion

    #region Data Members

    /// <summary>
    /// Each instance fetches the named logger from LogManager, which hands back the same logger for
    /// the same name.
    /// </summary>
    private readonly NLog.Logger _Logger = NLog.LogManager.GetLogger("General");

    #endregion
  }
}
