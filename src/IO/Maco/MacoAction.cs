/*
 * Stores one integer action and raises a property-changed notification through the base class only
 * when an assignment changes it, so assigning the same value again notifies no one.
 */
using Lorsalix.App.Common;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    /// <summary>
    /// An action of a switch or sensor profile.
    /// </summary>
    public class MacoAction : BasePropertyAwareObject, IMacoAction
    {
        private int _Action;

        public int Action
        {
            get
            {
                return _Action;
            }
            set
            {
                if (_Action != value)
                {
                    _Action = value;
                    SendPropertyChanged(() => Action);
                }
            }
        }
    }
}
