using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Common
{
    /// <summary>
    /// A ViewModel factory is responsible for initializing the ViewModel of our application. 
    /// </summary>
    public interface IViewModelFactory
    {
        T Get<T>() where T : ViewModel;
    }
}
