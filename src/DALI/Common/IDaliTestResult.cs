/*
 * Contract for one test result: it carries an icon, a progress status and a selection state for
 * optional items, can be started, completed with a status or reset, and raises PropertyChanged.
 */
using System.ComponentModel;
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Common
{
    public interface IDaliTestResult
    {
        string Icon { get; set; }

        bool IsIconAvailable { get; }

        IProgressStatus CurrentProgressStatus { get; set; }

        bool IsOptional { get;}

        bool IsSelectedForOptional { get; set; }

        bool IsDirty { get; }

        void StartProgressingAuto(string status);

        /// <summary>
        /// If result is left out, the step is recorded as ActionStatus.Success.
        /// </summary>
        void Complete(string status, ActionStatus result = ActionStatus.Success);

        void Reset();

        event PropertyChangedEventHandler PropertyChanged;
    }
}
