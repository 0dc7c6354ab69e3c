/*
 * Holds six byte-sized switch timing values (debounce, short press, long press start and repeat,
 * release debounce and short-circuit time) as change-notifying properties. MEF exports it as
 * IMacoSwitchTiming with a non-shared policy, so each import gets a separate instance. With no
 * constructor, every value starts at 0. Each setter raises SendPropertyChanged only when the value
 * changes, so binding an equal value is silent.
 */
using System.ComponentModel.Composition;
using Lorsalix.App.Common;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IMacoSwitchTiming))]
    public class MacoSwitchTiming : BasePropertyAwareObject, IMacoSwitchTiming
    {
        /// <summary>
        /// Bytes limit every timing to 0 through 255; the class itself does no further range checks
        /// and attaches no unit to the numbers.
        /// </summary>
        private byte _Debounce;
        private byte _ShortPress;
        private byte _LongPressStart;
        private byte _LongPressRepeat;
        private byte _ReleaseDebounce;
        private byte _ShortCircuitTime;

        public byte Debounce
        {
            get
            {
                return _Debounce;
            }
            // Same pattern as every setter here: compare, store, then notify; the notification
            // fires after the field already holds the new value, so handlers reading the property
            // see it.
            set
            {
                if (_Debounce != value)
                {
                    _Debounce = value;
                    SendPropertyChanged(() => Debounce);
                }
            }
        }

        public byte ShortPress
        {
            get
            {
                return _ShortPress;
            }
            set
            {
                if (_ShortPress != value)
                {
                    _ShortPress = value;
                    SendPropertyChanged(() => ShortPress);
                }
            }
        }

        public byte LongPressStart
        {
            get
            {
                return _LongPressStart;
            }
            set
            {
                if (_LongPressStart != value)
                {
                    _LongPressStart = value;
                    SendPropertyChanged(() => LongPressStart);
                }
            }
        }

        public byte LongPressRepeat
        {
            get
            {
                return _LongPressRepeat;
            }
            set
            {
                if (_LongPressRepeat != value)
                {
                    _LongPressRepeat = value;
                    SendPropertyChanged(() => LongPressRepeat);
                }
            }
        }

        public byte ReleaseDebounce
        {
            get
            {
                return _ReleaseDebounce;
            }
            set
            {
                if (_ReleaseDebounce != value)
                {
                    _ReleaseDebounce = value;
                    SendPropertyChanged(() => ReleaseDebounce);
                }
            }
        }

        public byte ShortCircuitTime
        {
            get
            {
                return _ShortCircuitTime;
            }
            set
            {
                if (_ShortCircuitTime != value)
                {
                    _ShortCircuitTime = value;
                    SendPropertyChanged(() => ShortCircuitTime);
                }
            }
        }
    }
}
