/*
 * Callback signature reporting the line and the address removed; isExtended tells which kind of
 * address it is.
 */
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Logic
{
    public delegate void DeviceRemovedHandler(DaliLine line, byte addressRemoved, bool isExtended);
}
