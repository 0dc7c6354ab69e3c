/*
 * Bundles the library's drop info with a destination object and the drag condition from when the
 * drag started. Data is read-only here, while Effects writes through to the drop info so a handler
 * can accept or reject the drop.
 */
using GongSolutions.Wpf.DragDrop;
using System.Windows;

namespace Lorsalix.App.UI.WPF.DragDrop.Gong
{
    public class DropCondition : IDropCondition
    {
        private readonly IDropInfo _DropInfo;
        private readonly object _Destination;
        /// <summary>
        /// Taken from DragDropViewModel's static field, so it is null when no handler recorded the
        /// drag start or after Dropped has cleared it.
        /// </summary>
        private readonly IDragCondition _DragConditionInfo;

        public DropCondition(IDropInfo dropInfo, object destination, IDragCondition dragConditionInfo)
        {
            _DropInfo = dropInfo;
            _Destination = destination;
            _DragConditionInfo = dragConditionInfo;
        }

        public object Data
        {
            get { return _DropInfo.Data; }
        }

        public object Destination
        {
            get { return _Destination; }
        }

        public IDragCondition DragConditionInfo
        {
            get { return _DragConditionInfo; }
        }

        public DragDropEffects Effects
        {
            get { return _DropInfo.Effects; }
            set { _DropInfo.Effects = value; }
        }
    }
}
