namespace Lorsalix.App.IO.Common
{
    /// <summary>
    /// Interface for Mode 1 and Mode 3 communication
    /// </summary>
    public interface IPowerSupplyCommM3
    {
        /// <summary>
        /// Return the USB serialport for the power supplies
        /// </summary>
        /// <returns></returns>
        string GetFred();

        #region Existing MODE-3 via serial-port function signature
        /// <summary>
        /// Open a com port in order to run Mode 3 commands 
        /// </summary>
        bool OpenMode3(string sPort);

        /// <summary>
        /// Open a com port in order to run Mode 1 commands 
        /// </summary>
        bool OpenMode1(string sPort);

        /// <summary>
        /// Close an open comm port 
        /// </summary>
        /// <returns></returns>
        void Close();

        bool DaliSendM3(byte DaliLine, byte uHeader, byte btHigh, byte btMid, byte btLow, bool bForceRepeat, bool DataRead, ref byte[] btMsg);
        #endregion


        /// <summary>
        /// Send a Mode 1 Dali Command.
        /// </summary>
        bool DaliSendM1(byte uHeader, byte btDataHi, byte btDataLo, bool bForceRepeat, bool DataRead, ref byte[] btMsg);

        /// <summary>
        /// Send a Mode 1 raw Dali Command.
        /// </summary>
        bool DaliSendM1Raw(byte uHeader, byte btAddrHi, byte btAddrMid, byte btAddrLow, byte btDataHi, byte btDataLo, ref byte[] btMsg);

        /// <summary>
        /// Return the CRC
        /// </summary>
        void GetCrc(byte[] szString, ref byte cCRC, int nLen);

        /// <summary>
        /// Check if Mode 3 is supported
        /// </summary>
        bool IsMode3PS(string sPort);

        /// <summary>
        /// Check if Mode 1 is supported
        /// </summary>
        bool IsMode1PS(string sPort);

        /// <summary>
        /// Switch the power supply mode from Mode 1 -> Mode 3
        /// </summary>
        bool SwitchMode1to3(string sPort);

        /// <summary>
        /// Check for line shorts
        /// </summary>
        bool IsLineShorted(int Line);

        // For debug to disk
        string PrintDebug(byte[] btMsg);

        bool IsLineEmpty(byte Line);

        int MonitorLine(byte Line);

        /// <summary>
        /// Select power supply function in testing mode
        /// </summary>
        /// <param name="bState">Mode 3 or Mode 1</param>
        void SelectMonitorFunction(bool bState);

        /// <summary>
        /// Start a broadcast cycle
        /// </summary>
        void BroadCastCycle(byte Line);

        /// <summary>
        /// Start Addressing
        /// </summary>
        void StartAddressing(byte Line);

        /// <summary>
        /// Clear Count
        /// </summary>
        void ClearAddressingCounts(byte Line);

        /// <summary>
        /// Halt
        /// </summary>
        void Halt(byte Line);

        /// <summary>
        /// Clear ECG addresses
        /// </summary>
        void ClearECG(byte Line);

        void ECGRemoveFromGroup(byte nLine, byte nAddr, byte nGroup);

        void ECGAddToGroup(byte nLine, byte nAddr, byte nGroup);

        /// <summary>
        /// Dali Move Address.
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="btFrom"></param>
        /// <param name="btTo"></param>
        /// <returns>true if successful</returns>
        bool ECGMoveAddress(byte Line, byte btFrom, byte btTo);

        /// <summary>
        /// Dali Identify.
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="btAddr"></param>
        /// <returns>true if successful</returns>
        bool ECGIdentify(byte Line, byte btAddr, byte DeviceType);

        /// <summary>
        /// Get Addressing status
        /// </summary>
        byte GetAddressingStatus(int Line);

        /// <summary>
        /// Get Addressing count
        /// </summary>
        byte GetAddressingCount(int Line);

        /// <summary>
        /// Find a free address going down.
        /// </summary>
        /// <param name="nLine"></param>
        /// <returns>The device if all's ok 255 if not</returns>
        byte ECGGetFreeAddressDown(byte nLine);

        /// <summary>
        /// Find a free address going up.
        /// </summary>
        /// <param name="nLine"></param>
        /// <returns>The device if all's ok 255 if not</returns>
        byte ECGGetFreeAddressUp(byte nLine);

        /// <summary>
        /// Query for an ECG address.
        /// Returns true only if an answer is given to the broadcast
        /// </summary>
        bool QueryECGAddress(byte nLine, byte nAddr);

        /// <summary>
        /// Query for the list of groups.
        /// </summary>
        ushort QueryECGGroups(byte nLine, byte nAddr);

        /// <summary>
        /// Dali ballast
        /// </summary>
        void ECGSwitchBallast(byte nLine, byte ShortAddr, byte DaliCommand);

        /// <summary>
        /// Dali broadcast.
        /// </summary>
        void ECGSwitchBroadcast(byte nLine, byte DaliCommand);

        /// <summary>
        /// DALI group.
        /// </summary>
        void ECGSwitchGroup(byte nLine, byte groupAddr, byte DaliCommand);

        #region D T R
        /// <summary>
        /// DALI DTRSet.
        /// </summary>
        void WriteDTR(byte Line, byte btData);

        /// <summary>
        /// DALI DTR1Set.
        /// </summary>
        void WriteDTR1(byte Line, byte btData);

        /// <summary>
        /// DALI DTR2Set.
        /// </summary>
        void WriteDTR2(byte Line, byte btData);

        /// <summary>
        /// DALI Read Dtr.
        /// </summary>
        /// <returns>the value of the dtr register</returns>
        byte ReadDTR(byte Line, byte Addr);

        /// <summary>
        /// Dali Read Dtr1.
        /// </summary>
        /// <returns>the value of the dtr register</returns>
        byte ReadDTR1(byte Line, byte Addr);

        /// <summary>
        /// Dali Read Dtr2.
        /// </summary>
        /// <returns>the value of the dtr register</returns>
        byte ReadDTR2(byte Line, byte Addr);

        /// <summary>
        /// Dali Write to all DTRs
        /// </summary>
        void WriteDtrAll(byte Line, int Dtr, int Dtr1, int Dtr2);
        #endregion


        #region G E N E R A L
        byte MakeDALIShortAddress(byte nAddr, byte nType);

        byte MakeDALIGroupAddress(byte nAddr, byte nType);

        /// <summary>
        /// Determine if the ECD device can be queried (Broadcast) this is to be used as part of the identification of enhanced devices.
        /// </summary>
        /// <param name="nLine">the line connected to the power supply</param>
        /// <param name="bAddress">the short address being investigated</param>
        bool QueryECDAddress(byte nLine, byte bAddress);

        void ClearECD(byte Line);

        /// <summary>
        /// Queries the enhanced device type
        /// </summary>
        byte QueryEnhancedDeviceType(byte Line, byte bAddress);
        #endregion General


        /// <summary>
        /// Used for setting the targets available for a sensor.
        /// </summary>
        /// <param name="Line">the line connected to the sensor</param>
        /// <param name="bAddress">the address of the sensor</param>
        void SensorTargetsWrite(byte Line, byte bAddress, byte Profile, bool bExtended, byte bTarget1, byte bTarget2, byte bTarget3, byte bTarget4);


        void SensorTargetsClear(byte Line);

        /// <summary>
        /// Sets the active switch section.
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="bAddress"></param>
        /// <param name="btSwitch"></param>
        void SwitchSelectSet(byte Line, byte bAddress, byte btSwitch);

        /// <summary>
        /// Reads the switch function.
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        /// <returns>the function value</returns>
        byte SwitchFunctionRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the switch function</summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SwitchFunctionWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Writes the sensor target 1 value.
        /// </summary>
        void SensorTargetsWrite(byte Line, byte bAddress, byte bTarget1);

        /// <summary>
        /// Reads the specified switch action value.
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SwitchActionRead(byte nLine, byte bAddress, byte btSwitch);

        /// <summary>
        /// Sets the specified switch action value.
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SwitchActionWrite(byte nLine, byte bAddress, byte btSwitch, byte byteValue);

        // Switch Timings BEGIN

        /// <summary>
        /// Gets the switch sequence override reset value.
        /// </summary>
        /// <param name="Line">The line to which the switch is connected to. 0 = Line A, 1 = Line B.</param>
        /// <param name="bAddress">The address of the switch.</param>
        byte SwitchOverrideSequenceRead(byte nLine, byte bAddress);

        /// <summary>
        /// Sets the switch sequence override reset value.
        /// </summary>
        /// <param name="Line">The line to which the switch is connected to. 0 = Line A, 1 = Line B.</param>
        /// <param name="bAddress">The address of the switch.</param>
        void SwitchOverrideSequenceWrite(byte nLine, byte bAddress, byte byteValue);

        void UserSequenceWrite(byte nLine, byte bAddress, byte Cmd1, byte Delay1, byte Cmd2, byte Delay2, byte Cmd3);

        void UserSequenceRead(byte nLine, byte bAddress, ref byte Cmd1, ref byte Delay1, ref byte Cmd2, ref byte Delay2, ref byte Cmd3);

        /// <summary>
        /// Reads the sensor target 1 value.
        /// </summary>
        /// <param name="Line">the line connected to the sensor</param>
        /// <param name="bAddress">the address of the sensor</param>
        byte SensorTargetsRead(byte Line, byte bAddress);

        /// <summary>
        /// Reads the sensor motion detect mode. (used for setting if the sensor turns the area on or off).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorModeRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the sensor motion detect mode. (used for setting if the sensor turns the area on or off).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorModeWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Writes the sensor motion on flage. 
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorMotionTurnOnWrite(byte nLine, byte bAddress, byte btEnable);

        /// <summary>
        /// Reads the sensor motion on flage. 
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorMotionTurnOnRead(byte nLine, byte bAddress);

        /// <summary>
        /// Reads the sensor time turn off delay. (used when switch is turned on activly and no motion has been sensed in that window then the lights are turned off).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorIdleOffRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the sensor time turn off delay. (used when switch is turned on activly and no motion has been sensed in that window then the lights are turned off).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorIdleOffWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Reads the sensor time out delay. (used when the switch receives an off command).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorReceivedOffRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the sensor time out delay. (used when the switch receives an off command).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorReceivedOffWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Reads the sensor time turn off rentigger time. (used when switch is turned on activly and is still sensing motion and can be turned off after this time).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorReceivedOnRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the sensor time turn off rentigger time. (used when switch is turned on activly and is still sensing motion and can be turned off after this time).
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorReceivedOnWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Reads the sensor PIR sensitivity.
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        byte SensorPIRSensitivityRead(byte nLine, byte bAddress);

        /// <summary>
        /// Writes the sensor PIR sensitivity.
        /// </summary>
        /// <param name="Line">the line connected to the device</param>
        /// <param name="bAddress">the address of the device</param>
        void SensorPIRSensitivityWrite(byte nLine, byte bAddress, byte byteValue);

        /// <summary>
        /// Write the lux target
        /// </summary>
        void SensorPELuxTargetWrite(byte nLine, byte bAddress, float fTarget);

        /// <summary>
        /// Read the lux target
        /// </summary>
        float SensorPELuxTargeRead(byte nLine, byte bAddress);

        // Switch Timings END

        /// <summary>
        /// Factory reset device.
        /// </summary>
        void FactoryReset(byte nLine, byte bAddress);

        /// <summary>
        /// Set enhanced.
        /// </summary>
        /// <param name="Line">line connected to</param>
        void enhancedSet(byte Line, int dtr2_command_number, int dtr1_deviceAddress, int deviceFamily, int dtr, bool bDup = false);

        bool enhancedQuery(byte Line, int dtr2_command_number, int dtr1_deviceAddress, int deviceFamily, int dtr, ref byte[] btMsg);
    }
}
