/*
 * Severity of a data item, stored as a byte with Normal at zero.
 */
namespace Lorsalix.App.Common
{
    public enum DataState : byte
    {
        Normal = 0,
        Warning,
        Error
    }
}
