/*
 * Lets tests assert on logged errors: only the two Error overloads record anything, into
 * concurrent queues, and every other level is dropped.
 */
using System;
using System.Collections.Concurrent;
using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.Tests
{
    /// <summary>
    /// A logger that keeps the errors logged, with their exceptions.
    /// </summary>
    public class ErrorLog : IAppLogger
    {
        public readonly ConcurrentQueue<string> Errors = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<Exception> Exceptions = new ConcurrentQueue<Exception>();
        public void Trace(string message) { }
        public void Debug(string message) { }
        public void Info(string message) { }
        public void Warn(string message) { }
        public void Error(string message) => Errors.Enqueue(message);
        /// <summary>
        /// The exception's message is appended to the text, so a test can search Errors for it.
        /// </summary>
        public void Error(string message, Exception exception) { Errors.Enqueue(message + " " + exception.Message); Exceptions.Enqueue(exception); }
    }
}
