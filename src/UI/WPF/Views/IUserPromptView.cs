/*
 * A view that is shown as a dialog over an owner and can be hidden.
 */
using Lorsalix.App.UI.WPF.Common;
using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Views
{
    public interface IUserPromptView : IAppView
    {
        void ShowDialog(object owner);

        void Hide();
    }
}
