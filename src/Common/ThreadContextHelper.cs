using System.Threading;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Holds the synchronization context of the user interface thread, which the application sets
    /// at start.
    /// </summary>
    public static class ThreadContextHelper
    {
        /// <summary>
        /// Gets the user interface synchronization context. Null until Initialise is called.
        /// </summary>
        public static SynchronizationContext UserInterfaceContext { get; private set; }

        public static void Initialise(SynchronizationContext uiContext)
        {
            UserInterfaceContext = uiContext;
        }
    }
}
