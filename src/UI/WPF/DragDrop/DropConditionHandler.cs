/*
 * Callback signature that receives the condition of a drop.
 */
namespace Lorsalix.App.UI.WPF.DragDrop
{
    public delegate void DropConditionHandler(IDropCondition dropInfo);
}
