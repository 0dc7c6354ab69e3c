/*
 * Stand-in for gong-wpf-dragdrop (GongSolutions.Wpf.DragDrop): the drag and drop interfaces with
 * only the members the library uses.
 */
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDragInfo
    {
        object Data { get; set; }

        DragDropEffects Effects { get; set; }

        IEnumerable SourceItems { get; }
    }

    public interface IDropInfo
    {
        object Data { get; }

        DragDropEffects Effects { get; set; }
    }

    public interface IDragSource
    {
        void StartDrag(IDragInfo dragInfo);

        void Dropped(IDropInfo dropInfo);
    }

    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }
}
