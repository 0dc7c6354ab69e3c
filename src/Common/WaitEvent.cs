using System;
using System.Threading;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// A <see cref="BasePropertyAwareObject"/> derived type which implement an event pause behaviour. While the instance is waiting, you can stop the current thread execution 
    /// until a <see cref="WaitEvent.StopWaiting()"/> has been called to release the lock.
    /// The class also provide proeprty change notification support to help simply default WPF view update.
    /// </summary>
    public class WaitEvent
        : BasePropertyAwareObject
    {
        private readonly ManualResetEvent _Event;

        private bool _IsWaiting;
        /// <summary>
        /// Gets or sets whether the event is in waiting mode
        /// </summary>
        public bool IsWaiting
        {
            get { return _IsWaiting; }
            set
            {
                if (_IsWaiting != value)
                {
                    _IsWaiting = value;
                    SendPropertyChanged(() => IsWaiting);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="WaitEvent"/>
        /// </summary>
        public WaitEvent()
        {
            this._Event = new ManualResetEvent(false);
        }

        /// <summary>
        /// Wait for a specified duration until <see cref="StopWaiting"/> has been called by another thread,otherwise the <see cref="WaitEvent"/> instance will wait indefinitely
        /// </summary>
        public void Wait(int timeout = 0)
        {
            if (timeout < 0)
            {
                throw new ArgumentOutOfRangeException("timeout");
            }

            this._Event.Reset();
            this.IsWaiting = true;
            if (timeout == 0)
            {
                this._Event.WaitOne();
            }
            else
            {
                this._Event.WaitOne(timeout);
                this.IsWaiting = false;
            }
        }

        /// <summary>
        /// Notify that the wait is over
        /// </summary>
        public void StopWaiting()
        {
            this.IsWaiting = false;
            this._Event.Set();
        }
    }
}
