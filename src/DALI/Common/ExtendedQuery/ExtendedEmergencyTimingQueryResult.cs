/*
 * Observable result of one emergency timing query: the device type, query code, DTR selector, and
 * the high and low reply bytes. Each setter raises change notification only on a real change. The
 * description, edit and clear properties are computed on every read using
 * EmergencyExtendedQueryManager.
 */
using System;
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public class ExtendedEmergencyTimingQueryResult : BasePropertyAwareObject, IExtendedQueryResult
    {
        private byte _DeviceType;
        private byte _Query;
        private byte _Dtr;
        private byte _HighValue;
        private byte _LowValue;

        public byte DeviceType
        {
            get
            {
                return _DeviceType;
            }
            set
            {
                if (_DeviceType != value)
                {
                    _DeviceType = value;
                    SendPropertyChanged(() => DeviceType);
                }
            }
        }

        public byte Query
        {
            get
            {
                return _Query;
            }
            set
            {
                if (_Query != value)
                {
                    _Query = value;
                    SendPropertyChanged(() => Query);
                }
            }
        }

        public byte Dtr
        {
            get
            {
                return _Dtr;
            }
            set
            {
                if (_Dtr != value)
                {
                    _Dtr = value;
                    SendPropertyChanged(() => Dtr);
                }
            }
        }

        public byte HighValue
        {
            get
            {
                return _HighValue;
            }
            set
            {
                if (_HighValue != value)
                {
                    _HighValue = value;
                    SendPropertyChanged(() => HighValue);
                }
            }
        }

        public byte LowValue
        {
            get
            {
                return _LowValue;
            }
            set
            {
                if (_LowValue != value)
                {
                    _LowValue = value;
                    SendPropertyChanged(() => LowValue);
                }
            }
        }

        public string QueryDescription
        {
            // The DTR selector is passed as the command parameter. When Query is the test-timing
            // query, the label therefore names the specific item, such as "Prolong Time" for 0x07.
            get { return ExtendedQueryHelper.GetCommandText(_DeviceType, _Query, _Dtr); }
        }
        
        public string ResultDescription
        {
            get
            {
                // The lookup always uses device type 1, whatever DeviceType holds. If it returns
                // nothing, or a manager of another type, the reply is shown as the bare low byte
                // and the high byte is dropped.
                var queryManager = ExtendedQueryHelper.GetQueryManager(1) as EmergencyExtendedQueryManager;
                
                return queryManager != null
                    ? queryManager.GetEmergencyTimingValueText(_Dtr, _HighValue, _LowValue)
                    : Convert.ToString(_LowValue);                    
            }
        }

        public bool IsEditable
        {
            get
            {
                var queryManager = ExtendedQueryHelper.GetQueryManager(1) as EmergencyExtendedQueryManager;

                // Without the emergency manager nothing is editable; with it, selectors 0x04 and
                // above are editable.
                return queryManager != null && queryManager.IsEmergencyTimingEditable(_Dtr);
            }
        }

        public bool IsClearable
        {
            get
            {
                var queryManager = ExtendedQueryHelper.GetQueryManager(1) as EmergencyExtendedQueryManager;

                // Clearing follows the same selector rule and the same fallback to false.
                return queryManager != null && queryManager.IsEmergencyTimingClearable(_Dtr);
            }
        }
    }
}
