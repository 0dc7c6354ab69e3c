/*
 * Callback signature that receives the two DALI devices whose addresses were swapped.
 */
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.DALI.Common
{
    public delegate void DaliDeviceAddressSwappedHandler(IDALIDevice deviceA, IDALIDevice deviceB);
}
