using System.Collections.Generic;

namespace Lorsalix.App.IO.Common
{
    /// <summary>
    /// Interface to deal with the restrialized object
    /// </summary>
    public interface IMacoSensor : IMacoDevice
    {
        /// <summary>
        /// The debounce time from switch, 0 represent no debounce.
        /// </summary>
        int DebounceTime { get; set; }

        /// <summary>
        /// The debounce time for specific product.
        /// </summary>
        int SpDebounceTime { get; set; }

        /// <summary>
        /// Debounce for switch release
        /// </summary>
        int DebounceReleaseTime { get; set; }

        /// <summary>
        /// Short press time
        /// </summary>
        int ShortTime { get; set; }

        /// <summary>
        /// Long press start time
        /// </summary>
        int LongPressStart { get; set; }

        /// <summary>
        /// Long press time
        /// </summary>
        int LongPressRepeatRate { get; set; }

        /// <summary>
        /// List of switch profile settings
        /// </summary>
        IList<IMacoSensorProfile> Profiles { get; }

        /// <summary>
        /// The user sequence can be associated with 5 different triggers
        /// </summary>
        IList<IMacoSequence> UserSequences { get; }

        /// <summary>
        /// The switch associated with the sensor
        /// </summary>
        IMacoSwitch SwitchDevice { get; set; }

        /// <summary>
        /// End of night from Sensor to Switch
        /// </summary>
        int PEOffOnScene { get; set; }

        /// <summary>
        /// Enable/Disable lux being received from another sensor
        /// </summary>
        int LuxFollowing { get; set; }
    }

    /// <summary>
    /// Interface to deal with the Profile object
    /// </summary>
    public interface IMacoSensorProfile
    {
        int Mode { get; set; }

        /// <summary>
        /// The pir motion point used to calculate blackout time.
        /// </summary>
        int MotionOn { get; set; }

        bool IsPIREnabled { get; set; }

        bool IsLuxEnabled { get; set; }

        bool IsMotionOn { get; set; }

        /// <summary>
        /// Mode asscociated with the PIR sensor
        /// </summary>
        SensorMode DetectionMode { get; set; }

        int OffMode { get; set; }

        int ListenOffMode { get; set; }

        int ListenOnMode { get; set; }

        int PIRSensitivity { get; set; }

        IMacoSensorProfilePE PESettings { get; set; }

        double TargetLux { get; set; }

        bool IsAdjustTargetDynamically { get; set; }

        /// <summary>
        /// Time (in seconds) after the area is vacated before lighting is allowed to 
        /// turn on again, if lighting went off because the area was idle for the full
        /// TimeOutRetrigger period.
        /// </summary>
        int SensorIdleOffTime { get; set; }

        /// <summary>
        /// The Lux value of the twilight function turning on.
        /// </summary>
        double LuxTwiligthOnTarget { get; set; }

        /// <summary>
        /// The Lux value of the twilight function turning off.
        /// </summary>
        double LuxTwiligthOffTarget { get; set; }

        /// <summary>
        /// Indicates if the twilight function enabled.
        /// </summary>
        bool LuxTwilightEnabled { get; set; }

        /// <summary>
        /// 0: never use PIR
        /// 1: always use PIR
        /// 2: only use PIR between dusk and dawn
        /// </summary>
        int LuxTwilightUsePir { get; set; }
       
        /// <summary>
        /// Indicates if the lux function will be bypassed when a scene action is executed. This
        /// may only make sense when enabling a sensor share group.
        /// </summary>
        bool IsLuxDisabledForScenes { get; set; }
    }

    /// <summary>
    /// Interface for calculating the target for each sensor profile
    /// </summary>
    public interface IMacoSensorProfilePE
    {
        short RatioTarget1 { get; set; }

        short RatioTarget2 { get; set; }

        short RatioTarget3 { get; set; }

        short RatioTarget4 { get; set; }
    }
}
