/*
 * Combines the drag and drop callbacks with a settable source object.
 */
namespace Lorsalix.App.UI.WPF.DragDrop
{
    public interface IDragDropViewModel : IDragAware, IDropAware
    {
        object Source { get; set; }
    }
}
