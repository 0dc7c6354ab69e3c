/*
 * Byte periods that a profile applies to. Numbering starts at one, so zero has no name.
 */
namespace Lorsalix.App.Common
{
    public enum InputProfilePeriod : byte
    {
        OfficeHours = 1,
        AfterHours = 2, 
        Holidays = 3, 
        Meetings = 4
    }
}
