/*
 * Callback signature handing over an exception raised during a device scan.
 */
using System;

namespace Lorsalix.App.DALI.Logic
{
    public delegate void DeviceScanErrorHandler(Exception exception);
}
