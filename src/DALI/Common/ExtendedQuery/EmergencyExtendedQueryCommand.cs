/*
 * Names the codes of emergency-lighting extended commands and queries, and gives three byte-sized
 * flag enums, for emergency mode, emergency status and failure status, whose named bits combine
 * with bitwise OR.
 */
using System;

namespace Lorsalix.App.DALI.Common.ExtendedQuery
{
    /// <summary>
    /// The codes run without gaps from 0xE0 to 0xFF, one name per code: names up to
    /// StoreProlongTime fill 0xE0–0xEF and names from Identify on fill 0xF0–0xFF. No underlying
    /// type is declared, so the enum is int-based and an explicit cast converts it to or from a
    /// byte.
    /// </summary>
    public enum EmergencyExtendedQueryCommand
    {
        Rest = 0xE0,

        Inhibit = 0xE1,

        ResetInhibit = 0xE2,

        StartFunctionTest = 0xE3,

        StartDurationTest = 0xE4,

        StopTest = 0xE5,

        ResetFunctionTestDoneFlag = 0xE6,

        ResetDurationTestDoneFlag = 0xE7,

        ResetLampTime = 0xE8,

        StoreDtrAsEmergencyLevel = 0xE9,

        StoreTestDelayTimeHighByte = 0xEA,

        StoreTestDelayTimeLowByte = 0xEB,

        StoreFunctionTestInterval = 0xEC,

        StoreDurationTestInterval = 0xED,

        StoreTestExecutionTimeout = 0xEE,

        StoreProlongTime = 0xEF,

        /// <summary>
        /// Identify
        /// </summary>
        Identify = 0xF0,

        /// <summary>
        /// Battery Charge
        /// </summary>
        BatteryCharge = 0xF1,

        QueryTestTiming = 0xF2,

        DurationTestResult = 0xF3,

        LampEmergencyTest = 0xF4,

        LampTotalOperationTime = 0xF5,

        EmergencyLevel = 0xF6,

        /// <summary>
        /// Emergency Min Level
        /// </summary>
        EmergencyMinimumLevel = 0xF7,

        /// <summary>
        /// Emergency Max Level
        /// </summary>
        EmergencyMaximumLevel = 0xF8,

        RatedDuration = 0xF9,

        QueryEmergencyMode = 0xFA,

        QueryFeatures = 0xFB,

        QueryFailureStatus = 0xFC,

        QueryEmergencyStatus = 0xFD,

        StoreDtrSelectedFunction = 0xFE,

        /// <summary>
        /// Returns the extended version number supported by the device.
        /// </summary>
        ExtendedVersionNumber = 0xFF,

        /// <summary>
        /// Reserved sits at 0x00, outside the 0xE0–0xFF block, so casting zero to this enum gives
        /// Reserved.
        /// </summary>
        Reserved = 0x00,
    }

    /// <summary>
    /// All eight bits carry a name, so any byte splits into named flags: 0x03 reads as RestMode |
    /// StandbyMode, and HasFlag tests a single bit.
    /// </summary>
    [Flags]
    public enum EmergencyModeQuery : byte
    {
        RestMode = 0x01,

        StandbyMode = 0x02,

        OperationMode = 0x04,

        ExtendedEmergencyAfterMainPowerReturn = 0x08,

        FunctionTestInProgress = 0x10,

        DurationTestInProgress = 0x20,

        HardwiredInhibitActive = 0x40,

        HarwiredSwitchedMainsPowerOn = 0x80,
    }

    /// <summary>
    /// Uses the same one-bit-per-name layout: 0x82 reads as Selected | FunctionTestDoneResultValid.
    /// </summary>
    [Flags]
    public enum EmergencyStatusQuery : byte
    {
        InhibitMode = 0x01,

        FunctionTestDoneResultValid = 0x02,

        DurationTestDoneResultValid = 0x04,

        BatteryChargingReady = 0x08,

        FunctionTestRequestPending = 0x10,

        DurationTestRequestPending = 0x20,

        IdentificationActive = 0x40,

        Selected = 0x80,
    }

    /// <summary>
    /// 0x48 reads as EmergencyLampFailure | FunctionTestFailed; no member has the value 0, so
    /// ToString prints "0" when no bit is set.
    /// </summary>
    [Flags]
    public enum FailureStatusQuery : byte
    {
        CircuitFailure = 0x01,

        BatteryDurationFailure = 0x02,

        BatteryFailure = 0x04,

        EmergencyLampFailure = 0x08,

        FunctionTestMaxDelayExceededFailure = 0x10,

        DurationTestMaxDelayExceededFailure = 0x20,

        FunctionTestFailed = 0x40,

        DurationTestFailed = 0x80,
    }
}
