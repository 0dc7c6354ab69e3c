/*
 * A view that can also be shown and closed.
 */
namespace Lorsalix.App.UI.WPF.Common
{
    public interface IAppWindowView : IAppView
    {
        void Show();

        void Close();
    }
}
