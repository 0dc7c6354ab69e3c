/*
 * Progress-reporting contract for long tasks. A task is started, updated with status text and a
 * percentage, then completed with an ActionStatus result that defaults to Success. Listeners can
 * follow changes through property notifications or through the callbacks registered with the On
 * methods, which use the three delegate types declared here. IsInterruptible and IsInterrupted are
 * settable flags that sit beside Interrupt, and MessageLastUpdated records when the message last
 * changed.
 */
using System;
using System.ComponentModel;

namespace Lorsalix.App.Common
{
    public delegate void ProgressStatusChangedHandler(string newStatus);
    public delegate void ProgressPercentCompletedChangedHandler(int newPercentCompleted);
    public delegate void ProgressRunningChangedHandler(bool newIsProgressing);

    public interface IProgressStatus : INotifyPropertyChanged
    {
        string TaskTitle { get; set; }
        string Message { get; }
        DateTime MessageLastUpdated { get; }
        string Status { get; set;}
        int PercentCompleted { get; set; }
        bool IsProgressing { get; set; }
        bool IsInterruptible { get; set; }
        bool IsInterrupted { get; set; }
        ActionStatus Result { get; set; }

        void Update(string status, int percentCompleted);
        void UpdateAndAdvance(string status);
        void StartProgressing(string status, int percentCompleted, int totalSteps = 0);
        void StartProgressingAuto(string status);

        void Complete(string status, ActionStatus result = ActionStatus.Success);
        void Complete(ActionStatus result = ActionStatus.Success);

        void Interrupt();

        void OnStatusChanged(ProgressStatusChangedHandler onStatusChanged);
        void OnPercentCompletedChanged(ProgressPercentCompletedChangedHandler onPercentCompletedChanged);
        void OnRunningChanged(ProgressRunningChangedHandler onRunningChanged);
    }
}
