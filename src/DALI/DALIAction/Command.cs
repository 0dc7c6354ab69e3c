namespace Lorsalix.App.DALI.DALIAction
{
    /// <summary>
    /// DALI commands sent to control gear.
    /// </summary>
    public static class Command
    {
        /// <summary>
        /// DALI command codes.
        /// </summary>
        public enum DaliAction
        {
            Off = 0,
        }
    }
}
