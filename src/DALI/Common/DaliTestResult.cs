/*
 * Observable result of one DALI test step. It is exported through MEF as a non-shared part, so
 * each resolution of IDaliTestResult creates a new instance. It owns a progress-status object and
 * forwards start, progress and completion calls to it. It also tracks an icon and whether the step
 * is optional and selected.
 */
using System.ComponentModel.Composition;
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Common
{
    [Export(typeof(IDaliTestResult))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DaliTestResult : BasePropertyAwareObject, IDaliTestResult
    {
        private string _Icon;

        private IProgressStatus _CurrentProgressStatus;

        /// <summary>
        /// Set once at construction. Only the three-argument constructor can set it, so results
        /// built with the other constructors are never optional.
        /// </summary>
        private readonly bool _IsOptional = false;
        
        public DaliTestResult()
        {
            _CurrentProgressStatus = new ProgressStatus();
            // Every constructor starts with the step selected. This property raises no change
            // notification.
            IsSelectedForOptional = true;
        }

        public DaliTestResult(string taskTitle)
        {
            _CurrentProgressStatus = new ProgressStatus(taskTitle);
            IsSelectedForOptional = true;
        }

        public DaliTestResult(string taskTitle, bool optional)
        {
            _CurrentProgressStatus = new ProgressStatus(taskTitle);
            _IsOptional = optional;
            IsSelectedForOptional = true;
        }        

        public string Icon
        {
            get
            {
                // An unset or empty icon falls back to a transparent placeholder, so views always
                // receive an image URI.
                return string.IsNullOrEmpty(_Icon)
                    ? "pack://application:,,,/Lorsalix.App;component/resources/images/Transparent48x48.png"
                    : _Icon;
            }

            set
            {
                if (_Icon != value)
                {
                    _Icon = value;
                    // IsIconAvailable is derived from the same field, so it is notified before
                    // Icon itself.
                    SendPropertyChanged(() => IsIconAvailable);
                    SendPropertyChanged(() => Icon);                    
                }
            }
        }

        public bool IsIconAvailable
        {
            get
            {
                return !string.IsNullOrEmpty(_Icon);
            }            
        }

        public bool IsOptional
        {
            get
            {
                return _IsOptional;
            }
        }

        public bool IsSelectedForOptional { get; set; }

        public IProgressStatus CurrentProgressStatus
        {
            get
            {
                return _CurrentProgressStatus;
            }
            set
            {
                if (!ReferenceEquals(_CurrentProgressStatus, value))
                {
                    _CurrentProgressStatus = value;
                    SendPropertyChanged(() => CurrentProgressStatus);
                }
            }
        }

        public virtual void StartProgressing(string status, int progress)
        {
            _CurrentProgressStatus.StartProgressing(status, progress, 0);            
        }

        public virtual void StartProgressingAuto(string status)
        {
            _CurrentProgressStatus.StartProgressingAuto(status);         
        }

        public virtual void Complete(string status, ActionStatus result = ActionStatus.Success)
        {
            // Status is assigned after Complete so that it ends up holding the given text,
            // whatever Complete itself stored.
            _CurrentProgressStatus.Complete(status, result);
            _CurrentProgressStatus.Status = status;
        }

        public virtual void Reset()
        {
            // Clears only the icon, which brings back the placeholder, and the status text. Any
            // other progress state is left as it is.
            Icon = string.Empty;
            _CurrentProgressStatus.Status = string.Empty;            
        }
    }
}
