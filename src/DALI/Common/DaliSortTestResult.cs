/*
 * Sort-test result that adds a target DALI line and address, plus step counters, to the base test
 * result. Each setter stores the value and raises change notification only when the value actually
 * differs, so assigning the same value again stays silent for bound views.
 */
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Common
{
    public class DaliSortTestResult : DaliTestResult
    {
        private DaliLine _TargetLine;
        private byte _TargetAddress;
        private int _CurrentStep;
        private int _TotalStep;

        public DaliLine TargetLine
        {
            get
            {
                return _TargetLine;
            }
            set
            {
                // Assigning DaliLine.All is ignored, and the previous line is kept.
                if (value != DaliLine.All && _TargetLine != value)
                {
                    _TargetLine = value;
                    SendPropertyChanged(() => TargetLine);
                    // TargetLineDesc is derived from the line, so it is notified together with it.
                    SendPropertyChanged(() => TargetLineDesc);
                }
            }
        }

        public string TargetLineDesc
        {
            get
            {
                // Any value other than LineA is shown as "B".
                return _TargetLine == DaliLine.LineA ? "A" : "B";
            }
        }

        public byte TargetAddress
        {
            get
            {
                return _TargetAddress;
            }
            set
            {
                if (_TargetAddress != value)
                {
                    _TargetAddress = value;
                    // Notifies only on a real change, like the step counters below.
                    SendPropertyChanged(() => TargetAddress);
                }
            }
        }

        public int CurrentStep
        {
            get
            {
                return _CurrentStep;
            }
            set
            {
                if (_CurrentStep != value)
                {
                    _CurrentStep = value;
                    SendPropertyChanged(() => CurrentStep);
                }
            }
        }

        public int TotalStep
        {
            get
            {
                return _TotalStep;
            }
            set
            {
                if (_TotalStep != value)
                {
                    _TotalStep = value;
                    SendPropertyChanged(() => TotalStep);
                }
            }
        }
    }
}
