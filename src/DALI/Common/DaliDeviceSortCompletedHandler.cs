/*
 * Callback signature reporting whether a device sort succeeded, with a message.
 */
namespace Lorsalix.App.DALI.Common
{
    public delegate void DaliDeviceSortCompletedHandler(bool success, string message);
}
