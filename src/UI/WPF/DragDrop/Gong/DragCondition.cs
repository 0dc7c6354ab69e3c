/*
 * Wraps the library's drag info together with the object the drag came from. Data and Effects pass
 * straight through, so handlers that set them change the library's drag info.
 */
using GongSolutions.Wpf.DragDrop;
using System.Windows;

namespace Lorsalix.App.UI.WPF.DragDrop.Gong
{
    public class DragCondition : IDragCondition
    {
        private readonly IDragInfo _DragInfo;
        private readonly object _Origin;

        public DragCondition(IDragInfo dragInfo, object origin)
        {
            _DragInfo = dragInfo;
            _Origin = origin;
        }

        public object Data
        {
            get { return _DragInfo.Data; }
            set { _DragInfo.Data = value; }
        }

        /// <summary>
        /// Fixed at construction, so it always names the source captured when the drag started.
        /// </summary>
        public object Origin
        {
            get { return _Origin; }
        }

        public DragDropEffects Effects
        {
            get { return _DragInfo.Effects; }
            set { _DragInfo.Effects = value; }
        }
    }
}
