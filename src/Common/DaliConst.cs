/*
 * Shared constants for schedule types, priorities, device type codes, command-mode flags, the
 * blank database file name, the scheduler service names, user messages and the broadcast address.
 */
using System;
namespace Lorsalix.App.Common
{
  public class DaliConst
  {
    //Schedule type
    public const int SCHEDULE_TIMER = 0;
    public const int SCHEDULE_SEQUENCE = 1;
    public const int SCHEDULE_HOLIDAY = 2;
    
    //Priority
    public const int PRIORITY_CRITICAL = 99;
    public const int PRIORITY_HIGH = 90;
    public const int PRIORITY_NORMAL = 50;
    public const int PRIORITY_LOW = 1;   

    //Device type
    public const int DEVICE_TYPE_SWITCH = 181;
    public const int DEVICE_TYPE_SENSOR = 183;
    public const int DEVICE_TYPE_SENSOR_MOD = 182;
    public const int DEVICE_TYPE_SENSOR_PE = 253;

		/// <summary>
		/// Checked against to decide when MsgPreReleaseAppExpired applies.
		/// </summary>
		public static readonly DateTime ExpiryDate = new DateTime(2014, 4, 30);

    /// <summary>
    /// Named booleans, so call sites read as a command mode instead of a bare true or false.
    /// </summary>
    public const bool DIRECT_COMMAND = true;
    public const bool INDIRECT_COMMAND = false;

    public const string DALI_BLANK_NAME = "dali_blank.mdb";

    public const int BASE_YEAR = 2000;

    //Service
    public const string BuildingsServiceName = "DALIBuildingsScheduler.vNEW";
    public const string BuildingsServiceDisplayName = "DALIBuildings Scheduler";

    //Messages
    public const string MsgUpdatingDatabase = "Updating Database..";
    public const string MsgSyncingToController = "Syncing to Controller..";
    public const string MsgPreReleaseAppExpired = "This application is a pre-release version and it has passed its expiry date. Please contact your Lorsalix representative.";

    //Device Commands
    public const byte DeviceBroadcastAddress = 255;
  }
}
