namespace Lorsalix.App.UI.WPF.Common
{
    /// <summary>
    /// Marks the data models and view models of the application.
    /// </summary>
    public interface IAppDataModel
    {
    }
}
