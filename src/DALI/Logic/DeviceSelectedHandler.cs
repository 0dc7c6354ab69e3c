/*
 * Callback signature reporting the line and the address of a selected device.
 */
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Logic
{
    public delegate void DeviceSelectedHandler(DaliLine line, byte address);
}
