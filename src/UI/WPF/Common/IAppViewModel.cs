using System.ComponentModel;

namespace Lorsalix.App.UI.WPF.Common
{
    /// <summary>
    /// Interface which defines a generic ViewModel 
    /// </summary>
    public interface IAppViewModel : IAppDataModel, INotifyPropertyChanged
    {
        /// <summary>Get the view associated with this view model.</summary>
        object View { get; }
    }
}
