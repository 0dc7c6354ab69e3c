using System.Windows;

namespace Lorsalix.App.UI.WPF.DragDrop
{
    /// <summary>
    /// Carries the dragged data, where the drag began, and the allowed drag-and-drop effects.
    /// </summary>
    public interface IDragCondition
    {
        object Data { get; set; }
        object Origin { get; }
        DragDropEffects Effects { get; set; }
    }
}
