/*
 * Callback signature reporting whether a device scan finished successfully.
 */
namespace Lorsalix.App.DALI.Logic
{
    public delegate void DeviceScanCompleteHandler(bool success);
}
