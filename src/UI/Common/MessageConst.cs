/*
 * Holds shared message text constants for the UI.
 */
namespace Lorsalix.App.UI.Common
{
    public class MessageConst
    {
        public const string UnknownError = "Unknown Error";
    }
}
