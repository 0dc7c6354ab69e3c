using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Common
{
    /// <summary>
    /// A view of the application.
    /// </summary>
    public interface IAppView : IView
    {
    }
}
