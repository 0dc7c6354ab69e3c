/*
 * Search outcome. NotAvailable is zero and is separate from ReturnedNone.
 */
namespace Lorsalix.App.Common
{
    public enum SearchResult
    {
        NotAvailable = 0,
        ReturnedResult = 1,
        ReturnedNone = 2
    }
}
