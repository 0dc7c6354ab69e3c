/*
 * Holds the callbacks run when a drag starts and after a drop.
 */
namespace Lorsalix.App.UI.WPF.DragDrop
{
    public interface IDragAware
    {
        DragConditionHandler OnStartDrag { get; set; }
        DropConditionHandler OnDropped { get; set; }
    }
}
