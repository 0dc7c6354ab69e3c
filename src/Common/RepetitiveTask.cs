/*
 * Runs an action repeatedly on a System.Timers.Timer, either at a fixed interval or with a full
 * interval wait after each run finishes. Start launches the first run on a thread-pool task and
 * then arms the timer. Each Elapsed call runs the action again, re-arming the one-shot timer in
 * the wait-after-run mode. Stop clears Running and disables the timer, and both Start and Elapsed
 * check Running before arming, so a Stop that arrives between steps prevents further runs.
 */
using Lorsalix.App.Common.Loggers;
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// A repetitive task that can be started and stopped.
    /// </summary>
    /// <remarks>
    /// If includeTaskExecutionTime is false, system.timer is used which will execute the task at every interval
    /// that counts main process execution time.
    /// otherwise, interval is counted <b>after</b> the task execution and then execute
    /// the task again after task execution.
    /// </remarks>
    public class RepetitiveTask : IRepetitiveTask
    {
        /// <summary>
        /// One timer per instance, armed by Start with the current Interval and switched on and off
        /// through Enabled.
        /// </summary>
        private Timer Timer;

        /// <summary>
        /// Creates an instance of repetitive task.
        /// </summary>
        /// <param name="task">task to execute</param>
        /// <param name="interval">interval</param>
        /// <param name="includeTaskExecutionTime">whether to include task execution time</param>
        public RepetitiveTask(Action task, int interval, bool includeTaskExecutionTime = false)
        {
            TaskToExecute = task;
            Interval = interval;
            IncludeTaskExecutionTime = includeTaskExecutionTime;
            Timer = new Timer(interval);
            Timer.Elapsed += Timer_Elapsed;
            if (IncludeTaskExecutionTime)
            {
                // One-shot mode: the timer fires once and Timer_Elapsed re-arms it after the
                // action returns, so each wait starts after the previous run ends.
                Timer.AutoReset = false;
            }
            Running = false;
        }

        /// <summary>
        /// Starts the repetitive task.
        /// </summary>
        /// <param name="immediate">whether to execute immediately</param>
        public void Start(bool immediate = true)
        {
            var success = true;
            // Running is set before the thread-pool task starts, so a Stop that comes first wins.
            Running = true;
            // Start returns at once, and the immediate run and timer arming happen on a
            // thread-pool thread.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // The immediate run is skipped when the timer is already enabled, so calling Start
                // again while running does not add an extra execution.
                if (immediate && !Timer.Enabled && Running)
                {
                    success = ExecuteTask();
                }

                // If the immediate run failed (null action or exception) or Stop was called
                // meanwhile, the timer is never armed.
                if (success && Running)
                {
                    Timer.Interval = Interval;
                    Timer.Enabled = true;
                }
            });
        }

        /// <summary>
        /// Stops the repetitive task.
        /// </summary>
        public void Stop()
        {
            // Running is cleared first so that a tick already in progress does not re-arm the
            // one-shot timer.
            Running = false;
            Timer.Enabled = false;
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Running)
            {
                ExecuteTask();

                // In fixed-interval mode the timer re-arms itself, so this branch only applies to
                // the one-shot mode.
                if (IncludeTaskExecutionTime && Running)
                {
                    Timer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns true only when the action exists and completes without throwing; exceptions are
        /// logged with their stack trace and swallowed, so a failing action never stops the timer
        /// once it is running.
        /// </summary>
        private bool ExecuteTask()
        {
            try
            {
                if (TaskToExecute != null)
                {
                    TaskToExecute();
                    return true;
                }
            }
            catch (Exception e)
            {
                AppLoggerService.DefaultService.Trace(
                    string.Format("Error when executing a repetitive task. Reason: {0}{1}",
                        Environment.NewLine, e.StackTrace));
            }

            return false;
        }

        /// <summary>
        /// Gets the task to execute periodically.
        /// </summary>
        public Action TaskToExecute { get; protected set; }

        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Gets whether the task is running.
        /// </summary>
        public bool Running { get; protected set; }

        /// <summary>
        /// Gets whether the total process time is included in the interval.
        /// </summary>
        /// <remarks>
        /// If includeTaskExecutionTime is false, interval is counted before the task execution.
        /// otherwise, interval is counted after the task execution and then execute the task again after task execution.
        /// </remarks>
        public bool IncludeTaskExecutionTime { get; protected set; }
    }
}
