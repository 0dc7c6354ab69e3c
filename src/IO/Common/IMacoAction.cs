namespace Lorsalix.App.IO.Common
{
    /// <summary>
    /// Interface for dealing with the serializable interface of an Action object
    /// </summary>
    public interface IMacoAction
    {
        int Action { get; set; }        
    }
}
