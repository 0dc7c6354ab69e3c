/*
 * Describes a sequence of three action bytes with two delay bytes between them and raises
 * PropertyChanged. Each delay also has a separate value with a flag that says whether it counts in
 * minutes, and SupportDelayInSecond sets whether second-based delays are allowed.
 */
using System.ComponentModel;

namespace Lorsalix.App.IO.Common
{
    /// <summary>
    /// Interface for modifing the internal device sequence
    /// </summary>
    public interface IMacoSequence : INotifyPropertyChanged
    {
        bool SupportDelayInSecond { get; set; }

        byte Action1 { get; set; }

        byte Action2 { get; set; }

        byte Action3 { get; set; }

        byte Delay1 { get; set; }

        byte Delay2 { get; set; }

        byte Delay1Value { get; set; }

        bool IsDelay1InMinute { get; set; }

        byte Delay2Value { get; set; }

        bool IsDelay2InMinute { get; set; }
    }
}
