namespace Lorsalix.App.UI.WPF.DragDrop
{
    /// <summary>
    /// Holds a drop destination and the callbacks for dragging over it and dropping on it.
    /// </summary>
    public interface IDropAware
    {
        object DropDestination { get; set; }
        DropConditionHandler OnDragOver { get; set; }
        DropConditionHandler OnDrop { get; set; }
    }
}
