using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Lorsalix.App.Common.Loggers
{
    /// <summary>
    /// Abstract logger layer class that all concrete loggers must implement
    /// </summary>
    public interface IAppLogger
    {
        /// <summary>
        /// Log Trace message
        /// </summary>
        /// <param name="message">message to log</param>
        void Trace(string message);

        /// <summary>
        /// Log Debug message
        /// </summary>
        /// <param name="message">message to log</param>
        void Debug(string message);

        /// <summary>
        /// Log Information message
        /// </summary>
        /// <param name="message">message to log</param>
        void Info(string message);

        /// <summary>
        /// Log Warning message
        /// </summary>
        /// <param name="message">message to log</param>
        void Warn(string message);

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="message">message to log</param>
        void Error(string message);

        /// <summary>
        /// Log error message along with exception details
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="exception">exception to log</param>
        void Error(string message, System.Exception exception);
    }
}
