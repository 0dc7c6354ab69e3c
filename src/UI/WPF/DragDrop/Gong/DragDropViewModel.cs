/*
 * Connects the drag-drop library's source and target callbacks to optional handler delegates, and
 * each callback does nothing when its handler is null. Starting a drag stores a DragCondition in a
 * static field shared by every instance. That lets a drop on another list's view model see what
 * was dragged and from which source. Dropped clears the field when the drag ends.
 */
using System.ComponentModel.Composition;
using System.Linq;
using GongSolutions.Wpf.DragDrop;

namespace Lorsalix.App.UI.WPF.DragDrop.Gong
{
    [Export(typeof(IDragDropViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DragDropViewModel : IDragDropViewModel, IDragAware, IDropAware, IDragSource, IDropTarget
    {
        /// <summary>
        /// Static and shared by all instances. It is set only when OnStartDrag is non-null;
        /// otherwise it keeps its earlier value or stays null.
        /// </summary>
        protected static DragCondition DragConditionInfo;

        #region IDragAware Members

        public object Source { get; set; }

        #endregion

        #region IDropAware Members

        public object DropDestination { get; set; }

        #endregion

        #region IDragAware and IDropAware Members

        public DragConditionHandler OnStartDrag { get; set; }
        public DropConditionHandler OnDropped { get; set; }
        public DropConditionHandler OnDragOver { get; set; }
        public DropConditionHandler OnDrop { get; set; }

        #endregion

        #region IDragSource Members

        void IDragSource.StartDrag(IDragInfo dragInfo)
        {
            if (OnStartDrag != null)
            {
                // Example: with one selected item, Data becomes that item itself rather than the
                // collection; with three, Data is left as the library set it.
                int selectedItems = dragInfo.SourceItems.Cast<object>().Count();

                #region if selected only one device

                if (selectedItems == 1)
                {
                    dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
                }
                #endregion

                DragConditionInfo = new DragCondition(dragInfo, Source);
                OnStartDrag(DragConditionInfo);
            }
        }

        void IDragSource.Dropped(IDropInfo dropInfo)
        {
            if (OnDropped != null)
            {
                var dropConditionInfo = new DropCondition(dropInfo, Source, DragConditionInfo);

                OnDropped(dropConditionInfo);
            }

            // Cleared even when OnDropped is null, so the next drag never sees the condition from
            // an earlier one.
            DragConditionInfo = null;
        }

        #endregion

        #region IDropTarget Members

        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            if (OnDragOver != null)
            {
                var dropConditionInfo = new DropCondition(dropInfo, DropDestination, DragConditionInfo);

                OnDragOver(dropConditionInfo);
            }
        }

        /// <summary>
        /// Each drop builds a new condition that carries the shared drag condition from the current
        /// drag.
        /// </summary>
        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            if (OnDrop != null)
            {
                var dropConditionInfo = new DropCondition(dropInfo, DropDestination, DragConditionInfo);

                OnDrop(dropConditionInfo);
            }
        }

        #endregion
    }
}
