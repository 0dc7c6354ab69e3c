/*
 * A view for sorting device addresses that can be told to take focus.
 */
using Lorsalix.App.IO.Common;
using Lorsalix.App.UI.WPF.Common;

namespace Lorsalix.App.UI.WPF.DALI.Views
{
    public interface ISortDeviceAddressDialView : IAppView
    {
        void PutFocus();
    }
}
