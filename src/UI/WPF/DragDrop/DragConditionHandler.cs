/*
 * Callback signature that receives the condition of a drag.
 */
namespace Lorsalix.App.UI.WPF.DragDrop
{
    public delegate void DragConditionHandler(IDragCondition dragInfo);
}
