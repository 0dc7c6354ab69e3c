/*
 * Calls WireCommands from its constructor, before any derived constructor body runs, so overrides
 * cannot rely on fields that constructor sets.
 */
using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Common
{
    public abstract class AppViewModel<T> : ViewModel<T>, IAppViewModel where T : IAppView
    {
        protected AppViewModel(T view) : base(view) 
        { 
            WireCommands();
        }

        protected abstract void WireCommands();

        object IAppViewModel.View { get { return base.View; } }
    }
}
