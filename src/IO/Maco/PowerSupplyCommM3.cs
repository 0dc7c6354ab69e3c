/*
 * Exposes the PSmodethree base class through the IPowerSupplyCommM3 interface, and MEF exports it
 * as that interface. Every member is an explicit interface implementation whose body calls the
 * base member of the same name with the same arguments in the same order and returns its result
 * unchanged; nothing here validates, converts or caches. Because the implementations are explicit,
 * they are reachable only through an IPowerSupplyCommM3 reference. No creation policy attribute is
 * set, so MEF's default policy decides whether importers share one instance.
 */
using System.ComponentModel.Composition;
using Lorsalix.App.IO.Common;
using Mode3serial;

namespace Lorsalix.App.IO.Maco
{
    [Export(typeof(IPowerSupplyCommM3))]
    public class PowerSupplyCommM3 : PSmodethree, IPowerSupplyCommM3
    {
        /// <summary>
        /// Returns whatever string the base GetFred produces; no value is formed here.
        /// </summary>
        string IPowerSupplyCommM3.GetFred()
        {
            return base.GetFred();
        }

        /// <summary>
        /// The bool from the base open call is returned unchanged, so callers must check it
        /// themselves; nothing here records which open call succeeded.
        /// </summary>
        bool IPowerSupplyCommM3.OpenMode3(string description)
        {
            return base.OpenMode3(description);
        }

        bool IPowerSupplyCommM3.OpenMode1(string description)
        {
            return base.OpenMode1(description);
        }

        /// <summary>
        /// Close goes straight to the base; this class holds no fields of its own to reset.
        /// </summary>
        void IPowerSupplyCommM3.Close()
        {
            base.Close();
        }

        /// <summary>
        /// frame is passed by reference, so if the base replaces the array, the caller's variable
        /// points at the new one when this returns. The five byte arguments, forceRepeat and
        /// dataRead go through in the declared order.
        /// </summary>
        bool IPowerSupplyCommM3.DaliSendM3(byte PC, byte CMD, byte INFO, byte LN, byte APP, bool forceRepeat, bool dataRead, ref byte[] frame)
        {
            return base.DaliSendM3(PC, CMD, INFO, LN, APP, forceRepeat, dataRead, ref frame);
        }

        /// <summary>
        /// Same ref passing as DaliSendM3: on return, result is whatever array the base left in it.
        /// </summary>
        bool IPowerSupplyCommM3.DaliSendM1(byte header, byte dataHigh, byte dataLow, bool forceRepeat, bool dataRead, ref byte[] result)
        {
            return base.DaliSendM1(header, dataHigh, dataLow, forceRepeat, dataRead, ref result);
        }

        /// <summary>
        /// Takes three address bytes instead of the single header and data pair of DaliSendM1, and
        /// has no forceRepeat or dataRead flags; the base call gets exactly these six bytes plus
        /// result.
        /// </summary>
        bool IPowerSupplyCommM3.DaliSendM1Raw(byte header, byte addressHigh, byte addressMid, byte addressLow, byte dataHigh, byte dataLow, ref byte[] result)
        {
            return base.DaliSendM1Raw(header, addressHigh, addressMid, addressLow, dataHigh, dataLow, ref result);
        }

        /// <summary>
        /// crc is by reference so the base can write the computed value back into the caller's
        /// variable; count is forwarded without checking it against the length of data.
        /// </summary>
        void IPowerSupplyCommM3.GetCrc(byte[] data, ref byte crc, int count)
        {
            base.GetCrc(data, ref crc, count);
        }

        /// <summary>
        /// IsMode3PS, IsMode1PS and SwitchMode1to3 take the same kind of description string as the
        /// open calls and return the base result as is.
        /// </summary>
        bool IPowerSupplyCommM3.IsMode3PS(string description)
        {
            return base.IsMode3PS(description);
        }

        bool IPowerSupplyCommM3.IsMode1PS(string description)
        {
            return base.IsMode1PS(description);
        }

        bool IPowerSupplyCommM3.SwitchMode1to3(string description)
        {
            return base.SwitchMode1to3(description);
        }

        /// <summary>
        /// IsLineShorted takes an int line while most members here take a byte LN; both are
        /// forwarded without conversion.
        /// </summary>
        bool IPowerSupplyCommM3.IsLineShorted(int line)
        {
            return base.IsLineShorted(line);
        }

        string IPowerSupplyCommM3.PrintDebug(byte[] PktM3)
        {
            return base.PrintDebug(PktM3);
        }

        bool IPowerSupplyCommM3.IsLineEmpty(byte LN)
        {
            return base.IsLineEmpty(LN);
        }

        /// <summary>
        /// The int from the base is returned unchanged.
        /// </summary>
        int IPowerSupplyCommM3.MonitorLine(byte LN)
        {
            return base.MonitorLine(LN);
        }

        /// <summary>
        /// shortCircuitOnly is passed on as given; this wrapper keeps no record of which monitor
        /// function is selected.
        /// </summary>
        void IPowerSupplyCommM3.SelectMonitorFunction(bool shortCircuitOnly)
        {
            base.SelectMonitorFunction(shortCircuitOnly);
        }

        void IPowerSupplyCommM3.BroadCastCycle(byte LN)
        {
            base.BroadCastCycle(LN);
        }

        /// <summary>
        /// These void calls return nothing to the caller, and with no try or catch here, a failure
        /// inside the base can only surface as an exception passing through this wrapper.
        /// </summary>
        void IPowerSupplyCommM3.StartAddressing(byte LN)
        {
            base.StartAddressing(LN);
        }

        void IPowerSupplyCommM3.ClearAddressingCounts(byte LN)
        {
            base.ClearAddressingCounts(LN);
        }

        void IPowerSupplyCommM3.Halt(byte LN)
        {
            base.Halt(LN);
        }

        void IPowerSupplyCommM3.ClearECG(byte LN)
        {
            base.ClearECG(LN);
        }

        void IPowerSupplyCommM3.ECGRemoveFromGroup(byte LN, byte address, byte group)
        {
            base.ECGRemoveFromGroup(LN, address, group);
        }

        void IPowerSupplyCommM3.ECGAddToGroup(byte LN, byte address, byte group)
        {
            base.ECGAddToGroup(LN, address, group);
        }

        /// <summary>
        /// ECGMoveAddress and ECGIdentify return the base's bool, unlike the group calls above,
        /// which return nothing.
        /// </summary>
        bool IPowerSupplyCommM3.ECGMoveAddress(byte LN, byte oldAddress, byte newAddress)
        {
            return base.ECGMoveAddress(LN, oldAddress, newAddress);
        }

        bool IPowerSupplyCommM3.ECGIdentify(byte LN, byte Address, byte flickers)
        {
            return base.ECGIdentify(LN, Address, flickers);
        }

        /// <summary>
        /// index is an int passed straight through; no bounds are checked here.
        /// </summary>
        byte IPowerSupplyCommM3.GetAddressingStatus(int index)
        {
            return base.GetAddressingStatus(index);
        }

        byte IPowerSupplyCommM3.GetAddressingCount(int index)
        {
            return base.GetAddressingCount(index);
        }

        /// <summary>
        /// ECGGetFreeAddressDown and ECGGetFreeAddressUp return the byte the base gives for LN.
        /// </summary>
        byte IPowerSupplyCommM3.ECGGetFreeAddressDown(byte LN)
        {
            return base.ECGGetFreeAddressDown(LN);
        }

        byte IPowerSupplyCommM3.ECGGetFreeAddressUp(byte LN)
        {
            return base.ECGGetFreeAddressUp(LN);
        }

        bool IPowerSupplyCommM3.QueryECGAddress(byte LN, byte Address)
        {
            return base.QueryECGAddress(LN, Address);
        }

        /// <summary>
        /// The ushort from the base is returned unchanged; no bits are split out here.
        /// </summary>
        ushort IPowerSupplyCommM3.QueryECGGroups(byte LN, byte Address)
        {
            return base.QueryECGGroups(LN, Address);
        }

        /// <summary>
        /// LEVEL goes to the base as given, with no clamping here.
        /// </summary>
        void IPowerSupplyCommM3.ECGSwitchBallast(byte LN, byte address, byte LEVEL)
        {
            base.ECGSwitchBallast(LN, address, LEVEL);
        }

        void IPowerSupplyCommM3.ECGSwitchBroadcast(byte LN, byte LEVEL)
        {
            base.ECGSwitchBroadcast(LN, LEVEL);
        }

        void IPowerSupplyCommM3.ECGSwitchGroup(byte LN, byte group, byte LEVEL)
        {
            base.ECGSwitchGroup(LN, group, LEVEL);
        }

        /// <summary>
        /// WriteDTR, WriteDTR1 and WriteDTR2 each forward one byte; WriteDtrAll below takes ints
        /// for the three values instead.
        /// </summary>
        void IPowerSupplyCommM3.WriteDTR(byte LN, byte dTR)
        {
            base.WriteDTR(LN, dTR);
        }

        void IPowerSupplyCommM3.WriteDTR1(byte LN, byte dTR1)
        {
            base.WriteDTR1(LN, dTR1);
        }

        void IPowerSupplyCommM3.WriteDTR2(byte LN, byte dTR2)
        {
            base.WriteDTR2(LN, dTR2);
        }

        byte IPowerSupplyCommM3.ReadDTR(byte LN, byte targetAddress)
        {
            return base.ReadDTR(LN, targetAddress);
        }

        byte IPowerSupplyCommM3.ReadDTR1(byte LN, byte targetAddress)
        {
            return base.ReadDTR1(LN, targetAddress);
        }

        byte IPowerSupplyCommM3.ReadDTR2(byte LN, byte targetAddress)
        {
            return base.ReadDTR2(LN, targetAddress);
        }

        /// <summary>
        /// The three ints are forwarded as ints, with no narrowing to byte in this wrapper, so any
        /// range handling happens in the base.
        /// </summary>
        void IPowerSupplyCommM3.WriteDtrAll(byte LN, int dTR, int dTR1, int dTR2)
        {
            base.WriteDtrAll(LN, dTR, dTR1, dTR2);
        }

        /// <summary>
        /// The two Make methods return the byte built by the base from LN and the given address.
        /// </summary>
        byte IPowerSupplyCommM3.MakeDALIShortAddress(byte LN, byte shortAddress)
        {
            return base.MakeDALIShortAddress(LN, shortAddress);
        }

        byte IPowerSupplyCommM3.MakeDALIGroupAddress(byte LN, byte groupAddress)
        {
            return base.MakeDALIGroupAddress(LN, groupAddress);
        }

        bool IPowerSupplyCommM3.QueryECDAddress(byte LN, byte Address)
        {
            return base.QueryECDAddress(LN, Address);
        }

        void IPowerSupplyCommM3.ClearECD(byte LN)
        {
            base.ClearECD(LN);
        }

        byte IPowerSupplyCommM3.QueryEnhancedDeviceType(byte LN, byte Address)
        {
            return base.QueryEnhancedDeviceType(LN, Address);
        }

        /// <summary>
        /// This overload carries a profile, an extended flag and four targets; the overload further
        /// down takes a single target. Both go to base members with matching parameter lists.
        /// </summary>
        void IPowerSupplyCommM3.SensorTargetsWrite(byte LN, byte address, byte profile, bool extended, byte target1, byte target2, byte target3, byte target4)
        {
            base.SensorTargetsWrite(LN, address, profile, extended, target1, target2, target3, target4);
        }

        void IPowerSupplyCommM3.SensorTargetsClear(byte LN)
        {
            base.SensorTargetsClear(LN);
        }

        void IPowerSupplyCommM3.SwitchSelectSet(byte LN, byte address, byte section)
        {
            base.SwitchSelectSet(LN, address, section);
        }

        byte IPowerSupplyCommM3.SwitchFunctionRead(byte LN, byte targetAddress)
        {
            return base.SwitchFunctionRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SwitchFunctionWrite(byte LN, byte targetAddress, byte function)
        {
            base.SwitchFunctionWrite(LN, targetAddress, function);
        }

        void IPowerSupplyCommM3.SensorTargetsWrite(byte LN, byte address, byte target)
        {
            base.SensorTargetsWrite(LN, address, target);
        }

        byte IPowerSupplyCommM3.SwitchActionRead(byte LN, byte targetAddress, byte action)
        {
            return base.SwitchActionRead(LN, targetAddress, action);
        }

        void IPowerSupplyCommM3.SwitchActionWrite(byte LN, byte targetAddress, byte action, byte type)
        {
            base.SwitchActionWrite(LN, targetAddress, action, type);
        }

        byte IPowerSupplyCommM3.SwitchOverrideSequenceRead(byte LN, byte targetAddress)
        {
            return base.SwitchOverrideSequenceRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SwitchOverrideSequenceWrite(byte LN, byte targetAddress, byte sequenceIndex)
        {
            base.SwitchOverrideSequenceWrite(LN, targetAddress, sequenceIndex);
        }

        void IPowerSupplyCommM3.UserSequenceWrite(byte LN, byte index, byte firstLevel, byte firstTime, byte secondLevel, byte secondTime, byte mode)
        {
            base.UserSequenceWrite(LN, index, firstLevel, firstTime, secondLevel, secondTime, mode);
        }

        /// <summary>
        /// All five outputs are ref bytes: the caller's variables receive what the base writes, and
        /// any the base leaves alone keep the values they had on entry.
        /// </summary>
        void IPowerSupplyCommM3.UserSequenceRead(byte LN, byte index, ref byte firstLevel, ref byte firstTime, ref byte secondLevel, ref byte secondTime, ref byte mode)
        {
            base.UserSequenceRead(LN, index, ref firstLevel, ref firstTime, ref secondLevel, ref secondTime, ref mode);
        }

        byte IPowerSupplyCommM3.SensorTargetsRead(byte LN, byte targetAddress)
        {
            return base.SensorTargetsRead(LN, targetAddress);
        }

        byte IPowerSupplyCommM3.SensorModeRead(byte LN, byte targetAddress)
        {
            return base.SensorModeRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SensorModeWrite(byte LN, byte targetAddress, byte mode)
        {
            base.SensorModeWrite(LN, targetAddress, mode);
        }

        void IPowerSupplyCommM3.SensorMotionTurnOnWrite(byte LN, byte targetAddress, byte enable)
        {
            base.SensorMotionTurnOnWrite(LN, targetAddress, enable);
        }

        byte IPowerSupplyCommM3.SensorMotionTurnOnRead(byte LN, byte targetAddress)
        {
            return base.SensorMotionTurnOnRead(LN, targetAddress);
        }

        byte IPowerSupplyCommM3.SensorIdleOffRead(byte LN, byte targetAddress)
        {
            return base.SensorIdleOffRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SensorIdleOffWrite(byte LN, byte targetAddress, byte minutes)
        {
            base.SensorIdleOffWrite(LN, targetAddress, minutes);
        }

        byte IPowerSupplyCommM3.SensorReceivedOffRead(byte LN, byte targetAddress)
        {
            return base.SensorReceivedOffRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SensorReceivedOffWrite(byte LN, byte targetAddress, byte minutes)
        {
            base.SensorReceivedOffWrite(LN, targetAddress, minutes);
        }

        byte IPowerSupplyCommM3.SensorReceivedOnRead(byte LN, byte targetAddress)
        {
            return base.SensorReceivedOnRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SensorReceivedOnWrite(byte LN, byte targetAddress, byte percent)
        {
            base.SensorReceivedOnWrite(LN, targetAddress, percent);
        }

        byte IPowerSupplyCommM3.SensorPIRSensitivityRead(byte LN, byte targetAddress)
        {
            return base.SensorPIRSensitivityRead(LN, targetAddress);
        }

        void IPowerSupplyCommM3.SensorPIRSensitivityWrite(byte LN, byte targetAddress, byte sensitivity)
        {
            base.SensorPIRSensitivityWrite(LN, targetAddress, sensitivity);
        }

        /// <summary>
        /// lux is a float and is passed on as a float; SensorPELuxTargeRead below returns the base
        /// float unchanged and keeps the name the base member uses.
        /// </summary>
        void IPowerSupplyCommM3.SensorPELuxTargetWrite(byte LN, byte targetAddress, float lux)
        {
            base.SensorPELuxTargetWrite(LN, targetAddress, lux);
        }

        float IPowerSupplyCommM3.SensorPELuxTargeRead(byte LN, byte targetAddress)
        {
            return base.SensorPELuxTargeRead(LN, targetAddress);
        }

        /// <summary>
        /// Forwards LN and targetAddress only; there is no confirmation step or return value here.
        /// </summary>
        void IPowerSupplyCommM3.FactoryReset(byte LN, byte targetAddress)
        {
            base.FactoryReset(LN, targetAddress);
        }

        /// <summary>
        /// command, address, family and value are ints passed through unchanged; enhancedSet
        /// returns nothing, while enhancedQuery returns the base's bool and hands back resultSet by
        /// reference.
        /// </summary>
        void IPowerSupplyCommM3.enhancedSet(byte LN, int command, int address, int family, int value, bool repeat)
        {
            base.enhancedSet(LN, command, address, family, value, repeat);
        }

        bool IPowerSupplyCommM3.enhancedQuery(byte LN, int command, int address, int family, int value, ref byte[] resultSet)
        {
            return base.enhancedQuery(LN, command, address, family, value, ref resultSet);
        }
    }
}
