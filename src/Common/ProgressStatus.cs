/*
 * Tracks the state of one long-running operation (title, status text, percentage, interruption and
 * result) and raises a property change for every value that actually changes, so a bound view can
 * follow it. Callers either drive the percentage themselves through StartProgressing and
 * Update/UpdateAndAdvance, or hand it to a 500 ms RepetitiveTask through StartProgressingAuto;
 * both paths end with Complete. A single lock object guards the fields, so the timer thread and
 * worker threads can update the same instance. Change events are raised on whichever thread made
 * the change, while the lock is held.
 */
using Lorsalix.App.Common.Loggers;
using System;
using System.ComponentModel;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Implementation of progress status.
    /// </summary>
    public class ProgressStatus : IProgressStatus, INotifyPropertyChanged
    {
        /// <summary>
        /// Every percentage written through PercentCompleted is clamped into this 0 to 100 range.
        /// </summary>
        private const int MinProgressValue = 0;
        private const int MaxProgressValue = 100;

        /// <summary>
        /// Step used by the timer-driven mode: each tick adds 20, so the bar shows 0, 20, 40, 60,
        /// 80, 100 and then wraps back to 0.
        /// </summary>
        private const int IncrementValue = 20;

        //------------fields-------------------
        private string _TaskTitle;
        private string _Message;
        /// <summary>
        /// Only the Message setter changes this, stamping local time whenever the message text
        /// changes.
        /// </summary>
        private DateTime _MessageLastUpdated;
        private string _Status;
        private int _PercentCompleted;
        private bool _IsProgressing;
        private bool _IsInterruptible;
        private bool _IsInterrupted;
        private ActionStatus _Result;

        /// <summary>
        /// Percent added by each UpdateAndAdvance call; null means no step count was given, so
        /// advancing changes only the status.
        /// </summary>
        private double? _ProgressIncrement;

        //Handlers
        protected ProgressStatusChangedHandler OnProgressStatusChanged;
        protected ProgressPercentCompletedChangedHandler OnProgressPercentCompletedChanged;
        protected ProgressRunningChangedHandler OnProgressRunningChanged;

        /// <summary>
        /// Created once per instance, started by StartProgressingAuto and stopped by every Complete
        /// call.
        /// </summary>
        private readonly RepetitiveTask _AutoIncrementTask;
        /// <summary>
        /// Public methods take this lock and then call property setters that take it again; this
        /// works because Monitor locks are re-entrant on the same thread.
        /// </summary>
        private readonly object _SyncRoot = new object();

        public ProgressStatus()
            : this("")
        {
        }

        /// <summary>
        /// Constructors.
        /// </summary>
        public ProgressStatus(string taskTitle)
        {
            _TaskTitle = taskTitle;

            _Message = string.Empty;
            _Status = string.Empty;
            _PercentCompleted = MinProgressValue;
            _IsProgressing = false;
            _IsInterrupted = false;

            _Result = ActionStatus.None;
            // Tick body for automatic mode, for example 80 + 20 = 100 stays at 100 and 100 + 20 =
            // 120 exceeds the maximum, so it wraps to 0 rather than being clamped.
            _AutoIncrementTask = new RepetitiveTask(() =>
            {
                // Makes the read, add and write one step with respect to Update and Complete calls
                // from other threads.
                lock (_SyncRoot)
                {
                    // A tick that waited for the lock while Complete ran finds the progress idle.
                    if (!_IsProgressing) return;

                    var value = _PercentCompleted + IncrementValue;
                    PercentCompleted = value > MaxProgressValue ? MinProgressValue : value;
                }
            }, 500);
        }

        /// <summary>
        /// Title of the task
        /// </summary>
        public string TaskTitle
        {
            get { lock (_SyncRoot) { return _TaskTitle; } }
            set
            {
                if (_TaskTitle != value)
                {
                    _TaskTitle = value;
                    RaisePropertyChanged("TaskTitle");
                }
            }
        }

        /// <summary>
        /// Message to be shown with the progress.
        /// </summary>
        public string Message
        {
            get { lock (_SyncRoot) { return _Message; } }
            protected set
            {
                if (_Message != value)
                {
                    _Message = value;
                    RaisePropertyChanged("Message");

                    // The timestamp is refreshed only when the message text differs, so setting
                    // the same message twice keeps the earlier time.
                    MessageLastUpdated = System.DateTime.Now;
                }
            }
        }

        /// <summary>
        /// The timestamp when message is last updated for this progress.
        /// </summary>
        public DateTime MessageLastUpdated
        {
            get { return _MessageLastUpdated; }
            protected set
            {
                if (_MessageLastUpdated != value)
                {
                    _MessageLastUpdated = value;
                    RaisePropertyChanged("MessageLastUpdated");
                }
            }
        }

        /// <summary>
        /// Status of the progress.
        /// </summary>
        public string Status
        {
            get { lock (_SyncRoot) { return _Status; } }
            set
            {
                // Once interrupted, status changes are ignored until IsInterrupted is cleared (by
                // IsProgressing becoming true or by Complete), so the stopping text stays visible.
                if (!_IsInterrupted && _Status != value)
                {
                    _Status = value;
                    RaisePropertyChanged("Status");
                    OnProgressStatusChanged?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Progress percentage
        /// </summary>
        public int PercentCompleted
        {
            get { lock (_SyncRoot) { return _PercentCompleted; } }
            set
            {
                // Out-of-range values are clamped and logged rather than rejected, e.g. 130
                // becomes 100 and -5 becomes 0.
                if (value > MaxProgressValue)
                {
                    //Do not throw an exception to make the progress run smoothly.
                    AppLoggerService.DefaultService.Warn(string.Format("Progress bar value exceeded max: {0}.", value));
                    value = MaxProgressValue;
                }
                if (value < MinProgressValue)
                {
                    AppLoggerService.DefaultService.Warn(string.Format("Progress bar value below min: {0}.", value));
                    value = MinProgressValue;
                }

                // PropertyChanged is raised inside the lock on the calling thread, which in
                // automatic mode is a timer thread rather than the UI thread.
                lock (_SyncRoot)
                {
                    if (_PercentCompleted != value)
                    {
                        _PercentCompleted = value;
                        RaisePropertyChanged("PercentCompleted");
                        OnProgressPercentCompletedChanged?.Invoke(value);
                    }
                }
            }
        }

        /// <summary>
        /// Check if progress is still on-going.
        /// </summary>
        public bool IsProgressing
        {
            get { lock (_SyncRoot) { return _IsProgressing; } }
            set
            {
                if (_IsProgressing != value)
                {
                    _IsProgressing = value;
                    RaisePropertyChanged("IsProgressing");
                    OnProgressRunningChanged?.Invoke(value);

                    // Entering the progressing state always clears a previous interruption, so a
                    // new run starts uninterrupted.
                    if (_IsProgressing)
                    {
                        IsInterrupted = false;
                    }
                }
            }
        }

        /// <summary>
        /// Whether progress is interruptible.
        /// </summary>
        public bool IsInterruptible
        {
            get { lock (_SyncRoot) { return _IsInterruptible; } }
            set
            {
                if (_IsInterruptible != value)
                {
                    _IsInterruptible = value;
                    RaisePropertyChanged("IsInterruptible");
                }
            }
        }

        /// <summary>
        /// Whether progress status is interrupted.
        /// </summary>
        public bool IsInterrupted
        {
            get { lock (_SyncRoot) { return _IsInterrupted; } }
            set
            {
                if (_IsInterrupted != value)
                {
                    _IsInterrupted = value;
                    RaisePropertyChanged("IsInterrupted");
                }
            }
        }

        /// <summary>
        /// Progress result
        /// </summary>
        public ActionStatus Result
        {
            get { lock (_SyncRoot) { return _Result; } }
            set
            {
                if (_Result != value)
                {
                    _Result = value;
                    RaisePropertyChanged("Result");
                }
            }
        }

        /// <summary>
        /// Updates the progress status.
        /// </summary>
        /// <param name="status">status</param>
        /// <param name="percentCompleted">percentage</param>
        public void Update(string status, int percentCompleted)
        {
            // Holding the lock keeps the status and percentage pair from interleaving with other
            // locked updates such as the auto-increment tick.
            lock (_SyncRoot)
            {
                Status = status;
                PercentCompleted = percentCompleted;
            }
        }

        /// <summary>
        /// Updates the progress status using default increment with status
        /// </summary>
        /// <param name="status">status</param>
        /// <remarks>
        /// Should only be called when StartProgressing is used with totalSteps parameter specified.
        /// </remarks>
        public void UpdateAndAdvance(string status)
        {
            lock (_SyncRoot)
            {
                Status = status;

                if (_ProgressIncrement.HasValue)
                {
                    // The fraction is truncated on every call: with totalSteps 3 the increment is
                    // 33.33, so the bar reads 33, 66 and then 99 after the third step.
                    PercentCompleted = (int)(PercentCompleted + _ProgressIncrement.Value);
                }
            }
        }

        /// <summary>
        /// Starts the progressing state.
        /// </summary>
        /// <param name="status">current status</param>
        /// <param name="percentCompleted">current percent completed</param>
        /// <param name="totalSteps">total steps to have, this is optional</param>
        public void StartProgressing(string status, int percentCompleted, int totalSteps = 0)
        {
            lock (_SyncRoot)
            {
                // Clears any end message left by a previous Complete(message) call.
                Message = string.Empty;
                Status = status;
                PercentCompleted = percentCompleted;
                IsProgressing = true;

                // totalSteps defaults to 0, which turns step-based advancing off.
                if (totalSteps == 0)
                {
                    _ProgressIncrement = null;
                }
                else
                {
                    // For example totalSteps 4 gives 25.0 per UpdateAndAdvance call.
                    _ProgressIncrement = (100.0 / totalSteps);
                }
            }
        }

        /// <summary>
        /// Starts progressing with automatic progression led by a timer.
        /// It is suitable when we don't have clear cut steps but still would want to show the progress.
        /// </summary>
        /// <param name="status">status</param>
        public void StartProgressingAuto(string status)
        {
            lock (_SyncRoot)
            {
                Message = string.Empty;
                Status = status;
                IsProgressing = true;
                // Clearing the step increment keeps UpdateAndAdvance from moving the bar while the
                // timer owns it.
                _ProgressIncrement = null;
                PercentCompleted = MinProgressValue;

                // The first tick runs at once on a background task, so the bar can move to 20
                // shortly after this returns.
                _AutoIncrementTask.Start();
            }
        }

        /// <summary>
        /// Completes the progressing state.
        /// </summary>
        /// <param name="message">optional end message</param>
        /// <param name="result">result such as success</param>
        public void Complete(string message, ActionStatus result = ActionStatus.Success)
        {
            // Only an exactly empty message forces the result to None; a null message is not equal
            // to string.Empty and keeps the given result.
            if (message == string.Empty)
                result = ActionStatus.None;

            Complete(result); //Need to write the message after resetting the status.
            Message = message;
        }

        /// <summary>
        /// Completes the progressing state.
        /// </summary>
        /// <param name="result">optional result such as success</param>
        public void Complete(ActionStatus result = ActionStatus.Success)
        {
            lock (_SyncRoot)
            {
                // The flag is cleared before the status because the Status setter ignores changes
                // while IsInterrupted is true.
                IsInterrupted = false;
                // Resets the visible state to idle: no status, not running, 0 percent.
                Status = string.Empty;
                IsProgressing = false;
                PercentCompleted = MinProgressValue;

                // Stops the timer so automatic mode cannot keep moving the bar after completion.
                _AutoIncrementTask.Stop();

                Result = result;
            }
        }

        /// <summary>
        /// Sets the handler which is invoked when status is changed.
        /// </summary>
        /// <param name="onStatusChanged">handler</param>
        public void OnStatusChanged(ProgressStatusChangedHandler onStatusChanged)
        {
            OnProgressStatusChanged = onStatusChanged;
        }

        /// <summary>
        /// Sets the handler which is invoked when percentage is changed.
        /// </summary>
        /// <param name="onPercentCompletedChanged">handler</param>
        public void OnPercentCompletedChanged(ProgressPercentCompletedChangedHandler onPercentCompletedChanged)
        {
            OnProgressPercentCompletedChanged = onPercentCompletedChanged;
        }

        /// <summary>
        /// Sets the handler which is invoked when running is changed.
        /// </summary>
        /// <param name="onRunningChanged">handler</param>
        public void OnRunningChanged(ProgressRunningChangedHandler onRunningChanged)
        {
            OnProgressRunningChanged = onRunningChanged;
        }

        #region "interruptible"
        /// <summary>
        /// Interrupts the current process.
        /// </summary>
        public void Interrupt()
        {
            lock (_SyncRoot)
            {
                // The status is written before the flag because the Status setter ignores changes
                // once IsInterrupted is true.
                Status = "Stopping..";
                IsInterrupted = true;
            }
        }
        #endregion
        #region "INotifyPropertyChanged implementations"

        /// <summary>
        /// Event raised when any property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Explicit accessors store handlers in the private delegate field that
            // OnPropertyChanged reads.
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Raises an event indicating that a property has been changed.
        /// </summary>
        /// <param name="propertyName">changed property</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises a change notification indicating that the specified property has been changed.
        /// </summary>
        /// <param name="e">argument</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null check means no event is raised when there are no subscribers.
            if (propertyChanged != null)
            {
                propertyChanged(this, e);
            }
        }

        #endregion
    }
}
