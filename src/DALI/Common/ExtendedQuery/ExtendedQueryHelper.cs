/*
 * Static registry of extended-query managers keyed by DALI device type, with only the emergency
 * manager registered, under key 1. Each helper checks the key first and falls back when a device
 * type has no manager: commands show as "Command N", values as their decimal number, and editing
 * or clearing is refused.
 */
using System.Collections.Generic;

namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    public class ExtendedQueryHelper
    {
        /// <summary>
        /// Built once when the type initializes; the code here only reads it afterwards.
        /// </summary>
        private static readonly IDictionary<byte, IExtendedQueryManager> QueryManagers = new Dictionary<byte, IExtendedQueryManager>()
                                                                                {
                                                                                    { 1, new EmergencyExtendedQueryManager() }
                                                                                };        

        public static bool IsExtendedQuerySupported(byte deviceType)
        {
            return QueryManagers.ContainsKey(deviceType);
        }

        public static IExtendedQueryManager GetQueryManager(byte deviceType)
        {
            // Returns null for an unregistered device type, so callers must check the result
            // before using it.
            return QueryManagers.ContainsKey(deviceType) ? QueryManagers[deviceType] : null;
        }

        public static string GetCommandText(byte deviceType, byte command, byte param = 0xFF)
        {
            // For example, device type 6 with command 16 gives "Command 16" without consulting any
            // manager.
            return IsExtendedQuerySupported(deviceType)
                ? QueryManagers[deviceType].GetCommandText(command, param)
                : string.Format("Command {0}", command);
        }

        public static string GetValueText(byte deviceType, byte command, byte value)
        {
            return IsExtendedQuerySupported(deviceType)
                ? QueryManagers[deviceType].GetValueText(command, value)
                : string.Format("{0}", value);
        }

        public static bool IsEditable(byte deviceType, byte command)
        {
            return IsExtendedQuerySupported(deviceType) && QueryManagers[deviceType].IsEditable(command);
        }

        public static bool IsClearable(byte deviceType, byte command)
        {
            return IsExtendedQuerySupported(deviceType) && QueryManagers[deviceType].IsClearable(command);
        }
    }
}
