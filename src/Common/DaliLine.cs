/*
 * Selects bus line A or B. All is 99, well apart from the line values.
 */
namespace Lorsalix.App.Common
{
    public enum DaliLine
    {
        LineA = 0,
        LineB,
        All = 99
    }
}
