/*
 * Whether one controller or several are accessed at once, plus a controller's run state, whose
 * default is NotAvailable.
 */
using System;

namespace Lorsalix.App.Common
{
    public enum ControllerOperationMode
    {
        Single,     // Allow asccess to one controller at a time
        Multiple    // Allow access to multiple controllers, eg Run / Stop
    }

    public enum ControllerRunMode
    {
        NotAvailable,
        Run,
        Stop
    }
}
