using System.Windows;

namespace Lorsalix.App.UI.WPF.DragDrop
{
    /// <summary>
    /// Carries the dropped data, its destination, the condition of the drag that led to it, and
    /// drag-and-drop effects that can be set.
    /// </summary>
    public interface IDropCondition
    {
        object Data { get; }
        object Destination { get; }
        IDragCondition DragConditionInfo { get; }
        DragDropEffects Effects { get; set; }
    }
}
