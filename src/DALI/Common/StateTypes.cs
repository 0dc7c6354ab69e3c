namespace Lorsalix.App.DALI.Common
{
    /// <summary>
    /// States an input action can be put in besides a DALI command.
    /// </summary>
    public enum StateTypes
    {
        Disable = 255, // "Disabled"
    }
}
