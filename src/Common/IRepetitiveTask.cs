using System;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Recurring task interface
    /// </summary>
    public interface IRepetitiveTask
    {
        /// <summary>
        /// Query whether this task is curretnly running
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// Start executing the task
        /// </summary>
        /// <param name="immediate">Indicates whether task should start running immediately, or wait until timeout has elapsed</param>
        void Start(bool immediate = true);

        /// <summary>
        /// Stop executing the task
        /// </summary>
        void Stop();

        /// <summary>
        /// Task to execute
        /// </summary>
        Action TaskToExecute { get; }

        /// <summary>
        /// Time interval in milliseconds
        /// </summary>
        int Interval { get; set; }
    }
}
