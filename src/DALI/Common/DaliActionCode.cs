namespace Lorsalix.App.DALI.Common
{
    /// <summary>
    /// DALI command codes an input action sends.
    /// </summary>
    public enum DaliActionCode
    {
        OFF = 0,
        UP = 1,
        DOWN = 2,
        RECALL_MAX = 5,
        INPUT_EVENT_COMPLETE = 144,
    }
}
