/*
 * Observable result of a single-byte extended query: device type, query code, query parameter and
 * reply byte. Setters notify only on a real change. The description, edit and clear properties are
 * computed on each read by routing DeviceType through ExtendedQueryHelper, so unknown device types
 * fall back to plain numbers and false.
 */
using Lorsalix.App.Common;

namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public class ExtendedQueryResult : BasePropertyAwareObject, IExtendedQueryResult
    {
        private byte _DeviceType;
        private byte _Query;
        private byte _QueryParam;
        private byte _Result;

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

        public byte QueryParam
        {
            get
            {
                return _QueryParam;
            }
            set
            {
                if (_QueryParam != value)
                {
                    _QueryParam = value;
                    SendPropertyChanged(() => QueryParam);
                }
            }
        }

        public byte Result
        {
            get
            {
                return _Result;
            }
            set
            {
                if (_Result != value)
                {
                    _Result = value;
                    SendPropertyChanged(() => Result);
                }
            }
        }

        public string QueryDescription
        {
            // QueryParam picks the item for multi-item queries. Left at its default of 0, a
            // test-timing query reads "Next Function Test" rather than the generic "Timing" that
            // 0xFF would give.
            get { return ExtendedQueryHelper.GetCommandText(_DeviceType, _Query, _QueryParam); }
        }

        public string ResultDescription
        {
            // For instance, device type 1 with the BatteryCharge query and reply 128 reads
            // "Medium".
            get { return ExtendedQueryHelper.GetValueText(_DeviceType, _Query, _Result); }
        }

        public bool IsEditable
        {
            // For device type 1, only the EmergencyLevel query is editable.
            get { return ExtendedQueryHelper.IsEditable(_DeviceType, _Query); }
        }

        public bool IsClearable
        {
            get { return ExtendedQueryHelper.IsClearable(_DeviceType, _Query); }
        }
    }
}
