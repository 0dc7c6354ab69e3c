/*
 * Turns DALI device-type-1 (emergency lighting) extended commands and their raw reply bytes into
 * display text, and decides which of them can be edited or cleared. GetCommandText names a
 * command, and a parameter picks the item for multi-item queries. GetValueText scales a
 * single-byte reply into units. GetEmergencyTimingValueText handles timing items, combining a high
 * and a low byte where needed. ExtendedQueryHelper registers one instance under key 1 and routes
 * calls to it by device type.
 */
using System;

namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public class EmergencyExtendedQueryManager : IExtendedQueryManager
    {
        #region IExtendedQueryManager Members

        public byte DeviceType
        {
            // Matches the key 1 under which ExtendedQueryHelper registers this manager.
            get { return 1; }
        }

        /// <summary>
        /// The default param 0xFF matches none of the item selectors 0x00–0x07. Multi-item queries
        /// asked without a parameter therefore get their generic label, for example "Timing".
        /// </summary>
        public string GetCommandText(byte command, byte param = 0xFF)
        {
            EmergencyExtendedQueryCommand cmd;
            // Enum.TryParse accepts any numeric string in the enum's range, including values with
            // no named member; those reach the default branch and read "Reserved". The closing
            // format line is reached only when parsing fails.
            if (Enum.TryParse(Convert.ToString(command), true, out cmd))
            {
                // Each named command maps to a fixed label. Only the five multi-item queries below
                // also look at param.
                switch (cmd)
                {
                    case EmergencyExtendedQueryCommand.Rest:
                        return "Rest";
                    case EmergencyExtendedQueryCommand.Inhibit:
                        return "Inhibit";
                    case EmergencyExtendedQueryCommand.ResetInhibit:
                        return "Re-light/Reset Inhibit";
                    case EmergencyExtendedQueryCommand.StartFunctionTest:
                        return "Start Function Test";
                    case EmergencyExtendedQueryCommand.StartDurationTest:
                        return "Start Duration Test";
                    case EmergencyExtendedQueryCommand.StopTest:
                        return "Stop Test";
                    case EmergencyExtendedQueryCommand.ResetFunctionTestDoneFlag:
                        return "Reset Function Test Done Flag";
                    case EmergencyExtendedQueryCommand.ResetDurationTestDoneFlag:
                        return "Reset Duration Test Done Flag";
                    case EmergencyExtendedQueryCommand.ResetLampTime:
                        return "Reset Lamp Time";
                    case EmergencyExtendedQueryCommand.StoreDtrAsEmergencyLevel:
                        return "Store DTR as Emergency Level";
                    case EmergencyExtendedQueryCommand.StoreTestDelayTimeHighByte:
                        return "Store Test Delay Time high-byte";
                    case EmergencyExtendedQueryCommand.StoreTestDelayTimeLowByte:
                        return "Store Test Delay Time low-byte";
                    case EmergencyExtendedQueryCommand.StoreFunctionTestInterval:
                        return "Store Function Test Interval";
                    case EmergencyExtendedQueryCommand.StoreDurationTestInterval:
                        return "Store Duration Test Interval";
                    case EmergencyExtendedQueryCommand.StoreTestExecutionTimeout:
                        return "Store Test Execution Timout";
                    case EmergencyExtendedQueryCommand.StoreProlongTime:
                        return "Store Prolong Time";
                    case EmergencyExtendedQueryCommand.Identify:
                        return "Identify";
                    case EmergencyExtendedQueryCommand.BatteryCharge:
                        return "Battery Charge";
                    case EmergencyExtendedQueryCommand.QueryTestTiming:
                        {
                            // Selectors 0x00–0x07 name the timing items. The pairs 0x00/0x01 and
                            // 0x02/0x03 share a label, and those four selectors are exactly the
                            // ones GetEmergencyTimingValueText combines as a high and low byte
                            // into hours.
                            switch (param)
                            {
                                case 0x00:
                                    return "Next Function Test";
                                case 0x01:
                                    return "Next Function Test";
                                case 0x02:
                                    return "Next Duration Test";
                                case 0x03:
                                    return "Next Duration Test";
                                case 0x04:
                                    return "Function Test Interval";
                                case 0x05:
                                    return "Duration Test Interval";
                                case 0x06:
                                    return "Test Execution Timeout";
                                case 0x07:
                                    return "Prolong Time";
                                default:
                                    return "Timing";
                            }
                        }
                    case EmergencyExtendedQueryCommand.DurationTestResult:
                        return "Duration Test Result";
                    case EmergencyExtendedQueryCommand.LampEmergencyTest:
                        return "Lamp Emergency Time";
                    case EmergencyExtendedQueryCommand.LampTotalOperationTime:
                        return "Lamp Total Operation Time";
                    case EmergencyExtendedQueryCommand.EmergencyLevel:
                        return "Emergency Level";
                    case EmergencyExtendedQueryCommand.EmergencyMinimumLevel:
                        return "Emergency Minimum Level";
                    case EmergencyExtendedQueryCommand.EmergencyMaximumLevel:
                        return "Emergency Maximum Level";
                    case EmergencyExtendedQueryCommand.RatedDuration:
                        return "Rated Duration";
                    case EmergencyExtendedQueryCommand.QueryEmergencyMode:
                        {
                            // Here and in the three flag queries below, param names one of eight
                            // flags, 0x00–0x07. GetValueText shows that flag's reply of 1 as "Yes"
                            // and 0 as "No".
                            switch (param)
                            {
                                case 0x00:
                                    return "Rest mode";
                                case 0x01:
                                    return "Normal (Standby) mode";
                                case 0x02:
                                    return "Emergency mode";
                                case 0x03:
                                    return "Extended Emergency Mode";
                                case 0x04:
                                    return "Function Test in progress";
                                case 0x05:
                                    return "Duration Test in progress";
                                case 0x06:
                                    return "Hard-wired Inhibit active";
                                case 0x07:
                                    return "Hard-wired Switch is on";
                                default:
                                    return "Emergency Mode";
                            }
                        }
                    case EmergencyExtendedQueryCommand.QueryFeatures:
                        {
                            switch (param)
                            {
                                case 0x00:
                                    return "Integral emergency control gear";
                                case 0x01:
                                    return "Maintained control gear";
                                case 0x02:
                                    return "Switched maintained control gear";
                                case 0x03:
                                    return "Auto-test capability";
                                case 0x04:
                                    return "Adjustable emergency level";
                                case 0x05:
                                    return "Hardwired inhibit supported";
                                case 0x06:
                                    return "Physical selection supported";
                                case 0x07:
                                    return "Re-light in rest mode supported";
                                default:
                                    return "Features";
                            }
                        }
                    case EmergencyExtendedQueryCommand.QueryFailureStatus:
                        {
                            switch (param)
                            {
                                case 0x00:
                                    return "Circuit failure";
                                case 0x01:
                                    return "Battery duration failure";
                                case 0x02:
                                    return "Battery failure";
                                case 0x03:
                                    return "Emergency Lamp failure";
                                case 0x04:
                                    return "Function Test max delay exceeded";
                                case 0x05:
                                    return "Duration Test max delay exceeded";
                                case 0x06:
                                    return "Function Test failed";
                                case 0x07:
                                    return "Duration Test failed";
                                default:
                                    return "Failure Status";
                            }
                        }
                    case EmergencyExtendedQueryCommand.QueryEmergencyStatus:
                        {
                            switch (param)
                            {
                                case 0x00:
                                    return "Inhibit mode";
                                case 0x01:
                                    return "Function Test done";
                                case 0x02:
                                    return "Duration Test done";
                                case 0x03:
                                    return "Battery fully charged";
                                case 0x04:
                                    return "Function Test request pending";
                                case 0x05:
                                    return "Duration Test request pending";
                                case 0x06:
                                    return "Identification active";
                                case 0x07:
                                    return "Physically selected";
                                default:
                                    return "Emergency Status";
                            }
                        }
                    case EmergencyExtendedQueryCommand.StoreDtrSelectedFunction:
                        return "Store DTR selected function";
                    case EmergencyExtendedQueryCommand.ExtendedVersionNumber:
                        return "Extended Version Number";
                    default:
                        return "Reserved";                        
                }
            }

            return string.Format("Command {0}", cmd);
        }

        /// <summary>
        /// Converts a one-byte reply into text for the given command. For the scaled and level
        /// commands, 0xFF is a marker (not supported, unknown or over range) rather than a
        /// measurement. Commands without a rule show the raw decimal value.
        /// </summary>
        public string GetValueText(byte command, byte value)
        {
            // Cases compare against enum members cast to byte, so command must equal a member's
            // numeric value exactly.
            switch (command)
            {
                case (byte)EmergencyExtendedQueryCommand.BatteryCharge:
                    {
                        if (value == 0xFF)
                        {
                            return "Not Supported";
                        }

                        // Maps 0–254 onto seven bands using integer division in int arithmetic.
                        // For example, 36 gives 252/255 = 0, "Empty"; 37 gives 259/255 = 1, "Very
                        // low"; 128 gives 896/255 = 3, "Medium"; and 254 gives 1778/255 = 6,
                        // "Full". Level 7 would need 255, which has already returned, so the
                        // default branch only repeats "Full".
                        var level = (byte)(value * 7 / 255);

                        switch (level)
                        {
                            case 0:
                                return "Empty";
                            case 1:
                                return "Very low";
                            case 2:
                                return "Low";
                            case 3:
                                return "Medium";
                            case 4:
                                return "High";
                            case 5:
                                return "Very High";
                            case 6:
                            default:
                                return "Full";
                        }
                    }
                case (byte)EmergencyExtendedQueryCommand.DurationTestResult:
                    {
                        // The reply counts two-minute units, so 45 shows "90 min(s)". 0xFF, whose
                        // product would be 510, shows ">510 mins".
                        return value == 0xFF ? ">510 mins" : string.Format("{0} min(s)", (value * 2));
                    }
                case (byte)EmergencyExtendedQueryCommand.LampEmergencyTest:
                    {
                        // One-hour units up to 254; 0xFF is shown as more than that.
                        return value == 0xFF ? ">254 hours" : string.Format("{0} hour(s)", value);
                    }
                case (byte)EmergencyExtendedQueryCommand.LampTotalOperationTime:
                    {
                        // Four-hour units: 10 shows "40 hour(s)". 0xFF shows ">1016 hours", the
                        // product for 254.
                        return value == 0xFF ? ">1016 hours" : string.Format("{0} hour(s)", (value * 4));
                    }
                case (byte)EmergencyExtendedQueryCommand.EmergencyLevel:
                case (byte)EmergencyExtendedQueryCommand.EmergencyMinimumLevel:
                case (byte)EmergencyExtendedQueryCommand.EmergencyMaximumLevel:
                    {
                        // Levels are shown unscaled; 0xFF reads "Unknown".
                        return value == 0xFF ? "Unknown" : string.Format("{0}", value);
                    }
                case (byte)EmergencyExtendedQueryCommand.RatedDuration:
                    {
                        // Same two-minute units as the duration test result, but here 0xFF reads
                        // "Unknown".
                        return value == 0xFF ? "Unknown" : string.Format("{0} min(s)", (value * 2));
                    }
                case (byte)EmergencyExtendedQueryCommand.QueryEmergencyMode:
                case (byte)EmergencyExtendedQueryCommand.QueryFeatures:
                case (byte)EmergencyExtendedQueryCommand.QueryFailureStatus:
                case (byte)EmergencyExtendedQueryCommand.QueryEmergencyStatus:
                    {
                        // Replies other than 0 and 1 are printed as plain numbers instead of being
                        // forced to Yes or No.
                        switch (value)
                        {
                            case 0x01: return "Yes";
                            case 0x00: return "No";
                            default: return Convert.ToString(value);
                        }
                    }
                default:
                    return string.Format("{0}", value);
            }
        }

        /// <summary>
        /// Formats a timing reply chosen by the DTR selector, the same selector GetCommandText
        /// takes as param. Selectors 0x00–0x03 combine both bytes. For 0x04–0x07 and any other
        /// selector, only the low byte is used and the high byte is ignored.
        /// </summary>
        public string GetEmergencyTimingValueText(byte dtr, byte highValue, byte lowValue)
        {
            switch (dtr)
            {
                case 0x00:
                case 0x01:
                case 0x02:
                case 0x03:
                    {
                        // Builds a 16-bit count of quarter hours. High 1 and low 8 give (256 + 8)
                        // / 4.0 = "66.00 hour(s)"; the largest count, 0xFFFF, gives 16383.75
                        // hours.
                        var result = ((highValue*256) + lowValue)/4.0;

                        return string.Format("{0:0.00} hour(s)", result);
                    }
                case 0x04:
                    {
                        // Selector 0x04, labelled function test interval by GetCommandText, counts
                        // days.
                        return string.Format("{0} day(s)", lowValue);
                    }
                case 0x05:
                    {
                        // Selector 0x05, the duration test interval, counts weeks.
                        return string.Format("{0} week(s)", lowValue);
                    }
                case 0x06:
                    {
                        // Selector 0x06, the test execution timeout, counts days.
                        return string.Format("{0} day(s)", lowValue);
                    }
                case 0x07:
                    {
                        // Selector 0x07, the prolong time, counts half minutes: 15 gives "7.5
                        // min(s)".
                        return string.Format("{0:0.0} min(s)", (lowValue/2.0));
                    }
                default:
                    return string.Format("{0}", lowValue);
            }
        }

        public bool IsEditable(byte command)
        {            
            // Of all commands, only the emergency level is editable.
            return command == (byte)EmergencyExtendedQueryCommand.EmergencyLevel;
        }

        public bool IsEmergencyTimingEditable(byte dtr)
        {
            // Selectors 0x04 and above (the intervals, the timeout and the prolong time) are
            // editable; the next-test times at 0x00–0x03 are not. Any selector above 0x07 also
            // passes.
            return dtr >= 0x04;
        }

        public bool IsClearable(byte command)
        {
            // No single-byte query is clearable for this device type.
            return false;
        }

        public bool IsEmergencyTimingClearable(byte dtr)
        {
            // Uses the same threshold as editing, so every editable timing item is also clearable,
            // and the reverse.
            return dtr >= 0x04;
        }

        #endregion
    }
}
